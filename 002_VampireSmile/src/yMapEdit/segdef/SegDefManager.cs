using System.IO;
using Microsoft.Xna.Framework;

namespace yMapEdit.segdef
{
    /// <summary>
    /// The segment definitions that every map's segments point at by index (Segment.idx): which map
    /// texture (gfx/maps/hires/maps&lt;texIdx + 1&gt;) holds the picture, where in it (sRect), the point the
    /// segment is placed and turned by (lockLoc, relative to sRect), and its flags and material.
    ///
    /// maps/data/segdef.zdx (BinaryWriter/BinaryReader, little-endian):
    ///     int32   count                        number of definitions, index 0 first
    ///     count times:
    ///         string  name                     (length-prefixed, as BinaryWriter.Write(string))
    ///         int32   texIdx
    ///         int32   sRect.X, sRect.Y, sRect.Width, sRect.Height
    ///         float   lockLoc.X, lockLoc.Y
    ///         int32   flags
    ///         int32   material
    /// </summary>
    public class SegDefManager
    {
        public SegDef[] segDef;

        public SegDefManager()
        {
            // Before Read the array is empty rather than null, so a lookup before loading finds no
            // definitions instead of failing on null.
            segDef = new SegDef[0];
        }

        public void Read(string path)
        {
            BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read));

            // Replaces every definition. Entry i in the file becomes segDef[i], the value
            // Segment.idx points at, so reordering the file changes what every map shows.
            segDef = new SegDef[reader.ReadInt32()];
            for (int i = 0; i < segDef.Length; i++)
            {
                SegDef sd = new SegDef();
                sd.name = reader.ReadString();
                sd.texIdx = reader.ReadInt32();
                sd.sRect = new Rectangle(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
                sd.lockLoc = new Vector2(reader.ReadSingle(), reader.ReadSingle());
                sd.flags = reader.ReadInt32();
                sd.material = reader.ReadInt32();
                // Runs only after every field of this definition is read, so whatever it derives
                // sees the file's values.
                sd.UpdateOrigLoc();
                segDef[i] = sd;
            }

            reader.Close();
        }
    }
}
