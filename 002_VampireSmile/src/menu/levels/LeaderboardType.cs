/*
 * Lets the player pick a leaderboard category. Each choice hides this level, selects a leaderboard
 * type by number on Game1.leaderBoard, sets the filter to 0 and opens a level that shows it.
 * Arcade and speed-run choices open a per-level list, and when opened from pause in the matching
 * track they preselect the current level. Dish challenge and weekly rush open MenuLeaderBoard
 * directly, read it, and set its return level back to this one. Back and Cancel return to remote
 * pause, pause or the main menu, depending on how the menu was entered.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using IxdaRo;

namespace IxdaRo.menu.levels
{
    public class LeaderboardType : MenuLevel
    {
        private const String SOLO_ARCADE = "arcade (solo)";
        private const String COOP_ARCADE = "arcade (coop)";
        private const String DISH_CHALLENGE = "dish challenge";
        private const String TOURNEY = "tourney (solo)";
        private const String WEEKLY_RUSH = "weekly rush";
        private const String DISHWASHER_SPEEDRUN = "speed run (dishwasher)";
        private const String WELNOVO_SPEEDRUN = "speed run (welnovo)";
        private const String BACK = "_back";

        public LeaderboardType()
        {
            heading = new StringBuilder(WelnovoText.leaderboards);

            // The items with empty keys act as spacers; their key matches no case in Click, so
            // selecting one only reaches base.Click.
            item = new MenuItem[]
            {
                new MenuItem(SOLO_ARCADE, WelnovoText.arcadeSolo),
                new MenuItem(COOP_ARCADE, WelnovoText.arcadeCoop),
                new MenuItem("", ""),
                new MenuItem(DISH_CHALLENGE, WelnovoText.dishChallenge),
                new MenuItem(WEEKLY_RUSH, WelnovoText.weeklyRush),
                new MenuItem("", ""),
                new MenuItem(DISHWASHER_SPEEDRUN, WelnovoText.speedRunDishwasher),
                new MenuItem(WELNOVO_SPEEDRUN, WelnovoText.speedRunWelnovo),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back)
            };

            sceneLoc = SceneLoc.Moon;
            mapScrollGoal = new Vector2(675, 772);
            orig = new Vector2(800, 180);

            glowGoal = new Vector2(0.25f, 0.45f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            Text.DrawJText(sprite, new Vector2(450, 50) + (1-alpha) * new Vector2(1, -20), heading, new Color(0, 0, 0, alpha * 0.85f), 8, 0);
            Text.DrawJText(sprite, new Vector2(1200, 500) + (1-alpha) * new Vector2(1, 20), heading, new Color(1, 1, 1, alpha * 0.55f), 5, 2);

            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case SOLO_ARCADE:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardLevels].active = true;
                    // Solo arcade uses type 0 and coop uses type 2, and both open the same
                    // LeaderBoardLevels list.
                    Game1.leaderBoard.SetType(0);
                    Game1.leaderBoard.filter = 0;

                    // When paused in the arcade track, the list opens on the level being played
                    // instead of its previous selection.
                    if (Game1.menuMgr.pauseMode && Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.ARCADE)
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardLevels].selected = Game1.levelMgr.currentLevel;
                    break;

                case COOP_ARCADE:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardLevels].active = true;
                    Game1.leaderBoard.SetType(2);
                    Game1.leaderBoard.filter = 0;

                    if (Game1.menuMgr.pauseMode && Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.ARCADE)
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardLevels].selected = Game1.levelMgr.currentLevel;
                    break;

                case DISH_CHALLENGE:
                    active = false;
                    ((MenuLeaderboard)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard]).returnLev = (int)MenuManager.LevelTitle.LeaderBoardType;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard].active = true;
                    Game1.leaderBoard.SetType(4);
                    Game1.leaderBoard.filter = 0;
                    Game1.leaderBoard.Read(0, 0);
                    // The heading is set to the key string itself, for example "dish challenge",
                    // and not to the localized text.
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard].heading = new StringBuilder(DISH_CHALLENGE);
                    break;

                case WEEKLY_RUSH:
                    active = false;
                    ((MenuLeaderboard)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard]).returnLev = (int)MenuManager.LevelTitle.LeaderBoardType;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard].active = true;
                    // Weekly rush follows the same steps as dish challenge but uses type 5.
                    Game1.leaderBoard.SetType(5);
                    Game1.leaderBoard.filter = 0;
                    Game1.leaderBoard.Read(0, 0);
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard].heading = new StringBuilder(WEEKLY_RUSH);
                    break;

                case DISHWASHER_SPEEDRUN:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderboardSpeedrunDish].active = true;
                    Game1.leaderBoard.SetType(6);
                    Game1.leaderBoard.filter = 0;

                    // Preselection here also requires the dish campaign track and a difficulty
                    // setting of 5.
                    if (Game1.menuMgr.pauseMode && Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.DISH_CAMPAIGN && IxdaRo.player.GameSettings.difficulty == 5)
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderboardSpeedrunDish].selected = Game1.levelMgr.currentLevel;
                    break;

                case WELNOVO_SPEEDRUN:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderboardSpeedrunWelnovo].active = true;
                    // The welnovo speed run uses type 7 and its own level list, and preselects
                    // under the welnovo campaign track.
                    Game1.leaderBoard.SetType(7);
                    Game1.leaderBoard.filter = 0;

                    if (Game1.menuMgr.pauseMode && Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN && IxdaRo.player.GameSettings.difficulty == 5)
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderboardSpeedrunWelnovo].selected = Game1.levelMgr.currentLevel;
                    break;

                case BACK:
                    active = false;

                    // remotePause decides which of the two pause menus to reopen; outside of
                    // pause, the main menu opens.
                    if (Game1.menuMgr.pauseMode)
                    {
                        if (Game1.menuMgr.remotePause)
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
                        else
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
                    }
                    else
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
                    break;
            }
            base.Click();
        }

        /// <summary>
        /// Cancel repeats the routing used by the BACK item.
        /// </summary>
        public override void Cancel()
        {
            active = false;

            if (Game1.menuMgr.pauseMode)
            {
                if(Game1.menuMgr.remotePause)
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
                else
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
            }
            else
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;

            base.Cancel();
        }
    }
}
