/*
 * Lists one item per level of the dish campaign, in the order LevelManager holds them, so an
 * item's index is that level's index. Update keeps the world map following the highlighted item
 * while the menu is visible. Click hands the index to MenuManager's outgoing transition, and
 * Cancel returns to the CampaignPlayer level.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.levels;

namespace IxdaRo.menu.levels
{
    // The dishwasher's campaign: pick a level on the "dish" world map (CampaignPlayer reads it and sets track 1).
    public class DishCampaign : MenuLevel
    {
        public DishCampaign()
        {
            heading = new StringBuilder(WelnovoText.selectLevel);

            // The array is sized from the same list the loop then walks, so each level gets
            // exactly one item.
            item = new MenuItem[Game1.levelMgr.levels[LevelManager.DISH_CAMPAIGN].Count];

            int i = 0;
            foreach (Level level in Game1.levelMgr.levels[LevelManager.DISH_CAMPAIGN])
            {
                // The ids are empty because Click goes by the selected index, not the id.
                item[i] = new MenuItem("", level.name);
                i++;
            }

            worldmap = true;
            mapScrollGoal = new Vector2(900, 374);
            orig = new Vector2(600, 200);
            glowGoal = new Vector2(.75f, .3f);
            scrolling = true;
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            //Shadow
            Text.DrawJText(sprite, new Vector2(50, 500) + (1 - alpha) * new Vector2(20, 1f), heading, new Color(1f, 1f, 1f, alpha * .55f), 5, 0);
            Text.DrawJText(sprite, new Vector2(1200, 600) + (1 - alpha) * new Vector2(-20, -1f), heading, new Color(0f, 0f, 0f, alpha * .95f), 5, 2);
            base.DrawHeading(sprite);
        }

        public override void Update()
        {
            // The world map is updated only while the menu is at least partly visible, following
            // the highlighted item.
            if (alpha > 0)
            {
                Game1.worldMapMgr.Update();
                Game1.worldMapMgr.MenuUpdate(selected);
            }

            base.Update();
        }

        public override void Click()
        {
            // Every item is a level of the dish campaign; MenuManager starts it on track 1.
            Game1.menuMgr.transGoal = MenuManager.TransitionGoal.DishCampaign;
            // The selected index is the level's position in the dish campaign list.
            Game1.menuMgr.transGoalLevel = selected;
            Game1.menuMgr.transFrame = 1f;
            Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;

            base.Click();
        }

        public override void Cancel()
        {
            // This level is turned off before CampaignPlayer is turned on, so only one takes
            // input.
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CampaignPlayer].active = true;

            base.Cancel();
        }
    }
}
