/*
 * Defines the quit-confirmation menu page with ok and cancel items. Confirming starts an outgoing
 * menu transition, to the upsell screen in trial mode and to quitting otherwise. Cancelling, by
 * the item or by the back action, gives focus back to the main menu level by toggling the active
 * flags of the two levels.
 */
using System.Text;
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.director;
using IxdaRo.guidestuff;

namespace IxdaRo.menu.levels
{
    public class QuitYouSure : MenuLevel
    {
        private const string QUIT = "ok";

        private const string CANCEL = "cancel";

        public QuitYouSure()
        {
            this.heading = new StringBuilder("Quit Game?");
            this.item = new MenuItem[]
            {
                new MenuItem(QUIT, WelnovoText.ok),
                new MenuItem(CANCEL, WelnovoText.cancel)
            };
            this.mapScrollGoal = new Vector2(900f, 374f);
            this.orig = new Vector2(400f, 200f);
            this.glowGoal = new Vector2(0.7f, 0.6f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
			// The heading is drawn twice: a faint white copy on the left and a dark
			// right-justified copy. Each is offset by (20,1) in opposite directions at alpha 0 and
			// slides into place as alpha reaches 1.
			IxdaRo.Text.DrawJText(sprite, new Vector2(50f, 300f) + (1f - this.alpha) * new Vector2(20f, 1f), this.heading, new Color(1f, 1f, 1f, this.alpha * 0.35f), 5f, 0);
			IxdaRo.Text.DrawJText(sprite, new Vector2(1200f, 400f) + (1f - this.alpha) * new Vector2(-20f, -1f), this.heading, new Color(0f, 0f, 0f, this.alpha * 0.95f), 5f, IxdaRo.Text.JUSTIFY_RIGHT);
            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            // The action is chosen by the selected item's key string, not its display text.
            string str = this.item[this.selected].str;
            if (str == QUIT)
            {
                if (GuideStuff.GetTrial())
                {
                    Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Upsell;
                    Game1.menuMgr.transFrame = 1f;
                    Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                }
                else
                {
                    Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Quit;
                    // The quit path also records the selected index as the goal level. transFrame
                    // 1 with mode Out starts the transition.
                    Game1.menuMgr.transGoalLevel = this.selected;
                    Game1.menuMgr.transFrame = 1f;
                    Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                }
            }
            else if (str == CANCEL)
            {
                this.active = false;
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
            }
            base.Click();
        }

        public override void Cancel()
        {
            this.active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
            base.Cancel();
        }
    }
}
