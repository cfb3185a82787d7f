/*
 * Each update flags the AI as a charger and assigns the air kill-center job.
 */
using IxdaRo.chars;

namespace IxdaRo.ai
{
    public class Murderfly : AIType
    {
        public override void Update(AI ai, Character[] c)
        {
            ai.charger = true;
            ai.job = AI.JOB_AIR_KILL_CENTER;
        }
    }
}
