/*
 * Drives level features through Game1's static managers: the inventory, the shop, kill rewards, a
 * tutorial, cutscenes, a guitar solo, the eight-bit game and the combo score. Each test first
 * calls NewLevel to replace every manager and character, so no state carries over from another
 * test. It then sets the flags it needs and calls a feature's entry point the way the game would.
 * Frames sets FMan's frame and real time, runs an update a given number of times, then sets both
 * times back to zero. Private members are reached through reflection: SpriteManager's addSprite
 * array shows which sprites were queued, and PlayerSolo.PlayNote presses notes.
 */
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using IxdaRo;
using IxdaRo.arcade;
using IxdaRo.audio;
using IxdaRo.chars;
using IxdaRo.eightbit;
using IxdaRo.hud;
using IxdaRo.hud.tut;
using IxdaRo.levels;
using IxdaRo.localization;
using IxdaRo.maps;
using IxdaRo.maps.script;
using IxdaRo.netplay;
using IxdaRo.player;
using IxdaRo.player.beads;
using IxdaRo.player.inventory;
using IxdaRo.pet;
using IxdaRo.shop;
using IxdaRo.solo;
using IxdaRo.sprites;
using GuitarEdit.guitar;
using Microsoft.Xna.Framework;
using SceneEdit.scene;
using Xunit;

namespace VampireSmile.Tests
{
    public class LevelFeatureTests
    {
        /// <summary>
        /// FMan is looked up by its full name so that its static timing fields can be set through
        /// reflection.
        /// </summary>
        static readonly System.Type FMan = typeof(Game1).Assembly.GetType("IxdaRo.FMan");

        // Characters with empty bodies and behaviours with their defaults, a quiet sound, a level manager on the given
        // track and no net game.
        internal static void NewLevel(int track)
        {
            MemoryStream emptyDef = new MemoryStream();
            BinaryWriter def = new BinaryWriter(emptyDef);
            // Three zero ints, which each CharDef below reads from the start of the stream.
            def.Write(0); def.Write(0); def.Write(0);
            MemoryStream emptyMeta = new MemoryStream();
            BinaryWriter meta = new BinaryWriter(emptyMeta);
            meta.Write(false); meta.Write(-1);
            // 37 CharDefs, 100 CharMetas and 32 Characters, enough for the indices the tests use:
            // charMeta 62 and 65, and characters up to 6.
            Game1.charDef = new CharDef[37];
            for (int i = 0; i < Game1.charDef.Length; i++)
            {
                // Rewinds the shared stream so that each reader starts at the beginning; otherwise
                // the second read would hit the end of the stream.
                emptyDef.Position = 0;
                Game1.charDef[i] = new CharDef(new BinaryReader(emptyDef));
            }
            Game1.charMeta = new CharMeta[100];
            for (int i = 0; i < Game1.charMeta.Length; i++)
            {
                emptyMeta.Position = 0;
                Game1.charMeta[i] = new CharMeta(new BinaryReader(emptyMeta));
            }
            Game1.character = new Character[32];
            for (int i = 0; i < Game1.character.Length; i++)
                Game1.character[i] = new Character(i);

            // A fixed seed makes every random roll the same on each run.
            Rand.rand = new System.Random(1);
            Sound.silenceFrame = 1f;
            Game1.locs = new LocString();
            Game1.levelMgr = new LevelManager();
            Game1.levelMgr.currentTrack = track;
            Game1.netSession = new NetSession();
            Game1.invCatalog = new InvCatalog();
            Game1.hud = new HUD();
            Game1.beadMgr = new BeadMgr();
            Game1.arcade = new Arcade();
            Game1.gamePlayerMgr = new GamePlayerManager();
            Game1.gameMap = new GameMap();
            Game1.transMgr = new TransitionManager();
            Game1.sceneMgr = new SceneMgr(null);
            Game1.player = new MainPlayer();
            Game1.spriteMan = new SpriteManager();
            GameState.state = GameState.State.Playing;
        }

        /// <summary>
        /// Each call to update sees the same frame time, so n frames of t seconds add up to n × t
        /// seconds, for example 20 × 0.1 = 2 s.
        /// </summary>
        static void Frames(int n, float seconds, System.Action update)
        {
            FMan.GetField("frameTime").SetValue(null, seconds);
            FMan.GetField("realTime").SetValue(null, seconds);
            for (int i = 0; i < n; i++)
                update();
            // Zeroes the timing fields so that code running after the loop sees no time pass.
            FMan.GetField("frameTime").SetValue(null, 0f);
            FMan.GetField("realTime").SetValue(null, 0f);
        }

