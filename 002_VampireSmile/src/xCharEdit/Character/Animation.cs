using System;
using System.IO;

namespace xCharEdit.Character
{
    /// <summary>
    /// A named run of key frames. Its key frame slots may hold nothing (null): an empty slot
    /// after the last key frame ends the animation. Read as part of a CharDef (the format is at the top of CharDef).
    /// </summary>
    public class Animation
    {
        public string name;
        KeyFrame[] keyFrame;

        public Animation(BinaryReader reader)
        {
            name = reader.ReadString();
            keyFrame = new KeyFrame[reader.ReadInt32()];
            for (int i = 0; i < keyFrame.Length; i++)
            {
                // A false flag means an empty slot: no key frame data follows for it in the stream
                // and the slot stays null.
                if (reader.ReadBoolean())
                {
                    keyFrame[i] = new KeyFrame(reader);
                }
            }
        }

        public KeyFrame[] getKeyFrameArray()
        {
            return keyFrame;
        }

        /// <summary>
        /// The key frame in slot idx, or null past the end or in an empty slot.
        /// </summary>
        public KeyFrame GetKeyFrame(int idx)
        {
            // An index outside the slots gives null instead of throwing, so FixKeyFrame can send
            // any stray key back to 0.
            if (idx < 0 || idx >= keyFrame.Length)
            {
                return null;
            }
            return keyFrame[idx];
        }

        /// <summary>
        /// A key that points at no key frame to play (outside the animation, an empty slot
        /// or one that lasts no time) starts the animation over.
        /// </summary>
        public int FixKeyFrame(int key)
        {
            KeyFrame k = GetKeyFrame(key);
            if (k == null || k.duration <= 0)
            {
                return 0;
            }
            return key;
        }
    }
}
