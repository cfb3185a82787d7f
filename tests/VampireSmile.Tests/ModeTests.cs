/*
 * Runs whole game modes from level start without drawing anything. Every test first calls NewGame
 * to rebuild Game1's static state, then starts a level with LevelManager.NewLevel for a campaign,
 * coop, arcade, challenge or practice mode. It checks the world, map and characters that load,
 * then steps the HUD, camera, character, arcade or leaderboard updates by hand, as Game1's loop
 * would. Private fields and the FMan type are reached by reflection to set frame timing or read
 * results. Game1's statics are shared, so only the static constructor's setup carries over from
 * one test to the next.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using director;
using IxdaRo;
using IxdaRo.achievements;
using IxdaRo.arcade;
using IxdaRo.audio;
using IxdaRo.chars;
using IxdaRo.chars.script;
using IxdaRo.director;
using IxdaRo.hud;
using IxdaRo.hud.practice;
using IxdaRo.leaderboards;
using IxdaRo.levels;
using IxdaRo.loader;
using IxdaRo.localization;
using IxdaRo.maps;
using IxdaRo.menu;
using IxdaRo.menu.levels;
using IxdaRo.netplay;
using IxdaRo.pet;
using IxdaRo.player;
using IxdaRo.player.beads;
using IxdaRo.solo;
using IxdaRo.sprites;
using IxdaRo.storage;
using IxdaRo.world;
using Microsoft.Xna.Framework;
using SceneEdit.scene;
using Xunit;
using yMapEdit.segdef;

namespace VampireSmile.Tests
{
    /// <summary>
    /// xUnit runs tests of one class one after another, which these tests need because they all
    /// write the same Game1 statics.
    /// </summary>
    public class ModeTests
    {
        /// <summary>
        /// Runs once, before the first test of this class. RunClassConstructor makes MenuTests'
        /// static constructor run first, so its setup is in place before InitPlayer and the script
        /// parser initialize.
        /// </summary>
        static ModeTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(MenuTests).TypeHandle); // this run's save folder and SDL
            MainPlayer.InitPlayer();
            ScriptCommandParser.Init();
        }

        [Fact]
        public void ThePrisonersFirstLevelIsTheChurchWithTheHatlessDishwasherAndTheCat()
        {
            NewGame();
            // Level 0 of the campaign. The final true is passed the same way in every test here.
            Game1.levelMgr.NewLevel(0, LevelManager.WELNOVO_CAMPAIGN, true);

            Assert.Equal(("prison", "church1"), (WorldManager.curWorld, Game1.gameMap.curMap));
            Assert.Equal((3, 92), (Game1.character[0].cDef, Game1.character[0].charMeta));
            Assert.Equal((5, 7), (Game1.character[2].cDef, Game1.character[2].charMeta));
        }

        [Fact]
        public void TheDishwashersFirstLevelIsTheWorkshopWithTheCrow()
        {
            NewGame();
            Game1.levelMgr.NewLevel(0, LevelManager.DISH_CAMPAIGN, true);

            Assert.Equal(("main", "workshop"), (WorldManager.curWorld, Game1.gameMap.curMap));
            Assert.Equal((3, 5), (Game1.character[0].cDef, Game1.character[0].charMeta));
            Assert.Equal((9, 18), (Game1.character[2].cDef, Game1.character[2].charMeta));
        }

        [Fact]
        public void TheEndOfALevelWritesTheSaveThatTheNextStartReadsBack()
        {
            NewGame();
            GameSettings.difficulty = 2;
            Game1.levelMgr.NewLevel(1, LevelManager.WELNOVO_CAMPAIGN, true);
            Game1.gamePlayerMgr.gamePlayer[0].score = 1234;
            Game1.gamePlayerMgr.gamePlayer[0].gold = 18f;
            Game1.gamePlayerMgr.gamePlayer[0].upgrades[0].lev = 2;

            // The script's "endlevel", then the stats until the player presses jump.
            Game1.hud.EndLevel();
            // endLevel is private to HUD. If it is renamed, GetField returns null and this line
            // throws NullReferenceException rather than failing an assertion.
            EndLevel endLevel = (EndLevel)typeof(HUD).GetField("endLevel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1.hud);
            // FMan is looked up by name in the game assembly. SetValue with a null target writes
            // its static realTime field before the stats screen updates.
            typeof(Game1).Assembly.GetType("IxdaRo.FMan").GetField("realTime").SetValue(null, 6f);
            Game1.character[0].charKeys.keyJump = true;
            endLevel.Update();
            // The first Update acts on the held jump key. The second goes past the stats, and the
            // phase check below requires both.
            endLevel.Update(); // past the stats: saved, and the world map walk to the next level
            Assert.Equal(EndLevel.EndLevelPhase.Next, endLevel.phase);

            // The next start: PressStart reads the save.
            Game1.gamePlayerMgr = new GamePlayerManager();
            // The player and storage managers are both new, so the score, gold and upgrade level
            // asserted below can only come from the save that Read loads.
            Game1.storageMgr = new StorageMgr();
            Game1.storageMgr.storage[0].Read(0);
            // Scores are stored per track, and the track comes from the campaign and difficulty.
            // This must match the difficulty 2 set before the level started, and levelData[1]
            // matches level 1.
            PlayerLevelData.LevelTrack track = PlayerLevelData.GetTrackFromDifficulty(LevelManager.WELNOVO_CAMPAIGN, 2);
            Assert.Equal(1234, Game1.storageMgr.playerData[0].levelData[(int)track].levelData[1].score);
            Assert.Equal((18f, 2), (Game1.gamePlayerMgr.gamePlayer[0].gold, Game1.gamePlayerMgr.gamePlayer[0].upgrades[0].lev));
        }

        [Fact]
        public void CoopStoryAndTwoPlayerArcadeBringBothPlayersIntoTheLevel()
        {
            NewGame();
            Game1.mainPlayer[1] = 1; // a second controller pressed start on SelectPlayers
            Game1.levelMgr.NewLevel(0, LevelManager.COOP_CAMPAIGN, true);

            Assert.Equal((2, "workshop"), (Game1.GetPlayers(), Game1.gameMap.curMap));
            Assert.Equal((0, 3), (Game1.character[0].cDef, Game1.character[1].cDef));
            Assert.Equal((5, 9), (Game1.character[2].cDef, Game1.character[3].cDef));
            // A pet below zero health is no player for its partner to revive.
            Game1.character[2].charUpdate.hp = -1f;
            Game1.character[2].charUpdate.Update(Game1.gameMap.CurMap(), Game1.character[2], Game1.character, Game1.spriteMan);
            // Both players by the map's left edge: the camera's edge push moves it into the map.
            for (int p = 0; p < 2; p++)
            {
                // loc and netLoc are set together, so no stale network position is left behind.
                // Players sit at x 150 and 200, left of the scroll's x of 175.
                Game1.character[p].charUpdate.loc = Game1.character[p].charUpdate.netLoc = new Vector2(150f + 50f * p, 1000f);
            }
            ScrollManager.scroll = new Vector2(175f, 960f);
            Game1.camMgr.Update(Game1.character, Game1.gameMap, Game1.levelMgr, Game1.killManager);
            // The only check is that the edge push moves the camera right of where it started. The
            // exact distance isn't checked.
            Assert.True(ScrollManager.scroll.X > 175f);
            // Once framed, the camera draws back from a closer zoom twice as fast as it comes in from a farther one.
            for (int f = 0; f < 600; f++)
            {
                Game1.camMgr.Update(Game1.character, Game1.gameMap, Game1.levelMgr, Game1.killManager);
            }
            float framed = ScrollManager.zoom;
            // Each nudge starts one zoom unit away from the settled value, so the single steps
            // from each side can be compared.
            ScrollManager.zoom = framed - 1f;
            Game1.camMgr.Update(Game1.character, Game1.gameMap, Game1.levelMgr, Game1.killManager);
            // This is how far one update moved the zoom back up toward framed.
            float comeIn = ScrollManager.zoom - (framed - 1f);
            ScrollManager.zoom = framed + 1f;
            Game1.camMgr.Update(Game1.character, Game1.gameMap, Game1.levelMgr, Game1.killManager);
            // Compared to three decimal places. If coming in moves 0.05 in one update, backing out
            // must move 0.1.
            Assert.Equal(2f * comeIn, framed + 1f - ScrollManager.zoom, 3);

            Game1.arcade.arcadeMode = Arcade.ArcadeMode.Arcade;
            Game1.arcade.players = 2;
            Game1.levelMgr.NewLevel(0, LevelManager.ARCADE, true);

            Assert.Equal((2, "arcade1"), (Game1.GetPlayers(), Game1.gameMap.curMap));
            // In two-player arcade the first two characters get cDef 3 and 0, which is the reverse
            // of the coop order checked above.
            Assert.Equal((3, 0), (Game1.character[0].cDef, Game1.character[1].cDef));
        }

        [Fact]
        public void AnArcadeLevelOpensOnItsIntroScreenAndDrainsTheVampiresHealth()
        {
            NewGame();
            Game1.arcade.arcadeMode = Arcade.ArcadeMode.Arcade;
            Game1.arcade.players = 1;
            Game1.levelMgr.NewLevel(7, LevelManager.ARCADE, true);

            Assert.Equal("arcade7", Game1.gameMap.curMap);
            Assert.True(Game1.hud.arcadeIn.IsActive());
            // In this arcade level, character slot 2 is left empty.
            Assert.False(Game1.character[2].exists);

            // As Game1 once the intro is over: a second of the vampire rule.
            Game1.hud.arcadeIn.active = false;
            // A frameTime of 1 makes a single Arcade.Update count as one full second.
            typeof(Game1).Assembly.GetType("IxdaRo.FMan").GetField("frameTime").SetValue(null, 1f);
            Game1.character[0].charUpdate.hp = 50f;
            Game1.arcade.Update();
            // 50 down to 48 means the drain is 2 health for that one second of frameTime.
            Assert.Equal(48f, Game1.character[0].charUpdate.hp);
        }

        [Fact]
        public void DeathInTheDishChallengeEndsTheRunAndWritesItsScore()
        {
            NewGame();
            // The port is 21000 plus the process id modulo 1000, times 8. Process id 12345 gives
            // 21000 + 345 × 8 = 23760, so ports run from 21000 to 28992. Test processes whose ids
            // differ modulo 1000 get different ports.
            System.Environment.SetEnvironmentVariable("XNA_NET_PORT", (21000 + System.Environment.ProcessId % 1000 * 8).ToString());
            Game1.leaderBoard = new LeaderBoard();
            Game1.arcade.arcadeMode = Arcade.ArcadeMode.DishChallenge;
            Game1.arcade.players = 1;
            // As DishChallenge and DishDishChallenge: the dishwasher with the guillotine and the cleavers.
            Game1.levelMgr.levels[LevelManager.DISH_CHALLENGE][0].arcadePlayer[0] = 1;
            // These arcade settings go on level 0 of DISH_CHALLENGE before NewLevel runs, so the
            // level reads them when it loads.
            Game1.levelMgr.levels[LevelManager.DISH_CHALLENGE][0].arcadeWeapon[0, 0] = InvCatalog.InvItemName.TheGuillotine;
            Game1.levelMgr.levels[LevelManager.DISH_CHALLENGE][0].arcadeWeapon[0, 1] = InvCatalog.InvItemName.MeatCleavers;
            Game1.levelMgr.NewLevel(0, LevelManager.DISH_CHALLENGE, true);
            Assert.Equal(("dishchallenge", 3, 24), (Game1.gameMap.curMap, Game1.character[0].cDef, Game1.character[0].charMeta));

            Game1.gamePlayerMgr.gamePlayer[0].score = 777;
            Game1.killManager.DoUberDeath();

            // The player hp isn't set here before DoUberDeath. The assertion is that the HUD is in
            // its end-level state afterwards.
            Assert.True(Game1.hud.IsEndLevel());
            // As Game1 each frame: the board reads the best scores, then writes.
            Stopwatch wait = Stopwatch.StartNew();
            // Update is polled every 10 ms for up to 10 seconds. If the board never reaches
            // WriteComplete, the assertion after the loop fails.
            while (Game1.leaderBoard.state != LeaderBoard.LeaderState.WriteComplete && wait.ElapsedMilliseconds < 10000)
            {
                Game1.leaderBoard.Update();
                System.Threading.Thread.Sleep(10);
            }
            Assert.Equal(LeaderBoard.LeaderState.WriteComplete, Game1.leaderBoard.state);

            // Its board, as LeaderboardType's "dish challenge" shows it on MenuLeaderboard (level 31).
            Game1.menuMgr = (MenuManager)RuntimeHelpers.GetUninitializedObject(typeof(MenuManager));
            // GetUninitializedObject skips MenuManager's constructor, so every field is left at
            // its default except levels. That holds only the level-31 screen this read needs.
            Game1.menuMgr.levels = new Dictionary<int, MenuLevel> { { 31, new MenuLeaderboard() } };
            Game1.leaderBoard.filter = LeaderBoard.FILTER_ALL;
            Game1.leaderBoard.Read(LeaderBoard.LEADER_DISH_CHALLENGE, 0, 0);
            Game1.leaderBoard.Update();
            // entries is private. Index 0 holding 777 shows the score written above came back
            // first under FILTER_ALL.
            LeaderEntry[] entries = (LeaderEntry[])typeof(LeaderBoard).GetField("entries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1.leaderBoard);
            Assert.Equal(777, entries[0].score);
        }

        [Fact]
        public void PracticeStartsEitherHeroOnThePracticeMapAndKeepsThemAtFullHealth()
        {
            NewGame();
            Game1.levelMgr.NewLevel(0, LevelManager.WELNOVO_PRACTICE, true);
            Assert.Equal(("practice", 0), (Game1.gameMap.curMap, Game1.character[0].cDef));

            Game1.levelMgr.NewLevel(0, LevelManager.DISH_PRACTICE, true);
            Assert.Equal(("practice", 3, 5), (Game1.gameMap.curMap, Game1.character[0].cDef, Game1.character[0].charMeta));

            // At 1/30 of a second per frame, a traj.Y of -2400 moves about 80 pixels in one
            // update, well past the 30 the test demands.
            typeof(Game1).Assembly.GetType("IxdaRo.FMan").GetField("frameTime").SetValue(null, 1f / 30f);
            Game1.character[0].charUpdate.hp = 10f;
            Game1.character[0].charUpdate.Update(Game1.gameMap.CurMap(), Game1.character[0], Game1.character, Game1.spriteMan);
            // The practice rule raises hp from 10 back to mhp within a single update.
            Assert.Equal(Game1.character[0].charUpdate.mhp, Game1.character[0].charUpdate.hp);

            // Launched upward faster than 30 pixels a frame, he still rises.
            float y = Game1.character[0].charUpdate.loc.Y;
            // The state is set to Airborne so that this update applies the trajectory instead of
            // ground movement.
            Game1.character[0].charUpdate.state = CharUpdate.State.Airborne;
            Game1.character[0].charUpdate.traj.Y = -2400f;
            Game1.character[0].charUpdate.Update(Game1.gameMap.CurMap(), Game1.character[0], Game1.character, Game1.spriteMan);
            Assert.True(Game1.character[0].charUpdate.loc.Y < y - 30f);
        }

        [Fact]
        public void DeathOpensYouAreDeadWhoseContinueStartsThePlayerAgainAtTheMapsEntrance()
        {
            NewGame();
            // The menu manager is built without its constructor and given only the three death
            // screens, under keys 7, 8 and 9, that this path can open.
            Game1.menuMgr = (MenuManager)RuntimeHelpers.GetUninitializedObject(typeof(MenuManager));
            Game1.menuMgr.levels = new Dictionary<int, MenuLevel> { { 7, new YouAreDead() }, { 8, new DeadEndGameYouSure() }, { 9, new DeadRestartLevelYouSure() } };
            Game1.levelMgr.NewLevel(2, LevelManager.WELNOVO_CAMPAIGN, true);
            Game1.transMgr.enterWorld = "main";
            Game1.transMgr.enterMap = "moon11";
            // The entrance is 400 pixels left of the player's position, so the position assert
            // below can tell a respawn apart from staying put.
            Game1.transMgr.enterVec = new Vector2(500f, 1024f);
            Game1.character[0].charUpdate.loc = new Vector2(900f, 1024f);
            // Negative hp puts the player in the dead state before DoUberDeath, which has to open
            // screen 7.
            Game1.character[0].charUpdate.hp = -5f;

            Game1.killManager.DoUberDeath();
            Assert.True(Game1.menuMgr.levels[7].active);

            Game1.menuMgr.levels[7].Click(); // "continue"
            Assert.Equal(MenuManager.TransitionGoal.Continue, Game1.menuMgr.transGoal);
            Game1.levelMgr.Continue(); // as MenuManager once the screen has faded out
            // Continue must clear the death frame counter, move the player to enterVec and bring
            // hp back above zero.
            Assert.Equal(0f, MainPlayer.uberDyingFrame);
            Assert.Equal(new Vector2(500f, 1024f), Game1.character[0].charUpdate.loc);
            Assert.True(Game1.character[0].charUpdate.hp > 0f);
        }

        // The state Loader.Load builds that a level needs, with the play data beside the tests and
        // characters of no animations.
        internal static void NewGame()
        {
            Sound.silenceFrame = 1f;
            // One 12-byte stream is shared and rewound before each read. That way each of the 37
            // CharDefs reads the same bytes, and slots 37 to 63 stay null.
            MemoryStream emptyDef = new MemoryStream(new byte[12]);
            Game1.charDef = new CharDef[64];
            for (int i = 0; i < 37; i++)
            {
                emptyDef.Position = 0;
                Game1.charDef[i] = new CharDef(new BinaryReader(emptyDef));
            }
            // Only the first 100 of the 128 slots get a CharMeta, each read from its own copy of
            // the same five bytes. The rest stay null.
            Game1.charMeta = new CharMeta[128];
            for (int i = 0; i < 100; i++)
            {
                Game1.charMeta[i] = new CharMeta(new BinaryReader(new MemoryStream(new byte[] { 0, 255, 255, 255, 255 })));
            }
            Game1.locs = new LocString();
            Game1.spawnMgr = new SpawnManager();
            Game1.beadMgr = new BeadMgr();
            Game1.petPlayerMgr = new PetPlayerMgr();
            Game1.killManager = new KillManager();
            Game1.camMgr = new CamManager();
            Game1.practice = new Practice();
            Game1.gamePlayerMgr = new GamePlayerManager();
            Game1.hud = new HUD();
            Game1.storageMgr = new StorageMgr();
            Game1.achievementMgr = new AchievementMgr();
            Game1.soloMgr = new SoloMgr();
            Game1.player = new MainPlayer();
            Game1.invCatalog = new InvCatalog();
            Game1.netSession = new NetSession();
            Game1.arcade = new Arcade();
            Game1.levelMgr = new LevelManager();
            // The three worlds loaded here are the only worlds these tests go into.
            WorldManager.Init();
            WorldManager.LoadWorld("prison");
            WorldManager.LoadWorld("main");
            WorldManager.LoadWorld("dish");
            Game1.spriteMan = new SpriteManager();
            Game1.transMgr = new TransitionManager();
            Game1.gameMap = new GameMap();
            Game1.neighborMgr = new NeighborManager();
            Game1.segDefMgr = new SegDefManager();
            // The path is relative, so it resolves against the working directory and the data
            // files must sit beside the test run.
            Game1.segDefMgr.Read("maps/data/segdef.zdx");
            Game1.sceneMgr = new SceneMgr(null);
            Game1.loader = new Loader(null);
            // mapsTexLoaded is private, so it is set by reflection. If it is renamed, GetField
            // returns null and SetValue throws.
            typeof(Loader).GetField("mapsTexLoaded", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game1.loader, new int[] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 });
            // All 32 slots are filled with new characters, each given its own index. Tests reach
            // characters by slot, for players 0 and 1 and partners 2 and 3.
            Game1.character = new Character[32];
            for (int i = 0; i < Game1.character.Length; i++)
            {
                Game1.character[i] = new Character(i);
            }
        }
    }
}