        [Fact]
        public void TheInventoryOffersTheWeaponsInTheLoadoutsAndThoseTheDishwasherHasReached()
        {
            NewLevel(1);
            Game1.charMeta[5].isDish = true;
            Game1.character[0].exists = true;
            Game1.character[0].charMeta = 5;
            GamePlayer player = Game1.gamePlayerMgr.gamePlayer[0];
            player.highestDishPhase = 2;
            // The loadout holds Dekkentozter, and dish phase 2 accounts for the three other
            // weapons the test expects.
            player.SetLoadout(0, 0, InvCatalog.InvItemName.Dekkentozter, -1);

            // As CharKeys opens it on the inventory key.
            Game1.hud.invMgr.Init(0);

            // Tabs are indexed by the InvTabSection value cast to int.
            InvTab weapons = Game1.hud.invMgr.inv[0].tab[(int)Inv.InvTabSection.LoadOut];
            Assert.Equal(4, weapons.totalItems);
            Assert.Equal(
                new[] { InvCatalog.InvItemName.Dekkentozter, InvCatalog.InvItemName.ShiftBlade, InvCatalog.InvItemName.MeatCleavers, InvCatalog.InvItemName.ViolenceHammer },
                new[] { weapons.items[0].name, weapons.items[1].name, weapons.items[2].name, weapons.items[3].name });
        }

        [Fact]
        public void TheShopSellsWhatTheGoldPaysForAndRefusesWhatItDoesNot()
        {
            NewLevel(0);
            Game1.character[1].exists = true;
            // Player 2 of a game this machine hosts: his keys come from the net, and the shop reads them as they are.
            Game1.netSession.state = NetSession.State.Hosting;
            Game1.gamePlayerMgr.gamePlayer[1].gold = 60f;

            // As CharInput opens it on E facing the shop; its first item is moon bread at 50.
            Game1.hud.shopMgr.InitShop(1);
            Shop shop = Game1.hud.shopMgr.shop[1];
            // 10 frames of 1/30 s let the shop open before the cursor is checked.
            Frames(10, 1f / 30f, shop.Update);
            Assert.Equal(InvCatalog.InvItemName.MoonBread, shop.items[shop.cursor]);

            CharKeys keys = Game1.character[1].charKeys;
            keys.keyJump = true;
            // A single frame with jump held buys the item: 60 - 50 leaves 10 gold and one moon
            // bread.
            Frames(1, 1f / 30f, shop.Update);
            keys.keyJump = false;
            InvTab food = Game1.hud.invMgr.inv[1].tab[(int)Inv.InvTabSection.Food];
            Assert.Equal((10f, 1), (Game1.gamePlayerMgr.gamePlayer[1].gold, food.items[0].count));

            // A fresh press with only 10 gold left must not buy a second bread.
            keys.keyJump = true;
            Frames(1, 1f / 30f, shop.Update);
            Assert.Equal((10f, 1), (Game1.gamePlayerMgr.gamePlayer[1].gold, food.items[0].count));
            // Puts the session back to None so the rest of the test run sees no hosting.
            Game1.netSession.state = NetSession.State.None;
        }

        [Fact]
        public void AZombiesDeathThrowsItsKillerGoldAndTheKillCountsBringHeartsAndAMagicSkull()
        {
            NewLevel(0);
            Game1.player.welnovoPhase = 9;
            Game1.charMeta[17].isZombie = true;
            Character player = Game1.character[0];
            player.exists = true;
            // Both counters start at 1, so this single kill reaches each reward.
            player.charUpdate.killsToHealth = 1;
            player.charUpdate.killsToMagic = 1;
            Character zombie = Game1.character[4];
            zombie.exists = true;
            zombie.charMeta = 17;
            zombie.charUpdate.mhp = 40f;
            zombie.charUpdate.lastHitBy = 0;
            Character guard = Game1.character[5];
            guard.exists = true;
            guard.charMeta = 1;
            guard.charUpdate.mhp = 40f;
            guard.charUpdate.lastHitBy = 0;

            // What the kills hand SpriteManager to add.
            SpriteManager.AddSpriteStruct[] added = (SpriteManager.AddSpriteStruct[])typeof(SpriteManager)
                .GetField("addSprite", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1.spriteMan);
            zombie.KillMe();
            Assert.Contains(added, a => a.idx == 68 && a.owner == 0 && a.size == 4f);
            Assert.Contains(added, a => a.idx == 73 && a.owner == 0);
            Assert.Contains(added, a => a.idx == 75 && a.owner == 0);
            // Once reached, the counters start again at 7 and 12.
            Assert.Equal((7, 12), (player.charUpdate.killsToHealth, player.charUpdate.killsToMagic));

            // Clears the entries from the zombie's kill so they cannot satisfy the check after the
            // guard dies.
            for (int k = 0; k < added.Length; k++)
                added[k].idx = -1;
            guard.KillMe();
            Assert.DoesNotContain(added, a => a.idx == 68);
            // An ordinary kill queues no entry at index 68 and lowers each counter by one.
            Assert.Equal((6, 11), (player.charUpdate.killsToHealth, player.charUpdate.killsToMagic));

            // A monster whose last hit came from no player (a sprite of owner -1) dies with no killer.
            Character squid = Game1.character[6];
            squid.exists = true;
            squid.charMeta = 65;
            // A last hit from -1 gives no killer, so the counters below stay at 6 and 11.
            squid.charUpdate.lastHitBy = -1;
            squid.KillMe();
            Assert.Equal((6, 11), (player.charUpdate.killsToHealth, player.charUpdate.killsToMagic));
        }

