using IxdaRo.chars;

namespace IxdaRo.ai
{
	// Plays Welnovo for a player's character: chases the nearest foe and fights like a player.
	public class WelnovoPlayer : AIType
	{
		public override void Update(AI ai, Character[] c)
		{
			ai.charger = false;
			// Reassigns only when the job was changed or the target is lost; targ < 0 is tested
			// before c[ai.targ] is indexed.
			if (ai.job != AI.JOB_BE_A_WELNOVO || ai.targ < 0 || !c[ai.targ].exists)
			{
				ai.SetJob(AI.JOB_BE_A_WELNOVO, 1f, c);
			}
		}
	}
}
