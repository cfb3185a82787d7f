using System;
using System.IO;

using Microsoft.Xna.Framework;

namespace xCharEdit.Character
{
    /// <summary>
    /// One pose of a character: the parts (texture cells) with where they sit, how they
    /// turn and how they scale. Read as part of a CharDef (the format is at the top of CharDef).
    /// </summary>
    public class Frame
    {
        public class Part
        {
            // Which cell: 0-63 head, 64-127 torso, 128-191 legs, 192-255 weapon, 256-319 aux,
            // 1000-1999 a trigger (1000 + Triggers.TRIGGER_...), 2000 and up the grabbed
            // character drawn in its frame (idx - 2000). -1 is an empty part.
            public int idx;
            public Vector2 location;
            public float rotation;
            public Vector2 scaling;
            public int flip;

            public Part(BinaryReader reader)
            {
                idx = reader.ReadInt32();
                location = new Vector2(reader.ReadSingle(), reader.ReadSingle());
                rotation = reader.ReadSingle();
                scaling = new Vector2(reader.ReadSingle(), reader.ReadSingle());
                flip = reader.ReadInt32();
            }
        }

        Part[] part;

        public Frame(BinaryReader reader)
        {
            // Each part takes 28 bytes after the count: int32 idx, two floats of location, a float
            // of rotation, two floats of scaling and int32 flip.
            part = new Part[reader.ReadInt32()];
            for (int i = 0; i < part.Length; i++)
            {
                part[i] = new Part(reader);
            }
        }

        public Part[] GetPartArray()
        {
            return part;
        }

        public Part GetPart(int idx)
        {
            // Unlike CanLerp, an index past the parts throws here.
            return part[idx];
        }

        /// <summary>
        /// A part can move smoothly to the next frame when both frames show the same cell in that slot.
        /// </summary>
        public static bool CanLerp(Frame frame, Frame next, int idx)
        {
            // Frames may hold different numbers of parts, so slots past the shorter frame never
            // blend.
            if (idx >= frame.part.Length || idx >= next.part.Length)
            {
                return false;
            }
            // An empty part (-1) never blends, even when both frames leave that slot empty.
            return frame.part[idx].idx > -1 && frame.part[idx].idx == next.part[idx].idx;
        }

        public static Vector2 LerpLoc(Vector2 from, Vector2 to, float amount)
        {
            // amount is not clamped: 0 gives from, 1 gives to, and values outside 0-1 go past
            // either end.
            return from + (to - from) * amount;
        }

        /// <summary>
        /// Turns the short way round, so that a part going from 3 to -3 radians does not spin a full turn.
        /// </summary>
        public static float LerpRotation(float from, float to, float amount)
        {
            float diff = to - from;
            // From 3 to -3 the raw diff of -6 becomes 0.283, so halfway is 3.14 instead of 0. The
            // result is not wrapped back into -π to π.
            while (diff > MathHelper.Pi)
            {
                diff -= MathHelper.TwoPi;
            }
            while (diff < -MathHelper.Pi)
            {
                diff += MathHelper.TwoPi;
            }
            return from + diff * amount;
        }

        public static Vector2 LerpScale(Vector2 from, Vector2 to, float amount)
        {
            return from + (to - from) * amount;
        }
    }
}