        [Fact]
        public void ATutorialWaitsItsThreeSecondsBeforeAJumpClosesIt()
        {
            NewLevel(5);
            Game1.character[0].exists = true;
            Game1.character[0].charKeys.idx = 0;
            TutManager tutMgr = new TutManager();

            // As the map script's "tut move"; Game1 reads the keys each frame while it shows.
            tutMgr.DoTut("move");
            // Jump is held from the first frame, so only the timer decides when the tutorial
            // closes.
            Game1.character[0].charKeys.keyJump = true;
            // After 20 × 0.1 = 2 s, the held jump has not closed it yet.
            Frames(20, 0.1f, tutMgr.Update);
            Assert.True(tutMgr.active);
            // 11 more frames make 3.1 s in all, past three seconds, so the held jump now closes
            // it.
            Frames(11, 0.1f, tutMgr.Update);
            Assert.False(tutMgr.active);
        }

        [Fact]
        public void ACutsceneOverTheGameIgnoresJumpWhileItFadesInThenAJumpSkipsIt()
        {
            NewLevel(0);
            Game1.character[0].exists = true;
            Game1.character[0].charKeys.idx = 0;
            // One scene of one layer, its colour ("master") keyed at 0 and 2 s.
            string path = Path.GetTempFileName();
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // The file holds one scene with one layer, and each of its two keyframes holds the
                // layer's values; the keyframe times, 2f × k, come to 0 and 2 s.
                w.Write(2f); w.Write(1); w.Write(1); w.Write("master"); w.Write(2);
                for (int k = 0; k < 2; k++)
                {
                    w.Write("master");
                    w.Write(0f); w.Write(0f); w.Write(1f);
                    w.Write(1f); w.Write(1f); w.Write(1f); w.Write(1f);
                    w.Write(0f); w.Write(1f); w.Write(1f);
                    w.Write(2f * k); w.Write(true);
                }
            }

            // As the map script's "transscene": a jump in the fade-in (1 s) does nothing, one after it skips.
            Game1.sceneMgr.TransPlay(path);
            Game1.character[0].charKeys.keyJump = true;
            // 8 × 0.1 = 0.8 s is still within the 1 s fade-in, so the held jump changes nothing
            // and the scene keeps playing over the game.
            Frames(8, 0.1f, Game1.sceneMgr.Update);
            Assert.True(Game1.sceneMgr.playing && Game1.sceneMgr.overlay);
            // At 1.2 s the fade-in is over and the held jump skips the scene.
            Frames(4, 0.1f, Game1.sceneMgr.Update);
            Assert.False(Game1.sceneMgr.playing);

            // As "scene": unskipped, it plays to its last keyframe and the level goes on.
            Game1.character[0].charKeys.keyJump = false;
            Game1.sceneMgr.Play(path);
            // At 1.5 s the scene has not reached its last keyframe at 2 s.
            Frames(15, 0.1f, Game1.sceneMgr.Update);
            Assert.True(Game1.sceneMgr.playing);
            // At 2.5 s it has passed the last keyframe, so playback stops.
            Frames(10, 0.1f, Game1.sceneMgr.Update);
            Assert.False(Game1.sceneMgr.playing);
            File.Delete(path);
        }

