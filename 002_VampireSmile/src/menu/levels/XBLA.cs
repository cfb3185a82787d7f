/*
 * Multiplayer menu for quick match and custom match. Update enables the separator item only while
 * the menu owner is in a party. Quick match switches to the QuickSearching level and starts the
 * search through Game1.netSession.QuickFind. Custom match opens CustomMatch, and Back or Cancel
 * returns to MultiplayerType.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using IxdaRo.menu.msgs;

namespace IxdaRo.menu.levels
{
    public class XBLA : MenuLevel
    {
        const string QUICK_MATCH = "quick match";
        const string CUSTOM_MATCH = "custom match";
        const string BACK = "_back";

        public XBLA()
        {
            heading = new StringBuilder(WelnovoText.multiplayer);
            item = new MenuItem[] {
                new MenuItem(QUICK_MATCH, WelnovoText.quickMatch),
                new MenuItem(CUSTOM_MATCH, WelnovoText.customMatch),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back)
            };
            // DrawHeading overwrites these three values every draw, so they hold only until the
            // first draw.
            mapScrollGoal = new Vector2(957, 931);
            orig = new Vector2(500, 140);
            glowGoal = new Vector2(0.7f, 0.6f);
            sceneLoc = SceneLoc.Demons;
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // Setting these on every draw fixes the scene targets at these values whenever this
            // level is drawn.
            mapScrollGoal = new Vector2(1157, 931);
            orig = new Vector2(600, 140);
            glowGoal = new Vector2(0.9f, 0.6f);

            // Two copies of the heading slide in vertically in opposite directions as alpha rises
            // to 1.
            Text.DrawJText(sprite, new Vector2(450, 50) + (1 - alpha) * new Vector2(1, -20), heading, new Color(0, 0, 0, alpha * 0.85f), 8, 0);
            Text.DrawJText(sprite, new Vector2(1000, 400) + (1 - alpha) * new Vector2(1, 20), heading, new Color(1, 1, 1, alpha * 0.35f), 5, Text.JUSTIFY_RIGHT);
            base.DrawHeading(sprite);
        }

        public override void Update()
        {
            if (active)
            {
                // item[2] is the entry with empty strings, so enabling it adds no action: its str
                // matches no case in Click.
                if (IxdaRo.guidestuff.GuideStuff.IsInParty(Game1.menuMgr.GetOwner()))
                    item[2].enabled = true;
                else
                    item[2].enabled = false;
            }
            base.Update();
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case QUICK_MATCH:
                    // Switches to QuickSearching before QuickFind is called, so the search runs
                    // with that level showing.
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.QuickSearching].active = true;
                    Game1.netSession.QuickFind();
                    break;

                case CUSTOM_MATCH:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CustomMatch].active = true;
                    break;
                    
                case BACK:
                    // Back and Cancel both return to MultiplayerType.
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MultiplayerType].active = true;
                    break;
            }
            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MultiplayerType].active = true;
            
            base.Cancel();
        }
    }
}
