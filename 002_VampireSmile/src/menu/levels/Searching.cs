/*
 * Shows a waiting screen while a network session search runs, and moves on when the search ends or
 * takes too long. While active, each Update checks whether the session state has gone back to
 * None. If so, it fills the game-list menu with one entry per found session, labelled by the host
 * gamertag, followed by a spacer and a back item. A timeout counter also grows each frame; once it
 * passes 20 the session is disposed and the player returns to the multiplayer-type menu with a
 * failure message.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using IxdaRo.menu.msgs;

namespace IxdaRo.menu.levels {
	public class Searching : MenuLevel {
		private const string BACK = "_back";

		public Searching() {
			heading = new StringBuilder(WelnovoText.searching);
			searching = true;
			item = new MenuItem[1]
			{
				new MenuItem("_back", WelnovoText.back)
			};
			sceneLoc = SceneLoc.Moon;
			mapScrollGoal = new Vector2(957f, 931f);
			orig = new Vector2(500f, 140f);
			glowGoal = new Vector2(0.7f, 0.6f);
			sceneLoc = SceneLoc.Moon;
		}

		public override void Update() {
			if (active) {
				if (Game1.netSession.state == netplay.NetSession.State.None) {
					active = false;
					MenuLevel menuLevel = Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ListGames];
					menuLevel.active = true;
					// Found sessions fill indices 0 to Count-1 and the spacer and back item take
					// the last two slots; with no sessions the list holds only those two.
					menuLevel.item = new MenuItem[Game1.netSession.availableSessions.Count + 2];
					menuLevel.item[menuLevel.item.Length - 1] = new MenuItem("_back", WelnovoText.back);
					menuLevel.item[menuLevel.item.Length - 2] = new MenuItem(null, "");
					for (int i = 0; i < Game1.netSession.availableSessions.Count; i++) {
						menuLevel.item[i] = new MenuItem(" ", Game1.netSession.availableSessions[i].HostGamertag);
					}
				}
				// Adds FMan.realTime on each active frame; once the total passes 20 the search is
				// abandoned.
				Game1.netSession.timeOut += FMan.realTime;
				if (Game1.netSession.timeOut > 20f) {
					Game1.netSession.Dispose();
					active = false;
					Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MultiplayerType].active = true;
					Game1.menuMgr.messageMgr.AddMsg(WelnovoText.quickFindFailed, WelnovoText.returningToMultiplayer1, WelnovoText.returningToMultiplayer2);
				}
			}
			base.Update();
		}

		public override void Click() {
			string str = item[selected].str;
			// Back returns to the XBLA menu, the same target as Cancel.
			if (str != null && str == "_back") {
				active = false;
				Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;
			}
			base.Click();
		}

		public override void Cancel() {
			active = false;
			Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;
			base.Cancel();
		}
	}
}
