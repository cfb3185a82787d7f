/*
 * Defines the single-player menu page. It lists story, arcade, dish challenge and practice entries
 * plus a back entry, and slides its heading in as the page fades. Choosing an entry hands control
 * to another menu level: the page clears its own active flag and sets that level's flag. Update
 * keeps the challenge entry disabled in trial mode. The story branch sets which difficulty entries
 * are open, from trial state, a debug flag, saved scores and a player unlock, before the
 * difficulty page shows.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.arcade;
using IxdaRo.guidestuff;
using IxdaRo.debug;
using IxdaRo.player;

namespace IxdaRo.menu.levels
{
    public class SinglePlayer : MenuLevel
    {
        /// <summary>
        /// Click matches these keys against item[selected].str, so each must stay equal to the
        /// first string passed to its MenuItem; the second argument is the display text.
        /// </summary>
        private const string STORY = "story mode";
        private const string ARCADE = "arcade mode";
        private const string CHALLENGE = "dish challenge";
        private const string PRACTICE = "practice room";
        private const string BACK = "_back";

        public SinglePlayer()
            : base()
        {
            heading = new StringBuilder(WelnovoText.singlePlayer);
            // Position matters, because Update toggles item[2], the challenge entry. The empty-key
            // items at positions 3 and 5 are spacers whose key matches no case in Click.
            item = new MenuItem[] {
                new MenuItem(STORY, WelnovoText.storyMode),
                new MenuItem(ARCADE, WelnovoText.arcadeMode),
                new MenuItem(CHALLENGE, WelnovoText.dishChallenge),
                new MenuItem("", ""),
                new MenuItem(PRACTICE, WelnovoText.practiceRoom),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back)};
            sceneLoc = SceneLoc.Moon;
            mapScrollGoal = new Vector2(957, 931);
            orig = new Vector2(500, 140);
            glowGoal = new Vector2(.7f, .6f);
        }
        
        public override void DrawHeading(SpriteBatch sprite)
        {
            // Both copies are offset by (1 - alpha) times a vector, so they start 20 pixels above
            // or below their rest points and reach them at alpha 1. At alpha 0.5 the first copy
            // sits at (450.5, 40).
            Text.DrawJText(sprite, new Vector2(450, 50) + (1 - alpha) * new Vector2(1, -20), heading, new Color(0, 0, 0, alpha * .85f), 8, 0);
            Text.DrawJText(sprite, new Vector2(1000, 400) + (1 - alpha) * new Vector2(1, 20), heading, new Color(1, 1, 1, alpha * .35f), 5, 2);
            base.DrawHeading(sprite);
        }

        /// <summary>
        /// This is re-checked on each update while the page is active, so the challenge entry
        /// follows the current trial state rather than a value fixed at construction.
        /// </summary>
        public override void Update() {
            if (active) {
                if (GuideStuff.GetTrial()) {
                    item[2].enabled = false;
                }
                else {
                    item[2].enabled = true;
                }
            }
            base.Update();
        }

        public override void Click()
        {
            // Both indices pick one slot inside each level-data set. immIdx is read from sets 0-3
            // in the story check and sets 1-3 in the practice check; dimIdx is read from sets 6-9.
            int immIdx = 12;
            int dimIdx = 11;
            // A spacer has an empty key and matches no case, so selecting one only runs
            // base.Click.
            switch (item[selected].str)
            {
                case STORY:
                    Game1.arcade.arcadeMode = Arcade.ArcadeMode.Off;
                    active = false;
                    // Items 0, 4 and 5 of the difficulty page are rewritten on every visit by the
                    // branches below, so state from an earlier visit never carries over.
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].active = true;
                    if (GuideStuff.GetTrial()) {
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[0].enabled = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[4].enabled = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[5].enabled = false;
                    }
                    else {
                        if (DebugManager.unlockAll) {
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[0].enabled = true;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[4].enabled = true;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[5].enabled = true;
                        }
                        else {
                            // All three are closed first, then reopened one at a time by the
                            // checks that follow.
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[0].enabled = false;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[4].enabled = false;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[5].enabled = false;
                            // A positive score in any of these eight slots opens items 4 and 5
                            // together. If all eight are zero, both stay closed.
                            if (Game1.storageMgr.playerData[0].levelData[0].levelData[immIdx].score > 0 ||
                                Game1.storageMgr.playerData[0].levelData[1].levelData[immIdx].score > 0 ||
                                Game1.storageMgr.playerData[0].levelData[2].levelData[immIdx].score > 0 ||
                                Game1.storageMgr.playerData[0].levelData[3].levelData[immIdx].score > 0 ||

                                Game1.storageMgr.playerData[0].levelData[6].levelData[dimIdx].score > 0 ||
                                Game1.storageMgr.playerData[0].levelData[7].levelData[dimIdx].score > 0 ||
                                Game1.storageMgr.playerData[0].levelData[8].levelData[dimIdx].score > 0 ||
                                Game1.storageMgr.playerData[0].levelData[9].levelData[dimIdx].score > 0) {
                                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[4].enabled = true;
                                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[5].enabled = true;
                            }
                            // Item 0 depends only on this flag of the first game player, not on
                            // any score.
                            if (Game1.gamePlayerMgr.gamePlayer[0].prettyPrincessUnlock) {
                                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].item[0].enabled = true;
                            }
                        }
                    }
                    break;
                case PRACTICE:
                    // Only sets 1-3 are checked, not set 0. A score in any of them opens the
                    // practice submenu instead of starting play.
                    if (Game1.storageMgr.playerData[0].levelData[1].levelData[immIdx].score > 0 ||
                        Game1.storageMgr.playerData[0].levelData[2].levelData[immIdx].score > 0 ||
                        Game1.storageMgr.playerData[0].levelData[3].levelData[immIdx].score > 0) {
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PracticePlayer].active = true;
                    }
                    else {
                        Game1.arcade.arcadeMode = Arcade.ArcadeMode.Off;
                        GameSettings.difficulty = 2;
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.WelnovoPractice;
                        Game1.menuMgr.transGoalLevel = selected;
                        // Setting frame 1 with mode Out starts the outgoing transition toward the
                        // practice goal. This page stays active on this path, since active is
                        // never cleared here.
                        Game1.menuMgr.transFrame = 1;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    }
                    break;
                case ARCADE:
                    // The arcade and challenge cases differ only in mode and target page; both fix
                    // the player count at 1 before the next page opens.
                    Game1.arcade.arcadeMode = Arcade.ArcadeMode.Arcade;
                    active = false;
                    Game1.arcade.players = 1;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ArcadeLevels].active = true;
                    break;
                case CHALLENGE:
                    Game1.arcade.arcadeMode = Arcade.ArcadeMode.DishChallenge;
                    active = false;
                    Game1.arcade.players = 1;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.DishChallenge].active = true;
                    break;
                case BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
                    break;
            }
            // This runs for every case, spacers included, after the switch has already changed
            // which page is active.
            base.Click();
        }

        public override void Cancel()
        {
            // Cancel returns to the main menu exactly as the back entry does.
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
            base.Cancel();
        }
    }
}
