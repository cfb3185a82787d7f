using System.Collections.Generic;
using System.IO;

namespace SceneEdit.scene
{
    /// <summary>
    /// One scene of a cutscene (a Video): its layers, each a timeline of keyframes. A layer named
    /// "master" colours the whole scene (SceneMaster), one named "cam" moves the camera (SceneCam),
    /// layers whose name starts with "add" are lights added onto the picture (AddMgr), and every
    /// other layer is a picture (its keyframes name the texture, gfx/scene/&lt;texture&gt;).
    /// r, g, b is the master colour of the moment, set each frame while the scene shows.
    ///
    /// A scene file (scene/data/*.zcx), as Video.Write writes it (BinaryWriter, little-endian):
    ///     float   duration                     Video
    ///     int32   scene count
    ///     scenes:
    ///         int32   layer count              Scene
    ///         layers:
    ///             string  name                 Layer
    ///             int32   keyframe count
    ///             keyframes:                   Keyframe
    ///                 string  texture ("master" where none)
    ///                 float   loc.X, loc.Y, loc.Z (Z: depth, 1 = the camera's plane)
    ///                 float   r, g, b, a
    ///                 float   angle
    ///                 float   scale.X, scale.Y
    ///                 float   time (seconds from the start of the scene)
    ///                 bool    tween (move smoothly to the next keyframe)
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// The drawing and camera code skip null entries in this list.
        /// </summary>
        public List<Layer> layer;

        /// <summary>
        /// Starts at white. SceneMaster.Update sets it each frame, and SceneMgr.Update then
        /// multiplies it by its alpha.
        /// </summary>
        public float r, g, b;

        public Scene()
        {
            layer = new List<Layer>();
            r = g = b = 1f;
        }

        internal void Write(BinaryWriter writer)
        {
            writer.Write(layer.Count);
            for (int i = 0; i < layer.Count; i++)
            {
                layer[i].Write(writer);
            }
        }

        internal void Read(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // Replaces the list rather than adding to it, so reading into a used Scene drops its
            // old layers.
            layer = new List<Layer>();
            for (int i = 0; i < count; i++)
            {
                Layer l = new Layer();
                l.Read(reader);
                layer.Add(l);
            }
        }

        /// <summary>
        /// How long the scene runs: up to its last keyframe.
        /// </summary>
        public float GetDuration()
        {
            // Starts at 0, so a scene with no keyframes, or with all of them at 0, lasts 0 and
            // ends on its first frame of play. Example: keyframes at 0, 2.5 and 4 on one layer and
            // 3 on another give 4.
            float duration = 0;
            for (int i = 0; i < layer.Count; i++)
            {
                for (int k = 0; k < layer[i].keyframe.Count; k++)
                {
                    if (layer[i].keyframe[k].time > duration)
                        duration = layer[i].keyframe[k].time;
                }
            }
            return duration;
        }
    }
}
