/*
 * When the AI's frame timer drops below zero, rolls once and sets a timed chase job: under 0.2
 * shoot (1 to 2), under 0.6 melee (1 to 2), otherwise jump (0.5 to 1).
 */
using Microsoft.Xna.Framework;
using IxdaRo;
using IxdaRo.chars;

namespace IxdaRo.ai
{
	public class SWAT : AIType
	{
		public override void Update(AI ai, Character[] c)
		{
			ai.charger = false;
			if (ai.frame < 0f)
			{
				float roll = Rand.GetRandomFloat(0f, 1f);
				if (roll < 0.2f)
				{
					ai.SetJob(AI.JOB_SHOOT_CHASE, Rand.GetRandomFloat(1f, 2f), c);
					return;
				}
				if (roll < 0.6f)
				{
					ai.SetJob(AI.JOB_MELEE_CHASE, Rand.GetRandomFloat(1f, 2f), c);
					return;
				}
				ai.SetJob(AI.JOB_JUMP_CHASE, Rand.GetRandomFloat(0.5f, 1f), c);
			}
		}
	}
}
