/*
 * Sends sprite spawns over the network. Init fills a pending slot, and Write serializes it after a
 * type byte of 1, then clears exists. The static Read decodes the same fields in the same order
 * and spawns the sprite locally.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using IxdaRo.netplay;

namespace IxdaRo.sprites
{
    public class NetSprite
    {
        private int idx;
        private Vector2 loc;
        private Vector2 traj;
        private float size;
        private int flags;
        private int owner;
        public bool exists;

        public void Init(int idx, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            this.idx = idx;
            this.loc = loc;
            this.traj = traj;
            this.size = size;
            this.flags = flags;
            this.owner = owner;
            exists = true;
        }

        /// <summary>
        /// The field order here must match Read exactly. Read starts at idx, so the reader must
        /// already be past the leading 1.
        /// </summary>
        public void Write(PacketWriter writer)
        {
            NetPacker.WriteByte(writer, 1);
            NetPacker.WriteByte(writer, idx);
            NetPacker.WriteVec2(writer, loc);
            // Type 12 sends its trajectory in the smaller tiny-vector encoding. Read applies the
            // same test, so both sides stay aligned.
            if (idx == 12)
            {
                NetPacker.WriteTinyVec2(writer, traj);
            }
            else
            {
                NetPacker.WriteVec2(writer, traj);
            }
            NetPacker.WriteSmallFloat(writer, size);
            NetPacker.WriteSByte(writer, flags);
            NetPacker.WriteSByte(writer, owner);

            // Clearing exists marks the slot as sent, so another Write needs a fresh Init.
            exists = false;
        }

        public static void Read(PacketReader reader)
        {
            int idx = NetPacker.ReadByte(reader);
            Vector2 loc = NetPacker.ReadVec2(reader);
            Vector2 traj = new Vector2();

            if (idx == 12)
            {
                traj = NetPacker.ReadTinyVec2(reader);
            }
            else
            {
                traj = NetPacker.ReadVec2(reader);
            }

            float size = NetPacker.ReadSmallFloat(reader);
            int flags = NetPacker.ReadSByte(reader);
            int owner = NetPacker.ReadSByte(reader);

            // The final true argument is passed only on this network path.
            Game1.spriteMan.AddSprite(idx, loc, traj, size, flags, owner, true);

            switch (idx)
            {
                case 101:
                    // Type 101 also gets a laser glow, but only for owners 0 to 3. The glow
                    // direction is traj divided by 800, e.g. traj (800, 0) becomes (1, 0).
                    if (owner > -1 && owner < 4)
                    {
                        Game1.spriteMan.MakeLaserGlow(loc, traj / (float)800f);
                    }
                    break;
            }
        }
    }

}
