/*
 * Keeps a decaying rumble strength for each of two player slots and pushes it to their controllers
 * on every Update.
 */
using Microsoft.Xna.Framework;

namespace IxdaRo.director
{
    public class RumbleManager
    {
        /// <summary>
        /// Strength per player slot, counting down by frame time to 0.
        /// </summary>
        float[] val = new float[2];


        public RumbleManager()
        {
        }

        public void Update()
        {
            // && binds tighter than ||, so this stops all four controllers in Menu, or while
            // Playing once uberDyingFrame exceeds 1.1, and skips decay.
            if (GameState.state == GameState.State.Menu ||
                GameState.state == GameState.State.Playing
                && MainPlayer.uberDyingFrame > 1.1f)
            {
                for (int i = 0; i < 4; i++)
                {
                    melvelinPort.SetUserVibration(i, 0.0f);
                }
                return;
            }

            for (int i = 0; i < val.Length; i++)
            {
                if (val[i] > 0)
                {
                    val[i] -= FMan.frameTime;
                    if (val[i] < 0)
                    {
                        val[i] = 0;
                    }
                }

                if (Game1.mainPlayer[i] > -1)
                {
                    melvelinPort.SetUserVibration(Game1.mainPlayer[i], val[i]);
                }
            }
        }

        /// <summary>
        /// Keeps the stronger of the current and the requested value. A client only honors slot 1,
        /// mapped to its slot 0; a host ignores slot 1.
        /// </summary>
        public void SetRumble(int idx, float val)
        {
            if (Game1.netSession.IsClient())
            {
                if (idx == 1)
                {
                    idx = 0;
                }
                else
                {
                    return;
                }
            }

            if (Game1.netSession.IsHost())
            {
                if (idx == 1)
                {
                    return;
                }
            }

            if (val > this.val[idx])
            {
                this.val[idx] = val;
            }
        }
    }
}
