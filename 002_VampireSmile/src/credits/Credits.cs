/*
 * Runs the credit roll after a campaign. Init resets the timer and switches the game state. Update
 * advances the timer each frame until the whole list has scrolled by or a player skips. End
 * unlocks the credits step of an achievement when the roll was watched to the end, then starts the
 * menu transition. In net games only the host decides when the roll ends; it tells the client,
 * whose ClientCreditsEnd then ends the roll there. DrawListOnly serves the credits menu screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using IxdaRo.achievements.cheevos;
using IxdaRo.menu;
using IxdaRo.player;

namespace IxdaRo.credits
{
    /// <summary>
    /// The credit roll after a campaign (GameState.State.Credits), and the list drawn
    /// on the credits menu screen.
    /// </summary>
    public class Credits
    {
        const float CREDIT_SPEED = 80f;
        const float SCREEN_HEIGHT = 720f;
        const float LINE_HEIGHT = 50f;

        private CreditList creditList;
        private float frame;
        private float endFrame;
        private bool ended;

        public Credits()
        {
            creditList = new CreditList();
            // Length of the roll in seconds: the list plus one screen height must pass at
            // CREDIT_SPEED pixels a second. For example, 40 lines give (720 + 2000) / 80 = 34
            // seconds.
            endFrame = (SCREEN_HEIGHT + creditList.GetLines() * LINE_HEIGHT) / CREDIT_SPEED;
        }

        /// <summary>
        /// Starts the roll.
        /// </summary>
        public void Init()
        {
            frame = 0f;
            ended = false;
            GameState.state = GameState.State.Credits;
        }

        public void Update()
        {
            if (ended)
            {
                return;
            }

            // frame stops growing once it reaches endFrame, so a client waiting for the host stays
            // at the end of the list.
            if (frame < endFrame)
            {
                frame += FMan.frameTime;
            }

            // the client's roll ends with the host's
            if (Game1.netSession.IsClient())
            {
                return;
            }

            if (frame >= endFrame)
            {
                End(true);
                return;
            }

            // Presses are ignored until the roll has run for one second.
            if (frame > 1f)
            {
                for (int i = 0; i < Game1.GetPlayers(true) && i < Game1.mainPlayer.Length; i++)
                {
                    if (melvelinPort.GetInputClicked(Game1.mainPlayer[i], melvelinPort.InputAction.PauseConfirm) ||
                        melvelinPort.GetInputClicked(Game1.mainPlayer[i], melvelinPort.InputAction.JumpAccept))
                    {
                        End(false);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The host's roll has ended.
        /// </summary>
        internal void ClientCreditsEnd()
        {
            if (GameState.state != GameState.State.Credits)
            {
                return;
            }
            // The client counts as having watched only if its own roll has also reached the end.
            End(frame >= endFrame);
        }

        private void End(bool watched)
        {
            // ended keeps Update from acting again until Init resets it.
            ended = true;

            // Only a full viewing sets watchCredits on GetAllAchievables, once, for each player
            // holding the AchievablesBead.
            if (watched)
            {
                for (int i = 0; i < Game1.achievementMgr.playerAchievements.Length; i++)
                {
                    if (Game1.beadMgr.beads[i].HasBead(InvCatalog.InvItemName.AchievablesBead))
                    {
                        GetAllAchievables getAll = (GetAllAchievables)Game1.achievementMgr.playerAchievements[i].achievementList[(int)achievements.PlayerAchievements.AchievementName.GetAllAchievables];
                        if (!getAll.watchCredits)
                        {
                            getAll.watchCredits = true;
                            getAll.Unlock(false);
                        }
                    }
                }
            }

            GameState.state = GameState.State.Menu;
            Game1.menuMgr.transFrame = 1f;
            Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;

            // The host sends the end to the client, and each returns to its lobby. A local game
            // goes to EndGame.
            if (Game1.netSession.IsHost())
            {
                Game1.netSession.netGame.SendCreditsEnd(Game1.netSession.session);
                Game1.menuMgr.transGoal = MenuManager.TransitionGoal.HostLobby;
            }
            else if (Game1.netSession.IsClient())
            {
                Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Lobby;
            }
            else
            {
                Game1.menuMgr.transGoal = MenuManager.TransitionGoal.EndGame;
            }
        }

        public void Draw(GraphicsDeviceManager graphics, SpriteBatch sprite)
        {
            graphics.GraphicsDevice.SetRenderTarget(null);
            SpriteTools.BeginAlpha();
            creditList.Draw(sprite, frame, 1f);
            SpriteTools.End();
        }

        /// <summary>
        /// Draws the list alone, scrolled by the credits menu screen.
        /// </summary>
        public void DrawListOnly(SpriteBatch sprite, float scroll, float alpha)
        {
            creditList.Draw(sprite, scroll, alpha, true);
        }
    }
}
