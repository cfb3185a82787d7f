using System.Text;
using director;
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
            Assert.Equal(27f, DALTELIN.YX.fy_GetStringSpace(new StringBuilder("Aé")));
        }

        [Fact]
        public void ScreenAndRealLocationsUndoEachOtherAtEveryZoomAndDepth()
        {
            ScrollManager.screenSize = new Vector2(1280f, 720f);
            ScrollManager.scroll = new Vector2(3000f, 1200f);
            Vector2 real = new Vector2(3400f, 900f);
            foreach (float zoom in new float[] { 0.2f, 1f, 1.6f, 6f })
            {
                ScrollManager.zoom = zoom;
                foreach (float depth in new float[] { 0.6f, 1f, 1.25f })
                {
                    Vector2 screen = ScrollManager.GetScreenLoc(real, depth);
                    Vector2 back = ScrollManager.GetRealLoc(screen, depth);
                    Assert.Equal(real.X, back.X, 2);
                    Assert.Equal(real.Y, back.Y, 2);
                }
            }
            ScrollManager.zoom = 2f;
            Assert.Equal(ScrollManager.screenSize / 2f, ScrollManager.GetScreenLoc(ScrollManager.scroll));
            Assert.Equal(new Vector2(640f + 800f, 360f - 600f), ScrollManager.GetScreenLoc(real));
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
                gamer.SendData(writer, SendDataOptions.Reliable, gamer);

                NetworkGamer sender;
                gamer.ReceiveData(reader, out sender);
                Assert.Equal(200, NetPacker.ReadByte(reader));
                Assert.Equal(-100, NetPacker.ReadSByte(reader));
                Assert.Equal(new Vector2(1234.5f, -77.25f), NetPacker.ReadVec2(reader));
                Assert.Equal(new Vector2(1.5f, -2.25f), NetPacker.ReadTinyVec2(reader));
                Assert.Equal(0.333f, NetPacker.ReadSmallFloat(reader), 3);
            }
        }

        [Fact]
        public void ScriptLinesParseIntoCommandsWithTextAndNumberParameters()
        {
            ScriptCommandParser.Init();

            ScriptCommand play = ScriptCommandParser.Parse("play swish1");
            Assert.Equal((ScriptCommandParser.Command.Play, "swish1", 0), (play.command, play.sParam, play.iParam));

            ScriptCommand quake = ScriptCommandParser.Parse("  Quake 5 ");
            Assert.Equal((ScriptCommandParser.Command.Quake, "5", 5), (quake.command, quake.sParam, quake.iParam));

            ScriptCommand kill = ScriptCommandParser.Parse("bosskill");
            Assert.Equal((ScriptCommandParser.Command.BossKill, null, 0), (kill.command, kill.sParam, kill.iParam));

            Assert.Null(ScriptCommandParser.Parse("nosuchcommand 3"));
            Assert.Null(ScriptCommandParser.Parse(""));
        }
    }
}
