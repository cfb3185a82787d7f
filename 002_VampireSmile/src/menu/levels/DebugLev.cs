/*
 * Builds the debug options menu and copies its choices into DebugManager fields. Each option item
 * holds its labels in order, and Update copies each item's current horizontal choice index (xSel)
 * into the matching field. This makes both the array position of every item and the order of its
 * labels significant. Click handles the one-shot hard unlock and the back item. Back and Cancel
 * both return to the menu this one was reached from: the remote pause menu, the pause menu or the
 * main menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Text;
using IxdaRo.debug;
using IxdaRo.levels;
using IxdaRo.storage;
using IxdaRo.player;

namespace IxdaRo.menu.levels
{
    public class DebugLev : MenuLevel
    {
        // ITEMS
        const String GOD_MODE = "godmode";
        const String SHOW_FPS = "showfps";
        const String HIDE_CHARS = "hidechars";
        const String SHOW_SPRITES = "showsprites";
        const String SHOW_HITRECTS = "showhitrects";
        const String CLICK_ACTION = "clickaction";
        const String LEFTTRIG_ACTION = "lefttrigaction";
        const String STEP_MODE = "stepmode";
        const String MOUSE_ROPE = "mouserope";
        const String THREE_DEE_MODE = "threedeemode";
        const String PERF_MODE = "perfmode";
        const String INSTA_KILL_MODE = "instakillmode";
        const String NO_CLIP_WARP = "noclipwarp";
        const String UNLOCK_ALL = "unlockall";
        const String VIDRECORDMODE = "vidrecordmode";

        /// <summary>
        /// This key is also the label shown for its item, so editing this text changes what the
        /// menu displays.
        /// </summary>
        const String HARD_UNLOCK = "hard unlock";
        const String NETLACKEY = "netlackey";
        const String RESET_ACHIEVES = "resetachieves";

        /// <summary>
        /// Click compares the selected item's key against this value to leave the menu.
        /// </summary>
        const String BACK = "_back";

        /// <summary>
        /// Item order fixes the indices that Update reads. Indices 0 to 14 are the toggles and
        /// choice lists, 15 is hard unlock, 16 is net lackey, 17 is reset achieves, 18 is a blank
        /// spacer and 19 is back.
        /// </summary>
        public DebugLev()
        {
            heading = new StringBuilder("debug");
            // For list-valued items the label index becomes the value. For example, picking "right
            // click: spawn freak" gives xSel 3, and Update casts that to ClickAction value 3. The
            // labels therefore describe the right actions only if each enum follows the same order
            // as its label list.
            item = new MenuItem[]
            {
                new MenuItem(GOD_MODE, new String[]{"god mode: off", "god mode: on"}),
                new MenuItem(SHOW_FPS, new String[]{"show fps: off", "show fps: on", "show fps: history"}),
                new MenuItem(HIDE_CHARS, new String[]{"show characters: on", "show characters: off"}),
                new MenuItem(SHOW_SPRITES, new String[]{"show particle count: off", "show particle count: on", "show particle count: history"}),
                new MenuItem(SHOW_HITRECTS, new String[]{"show hit rects: off", "show hit rects: on"}),
                new MenuItem(CLICK_ACTION, new String[]{"right click: nothing", "right click: spawn transmara", "right click: spawn midengie", "right click: spawn freak", "right click: end level", "right click: enable water", "right click: spawn fore guy", "right click: spawn puppet",
                    "right click: quirk", "right click: spawn swordsman", "right click: goresplode", "right click: doguitar", "right click: spawn invalid", "right click: spawn bigengie", "right click: cycle theme", "right click: spawn box", 
                    "right click: toggle filter", "right click: do pickup", "right click: spawn chef", "right click: spawn yukinpc", "right click: award cheevo", "right click: spawn beatdown", "right click: spawn samurai", 
                    "right click: prison start", "right click: eight bit game", "right click: neko toasty", "right click: dustin terror"}),
                new MenuItem(LEFTTRIG_ACTION, new String[]{"left trig: nothing", "left trig: slow time", "left trig: speed up time", "left trig: zoom", "left trig: data jam"}),
                new MenuItem(STEP_MODE, new String[]{"step mode: off", "step mode: on"}),
                new MenuItem(MOUSE_ROPE, new String[]{"rope test: off", "rope test: on"}),
                new MenuItem(THREE_DEE_MODE, new String[]{"3d mode: off", "3d mode: on"}),
                new MenuItem(PERF_MODE, new String[]{"show perf: off", "show perf: on"}),
                new MenuItem(INSTA_KILL_MODE, new String[]{"instakill: off", "instakill: on"}),
                new MenuItem(NO_CLIP_WARP, new String[]{"noclip warp: off", "noclip warp: on"}),
                new MenuItem(UNLOCK_ALL, new String[]{"unlock all: off", "unlock all: on"}),
                new MenuItem(VIDRECORDMODE, new String[]{"vidrecordmode: off", "vidrecordmode: on"}),
                new MenuItem(HARD_UNLOCK, HARD_UNLOCK),
                new MenuItem(NETLACKEY, new String[]{"net lackey: off", "net lackey: on"}),
                new MenuItem(RESET_ACHIEVES, "reset achieves"),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back)
            };

            // Background placement values for the MenuLevel base. They match the Settings menu's
            // scroll goal and glow goal.
            mapScrollGoal = new Vector2(665, 972);
            orig = new Vector2(800, 200);
            glowGoal = new Vector2(0.25F, 0.25F);
            scrolling = true;
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // Draws the heading twice, as a large dark copy and a fainter light copy. Each copy
            // slides into place as alpha rises to 1. At alpha 0.5 the dark copy sits at (450.5,
            // 40) and the light copy at (1200.5, 510).
            Text.DrawJText(sprite, new Vector2(450, 50) + (1.0f - alpha) * new Vector2(1, -20), heading, new Color(0, 0, 0, alpha * 0.85F), 8F, 0);
            Text.DrawJText(sprite, new Vector2(1200, 500) + (1.0f - alpha) * new Vector2(1, +20), heading, new Color(1, 1, 1, alpha * 0.55F), 5F, 2);
            base.DrawHeading(sprite);
        }

        public override void Update()
        {
            // Fields are only written while this menu is active and more than half faded in. A
            // menu that is mostly faded out does not overwrite DebugManager.
            if (active && alpha > 0.5F)
            {
                // Two-choice items map xSel 1 to true. Multi-choice items are cast straight to
                // their enum, so "show fps: history" becomes StatMode value 2.
                DebugManager.godMode = item[0].xSel == 1;
                DebugManager.showFPS = (DebugManager.StatMode)item[1].xSel;
                DebugManager.hideChars = item[2].xSel == 1;
                DebugManager.showSprites = (DebugManager.StatMode)item[3].xSel;
                DebugManager.showHitRects = item[4].xSel == 1;
                DebugManager.clickAction = (DebugManager.ClickAction)item[5].xSel;
                DebugManager.leftTrigAction = (DebugManager.LeftTrigAction)item[6].xSel;
                DebugManager.stepMode = item[7].xSel == 1;
                DebugManager.ropeTest = item[8].xSel == 1;
                DebugManager.threeDeeMode = item[9].xSel == 1;
                DebugManager.showPerf = item[10].xSel == 1;
                DebugManager.instakill = item[11].xSel == 1;
                DebugManager.noclipwarp = item[12].xSel == 1;
                DebugManager.unlockAll = item[13].xSel == 1;
                DebugManager.videoRecordMode = (item[14].xSel == 1);
                // Index 15 is the hard unlock action, which has no field, so net lackey is read
                // from index 16.
                DebugManager.netLackeyMode = item[16].xSel == 1;
            }

            base.Update();
        }

        public override void Click()
        {
            // Dispatches on the selected item's key. The base class then handles the click in
            // every case, including back.
            switch (item[selected].str)
            {
                case HARD_UNLOCK:
                    // Overwrites every entry of every inner levelData array in player slot 0 with
                    // the same fixed damage, time, score, kill and combo values.
                    for (int j = 0; j < Game1.storageMgr.playerData[0].levelData.Count; j++)
                    {
                        for (int i = 0; i < Game1.storageMgr.playerData[0].levelData[j].levelData.Length; i++)
                        {
                            LevelData levelData = Game1.storageMgr.playerData[0].levelData[j].levelData[i];
                            levelData.damage = 1000;
                            levelData.time = 1000;
                            levelData.score = 100;
                            levelData.kills = 1;
                            levelData.maxCombo = 1;
                        }
                    }
                    // Also raises both phase counters of game player 0 and adds each listed bead,
                    // one call per bead, to inventory 0.
                    Game1.gamePlayerMgr.gamePlayer[0].highestWelnovoPhase = 15;
                    Game1.gamePlayerMgr.gamePlayer[0].highestDishPhase = 10;
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.AchievablesBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.BatBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.BellBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.BoneBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.BrainBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.CatBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.CloudBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.ContrastBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.CrossBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.CrownBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.EyeBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.FlowerBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.GoatBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.GunBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.HacksawBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.HeartBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.IceBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.MathBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.MirrorBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.MoneyBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.PigBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.PlateBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.RobotBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.RocketBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.ShieldBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.SkullBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.SpiderBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.SquidBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.ThreeDeeBead);
                    Game1.hud.invMgr.inv[0].AddBead(InvCatalog.InvItemName.WineBead);
                    break;

                case RESET_ACHIEVES:
                    break;

                case BACK:
                    // Deactivates this menu and activates the one it returns to. In pause mode,
                    // remotePause chooses between the remote pause menu and the local pause menu;
                    // otherwise it goes to the main menu.
                    active = false;
                    if (Game1.menuMgr.pauseMode)
                    {
                        if (Game1.menuMgr.remotePause)
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
                        else
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
                    }
                    else
                    {
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
                    }
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            // Follows the same return path as the back item, so cancelling and choosing back land
            // on the same menu.
            active = false;
            if (Game1.menuMgr.pauseMode)
            {
                if (Game1.menuMgr.remotePause)
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
                else
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
            }
            else
            {
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
            }

            base.Cancel();
        }
    }
}
