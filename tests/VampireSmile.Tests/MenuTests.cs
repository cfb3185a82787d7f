using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IxdaRo;
using IxdaRo.arcade;
using IxdaRo.audio;
using IxdaRo.hud;
using IxdaRo.leaderboards;
using IxdaRo.levels;
using IxdaRo.menu;
using IxdaRo.menu.levels;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace VampireSmile.Tests
{
    /// <summary>
    /// Tests of key, pad and mouse bindings, board writes, achievements and menu clicks. These run
    /// against process-wide statics that the tests change.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Non-public static members only. Instance fields such as "entries" and "endLevel" are
        /// read with their own flags below.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;

        /// <summary>
        /// The process id keeps concurrent test runs from sharing settings and saves.
        /// </summary>
        static readonly string home = Path.Combine(Path.GetTempPath(), "VampireSmile.Tests." + Environment.ProcessId);

        // The keys and mouse buttons the game starts with.
        static readonly Keys[] startKeys;
        static readonly int[] startButtons;

        /// <summary>
        /// Runs once before this class's first use. ModeTests forces it too, so both classes get
        /// the same folders and SDL resolver.
        /// </summary>
        static MenuTests()
        {
            // As Program: SDL2-CS's "SDL2" is the SDL library MonoGame loads. Settings and saves go to this run's folders.
            NativeLibrary.SetDllImportResolver(typeof(SDL2.SDL).Assembly, (name, assembly, searchPath) =>
                name == "SDL2" ? NativeLibrary.Load("libSDL2-2.0.so.0") : IntPtr.Zero);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            // Removes this run's folder and everything in it when the process exits.
            AppDomain.CurrentDomain.ProcessExit += delegate { Directory.Delete(home, true); };
            // A fixed seed, so that random draws repeat from run to run.
            Rand.rand = new Random(19);
            // Cloned so that later binds, which change the live arrays, leave these snapshots as
            // they started.
            startKeys = (Keys[])Field<Keys[]>("kbBindings").Clone();
            startButtons = (int[])Field<int[]>("mBindings").Clone();
        }

        /// <summary>
        /// Reads a private static field of melvelinPort. GetField returns null for an unknown name,
        /// and GetValue on it then throws.
        /// </summary>
        static T Field<T>(string name)
        {
            return (T)typeof(melvelinPort).GetField(name, Private).GetValue(null);
        }

        [Fact]
        public void ABoundKeyIsSavedReadBackAtTheNextStartAndResetToTheStartingKeys()
        {
            Assert.StartsWith(home, melvelinPort.ConfigDir);

            melvelinPort.BindKey(melvelinPort.InputAction.Attack, Keys.K);
            // Q switches weapons: the two actions swap keys.
            melvelinPort.BindKey(melvelinPort.InputAction.SwitchLoadouts, Keys.Q);

            // The next start: the keys the game starts with, then controls.ini.
            typeof(melvelinPort).GetField("kbBindings", Private).SetValue(null, startKeys.Clone());
            // Applies controls.ini over the keys just set.
            typeof(melvelinPort).GetMethod("LoadControlConfig", Private).Invoke(null, null);
            Keys[] read = Field<Keys[]>("kbBindings");
            Assert.Equal(Keys.K, read[(int)melvelinPort.InputAction.Attack]);
            Assert.Equal(Keys.Q, read[(int)melvelinPort.InputAction.SwitchLoadouts]);
            // Q was SwitchWeapons' key, so in the swap SwitchWeapons takes SwitchLoadouts'
            // starting key.
            Assert.Equal(startKeys[(int)melvelinPort.InputAction.SwitchLoadouts], read[(int)melvelinPort.InputAction.SwitchWeapons]);

            // Controls' "Reset to Defaults".
            melvelinPort.ResetKeyboardControls();
            Assert.Equal(startKeys, Field<Keys[]>("kbBindings"));

            // The pad's warp and roll, the last of its actions, is kept too: X goes there and attack takes its right stick.
            melvelinPort.BindButton(melvelinPort.InputAction.WarpRoll, Buttons.X);
            // All eleven entries start empty, so every pad binding after the load comes from the
            // saved config.
            typeof(melvelinPort).GetField("gpBindings", Private).SetValue(null, new Buttons[11]);
            typeof(melvelinPort).GetMethod("LoadControlConfig", Private).Invoke(null, null);
            Buttons[] pad = Field<Buttons[]>("gpBindings");
            Assert.Equal((Buttons.X, Buttons.RightStick), (pad[(int)melvelinPort.InputAction.WarpRoll], pad[(int)melvelinPort.InputAction.Attack]));
            // Puts the pad back, since later tests share these statics.
            melvelinPort.ResetGamePadControls();
        }

        [Fact]
        public void ResetInTheMouseControlsResetsTheMouseButtonsAndLeavesTheKeys()
        {
            Assert.StartsWith(home, melvelinPort.ConfigDir);
            Sound.silenceFrame = 1;
            // Taken before the reset, to show that the mouse reset leaves the keyboard untouched.
            Keys[] keys = (Keys[])Field<Keys[]>("kbBindings").Clone();
            melvelinPort.UpdateInput(false); // no pad: player one is the keyboard
            melvelinPort.BindMouse(melvelinPort.InputAction.JumpAccept, 2);

            MouseControls mouseControls = new MouseControls();
            // Found by label, so reordering the menu does not break the test. FindIndex gives -1
            // if the label is gone.
            mouseControls.selected = Array.FindIndex(mouseControls.item, i => i.str == "Reset to Defaults");
            mouseControls.Click();

            Assert.Equal(startButtons, Field<int[]>("mBindings"));
            Assert.Equal(keys, Field<Keys[]>("kbBindings"));
        }

        [Fact]
        public void AnArcadeScoreWrittenAtALevelsEndShowsOnItsBoard()
        {
            ModeTests.NewGame();
            // A port from the process id, in steps of 8 from 21000. For example, process 12345
            // gives 21000 + 345 * 8 = 23760. It is set before the board is created.
            Environment.SetEnvironmentVariable("XNA_NET_PORT", (21000 + Environment.ProcessId % 1000 * 8).ToString());
            Game1.leaderBoard = new LeaderBoard();
            Game1.arcade.arcadeMode = Arcade.ArcadeMode.Arcade;
            Game1.arcade.players = 1;
            // Level index 3 is the "arcade level 4" of the comment below. The reads use the same
            // 3.
            Game1.levelMgr.NewLevel(3, LevelManager.ARCADE, true);
            Game1.gamePlayerMgr.gamePlayer[0].score = 4200;
            // 123.5 seconds is 12350 hundredths, and it comes back as "2:03.50" at the end.
            Game1.levelMgr.elapsedTime = 123.5f;

            // The script's "endlevel" on arcade level 4 for one player: its score and time (hundredths) go to the board.
            Game1.hud.EndLevel();
            Stopwatch wait = Stopwatch.StartNew();
            // The write completes away from this loop. The loop waits up to ten seconds for the
            // state to leave Writing, and the assert then needs WriteComplete.
            while (Game1.leaderBoard.state == LeaderBoard.LeaderState.Writing && wait.ElapsedMilliseconds < 10000)
            {
                System.Threading.Thread.Sleep(10);
            }
            Assert.Equal(LeaderBoard.LeaderState.WriteComplete, Game1.leaderBoard.state);

            // As LeaderboardType "arcade (solo)" and LeaderboardLevels' level 4, all players shown; MenuLeaderboard is level 31.
            Game1.menuMgr = (MenuManager)RuntimeHelpers.GetUninitializedObject(typeof(MenuManager));
            Game1.menuMgr.levels = new System.Collections.Generic.Dictionary<int, MenuLevel> { { 31, new MenuLeaderboard() } };
            Game1.leaderBoard.filter = LeaderBoard.FILTER_ALL;
            Game1.leaderBoard.Read(LeaderBoard.LEADER_SOLO_ARCADE_SCORE, 3, 0);
            Game1.leaderBoard.Update();
            Assert.Equal(LeaderBoard.LeaderState.Idle, Game1.leaderBoard.state);
            // Captured once. The time check after the second Read looks at this same array object.
            LeaderEntry[] entries = (LeaderEntry[])typeof(LeaderBoard).GetField("entries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1.leaderBoard);
            Assert.Equal((1, Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[0].Gamertag, 4200L),
                (Game1.leaderBoard.entryCount, entries[0].name.ToString(), entries[0].score));

            // E (ToggleYOption): the times of the level.
            Game1.leaderBoard.Read(LeaderBoard.LEADER_SOLO_ARCADE_TIME, 3, 0);
            Game1.leaderBoard.Update();
            Assert.Equal("2:03.50", entries[0].time.ToString());
        }

        [Fact]
        public void AnAchievementAwardedAtThePrisonersFirstLevelsEndIsKeptAmongTheGamersAchievements()
        {
            ModeTests.NewGame();
            Game1.menuMgr = (MenuManager)RuntimeHelpers.GetUninitializedObject(typeof(MenuManager));
            Game1.menuMgr.levels = new System.Collections.Generic.Dictionary<int, MenuLevel> { { (int)MenuManager.LevelTitle.LevelOnePlayer, new LevelOnePlayer() } };
            // The menus' scene pictures, loaded since the game's start; level one's end puts the menus back over them.
            System.Collections.IDictionary pictures = (System.Collections.IDictionary)typeof(SceneEdit.scene.SceneMgr)
                .GetField("textures", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1.sceneMgr);
            // The IDictionary indexer adds or replaces, so both names exist afterwards with no
            // picture behind them.
            pictures["title"] = pictures["menu"] = null;
            Game1.levelMgr.NewLevel(0, LevelManager.WELNOVO_CAMPAIGN, true);

            // The script's "endlevel", then the stats until the player presses jump: level one's end opens LevelOnePlayer.
            Game1.hud.EndLevel();
            EndLevel endLevel = (EndLevel)typeof(HUD).GetField("endLevel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1.hud);
            // realTime is a static shared with every other test, which is why it goes back to 0
            // after the two updates.
            typeof(Game1).Assembly.GetType("IxdaRo.FMan").GetField("realTime").SetValue(null, 6f);
            Game1.character[0].charKeys.keyJump = true;
            endLevel.Update();
            // The second update is the one that passes the stats, as in ModeTests.
            endLevel.Update();
            typeof(Game1).Assembly.GetType("IxdaRo.FMan").GetField("realTime").SetValue(null, 0f);

            // As PlayerAchievements reads back what the gamer has earned.
            SignedInGamer gamer = Gamer.SignedInGamers[0];
            // A null callback and state; EndGetAchievements waits for the call begun with them.
            Assert.Contains(gamer.EndGetAchievements(gamer.BeginGetAchievements(null, null)), a => a.Key == "ACHIEVEMENT_01" && a.IsEarned);
        }

        [Fact]
        public void HelpAndOptionsOpenedFromThePauseMenuHasItsCreditsTurnedOff()
        {
            Sound.silenceFrame = 1;
            melvelinPort.UpdateInput(false); // no pad: the keyboard owns the menus, help & options lists "mouse" too
            Game1.menuMgr = (MenuManager)RuntimeHelpers.GetUninitializedObject(typeof(MenuManager));
            Game1.menuMgr.levels = new System.Collections.Generic.Dictionary<int, MenuLevel> { { 34, new HelpAndOptions() } };

            PauseMenu pauseMenu = new PauseMenu();
            // Picked by label, so the test does not depend on where the item sits in the pause
            // menu.
            pauseMenu.selected = Array.FindIndex(pauseMenu.item, i => i.str == "help & options");
            pauseMenu.Click();

            // 34 is the key under which HelpAndOptions was registered above.
            MenuItem[] items = Game1.menuMgr.levels[34].item;
            Assert.Contains(items, i => i.str == "mouse");
            Assert.False(Array.Find(items, i => i.str == "credits").enabled);
        }
    }
}
