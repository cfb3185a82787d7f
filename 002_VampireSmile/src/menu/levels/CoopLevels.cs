/*
 * Builds a level-select menu listing the co-op campaign levels in LevelManager order, then a blank
 * spacer and a back entry. Picking a level starts the menu's outward transition toward the co-op
 * campaign, with transGoalLevel set to the selected row. Row order must therefore match the
 * campaign list. Back and cancel both return to the co-op difficulty menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using IxdaRo.levels;

namespace IxdaRo.menu.levels
{
    public class CoopLevels : MenuLevel
    {
        const string BACK = "_back";

        public CoopLevels()
        {
            heading = new System.Text.StringBuilder(WelnovoText.selectLevel);

            // The two extra slots hold the spacer and the back entry. Level rows get an empty key,
            // so Click sends them to its default branch.
            item = new MenuItem[Game1.levelMgr.levels[LevelManager.COOP_CAMPAIGN].Count + 2];
            int i = 0;
            foreach (Level level in Game1.levelMgr.levels[LevelManager.COOP_CAMPAIGN])
            {
                item[i] = new MenuItem("", level.name);
                i++;
            }
            item[item.Length - 2] = new MenuItem("", "");
            item[item.Length - 1] = new MenuItem(BACK, WelnovoText.back);

            mapScrollGoal = new Vector2(900, 374);

            orig = new Vector2(600, 200);

            glowGoal = new Vector2(0.75f, 0.3f);

            scrolling = true;
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // The offset shrinks as alpha rises. At alpha 0 this copy sits 20 right of and 1 below
            // (50, 500), and it reaches that point at alpha 1. The black copy slides in from the
            // opposite side.
            Text.DrawJText(sprite, new Vector2(50, 500) + (1f - alpha) * new Vector2(20f, 1f),
                heading, new Color(1, 1, 1, alpha * 0.55f), 5f,
                0);
            Text.DrawJText(sprite, new Vector2(1200, 600) + (1f - alpha) * new Vector2(-20f, -1f),
                heading, new Color(0, 0, 0, alpha * 0.95f), 5f,
                2);

            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CoopDifficulty].active = true;
                    break;
                default:
                    Game1.menuMgr.transGoal = MenuManager.TransitionGoal.CoopCampaign;
                    Game1.menuMgr.transGoalLevel = selected;
                    Game1.menuMgr.transFrame = 1f;
                    Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CoopDifficulty].active = true;

            base.Cancel();
        }
    }
}
