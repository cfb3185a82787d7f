/*
 * Static helpers that write and read packet values at fixed widths: one byte, one signed byte, a
 * full Vector2, a two-byte tiny vector and a half-precision float. The reader sees only raw bytes,
 * so each Read must be called in the same order and of the same kind as the matching Write, or
 * every later value is misread.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;

namespace IxdaRo.netplay
{
    // Packs the values of the network packets into as few bytes as each needs.
    public class NetPacker
    {
        // TinyVec2: each axis in 1/32 steps from -4 to 3.97 (one signed byte)
        private const float TINY_STEP = 32f;

        // 0..255
        public static void WriteByte(PacketWriter writer, int value)
        {
            // In the default unchecked context, values outside 0..255 wrap, so 256 is sent as 0
            // and -1 as 255.
            writer.Write((byte)value);
        }

        public static int ReadByte(PacketReader reader)
        {
            return reader.ReadByte();
        }

        // -128..127
        public static void WriteSByte(PacketWriter writer, int value)
        {
            writer.Write((sbyte)value);
        }

        public static int ReadSByte(PacketReader reader)
        {
            return reader.ReadSByte();
        }

        public static void WriteVec2(PacketWriter writer, Vector2 value)
        {
            writer.Write(value);
        }

        public static Vector2 ReadVec2(PacketReader reader)
        {
            return reader.ReadVector2();
        }

        public static void WriteTinyVec2(PacketWriter writer, Vector2 value)
        {
            writer.Write(PackTiny(value.X));
            writer.Write(PackTiny(value.Y));
        }

        public static Vector2 ReadTinyVec2(PacketReader reader)
        {
            float x = reader.ReadSByte() / TINY_STEP;
            float y = reader.ReadSByte() / TINY_STEP;
            return new Vector2(x, y);
        }

        // a half-precision float: 3 significant digits
        public static void WriteSmallFloat(PacketWriter writer, float value)
        {
            writer.Write((Half)value);
        }

        public static float ReadSmallFloat(PacketReader reader)
        {
            return (float)reader.ReadHalf();
        }

        private static sbyte PackTiny(float value)
        {
            // The value is scaled by 32, rounded, then clamped before the cast. So 1.5 becomes 48,
            // and 5 becomes 160, clamped to 127, which reads back as 3.96875.
            return (sbyte)MathHelper.Clamp((float)Math.Round(value * TINY_STEP), sbyte.MinValue, sbyte.MaxValue);
        }
    }
}
