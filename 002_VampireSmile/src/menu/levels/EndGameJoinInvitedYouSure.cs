/*
 * Confirmation screen for accepting an invitation, warning in two message lines that current
 * progress will be lost. OK ends any host or client session and starts the menu transition out to
 * a menu reset. Cancel, or backing out, reopens the remote pause menu when remotePause is set and
 * otherwise the local one. Both routes then discard the pending invitation through Game1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using System.Text;

using IxdaRo.levels;


namespace IxdaRo.menu.levels
{
    //=============================================================================================//
    public class EndGameJoinInvitedYouSure : MenuLevel
    {
        const string QUIT = "ok";
        const string CANCEL = "cancel";

        public EndGameJoinInvitedYouSure()
        {
            heading = new StringBuilder(WelnovoText.acceptInvitation);
            message = new StringBuilder[2] { new StringBuilder(WelnovoText.youWillLose1), new StringBuilder(WelnovoText.youWillLose2) };
            item = new MenuItem[2] {new MenuItem(QUIT, WelnovoText.ok),
                                    new MenuItem(CANCEL, WelnovoText.cancel)};

            mapScrollGoal = new Vector2(900, 374);
            orig = new Vector2(400, 200);
            glowGoal = new Vector2(0.7f, 0.6f);
        }

        //-------------------------------------------------------------------------------------//
        public override void DrawHeading(SpriteBatch sprite)
        {
            Text.DrawJText(sprite, new Vector2(50, 300) + (1.0f - alpha) * new Vector2(20f, 1f), heading, new Color(1f, 1f, 1f, alpha * 0.35f), 5f);
            Text.DrawJText(sprite, new Vector2(1200, 400) + (1.0f - alpha) * new Vector2(-20f, -1f), heading, new Color(0f, 0f, 0f, alpha * 0.95f), 5f, 2);

            base.DrawHeading(sprite);
        }

        //-------------------------------------------------------------------------------------//
        public override void Click()
        {
            switch (item[selected].str)
            {
                case QUIT:
                    active = false;
                    // The session is disposed only when one is actually running as host or client.
                    if (Game1.netSession.IsClient() || Game1.netSession.IsHost())
                        Game1.netSession.Dispose();
                    // transFrame 1 with mode Out starts the fade-out, and transGoal picks the
                    // reset as its destination once it ends.
                    Game1.menuMgr.transFrame = 1.0f;
                    Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    Game1.menuMgr.transGoal = MenuManager.TransitionGoal.ResetMenu;
                    break;
                case CANCEL:
                    active = false;
                    // remotePause selects which pause menu this screen was opened from, so control
                    // returns to the same one.
                    if (Game1.menuMgr.remotePause)
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
                    else
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
                    DitchInvite();
                    break;
            }
            base.Click();
        }

        //-------------------------------------------------------------------------------------//
        public override void Cancel()
        {
            // Backing out does the same as choosing cancel: it reopens the matching pause menu and
            // drops the invitation.
            active = false;
            if (Game1.menuMgr.remotePause)
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
            else
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
            DitchInvite();
            base.Cancel();
        }

        //-------------------------------------------------------------------------------------//
        void DitchInvite()
        {
            // Forwards to Game1, which holds the invitation state.
            Game1.DitchInvite();
        }
    }
}
