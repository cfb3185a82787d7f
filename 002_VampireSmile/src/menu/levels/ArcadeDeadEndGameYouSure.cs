/*
 * Asks the player to confirm ending the current arcade game. OK disposes the session for a network
 * client, and a host sends everyone back to the lobby and leaves toward HostLobby; otherwise the
 * menu leaves toward EndGame. Choosing cancel or pressing Cancel reopens the ArcadeYouAreDead
 * level.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using IxdaRo;

namespace IxdaRo.menu.levels
{
    public class ArcadeDeadEndGameYouSure : MenuLevel
    {
        /// <summary>
        /// These keys are the first argument of each MenuItem and are matched against
        /// item[selected].str in Click.
        /// </summary>
        private const String QUIT = "ok";
        private const String CANCEL = "cancel";

        public ArcadeDeadEndGameYouSure()
        {
            heading = new StringBuilder(WelnovoText.endCurrentGame);

            message = new StringBuilder[]
            {
                Game1.locs.youWillLose1,
                Game1.locs.youWillLose2
            };

            item = new MenuItem[]
            {
                new MenuItem(QUIT, WelnovoText.ok),
                new MenuItem(CANCEL, WelnovoText.cancel)
            };

            mapScrollGoal = new Vector2(900, 374);

            orig = new Vector2(640, 300);
            glowGoal = new Vector2(0.7f, 0.6f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // The heading is drawn twice, once faint white on the left and once dark on the right.
            // As alpha rises to 1, the (1-alpha) offset shrinks to zero, so both slide into place.
            Text.DrawJText(sprite, new Vector2(50, 300) + (1-alpha) * new Vector2(20 ,1), heading, new Color(1, 1, 1, alpha * 0.35f), 5, 0);
            Text.DrawJText(sprite, new Vector2(1200, 400) + (1-alpha) * new Vector2(-20 ,-1), heading, new Color(0, 0, 0, alpha * 0.95f), 5, 2);

            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case QUIT:
                    active = false;

                    // The client check runs first, and the host check that follows then runs
                    // against the same netSession.
                    if(Game1.netSession.IsClient())
                            Game1.netSession.Dispose();

                    if (Game1.netSession.IsHost())
                    {
                        // These three fields start an outgoing transition from frame 1 toward the
                        // given goal.
                        Game1.menuMgr.transFrame = 1;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.HostLobby;
                        Game1.netSession.netGame.SendBackToLobby(Game1.netSession.session);
                    }
                    else
                    {
                        Game1.menuMgr.transFrame = 1;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.EndGame;
                    }
                    break;

                case CANCEL:
                    // Cancel returns to the ArcadeYouAreDead level instead of just closing this
                    // prompt.
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ArcadeYouAreDead].active = true;
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ArcadeYouAreDead].active = true;
            base.Cancel();
        }
    }
}
