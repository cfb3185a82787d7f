/*
 * Menu level for choosing a campaign. A single portrait item is switched left and right through
 * xSel. Click turns on the matching campaign menu level, loads that campaign's world map and sets
 * the level track. Back and Cancel both hand control to the Difficulty level. Click matches
 * item[selected].str against the PLAYER and BACK ids.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using director;

namespace IxdaRo.menu.levels
{
    public class CampaignPlayer : MenuLevel
    {
        private const string PLAYER = "the dishwasher";
        private const string BACK = "_back";

        public CampaignPlayer()
        {
            heading = new StringBuilder(WelnovoText.selectCampaign);
            // Three items: the campaign portrait, an empty middle item whose empty str matches no
            // case in Click, and back.
            item = new MenuItem[3] { new MenuItem(PLAYER, new string[2]{ WelnovoText.theprisoner, WelnovoText.theDishwasher }, MenuItem.ItemFlag.CampaignPortrait), new MenuItem("", ""), new MenuItem(BACK, WelnovoText.back) };
            sceneLoc = SceneLoc.Smile;
            mapScrollGoal = new Vector2(2176, 407);
            orig = new Vector2(640, 170);
            glowGoal = new Vector2(0.75f, 0.4f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // The heading is drawn twice as large backdrop text, faint white near the top-left and
            // dark near the bottom-right. The (1 - alpha) offsets slide each copy 20 pixels
            // vertically into place as alpha rises to 1.
            Text.DrawJText(sprite, new Vector2(0, 50) + (1.0f - alpha) * new Vector2(1, -20), heading, new Color(1.0f, 1.0f, 1.0f, alpha * 0.25f), 5, 0);
            Text.DrawJText(sprite, new Vector2(1000, 600) + (1.0f - alpha) * new Vector2(1, 20), heading, new Color(0, 0, 0, alpha * 0.85f), 5, 2);
            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case PLAYER:
                    // xSel 0 picks the first portrait option and 1 the second; any other value
                    // only switches this level off.
                    switch (item[selected].xSel)
                    {
                        case 0:
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.WelnovoCampaign].active = true;
                            Game1.worldMapMgr.Read("welnovo");
                            Game1.levelMgr.currentTrack = IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN;
                            break;
                        case 1:
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.DishCampaign].active = true;
                            Game1.worldMapMgr.Read("dish");
                            Game1.levelMgr.currentTrack = IxdaRo.levels.LevelManager.DISH_CAMPAIGN;
                            break;
                    }
                    // This level turns itself off after either choice, leaving the newly activated
                    // campaign level in charge.
                    active = false;
                    break;

                case BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].active = true;
                    break;
            }
            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].active = true;
            
            base.Cancel();
        }
    }
}
