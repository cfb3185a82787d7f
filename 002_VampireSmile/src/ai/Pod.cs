/*
 * Whenever the AI's frame drops below zero, this picks a new random job. About 20% are shoot-chase
 * and 40% melee-chase, each drawn from 1–2, and 40% are idle, drawn from 0.1–0.2.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.chars;

namespace IxdaRo.ai
{
    public class Pod : AIType
    {
        public override void Update(AI ai, Character[] c)
        {
            // charger is cleared on every update, whichever branch runs.
            ai.charger = false;
            if (ai.frame < 0)
            {
                float r = Rand.GetRandomFloat(0f, 1f);
                if (r < 0.2f)
                {
                    ai.SetJob(AI.JOB_SHOOT_CHASE, Rand.GetRandomFloat(1f, 2f), c);
                }
                else if (r < 0.6f)
                {
                    ai.SetJob(AI.JOB_MELEE_CHASE, Rand.GetRandomFloat(1f, 2f), c);
                }
                else
                {
                    ai.SetJob(AI.JOB_IDLE, Rand.GetRandomFloat(0.1f, 0.2f), c);
                }
            }
        }

    }
}
