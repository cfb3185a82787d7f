/*
 * Works out each frame's time step in seconds and stores it in the static frameTime field, which
 * the fog code and other callers read. Update must run once per frame before anything reads
 * frameTime. It first clamps the elapsed time according to the game state. It then applies at most
 * one slowdown, picked by priority, and finally the lich freakout speed scaling. Slow lets callers
 * ask for slow motion, and AdjustedFrame returns a slower step for a single character.
 */
using Microsoft.Xna.Framework;

namespace IxdaRo
{
    class FMan
    {
        /// <summary>
        /// Upper limit on a Playing step, so a long stall moves gameplay forward by no more than
        /// 1/30 s.
        /// </summary>
        public const float MAX_FRAME_TIME = 1f / 30f;
        public static float frameTime;
        /// <summary>
        /// Raw elapsed seconds for the frame, before any clamping or slowdown.
        /// </summary>
        public static float realTime;
        /// <summary>
        /// Remaining slow-motion budget, counted in slowed seconds.
        /// </summary>
        public static float slowFrame;
        /// <summary>
        /// The step after the slowdowns but before the freakout scaling; it is only written while
        /// freakout mode is on.
        /// </summary>
        public static float freakoutFreeTime;

        /// <summary>
        /// Keeps the larger value, so requests don't add up: Slow(0.3) then Slow(0.2) leaves 0.3.
        /// </summary>
        public static void Slow(float val)
        {
            if(val > slowFrame)
            {
                slowFrame = val;
            }
        }

        public static float AdjustedFrame(int owner)
        {
            // The owner must be an index into Game1.character, so -1 or an out-of-range value
            // falls through to the normal step; at 1/60 a slowed character gets 1/600.
            if (owner > -1 && owner < Game1.character.Length && Game1.character[owner].charUpdate.slow > 0)
            {
                return frameTime / 10;
            }
            else
            {
                return frameTime;
            }
        }

        internal static void Update(GameTime gameTime)
        {
            // Milliseconds is the whole-millisecond part of the TimeSpan, so the result moves in
            // 0.001 s steps.
            float ft = gameTime.ElapsedGameTime.Milliseconds / 1000f;

            realTime = ft;

            // A frame shorter than 1/60 s still counts as a full 1/60 s step.
            if (ft < (1f / 60f))
            {
                ft = (1f / 60f);
            }
            switch (GameState.state)
            {
                case GameState.State.Menu:
                    // With the floor above, the Menu step is always exactly 1/60.
                    if (ft > (1f / 60f))
                    {
                        ft = (1f / 60f);
                    }
                    break;
                case GameState.State.Playing:
                    if (ft > MAX_FRAME_TIME)
                    {
                        ft = MAX_FRAME_TIME;
                    }
                    break;
                case GameState.State.DrawWorldMode:
                    break;
                case GameState.State.Credits:
                    break;
            }

            bool clockWork = false;
            // Only characters 0 and 1 are checked, and magic must lie strictly between 0.9 and 1.
            for (int i = 0; i < 2; ++i)
            {
                if (Game1.character[i].exists && Game1.character[i].charUpdate.magic > 0.9f && Game1.character[i].charUpdate.magic < 1)
                {
                    clockWork = true;
                }
            }  
            
            //everything slow mode
            if (GameState.state == GameState.State.Playing)
            {
                // Only the first true case applies, so clockwork beats trap warp, quake, dying and
                // Slow requests.
                if (clockWork)
                {
                    ft /= 16f;
                }
                else if(Game1.gameMap.trapWarpFrame > 0)
                {
                    ft /= 20f;
                }
                else if (director.QuakeManager.quirkFrame > 0)
                {
                    ft /= 16f;
                }
                else if (MainPlayer.uberDyingFrame >= 1)
                {
                    // This timer advances by the step before the division, so it runs at the
                    // unslowed rate.
                    MainPlayer.uberDyingFrame += ft;
                    ft /= 10;
                }
                else if (slowFrame > 0)
                {
                    ft /= 10;
                    // The budget shrinks by the already divided step: at 1/60 each frame removes
                    // 1/600, so a slowFrame of 0.5 lasts 300 frames, or 5 real seconds.
                    slowFrame -= ft;
                }
            }
            // Runs in every game state and stacks with any slowdown chosen above.
            if(Game1.gameMap.lichFreakoutMode)
            {
                freakoutFreeTime = ft;
                Game1.gameMap.lichFreakoutSpeedyFrame -= ft;
                if(Game1.gameMap.lichFreakoutSpeedyFrame < 0)
                {
                    // Flips between mode 0 (slow phase, 0.1 to 2 s) and mode 1 (fast phase, 0.05
                    // to 0.5 s), with each timer counted down by the step before scaling.
                    Game1.gameMap.lichFreakoutSpeedyMode = 1 - Game1.gameMap.lichFreakoutSpeedyMode;
                    if (Game1.gameMap.lichFreakoutSpeedyMode == 0)
                    {
                        Game1.gameMap.lichFreakoutSpeedyFrame = Rand.GetRandomFloat(0.1f, 2f);
                    }
                    else
                    {
                        Game1.gameMap.lichFreakoutSpeedyFrame = Rand.GetRandomFloat(0.05f, 0.5f);
                    }
                }
                if (Game1.gameMap.lichFreakoutSpeedyMode == 0)
                {
                    // A new factor is drawn every frame, so the step jitters inside the range; in
                    // the fast phase the screen is also brightened.
                    ft *= Rand.GetRandomFloat(0.4f, 0.7f);
                }
                else
                {
                    ft *= Rand.GetRandomFloat(2, 3);
                    director.QuakeManager.SetBright(Rand.GetRandomFloat(0.1f, 0.3f));
                }
            }
 

            FMan.frameTime = ft;
        }
    }
}
