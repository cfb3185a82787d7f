/*
 * Each update sets the AI's charger flag and its job to JOB_KILL_MYSELF.
 */
using IxdaRo.chars;

namespace IxdaRo.ai {
	public class KillMyself : AIType {

		override public void Update(AI ai, Character[] c) {
			ai.charger = true;
			ai.job = AI.JOB_KILL_MYSELF;
		}
	}
}
