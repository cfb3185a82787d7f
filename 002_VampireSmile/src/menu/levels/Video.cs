/*
 * Sets up a menu level with a single back item and sends both choosing it and cancelling to the
 * Credits level. Each path clears this level's active flag before activating Credits, then runs
 * the base handler.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.menu.levels
{
    public class Video : MenuLevel
    {
        private const string BACK = "_back";

        public Video()
        {
            heading = new System.Text.StringBuilder("video");
            item = new MenuItem[] {
				new MenuItem(BACK, WelnovoText.back)
            };

            video = true;
            sceneLoc = MenuLevel.SceneLoc.Guys;
            mapScrollGoal = new Vector2(1676, 607);

            orig = new Vector2(420, 470); // set coordinates
            glowGoal = new Vector2(0.75f, 0.4f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // A faint white copy and a dark copy of the heading slide in from opposite offsets as
            // alpha rises to 1.
            Text.DrawJText(sprite, new Vector2(0, 50) + (1 - alpha) * new Vector2(1, -20), heading, new Color(1f, 1f, 1f, alpha * 0.25f), 5, Text.JUSTIFY_LEFT);
            Text.DrawJText(sprite, new Vector2(1000, 600) + (1 - alpha) * new Vector2(1, 20), heading, new Color(0f, 0f, 0f, alpha * 0.85f), 5, Text.JUSTIFY_RIGHT);
            base.DrawHeading(sprite);
        }

        public override void Click() // 4-The player selected an item
        {
            switch (item[selected].str)
            {
                case BACK:
                    active = false;
                    ((MenuLevel)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Credits]).active = true;
                    break;
            }
            base.Click();
        }

        public override void Cancel()
        {
            // Cancel returns to Credits the same way the back item does, so both exits leave the
            // menus in the same state.
            active = false;
            ((MenuLevel)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Credits]).active = true;
            base.Cancel();
        }
    }
}
