/*
 * Two AI behaviours that pick jobs for the AI they drive. Puppet waits until the current job's
 * frame goes negative and then rolls a new idle or empty job. Box reissues the same Empty job on
 * every update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.chars;
using IxdaRo.director;
using IxdaRo.maps;

namespace IxdaRo.ai
{
    public class Puppet : AIType
    {
        public override void Update(AI ai, Character[] c)
        {
            ai.charger = false;
            if (ai.frame < 0)
            {
                // One roll splits 0..1 into widths 0.2, 0.4 and 0.4: a roll of 0.15 gives Idle2,
                // 0.45 gives Idle1 and 0.8 gives a short Empty job.
                float rand = Rand.GetRandomFloat(0, 1);
                if (rand < 0.2f)
                {
                    ai.SetJob(AI.Job.Boss_Welnovo_Idle2, Rand.GetRandomFloat(1, 2), c);
                }
                else if (rand < 0.6f)
                {
                    ai.SetJob(AI.Job.Boss_Welnovo_Idle1, Rand.GetRandomFloat(1, 2), c);
                }
                else
                {
                    ai.SetJob(AI.Job.Empty, Rand.GetRandomFloat(0.1f, 0.2f), c);
                }
            }
        }
    }

    public class Box : AIType
    {
        public override void Update(AI ai, Character[] c)
        {
            ai.SetJob(AI.Job.Empty, 1, c);
        }
    }
}
