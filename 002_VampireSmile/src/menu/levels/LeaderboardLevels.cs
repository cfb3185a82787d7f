/*
 * Menu screen that lists each arcade level so a leaderboard can be picked for it. Its items hold
 * one entry per level in LevelManager.ARCADE order, followed by a blank item and a back item.
 * Choosing a level hides this screen and shows the MenuLeaderboard level, with this screen as its
 * return target. It also asks the leaderboard to read that level's board for the menu owner and
 * titles the board with the level's name.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using IxdaRo;
using IxdaRo.levels;

namespace IxdaRo.menu.levels
{
    // The arcade levels whose board LeaderboardType opened (solo or coop arcade, set there with SetType);
    // item i is arcade level i, so LeaderboardType can preselect the level being played.
    public class LeaderboardLevels : MenuLevel
    {
        private const String BACK = "_back";

        public LeaderboardLevels()
        {
            heading = new StringBuilder(WelnovoText.selectLevel);

            // The two extra slots hold the blank separator and back, which are filled after the
            // loop.
            item = new MenuItem[Game1.levelMgr.levels[LevelManager.ARCADE].Count + 2];
            int i = 0;
            foreach (Level level in Game1.levelMgr.levels[LevelManager.ARCADE])
            {
                item[i] = new MenuItem(level.name, level.name);
                i++;
            }

            item[item.Length - 2] = new MenuItem("", "");
            item[item.Length - 1] = new MenuItem(BACK, WelnovoText.back);

            sceneLoc = SceneLoc.Moon;
            mapScrollGoal = new Vector2(900, 374);
            orig = new Vector2(640, 200);

            glowGoal = new Vector2(0.75f, 0.3f);
            scrolling = true;
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // Two copies of the heading slide into place as alpha rises. At alpha 0.5 the white
            // copy sits 10 right of and 0.5 below (50, 500) at opacity 0.275. At alpha 1 both
            // copies rest at their base points.
            Text.DrawJText(sprite, new Vector2(50, 500) + (1 - alpha) * new Vector2(20, 1), heading, new Color(1, 1, 1, alpha * 0.55f), 5, 0);
            Text.DrawJText(sprite, new Vector2(1200, 600) + (1 - alpha) * new Vector2(-20, -1), heading, new Color(0, 0, 0, alpha * 0.95f), 5, 2);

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
                    MenuLeaderboard lb = (MenuLeaderboard)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard];
                    lb.returnLev = (int)MenuManager.LevelTitle.LeaderBoardLevels;
                    lb.active = true;
                    // Here and on the next line, selected serves as the arcade level index. This
                    // holds because the constructor put level i at item i.
                    Game1.leaderBoard.Read(selected, Game1.menuMgr.GetOwner());
                    lb.heading = new StringBuilder(Game1.levelMgr.levels[LevelManager.ARCADE][selected].name);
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
