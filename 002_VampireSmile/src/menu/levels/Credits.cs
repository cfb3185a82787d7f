/*
 * Shows a credits screen with no selectable items. The constructor sets the scrolling, credits and
 * scene placement values, and cancelling hands control back to the help and options level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.menu.levels {
    public class Credits : MenuLevel {

        const string BACK = "_back";

        public Credits()
            : base() {
            // An empty array leaves nothing to select, so Cancel is the only way out.
            item = new MenuItem[0];

            scrolling = true;
            credits = true;
            sceneLoc = SceneLoc.Demons;
            mapScrollGoal = new Vector2(900f, 374f);
            orig = new Vector2(600f, 200f);
            glowGoal = new Vector2(0.75f, 0.3f);
        }

        public override void Click() {
            base.Click();
        }

        public override void Cancel() {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
            base.Cancel();
        }
    }
}
