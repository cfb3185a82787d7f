using System;
using System.IO;

using xCharEdit.Character;

namespace IxdaRo.chars
{
    /// <summary>
    /// A character made in the character editor: its animations and its frames.
    ///
    /// Binary format (BinaryReader: little-endian, strings length-prefixed), the same in a file
    /// chars/data/&lt;name&gt;.zsx and after the name of a FAT_CHAR entry in chars/fat/fat.dw2:
    ///   CharDef   int32 weaponIdx (the weapon texture the character was made with)
    ///             int32 animation slots, each: bool used, then an Animation if used
    ///             int32 frames, each a Frame
    ///   Animation string name
    ///             int32 key frame slots, each: bool used, then a KeyFrame if used
    ///             (leave at least one slot empty after the last key frame: it ends the animation)
    ///   KeyFrame  int32 frameRef, int32 duration (30ths of a second), bool lerp
    ///             int32 script slots, each a string: one script line, or "" for none
    ///   Frame     int32 parts (at most 16), each:
    ///             int32 idx, float location X, Y, float rotation, float scaling X, Y, int32 flip
    /// </summary>
    public class CharDef
    {
        public int weaponIdx;

        Animation[] animation;
        Frame[] frame;

        public CharDef(string path)
        {
            BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read));
            Read(reader);
            reader.Close();
        }

        public CharDef(BinaryReader reader)
        {
            Read(reader);
        }

        private void Read(BinaryReader reader)
        {
            weaponIdx = reader.ReadInt32();

            animation = new Animation[reader.ReadInt32()];
            for (int i = 0; i < animation.Length; i++)
            {
                if (reader.ReadBoolean())
                {
                    animation[i] = new Animation(reader);
                }
            }

            frame = new Frame[reader.ReadInt32()];
            for (int i = 0; i < frame.Length; i++)
            {
                frame[i] = new Frame(reader);
            }
        }

        public Animation[] GetAnimationArray()
        {
            return animation;
        }

        /// <summary>
        /// The animation in slot idx, or null past the end or in an empty slot.
        /// </summary>
        public Animation GetAnimation(int idx)
        {
            if (idx < 0 || idx >= animation.Length)
            {
                return null;
            }
            return animation[idx];
        }

        public Frame GetFrame(int idx)
        {
            return frame[idx];
        }
    }
}
