// Stand-in for XNA's Microsoft.Xna.Framework.Net.PacketWriter, PacketReader and SendDataOptions (LIVE network packets), which MonoGame does not have.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    [Flags]
    public enum SendDataOptions
    {
        Reliable = 1,
        InOrder = 2,
    }

    /// <summary>Writes one packet into memory (a BinaryWriter over a MemoryStream); sending it empties the writer.</summary>
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream())
        {
        }

        /// <summary>The number of bytes written since the last send.</summary>
        public int Length
        {
            get { return (int)BaseStream.Length; }
        }

        public void Write(Vector2 value)
        {
            Write(value.X);
            Write(value.Y);
        }

        /// <summary>The bytes of the packet; the writer starts the next packet empty.</summary>
        internal byte[] TakePacket()
        {
            Flush();
            MemoryStream buffer = (MemoryStream)BaseStream;
            byte[] packet = buffer.ToArray();
            buffer.SetLength(0);
            buffer.Position = 0;
            return packet;
        }
    }

    /// <summary>Reads one received packet (a BinaryReader over a MemoryStream), refilled by each ReceiveData.</summary>
    public class PacketReader : BinaryReader
    {
        public PacketReader() : base(new MemoryStream())
        {
        }

        /// <summary>The number of bytes in the packet last received.</summary>
        public int Length
        {
            get { return (int)BaseStream.Length; }
        }

        public Vector2 ReadVector2()
        {
            float x = ReadSingle();
            float y = ReadSingle();
            return new Vector2(x, y);
        }

        internal void Fill(byte[] packet)
        {
            MemoryStream buffer = (MemoryStream)BaseStream;
            buffer.SetLength(0);
            buffer.Write(packet, 0, packet.Length);
            buffer.Position = 0;
        }
    }
}
