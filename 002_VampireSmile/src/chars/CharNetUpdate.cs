using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;

using IxdaRo.netplay;
using xCharEdit.Character;

namespace IxdaRo.chars
{
    /// <summary>
    /// Sends one character's state to the other player and takes it in there (NetGame).
    ///
    /// Packet: byte NetGame.DATA_CHAR, byte ID (+100 when the character exists: only then the rest follows),
    /// byte cDef, byte charMeta, byte team, Vector2 loc, Vector2 traj, byte face, byte state,
    /// short anim, byte key, float frame, float hp, float mhp, sbyte grabbedByChar, bool ethereal, float dyingFrame.
    /// </summary>
    public class CharNetUpdate
    {
        const int REAL = 100;

        int ID;

        public CharNetUpdate(int ID)
        {
            this.ID = ID;
        }

        public void Write(PacketWriter writer)
        {
            Character c = Game1.character[ID];
            CharUpdate cUp = c.charUpdate;

            NetPacker.WriteByte(writer, NetGame.DATA_CHAR);
            if (!c.exists)
            {
                NetPacker.WriteByte(writer, ID);
                return;
            }
            NetPacker.WriteByte(writer, ID + REAL);

            NetPacker.WriteByte(writer, c.cDef);
            NetPacker.WriteByte(writer, c.charMeta);
            NetPacker.WriteByte(writer, (int)c.team);
            NetPacker.WriteVec2(writer, cUp.loc);
            NetPacker.WriteVec2(writer, cUp.traj);
            NetPacker.WriteByte(writer, cUp.face);
            NetPacker.WriteByte(writer, (int)cUp.state);
            writer.Write((short)c.charAnim.anim);
            NetPacker.WriteByte(writer, c.charAnim.GetKey());
            writer.Write(c.charAnim.frame);
            writer.Write(cUp.hp);
            writer.Write(cUp.mhp);
            NetPacker.WriteSByte(writer, cUp.charGrab.grabbedByChar);
            writer.Write(cUp.ethereal);
            writer.Write(cUp.dyingFrame);
        }

        /// <summary>
        /// Reads what Write sent after the ID byte; real is whether the ID byte said the character exists.
        /// </summary>
        public void Read(PacketReader reader, bool real)
        {
            Character c = Game1.character[ID];
            CharUpdate cUp = c.charUpdate;

            if (!real)
            {
                c.exists = false;
                return;
            }

            int cDef = NetPacker.ReadByte(reader);
            int charMeta = NetPacker.ReadByte(reader);
            Character.Team team = (Character.Team)NetPacker.ReadByte(reader);
            Vector2 loc = NetPacker.ReadVec2(reader);
            Vector2 traj = NetPacker.ReadVec2(reader);
            int face = NetPacker.ReadByte(reader);
            CharUpdate.State state = (CharUpdate.State)NetPacker.ReadByte(reader);
            int anim = reader.ReadInt16();
            int key = NetPacker.ReadByte(reader);
            float frame = reader.ReadSingle();
            float hp = reader.ReadSingle();
            float mhp = reader.ReadSingle();
            int grabbedByChar = NetPacker.ReadSByte(reader);
            bool ethereal = reader.ReadBoolean();
            float dyingFrame = reader.ReadSingle();

            // A character this side runs itself (a client's own enemy) keeps its own state
            if (Game1.netSession.IsClient() && c.exists && cUp.clientOwned > 0f)
            {
                return;
            }

            // A character new to this side, or changed into another, starts here as it is there;
            // only the two players take input (a monster or familiar has no input index, as SpawnManager makes them)
            if (!c.exists || c.cDef != cDef || c.charMeta != charMeta)
            {
                c.Init(cDef, loc, charMeta, ID < 2 ? c.charKeys.idx : -1, team, c.ai.type);
            }

            if (Game1.netSession.IsHost() && ID >= 4)
            {
                cUp.clientOwned = 1f;
            }

            c.team = team;
            cUp.loc = loc;
            cUp.traj = traj;
            cUp.face = face;
            cUp.state = state;
            cUp.hp = hp;
            cUp.mhp = mhp;
            cUp.charGrab.grabbedByChar = grabbedByChar;
            cUp.ethereal = ethereal;
            cUp.dyingFrame = dyingFrame;

            Animation a = Game1.charDef[cDef].GetAnimation(anim);
            if (a != null)
            {
                if (c.charAnim.anim != anim)
                {
                    c.charAnim.anim = anim;
                    c.charAnim.animName = a.name;
                }
                c.charAnim.SetKey(key);
                c.charAnim.SetFrame(frame);
            }
        }
    }
}
