using IxdaRo.chars;

namespace IxdaRo.ai
{
	// The AI types by number: AI.type picks one, and AI.Update runs it before the job.
	// Where a type only sets a fixed job, its number is that job's (KillCenter is
	// JOB_KILL_CENTER, ...).
	public static class AICatalog
	{
		public const int EMPTY			= 0;
		public const int SWAT			= 1;
		public const int POD			= 2;
		public const int NEKO			= 3;
		public const int PUPPET			= 4;
		public const int BOX			= 5;
		public const int WELNOVO_PLAYER	= 6;
		public const int LACKEY			= 7;
		public const int KILL_CENTER	= AI.JOB_KILL_CENTER;
		public const int KILL_MYSELF	= AI.JOB_KILL_MYSELF;
		public const int MURDERFLY		= AI.JOB_AIR_KILL_CENTER;

		/// <summary>
		/// Position is the number: aiType[n] must be the type for constant n, so KillCenter,
		/// KillMyself and Murderfly must stay at 8, 9 and 10.
		/// </summary>
		public static AIType[] aiType = new AIType[]
		{
			new AIType(),			// EMPTY: no moves of its own
			new SWAT(),
			new Pod(),
			new Neko(),
			new Puppet(),
			new Box(),
			new WelnovoPlayer(),
			new Lackey(),
			new KillCenter(),
			new KillMyself(),
			new Murderfly()
		};
	}
}