        [Fact]
        public void ASoloScoresItsHitsAgainstItsMissesAndTheViolinThrowsThatMuchGold()
        {
            NewLevel(0);
            Game1.gameMap.curMap = "open";
            // Creates a Map without running a constructor, so every field keeps its default; the
            // script manager is set by hand below.
            Game1.gameMap.curMapPointer = (Map)RuntimeHelpers.GetUninitializedObject(typeof(Map)); // a map of no walls
            Game1.gameMap.curMapPointer.scriptMgr = new ScriptManager();
            Game1.character[0].exists = true;
            Game1.charMeta[CharMeta.VIOLIN].isViolin = true;
            Game1.spawnMgr = new SpawnManager();
            // SpawnMonster returns the new character's index, which is used later to find the
            // violin's position.
            int violin = Game1.spawnMgr.SpawnMonster(new Vector2(700, 900), 58, "solo");
            Game1.soloMgr = new SoloMgr();
            SoloMgr solo = Game1.soloMgr;
            // A gem of the normal row at beat 4 (100 bpm: a beat each 0.3 s), for A (jump).
            GameSettings.difficulty = 2;
            solo.guitarMgr.bpm = 100;
            // Beat 4 × 0.3 s = 1.2 s, the currentTime set before the presses.
            solo.guitarMgr.nodeRow[1].AddNode(4, Node.Event.A);
            solo.active = true;
            solo.playerSolo[0].Init();

            // Presses as PlayerSolo takes them from melvelinPort: A on the gem's beat hits, B where no gem is misses.
            MethodInfo playNote = typeof(PlayerSolo).GetMethod("PlayNote", BindingFlags.NonPublic | BindingFlags.Instance);
            solo.guitarMgr.currentTime = 1.2f;
            playNote.Invoke(solo.playerSolo[0], new object[] { Node.Event.A, solo.guitarMgr, false });
            playNote.Invoke(solo.playerSolo[0], new object[] { Node.Event.B, solo.guitarMgr, false });
            // One hit and one miss give 1 of 2, the 50 % that turns into 50 below.
            Assert.Equal((1, 1), (solo.playerSolo[0].hitCount, solo.playerSolo[0].missedCount));

            // As the last pose ends it: the HUD shows 50 %, then the violin throws 50 coins' worth of gold.
            solo.Finish();
            Assert.True(Game1.hud.PickupsActive() && Game1.levelMgr.guitarEmpty && !solo.active);
            SpriteManager.AddSpriteStruct[] added = (SpriteManager.AddSpriteStruct[])typeof(SpriteManager)
                .GetField("addSprite", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1.spriteMan);
            // 41 × 0.1 = 4.1 s lets the HUD's pickup display finish before the gold is thrown.
            Frames(41, 0.1f, Game1.hud.Update);
            Assert.False(Game1.hud.PickupsActive());
            // The violin's entry must match the violin's X position and have a size of 50.
            Assert.Contains(added, a => a.idx == 68 && a.size == 50f && a.loc.X == Game1.character[violin].charUpdate.loc.X);
        }

        [Fact]
        public void TheEightBitGameHandsBackToTheLevelOnceItsMonstersAreGone()
        {
            NewLevel(5);
            Game1.petPlayerMgr = new PetPlayerMgr();
            Game1.eightBitGame = new EightBitGame();
            Character player = Game1.character[0];
            player.exists = true;
            // With no key held, the eight-bit game ends only because its monsters run out.
            player.charKeys.idx = -1;           // no key held
            Game1.charMeta[62].isInvalid = true;
            Game1.character[6].exists = true;
            Game1.character[6].charMeta = 62;

            // As GameMap starts it when the invalid's blackout ends; then its 40 monsters are beaten.
            Game1.gameMap.invalidPhase = GameMap.InvalidPhase.Blackout;
            Game1.eightBitGame.Init(0);
            EightBitGame.enabled = true;
            // Zero monsters means the game sees none left to beat and can hand back.
            Game1.eightBitGame.monsters = 0;
            System.Action game1 = () => { if (EightBitGame.enabled) Game1.eightBitGame.Update(); };   // as Game1 runs it
            // After 1.5 s the game is still running.
            Frames(15, 0.1f, game1);
            Assert.True(EightBitGame.enabled);
            // By 2.5 s it has handed back, and the invalid's phase and grab are checked below.
            Frames(10, 0.1f, game1);
            Assert.False(EightBitGame.enabled);
            // Handing back moves the phase to Cem and leaves the player held by character 6, the
            // invalid.
            Assert.Equal((GameMap.InvalidPhase.Cem, 6), (Game1.gameMap.invalidPhase, player.charUpdate.charGrab.grabbedByChar));
        }

        [Fact]
        public void TheHudsComboCountsHitsAndItsScoreBanksTheComboWhenItsTimeRunsOut()
        {
            NewLevel(0);
            GamePlayer player = Game1.gamePlayerMgr.gamePlayer[0];

            // As HitManager counts each blow the player lands (10 points and its damage); Game1 updates the players.
            player.DoHit(20f);
            // A 2 s gap between hits must not end the combo.
            Frames(20, 0.1f, Game1.gamePlayerMgr.Update);
            player.DoHit(20f);
            Frames(20, 0.1f, Game1.gamePlayerMgr.Update);
            // Two hits are counted, but nothing is banked while the combo runs.
            Assert.Equal((2, 0L), (player.comboCount, player.score));
            // 1.1 s more, 3.1 s after the last hit, the combo runs out and its total is banked as
            // 120.
            Frames(11, 0.1f, Game1.gamePlayerMgr.Update);
            Assert.Equal((0, 120L), (player.comboCount, player.score));
        }
    }
}
