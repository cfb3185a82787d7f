/*
 * Builds the difficulty menu and, on a choice, stores the chosen index as the game difficulty and
 * decides what opens next. The constructor lays out eight items and disables three of them. Click
 * switches on the selected item's string, so the constructor's item strings must match its case
 * labels. In trial mode, or when none of the first five level-data entries of the first player has
 * a first-level score, menu level 19 opens with the welnovo world map; otherwise level 18 opens. A
 * final check may switch level 19 off again and start an outward transition into the campaign
 * instead.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.guidestuff;
using IxdaRo.player;

namespace IxdaRo.menu.levels {
	public class Difficulty : MenuLevel {
		private const string PRETTY_PRINCESS = "pretty princess";

		private const string EASY = "easy";

		private const string NORMAL = "normal";

		private const string NINJA = "ninja";

		private const string SAMURAI = "samurai";

		private const string TOURNEY = "speed run";

		private const string BACK = "_back";

		public Difficulty() {
			heading = new StringBuilder(WelnovoText.selectDifficulty);
			// Item order matters because Click stores the selected index as the difficulty: pretty
			// princess is 0, easy 1, normal 2, ninja 3, samurai 4 and speed run 5, index 6 is an
			// empty spacer and 7 goes back.
			item = new MenuItem[8]
			{
				new MenuItem("pretty princess", WelnovoText.prettyPrincess),
				new MenuItem("easy", WelnovoText.easy),
				new MenuItem("normal", WelnovoText.normal),
				new MenuItem("ninja", WelnovoText.ninja),
				new MenuItem("samurai", WelnovoText.samurai),
				new MenuItem("speed run", WelnovoText.speedRun),
				new MenuItem("", ""),
				new MenuItem("_back", WelnovoText.back)
			};
			// The first item's displayed text is replaced and it is disabled along with samurai
			// and speed run, so the list starts with only easy, normal and ninja selectable.
			item[0].ltext[0] = new StringBuilder("~" + WelnovoText.qqq);
			item[0].enabled = false;
			item[4].enabled = false;
			item[5].enabled = false;
			sceneLoc = SceneLoc.Guys;
			mapScrollGoal = new Vector2(1676f, 607f);
			orig = new Vector2(420f, 170f);
			glowGoal = new Vector2(0.75f, 0.4f);
		}

		public override void DrawHeading(SpriteBatch sprite) {
			// The heading is drawn twice, a faint white copy near the top and a darker centred
			// copy lower down, each offset by (1 - alpha) so it slides into place; at alpha 1 both
			// offsets are zero.
			Text.DrawJText(sprite, new Vector2(0f, 50f) + (1f - alpha) * new Vector2(1f, -20f), heading, new Color(1f, 1f, 1f, alpha * 0.25f), 5f);
			Text.DrawJText(sprite, new Vector2(1000f, 600f) + (1f - alpha) * new Vector2(1f, 20f), heading, new Color(0f, 0f, 0f, alpha * 0.85f), 5f, Text.JUSTIFY_MIDDLE);
			base.DrawHeading(sprite);
		}

		public override void Click() {
			switch (item[selected].str) {
			case "pretty princess":
			case "easy":
			case "normal":
			case "ninja":
			case "samurai":
			case "speed run":
				active = false;
				// The selected index becomes the difficulty, which relies on the item order set in
				// the constructor.
				GameSettings.difficulty = selected;
				// Trial mode skips the save check.
				if (GuideStuff.GetTrial()) {
					Game1.menuMgr.levels[19].active = true;
					Game1.worldMapMgr.Read("welnovo");
					Game1.levelMgr.currentTrack = 0;
				} else if (Game1.storageMgr.playerData[0].levelData[0].levelData[0].score > 0 || Game1.storageMgr.playerData[0].levelData[1].levelData[0].score > 0 || Game1.storageMgr.playerData[0].levelData[2].levelData[0].score > 0 || Game1.storageMgr.playerData[0].levelData[3].levelData[0].score > 0 || Game1.storageMgr.playerData[0].levelData[4].levelData[0].score > 0) {
					// Reached when any of those five entries has a first-level score above zero.
					Game1.menuMgr.levels[18].active = true;
				} else {
					Game1.menuMgr.levels[19].active = true;
					Game1.worldMapMgr.Read("welnovo");
					Game1.levelMgr.currentTrack = 0;
				}
				// When level 19 was chosen and this is a first run at the chosen difficulty, it is
				// switched off and an outward transition to campaign level 0 starts. That holds
				// for difficulty 0 to 3 when the matching entry's score is zero, and always in
				// trial mode. Difficulty 4 or 5 has no score test, so outside trial it stays on
				// level 19.
				if (Game1.menuMgr.levels[19].active && ((GameSettings.difficulty == 0 && Game1.storageMgr.playerData[0].levelData[0].levelData[0].score == 0L) || (GameSettings.difficulty == 1 && Game1.storageMgr.playerData[0].levelData[1].levelData[0].score == 0L) || (GameSettings.difficulty == 2 && Game1.storageMgr.playerData[0].levelData[2].levelData[0].score == 0L) || (GameSettings.difficulty == 3 && Game1.storageMgr.playerData[0].levelData[3].levelData[0].score == 0L) || GuideStuff.GetTrial())) {
					Game1.menuMgr.levels[19].active = false;
					Game1.menuMgr.transGoal = MenuManager.TransitionGoal.WelnovoCampaign;
					Game1.menuMgr.transGoalLevel = 0;
					Game1.menuMgr.transFrame = 1f;
					Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
				}
				break;
			case "_back":
				active = false;
				Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SinglePlayer].active = true;
				break;
			}
			// base.Click runs after the switch for every item, including the blank spacer.
			base.Click();
		}

		public override void Cancel() {
			active = false;
			Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SinglePlayer].active = true;
			base.Cancel();
		}
	}
}
