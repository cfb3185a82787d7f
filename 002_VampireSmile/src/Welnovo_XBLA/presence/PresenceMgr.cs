/*
 * Once per second of accumulated frame time, this sets the Xbox Live rich presence text for every
 * signed-in gamer who is not a guest. Each gamer whose PlayerIndex matches a local player slot
 * gets a string built from the menu state, arcade mode, level track, level number and whether a
 * network session is hosted or joined. Gamers who match no slot are shown as idle. The only state
 * kept between calls is the time accumulator, so Update must be called every frame.
 */
using Microsoft.Xna.Framework.GamerServices;
using IxdaRo;

namespace Welnovo_XBLA.presence
{
	public class PresenceMgr
	{
		private const string IDLE = "Idle";
		private const string MAIN_MENU = "Main Menu";
		private const string PREGAME_LOBBY = "In Lobby";
		private const string PRACTICE = "Practice Room";
		private const string DISH_CHALLENGE = "Dish Challenge";
		private const string WELNOVO_CAMPAIGN = "Welnovo: ";
		private const string DISH_CAMPAIGN = "Dishwasher: ";
		private const string SOLO_ARCADE = "Solo Arcade: ";
		private const string COOP_ARCADE = "Co-op Arcade: ";
		private const string COOP_ARCADE_LIVE = "Online Co-op Arcade: ";
		private const string COOP_CAMPAIGN = "Co-op Campaign: ";
		private const string COOP_CAMPAIGN_LIVE = "Online Co-op Campaign: ";
		/// <summary>
		/// Level display names appended to the campaign presence strings, looked up by the level
		/// manager's level number.
		/// </summary>
		private static readonly string[] gameLevels =
		{
			/*  0 */	"Iffenhause Space Prison",
			/*  1 */	"Lunar Wastes",
			/*  2 */	"Omodo Crash",
			/*  3 */	"Omodo's Execution",
			/*  4 */	"The Pit",
			/*  5 */	"Sunken Armory",
			/*  6 */	"Hell Chambers",
			/*  7 */	"Grim Tower",
			/*  8 */	"Land Cruiser Stadium",
			/*  9 */	"Forstadt Lobby",
			/* 10 */	"Aqua Marina",
			/* 11 */	"Justice Summit",
			/* 12 */	"The Stagnant Nightmare"
		};
		/// <summary>
		/// Seconds accumulated since the last presence refresh.
		/// </summary>
		private float updateFrame = 0f;
		public void Update()
		{
			updateFrame += FMan.frameTime;			// update precence every second
			if (updateFrame > 1f)
			{
				// Subtracting instead of zeroing carries the overshoot forward. For example, 1.02
				// leaves 0.02, so refreshes average one per second.
				updateFrame -= 1f;
				int gamers = Gamer.SignedInGamers.Count;
				for (int i = 0; i < gamers; i++)    //get presence for each gamer signed in
				{
					// Guests are skipped completely, so their presence is never set, not even to
					// IDLE.
					if (Gamer.SignedInGamers[i].IsGuest)
						continue;
					// mainPlayer[p] holds the controller index for local player slot p. It is
					// compared as an int against the gamer's PlayerIndex.
					int players = Game1.GetPlayers(true);
					bool foundPlayer = false;
					for (int p = 0; p < players; p++)             //update presence only for local players
					{
						if ((int)Gamer.SignedInGamers[i].PlayerIndex == Game1.mainPlayer[p]) {
							foundPlayer = true;
							// The order of tests decides the string: an unpaused menu comes first,
							// then the arcade modes, the two campaign tracks, the practice tracks,
							// and finally co-op campaign as the fallback. A paused game therefore
							// falls through to the in-game branches.
							if (GameState.state == GameState.State.Menu && !Game1.menuMgr.pauseMode) {
								/* In main menu */
								if (Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.PressStart].active ||
									Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.MainMenu].active) {
									Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(PREGAME_LOBBY);
								} else {
									Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(MAIN_MENU);
								}
							} else if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade) {
								// Arcade levels are shown one-based, so currentLevel 0 gives "Solo
								// Arcade: Level 1". With more than one player, hosting or joining
								// a network session selects the online wording.
								if (Game1.arcade.players == 1) {
									Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(SOLO_ARCADE + "Level " + (Game1.levelMgr.currentLevel +1));
								} else if (Game1.netSession.IsHost() || Game1.netSession.IsClient()) {
									Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(COOP_ARCADE_LIVE + "Level " + (Game1.levelMgr.currentLevel + 1));
								} else {
									Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(COOP_ARCADE + "Level " + (Game1.levelMgr.currentLevel + 1));
								}
							} else if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.DishChallenge) {
								Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(DISH_CHALLENGE);
							} else if (Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN) {
								Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(WELNOVO_CAMPAIGN + gameLevels[Game1.levelMgr.currentLevel]);
							} else if (Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.DISH_CAMPAIGN) {
								Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(DISH_CAMPAIGN + gameLevels[Game1.levelMgr.currentLevel+1]);
							} else if (Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.WELNOVO_PRACTICE || Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.DISH_CHALLENGE) {
								Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(PRACTICE);
							} else if (Game1.netSession.IsHost() || Game1.netSession.IsClient()) {
								Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(COOP_CAMPAIGN_LIVE + gameLevels[Game1.levelMgr.currentLevel + 1]);
							} else {
								Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(COOP_CAMPAIGN + gameLevels[Game1.levelMgr.currentLevel + 1]);
							}
						}
					}
					// Signed-in gamers who match no local player slot are reported as IDLE.
					if (!foundPlayer) {
						Gamer.SignedInGamers[i].Presence.SetPresenceModeStringEXT(IDLE);
					}
				}
			}
		}
	}
}
