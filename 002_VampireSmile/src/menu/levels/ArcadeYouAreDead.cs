/*
 * Builds the two-choice death menu and runs it through MenuLevel. Update turns restart off on a
 * network client before the base update runs. Click either starts the restart transition, with the
 * host first telling the other player, or hands over to the end-game confirmation level. Cancel
 * does nothing, so the player cannot back out of this menu.
 */
using System.Text;
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.menu.levels
{
    // Death in arcade mode (KillManager, CharScript, Arcade's blitz timer): an arcade level has no continue,
    // so it is played again or the game ends through ArcadeDeadEndGameYouSure, which comes back here on cancel.
    public class ArcadeYouAreDead : MenuLevel
    {
        const string RESTART_LEVEL = "restart level";
        const string END_GAME = "end game";

        public ArcadeYouAreDead()
        {
            heading = new StringBuilder(WelnovoText.youAreDead);

            item = new MenuItem[] { new MenuItem(RESTART_LEVEL, WelnovoText.restartLevel), new MenuItem(END_GAME, WelnovoText.endGame) };

            mapScrollGoal = new Vector2(900, 374);
            orig = new Vector2(ScrollManager.screenSize.X / 2, 400);
            glowGoal = new Vector2(.7f, .6f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // Two copies of the heading, a faint white one and a dark one; the (1 - alpha) offset
            // slides them in as the menu fades in: at alpha 0 the first sits 20 pixels right of
            // (50, 300), and at alpha 1 it rests there.
            Text.DrawJText(sprite, new Vector2(50, 300) + (1 - alpha) * new Vector2(20, 1f), heading, new Color(1f, 1f, 1f, alpha * .35f), 5, 0);
            Text.DrawJText(sprite, new Vector2(1200, 400) + (1 - alpha) * new Vector2(-20, -1f), heading, new Color(0f, 0f, 0f, alpha * .95f), 5, 2);
            base.DrawHeading(sprite);
        }

        public override void Update()
        {
            // The host restarts a network game for both players.
            item[0].enabled = !Game1.netSession.IsClient();

            base.Update();
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case RESTART_LEVEL:
                    // The restart is sent before the local transition starts, so a client rejoins
                    // the same restart.
                    if (Game1.netSession.IsHost())
                    {
                        Game1.netSession.netGame.SendRestart(Game1.netSession.session);
                    }
                    Game1.menuMgr.transGoal = MenuManager.TransitionGoal.RestartLevel;
                    Game1.menuMgr.transFrame = 1;
                    Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    break;
                case END_GAME:
                    // This level is turned off before the confirmation level is turned on, so only
                    // one of them takes input at a time.
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ArcadeDeadEndGameYouSure].active = true;
                    break;
            }

            base.Click();
        }

        /// <summary>
        /// Left empty and without base.Cancel(), so the cancel button has no effect here.
        /// </summary>
        public override void Cancel()
        {
            
        }
    }
}
