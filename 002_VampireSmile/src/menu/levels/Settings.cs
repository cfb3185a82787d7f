/*
 * Shows the video, audio and gameplay options and keeps them in step with melvelinPort, which
 * holds the current values. Init loads the current values into the items before the menu is used.
 * Update pushes the monitor, volume, vibration, pause-on-focus-loss and blood choices on every
 * update while the menu is visible. Video mode changes only take effect when a video item or back
 * is clicked. Both back and Cancel write the settings to the storage entry of the menu's owner.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Text;
using IxdaRo.audio;
using IxdaRo.debug;
using IxdaRo.player;
using IxdaRo.storage;

namespace IxdaRo.menu.levels
{
    public class Settings : MenuLevel
    {
        // ITEMS
        const String MONITOR = "monitor";
        const String WINDOWMODE = "window mode";
        const String RESOLUTION = "resolution";
        const String VSYNC = "vsync";
        const String SFX = "sfx";
        const String BGM = "bgm";
        const String VIBRATION = "vibration";
        const String PAUSEONLOSTFOCUS = "pauseonlostfocus";
        const String BLOOD = "blood";

        const String BACK = "_back";

        public Settings()
        {
            heading = new StringBuilder(WelnovoText.settings);
            // Init, Update and Click all rely on this item order by index: 0 monitor, 1
            // resolution, 2 window mode, 3 vsync, 4 sfx, 5 bgm, 6 vibration, 7 pause on lost
            // focus, 8 blood. Each volume list has 11 steps, so its xSel runs from 0 to 10.
            item = new MenuItem[]
            {
                new MenuItem(MONITOR, melvelinPort.Monitors),
                new MenuItem(RESOLUTION, melvelinPort.GenDisplayList()),
                new MenuItem(WINDOWMODE, new String[]{
                    WelnovoText.pc_fullscreen,
                    WelnovoText.pc_windowed,
                    WelnovoText.pc_borderlesswindowed
                }),
                new MenuItem(VSYNC, new String[]{
                    WelnovoText.pc_vsyncon,
                    WelnovoText.pc_vsyncoff}),
                new MenuItem(SFX, new String[]{
                    WelnovoText.sfx0,
                    WelnovoText.sfx10,
                    WelnovoText.sfx20,
                    WelnovoText.sfx30,
                    WelnovoText.sfx40,
                    WelnovoText.sfx50,
                    WelnovoText.sfx60,
                    WelnovoText.sfx70,
                    WelnovoText.sfx80,
                    WelnovoText.sfx90,
                    WelnovoText.sfx100,}),
                new MenuItem(BGM, new String[]{
                    WelnovoText.bgm0,
                    WelnovoText.bgm10,
                    WelnovoText.bgm20,
                    WelnovoText.bgm30,
                    WelnovoText.bgm40,
                    WelnovoText.bgm50,
                    WelnovoText.bgm60,
                    WelnovoText.bgm70,
                    WelnovoText.bgm80,
                    WelnovoText.bgm90,
                    WelnovoText.bgm100,}),
                new MenuItem(VIBRATION, new String[]{
                    WelnovoText.vibrationon,
                    WelnovoText.vibrationoff}),
                new MenuItem(PAUSEONLOSTFOCUS, new String[]{
                    WelnovoText.pc_pauseonlostfocuson,
                    WelnovoText.pc_pauseonlostfocusoff}),
                new MenuItem(BLOOD, new String[]{
                    WelnovoText.bloodon,
                    WelnovoText.bloodoff}),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back)
            };

            mapScrollGoal = new Vector2(665, 972);
            orig = new Vector2(650, 200);
            glowGoal = new Vector2(0.25F, 0.25F);
            scrolling = true;
            sceneLoc = SceneLoc.Guys;
        }

        public void Init()
        {
            // The resolution list depends on the current monitor, so it is rebuilt before its
            // selection is set. Setting the selection before the rebuild would lose it to the new
            // item.
            item[0].xSel = melvelinPort.CurrentMonitor;

            item[1] = new MenuItem(RESOLUTION, melvelinPort.GenDisplayList());
            item[1].xSel = melvelinPort.CurrentDisplayMode;

            item[2].xSel = melvelinPort.CurrentWindowMode;
            item[3].xSel = melvelinPort.CurrentVSync;
            item[4].xSel = melvelinPort.CurrentSoundVolume;
            item[5].xSel = melvelinPort.CurrentMusicVolume;
            item[6].xSel = melvelinPort.CurrentVibration;
            item[7].xSel = melvelinPort.PauseOnLostFocus;
            item[8].xSel = melvelinPort.CurrentBlood;
        }

        public override void Update()
        {
            if (active && alpha > 0.5F)
            {
                // When the chosen monitor changes, the resolution item is replaced with a list for
                // the new monitor, which discards the previous resolution selection.
                if (melvelinPort.CurrentMonitor != item[0].xSel)
                {
                    melvelinPort.CurrentMonitor = item[0].xSel;
                    item[1] = new MenuItem(RESOLUTION, melvelinPort.GenDisplayList());
                }
                melvelinPort.CurrentSoundVolume = item[4].xSel;
                melvelinPort.CurrentMusicVolume = item[5].xSel;
                melvelinPort.CurrentVibration = item[6].xSel;
                melvelinPort.PauseOnLostFocus = item[7].xSel;
                melvelinPort.CurrentBlood = item[8].xSel;

                // Volumes are stored as steps from 0 to 10 and passed on as fractions, so step 7
                // becomes 0.7 and step 0 becomes 0.
                Sound.UpdateVolume((float)melvelinPort.CurrentSoundVolume / 10);
                Music.UpdateVolume((float)melvelinPort.CurrentMusicVolume / 10);
            }
            base.Update();
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case MONITOR:
                case RESOLUTION:
                case WINDOWMODE:
                case VSYNC:
                    // Clicking any of the four video items applies all four current selections at
                    // once. Moving through these choices without clicking changes nothing on
                    // screen.
                    melvelinPort.ApplyVideoMode(item[0].xSel, item[1].xSel, item[2].xSel, item[3].xSel);
                    break;

                case BACK:
                    melvelinPort.ApplyVideoMode(item[0].xSel, item[1].xSel, item[2].xSel, item[3].xSel);
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
                    // Saves to the storage entry of the menu's owner after the return menu has
                    // been activated.
                    Game1.storageMgr.storage[Game1.menuMgr.GetOwner()].Write(1);
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            // Cancel saves like back does, but it does not call ApplyVideoMode. Video choices that
            // were changed without being clicked are therefore not applied here.
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
            Game1.storageMgr.storage[Game1.menuMgr.GetOwner()].Write(1);

            base.Cancel();
        }
    }
}
