using IxdaRo.chars;

namespace IxdaRo.ai
{
	// Mimics the other player's moves (the debug lackey mode).
	public class Lackey : AIType
	{
		public override void Update(AI ai, Character[] c)
		{
			// Not a charger, unlike the kill types; the job is reassigned every update.
			ai.charger = false;
			ai.job = AI.JOB_BE_A_LACKEY;
		}
	}
}
