/*
 * Shows the death menu with continue, restart level and end game. Restart and end game hand off to
 * confirmation menus, while continue starts a transition directly. In a network game the host also
 * tells the session to continue, and a client can use neither continue nor restart.
 */
using System.Text;
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo.gameRender;

namespace IxdaRo.menu.levels
{
    public class YouAreDead : MenuLevel
    {
        const string CONTINUE = "continue";
        const string RESTART_LEVEL = "restart level";
        const string END_GAME = "end game";

        public YouAreDead()
        {
            heading = new StringBuilder(WelnovoText.youAreDead);

            item = new MenuItem[] { new MenuItem(CONTINUE, WelnovoText.continues), new MenuItem(RESTART_LEVEL, WelnovoText.restartLevel), new MenuItem(END_GAME, WelnovoText.endGame) };

            mapScrollGoal = new Vector2(900, 374);
            orig = new Vector2(ScrollManager.screenSize.X / 2, 400);
            glowGoal = new Vector2(.7f, .6f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            Text.DrawJText(sprite, new Vector2(50, 300) + (1 - alpha) * new Vector2(20, 1f), heading, new Color(1f, 1f, 1f, alpha * .35f), 5, 0);
            Text.DrawJText(sprite, new Vector2(1200, 400) + (1 - alpha) * new Vector2(-20, -1f), heading, new Color(0f, 0f, 0f, alpha * .95f), 5, 2);
            base.DrawHeading(sprite);
        }

        public override void Update()
        {
            // Re-evaluated on every update so the enabled state follows the current network role;
            // items 0 and 1 are continue and restart, in constructor order.
            if (Game1.netSession.IsClient())
            {
                item[0].enabled = false;
                item[1].enabled = false;
            }
            else
            {
                item[0].enabled = true;
                item[1].enabled = true;
            }

            base.Update();
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case CONTINUE:
                    // The host broadcasts the continue first and then runs the same local
                    // transition as an offline game; a client does nothing here.
                    if (Game1.netSession.IsHost())
                    {
                        Game1.netSession.netGame.SendContinue(Game1.netSession.session);
                    }
                    if (!Game1.netSession.IsClient())
                    {
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Continue;
                        Game1.menuMgr.transFrame = 1;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    }
                    
                    break;
                case RESTART_LEVEL:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.DeadRestartLevelYouSure].active = true;
                    break;
                case END_GAME:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.DeadEndGameYouSure].active = true;
                    break;
            }

            base.Click();
        }
        /// <summary>
        /// Left empty so cancel input keeps the death menu open until an item is chosen.
        /// </summary>
        public override void Cancel()
        {
            
        }
    }
}
