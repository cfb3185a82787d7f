/*
 * Checks three separate pieces. DALTELIN.YX measures string width. NetPacker packs values into one
 * packet, which a gamer sends to itself through a NetworkSession; it is read back with ReceiveData
 * and must be read in the same order it was written. ScriptCommandParser turns a script line into
 * a command with its text and number parameters.
 */
using System.Text;
using IxdaRo.chars.script;
using IxdaRo.netplay;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace VampireSmile.Tests
{
    public class CoreTests
    {
        [Fact]
        public void YXMeasuresCharactersFromItsTableAndOthersAtTheDefaultWidth()
        {
            // 'A' is in daltelin_readme.bin with width 0x22 (halved: 17); 'é' is not in the table.
            Assert.Equal(17f, DALTELIN.YX.fy_GetStringSpace(new StringBuilder("A")));
            // 27 - 17 = 10, so the character that is not in the table is measured at a width of
            // 10.
            Assert.Equal(27f, DALTELIN.YX.fy_GetStringSpace(new StringBuilder("Aé")));
        }

        [Fact]
        public void NetPackerReadsBackWhatItWroteAcrossASession()
        {
            using (NetworkSession session = NetworkSession.Create(NetworkSessionType.PlayerMatch, new[] { Gamer.SignedInGamers[0] }, 2, 0, null))
            {
                LocalNetworkGamer gamer = session.LocalGamers[0];
                PacketWriter writer = new PacketWriter();
                PacketReader reader = new PacketReader();
                NetPacker.WriteByte(writer, 200);
                NetPacker.WriteSByte(writer, -100);
                NetPacker.WriteVec2(writer, new Vector2(1234.5f, -77.25f));
                NetPacker.WriteTinyVec2(writer, new Vector2(1.5f, -2.25f));
                NetPacker.WriteSmallFloat(writer, 0.333f);
                // The gamer is both sender and recipient, so the ReceiveData below on the same
                // gamer gets this packet.
                gamer.SendData(writer, SendDataOptions.Reliable, gamer);

                NetworkGamer sender;
                gamer.ReceiveData(reader, out sender);
                // Each read takes its value from the front of the packet, so the reads must follow
                // the order of the writes above.
                Assert.Equal(200, NetPacker.ReadByte(reader));
                Assert.Equal(-100, NetPacker.ReadSByte(reader));
                Assert.Equal(new Vector2(1234.5f, -77.25f), NetPacker.ReadVec2(reader));
                // The tiny vector must come back exactly, but the small float is checked only to
                // three decimals.
                Assert.Equal(new Vector2(1.5f, -2.25f), NetPacker.ReadTinyVec2(reader));
                Assert.Equal(0.333f, NetPacker.ReadSmallFloat(reader), 3);
            }
        }

        [Fact]
        public void ScriptLinesParseIntoCommandsWithTextAndNumberParameters()
        {
            // Init must run before Parse.
            ScriptCommandParser.Init();

            ScriptCommand play = ScriptCommandParser.Parse("play swish1");
            // When the parameter is not a number, it is kept as text and iParam stays 0.
            Assert.Equal((ScriptCommandParser.Command.Play, "swish1", 0), (play.command, play.sParam, play.iParam));

            ScriptCommand quake = ScriptCommandParser.Parse("  Quake 5 ");
            // Surrounding spaces are trimmed and the capitalised name is still found; "5" is kept
            // both as text and as the number 5.
            Assert.Equal((ScriptCommandParser.Command.Quake, "5", 5), (quake.command, quake.sParam, quake.iParam));

            ScriptCommand kill = ScriptCommandParser.Parse("bosskill");
            // A command with no parameter gives a null sParam.
            Assert.Equal((ScriptCommandParser.Command.BossKill, null, 0), (kill.command, kill.sParam, kill.iParam));

            // An unknown command and an empty line both parse to null.
            Assert.Null(ScriptCommandParser.Parse("nosuchcommand 3"));
            Assert.Null(ScriptCommandParser.Parse(""));
        }
    }
}
