/*
 * Makes the AI always charge and sets its job to the kill-center job.
 */
using IxdaRo.chars;

namespace IxdaRo.ai
{
	public class KillCenter : AIType
	{
		public override void Update(AI ai, Character[] c)
		{
			ai.charger = true;
			ai.job = AI.JOB_KILL_CENTER;
		}
	}
}
