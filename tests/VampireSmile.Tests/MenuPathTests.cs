using IxdaRo;
using IxdaRo.chars;
using IxdaRo.levels;
using IxdaRo.localization;
using Microsoft.Xna.Framework;
using Xunit;

namespace VampireSmile.Tests
{
    public class MenuPathTests
    {
        [Fact]
        public void DishwasherPracticeIsADishLevelAndPrisonerPracticeAWelnovoLevel()
        {
            Game1.locs = new LocString();
            LevelManager levelMgr = new LevelManager();

            Assert.Equal(Level.LevelType.DishLevel, levelMgr.levels[LevelManager.DISH_PRACTICE][0].levelType);
            Assert.Equal(Level.LevelType.WelnovoLevel, levelMgr.levels[LevelManager.WELNOVO_PRACTICE][0].levelType);
        }

        [Fact]
        public void ScriptNumbersSpawnACorpseHoldingTheRavenAndEachPlayersInstrument()
        {
            LevelFeatureTests.NewLevel(0); // empty characters and behaviours with their defaults: enough to spawn
            Game1.spawnMgr = new SpawnManager();

            // As ScriptManager's "raven": 26 is the grabber (rvn), 52 spawns at it and is held (liv).
            int rvn = Game1.spawnMgr.SpawnMonster(new Vector2(500, 300), 26, "");
            int liv = Game1.spawnMgr.SpawnMonster(Game1.character[rvn].charUpdate.loc, 52, "");

            // HitManager lets only CharMeta.Raven be hit while held, and its holder becomes a "blastcorpse".
            Assert.Equal((33, CharMeta.Raven), (Game1.character[liv].cDef, Game1.character[liv].charMeta));
            Assert.Equal(CharMeta.Corpse, Game1.character[rvn].charMeta);

            // As its "guitar": 58 on the prisoner's track (he plays the violin), 57 on the dishwasher's (the guitar).
            Assert.Equal(CharMeta.VIOLIN, Game1.character[Game1.spawnMgr.SpawnMonster(new Vector2(900, 300), 58, "solo")].charMeta);
            Assert.Equal(CharMeta.GUITAR, Game1.character[Game1.spawnMgr.SpawnMonster(new Vector2(900, 300), 57, "solo")].charMeta);
        }
    }
}
