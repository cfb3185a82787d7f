/*
 * Lists each level of the dish campaign as a menu item. Picking one opens the leaderboard menu for
 * that level, with this menu set as its return target. Back and Cancel both go to the leaderboard
 * type menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Text;

namespace IxdaRo.menu.levels
{
    public class LeaderboardSpeedrunDish : MenuLevel
    {
        // ITEMS
        const String BACK = "_back";

        public LeaderboardSpeedrunDish()
        {
            heading = new StringBuilder(WelnovoText.selectLevel);

            // Two extra slots hold the blank spacer and back. Levels fill indices from 0 in
            // campaign order, so an item's index equals its level's index. With 12 levels, items 0
            // to 11 are levels, 12 is the spacer and 13 is back.
            item = new MenuItem[Game1.levelMgr.levels[IxdaRo.levels.LevelManager.DISH_CAMPAIGN].Count + 2];
            int i = 0;
            foreach (var level in Game1.levelMgr.levels[IxdaRo.levels.LevelManager.DISH_CAMPAIGN])
            {
                // The level name serves as both the key and the label.
                item[i] = new MenuItem(level.name, level.name);
                i++;
            }

            item[item.Length - 2] = new MenuItem("", "");
            item[item.Length - 1] = new MenuItem(BACK, WelnovoText.back);

            sceneLoc = SceneLoc.Guys;
            mapScrollGoal = new Vector2(900, 374);
            orig = new Vector2(600F, 200F);
            glowGoal = new Vector2(0.75F, 0.3F);
            scrolling = true;


        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            Text.DrawJText(sprite, new Vector2(50, 500) + (1.0f - alpha) * new Vector2(20, 1), heading, new Color(1, 1, 1, alpha * 0.55F), 5F, 0);
            Text.DrawJText(sprite, new Vector2(1200, 600) + (1.0f - alpha) * new Vector2(-20, -1), heading, new Color(0, 0, 0, alpha * 0.95F), 5F, 2);
            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardType].active = true;
                    break;
                default:
                    active = false;
                    // returnLev tells the leaderboard menu where to go back to. Read receives the
                    // item index as the level index, so the lookup relies on items and levels
                    // sharing the same order.
                    MenuLeaderboard lb = (MenuLeaderboard)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard];
                    lb.returnLev = (int)MenuManager.LevelTitle.LeaderboardSpeedrunDish;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard].active = true;
                    Game1.leaderBoard.Read(selected, 0);
                    // Replaces the leaderboard heading with the chosen level's name, found by the
                    // same index.
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard].heading = new StringBuilder(Game1.levelMgr.levels[IxdaRo.levels.LevelManager.DISH_CAMPAIGN][selected].name);
                    break;
            }
            base.Click();
        }


        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardType].active = true;
            base.Cancel();
        }
    }
}
