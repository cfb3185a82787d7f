/*
 * Prebuilds tables of StringBuilder text so the HUD can show counts and times by indexing instead
 * of building strings each frame. Every table except comboStr stays null until Init runs.
 */
using System.Text;

namespace IxdaRo.hud
{
	public class HUDStrings
	{
		public static StringBuilder[] hitsStr;
		public static StringBuilder[] killsStr;
		public static StringBuilder comboStr = new StringBuilder(WelnovoText.c_combo);
		public static StringBuilder[] comboCapStr;
		public static StringBuilder[] timeStr;
		public static StringBuilder nullString;
		
		public static void Init()
		{
			// Entries cover counts 0 through 9999; a larger index is out of range.
			hitsStr = new StringBuilder[10000];
			for(int i=0; i<hitsStr.Length; i++)
			{
				hitsStr[i] = new StringBuilder(i.ToString() + " " + WelnovoText.hits);
			}
			
			// Covers kill counts 0 through 99 only.
			killsStr = new StringBuilder[100];
			for(int i=0; i<killsStr.Length; i++)
			{
				killsStr[i] = new StringBuilder("+ " + i.ToString() + " " + WelnovoText.kills);
			}

			nullString = new StringBuilder("--:--");
			
			comboCapStr = new StringBuilder[] {
				new StringBuilder(WelnovoText.c_combo),
				new StringBuilder(WelnovoText.c_awesome),
				new StringBuilder(WelnovoText.c_sick),
				new StringBuilder(WelnovoText.c_heavy),
				new StringBuilder(WelnovoText.c_epic),
				new StringBuilder(WelnovoText.c_hardcore),
				new StringBuilder(WelnovoText.c_twisted),
				new StringBuilder(WelnovoText.c_intense),
				new StringBuilder(WelnovoText.c_manic),
				new StringBuilder(WelnovoText.c_insane),
				new StringBuilder(WelnovoText.c_monstrous),
				new StringBuilder(WelnovoText.c_psychotic),
				new StringBuilder(WelnovoText.c_ultimate)
			};

			// This gives 30 x 60 = 1800 entries, indexed by minutes*60+seconds, which equals the
			// total seconds. For example, 125 seconds maps to index 125, "2:05", and anything past
			// 29:59 is out of range.
			int timeMax = 30;
			int timeMulti = 60;

			timeStr = new StringBuilder[timeMax*timeMulti];
			for(int min=0; min<timeMax; min++)
			{
				for(int sec=0; sec<timeMulti; sec++)
				{
					// Seconds below 10 get a leading zero; minutes are not padded.
					timeStr[(min*timeMulti) + sec] = new StringBuilder(min.ToString() + ":" + (sec<10 ? "0" + sec.ToString():sec.ToString()));
				}
			}
		}
	}
}
