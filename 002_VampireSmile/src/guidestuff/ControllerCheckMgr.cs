/*
 * Polls the controller of each local player once per Update and pauses the game when one that read
 * as connected now reads as unplugged, but only during play and when no pause is already up. The
 * connected array keeps the last reading per controller index, so the pause fires on the change
 * itself and not on every frame the controller stays out.
 */
namespace IxdaRo.guidestuff
{
    /// <summary>
    /// Pauses the game when the controller of a playing local player is unplugged.
    /// </summary>
    public class ControllerCheckMgr
    {
        /// <summary>
        /// Last connection reading per controller index (0 to 3); starting at true lets a
        /// controller that is missing from the start pause the game on the first check.
        /// </summary>
        bool[] connected;

        public ControllerCheckMgr()
        {
            connected = new bool[4];
            for (int i = 0; i < connected.Length; i++)
            {
                connected[i] = true;
            }
        }

        internal void Update()
        {
            int players = Game1.GetPlayers(true);
            if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
            {
                // In a network game only the first local player's controller is checked.
                players = 1;
            }

            for (int p = 0; p < players && p < Game1.mainPlayer.Length; p++)
            {
                int idx = Game1.mainPlayer[p];
                if (idx < 0 || idx >= connected.Length)
                {
                    continue;
                }

                bool now = melvelinPort.IsUserConnected(idx);
                if (connected[idx] && !now &&
                    GameState.state == GameState.State.Playing && !Game1.menuMgr.pauseMode)
                {
                    Game1.menuMgr.Pause(p);
                }
                // Stored whether or not a pause happened, so one unplug pauses only once.
                connected[idx] = now;
            }
        }
    }
}
