/*
 * Stores one named track of keyframes and serializes it as the name string, an Int32 count, then
 * each Keyframe's own data in list order. Read consumes the same fields in the same order, so Read
 * and Write must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SceneEdit.scene
{
    public class Layer
    {
        public string name = "";
        public List<Keyframe> keyframe;
    
        public Layer()
        {
            keyframe = new List<Keyframe>();
        }

        internal void Write( BinaryWriter writer )
        {
            writer.Write( name );
            writer.Write( keyframe.Count );
            for( int i = 0; i < keyframe.Count; i++ )
            {
                keyframe[i].Write( writer );
            }
        }

        internal void Read( BinaryReader reader )
        {
            name = reader.ReadString();
            int size = reader.ReadInt32();
            // Replaces the list instead of appending to it, so reading into a used Layer drops its
            // old keyframes.
            keyframe = new List<Keyframe>();
            for( int i = 0; i < size; i++ )
            {
                Keyframe kFrame = new Keyframe();
                kFrame.Read( reader );
                keyframe.Add( kFrame );
            }
        }
    }
}
