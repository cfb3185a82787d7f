using System;
using System.IO;
using IxdaRo;
using IxdaRo.chars;
using IxdaRo.levels;
using IxdaRo.maps.script;
using Xunit;

namespace VampireSmile.Tests
{
    /// <summary>
    /// Runs map script commands against a fresh game and checks which characters they spawn.
    /// </summary>
    public class MenuPathTests
    {
        [Fact]
        public void ScriptNumbersSpawnACorpseHoldingTheRavenAndEachPlayersInstrument()
        {
            // NewGame builds the managers a level needs without loading any content.
            ModeTests.NewGame();
            Game1.levelMgr.NewLevel(6, LevelManager.WELNOVO_CAMPAIGN, true); // crypt8, the raven's map

            // crypt8's "raven" and workshop's "guitar" on the prisoner's track (he plays the violin).
            RunScript("raven 900", "guitar solo 700 900");
            // Array.Find returns null when no raven exists, so the assert below then fails on the
            // null.
            Character raven = Array.Find(Game1.character, c => c.exists && c.charMeta == CharMeta.Raven);
            int corpse = Array.FindIndex(Game1.character, c => c.exists && c.charMeta == CharMeta.Corpse);
            // HitManager lets only CharMeta.Raven be hit while held, and its holder becomes a "blastcorpse".
            Assert.Equal((33, corpse), (raven.cDef, raven.charUpdate.charGrab.grabbedByChar));
            Assert.Contains(Game1.character, c => c.exists && c.charMeta == CharMeta.VIOLIN);

            // On the dishwasher's: the guitar.
            Game1.levelMgr.currentTrack = LevelManager.DISH_CAMPAIGN;
            RunScript("guitar solo 700 900");
            Assert.Contains(Game1.character, c => c.exists && c.charMeta == CharMeta.GUITAR);
        }

        // A map's script as Map reads it (1024 lines, the unused ones empty), run by its update.
        private static void RunScript(params string[] lines)
        {
            // BinaryWriter.Write(string) writes length-prefixed strings, the form
            // BinaryReader.ReadString reads back.
            MemoryStream data = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(data);
            // All 1024 lines are always written, so a script of fewer lines still fills every line
            // Init reads.
            for (int i = 0; i < 1024; i++)
                writer.Write(i < lines.Length ? lines[i] : "");
            // Rewound so that Init reads from the first line and not from the end of the stream.
            data.Position = 0;
            ScriptManager script = new ScriptManager();
            script.Init(new BinaryReader(data));
            script.Update();
        }
    }
}
