/*
 * Runs the end-of-level screen. DoEnd snapshots each player's time, kills, combo, score and damage
 * into display strings, exchanges them with the networked peer and submits leaderboard scores.
 * Update and Draw then run a timeline driven by frame. In the Stats phase the screen holds at
 * frame 5 until a jump press (or, on a client, the host's click) moves it to 20; past 22 the
 * records are saved and the game moves on to the world-map transition, credits, a demo reset or
 * the next level. A client waits for ReceiveServerTime before submitting, and ReadEndStuff fills
 * in the remote player's row.
 */
using System;
using System.Text;
using director;
using IxdaRo.arcade;
using IxdaRo.audio;
using IxdaRo.guidestuff;
using IxdaRo.leaderboards;
using IxdaRo.menu.msgs;
using IxdaRo.player;
using IxdaRo.storage;
using IxdaRo.worldmap;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
 

namespace IxdaRo.hud
{
	/// <summary>
	/// Every per-player array holds two slots, indexed by player number. In networked play the host
	/// owns slot 0 and the client owns slot 1.
	/// </summary>
	public class EndLevel
	{
		/// <summary>
		/// Update and Draw both switch on this value. UpdateStatsLevel moves it from Stats to Next
		/// only when arcade mode is off.
		/// </summary>
		public enum EndLevelPhase
		{
			Stats,
			Next //transition to next level
		}
		
		/// <summary>
		/// Timeline counter advanced by FMan.realTime on each Update. Thresholds used below: 0.1
		/// slam sound, 4 host ends the network game, 5 (Stats) or 7 (Next) hold point awaiting a
		/// press, 20 press accepted and fade-out begins, above 22 the screen finishes.
		/// </summary>
		public float frame;
		
		/// <summary>
		/// Set by DoEnd, and while it is true a second DoEnd does not rebuild stats. It is cleared
		/// when the screen hands off to credits, menus or the next level.
		/// </summary>
		public bool active;
		
		/// <summary>
		/// True on a client between DoEnd and ReceiveServerTime, while the host's level time is
		/// awaited before the leaderboard write.
		/// </summary>
		private bool awaitingServerTime;
		
		/// <summary>
		/// Per-player display strings. A slot stays null until a value is set, and DrawLine skips
		/// null slots.
		/// </summary>
		private StringBuilder[] names;
		private StringBuilder[] time;
		private StringBuilder[] kills;
		private StringBuilder[] maxCombo;
		private StringBuilder[] score;
		private StringBuilder[] damage;
		/// <summary>
		/// Raw scores kept for leaderboard writes; the score strings are formatted copies of these.
		/// </summary>
		private long[] lscore;
		
		/// <summary>
		/// Client-side flag standing for the host's continue press. DoEnd clears it, and the update
		/// methods consume it to jump frame to 20.
		/// </summary>
		public bool serverClick;
		
		/// <summary>
		/// Player count captured by DoEnd. DrawLine uses it for column layout and for how many
		/// value slots to draw.
		/// </summary>
		public int players;
		
		private int selected;
		
		/// <summary>
		/// Limits the write-failed popup to once per DoEnd.
		/// </summary>
		private bool alreadyWarned;
		
		/// <summary>
		/// When set, WriteData saves nothing; DoEnd resets it to false.
		/// </summary>
		public bool noSave;
		
		/// <summary>
		/// When set, DoEnd rereads storage slot 0 once, before this level's results can be saved,
		/// then clears it.
		/// </summary>
		public bool readBeforeSave;
		
		/// <summary>
		/// Client click held back while the Guide is visible. UpdateStatsLevel turns it into
		/// serverClick once the Guide closes.
		/// </summary>
		public bool queuedServerClick;
		
		public EndLevelPhase phase;
		
		/// <summary>
		/// Headings drawn by Draw, shared by every instance.
		/// </summary>
		public static StringBuilder levelCompleteStr = new StringBuilder(WelnovoText.e_levelComplete);
		public static StringBuilder timeStr = new StringBuilder(WelnovoText.e_time);
		public static StringBuilder killsStr = new StringBuilder(WelnovoText.e_kills);
		public static StringBuilder maxComboStr = new StringBuilder(WelnovoText.e_maxCombo);
		public static StringBuilder scoreStr = new StringBuilder(WelnovoText.e_score);
		public static StringBuilder damageStr = new StringBuilder(WelnovoText.e_damage);

		private StringBuilder[] mustBeSignedInToSubmit = new StringBuilder[]{
			new StringBuilder(WelnovoText.MustBeSignedInToSubmit1), 
			new StringBuilder(WelnovoText.MustBeSignedInToSubmit2), 
			new StringBuilder(WelnovoText.MustBeSignedInToSubmit3), 
		};
		
		/// <summary>
		/// Two slots per array, so the screen handles at most two players.
		/// </summary>
		public EndLevel()
		{
			this.time = new StringBuilder[2];
			this.kills = new StringBuilder[2];
			this.maxCombo = new StringBuilder[2];
			this.score = new StringBuilder[2];
			this.damage = new StringBuilder[2];
			this.names = new StringBuilder[2];
			this.lscore = new long[2];
		}
		
		/// <summary>
		/// Forwards one player's end stats to the network game; DoEnd makes the same SendEndStuff
		/// call inline.
		/// </summary>
		public void NetWriteEndStuff(int idx, int kills, int maxCombo, long score, int damage)
		{
			Game1.netSession.netGame.SendEndStuff(Game1.netSession.session, idx, kills, maxCombo, score, damage);
		}
		
		/// <summary>
		/// Runs when a level ends. The flag resets and gamer-card labels are redone on every call,
		/// but the stats snapshot, network sends and leaderboard write run only when the screen is
		/// not already active.
		/// </summary>
		public void DoEnd()
		{
			alreadyWarned = false;
			noSave = false;
			// On a client, drops any host click left from an earlier screen so it cannot skip this
			// one.
			if(Game1.netSession.IsClient())
			{
				serverClick = false;
				queuedServerClick = false;
			}
			
			awaitingServerTime = false;
			
			if(readBeforeSave)
			{
				Game1.storageMgr.storage[0].ReadAll();
				readBeforeSave = false;
			}
			
			if(Game1.netSession.IsHost() || Game1.netSession.IsClient())
			{
				// Rebuilt only when both tags are known; otherwise the two labels keep their
				// previous text. Each label is the gamer-card caption with one player's tag in
				// brackets.
				if(Game1.netSession.gamerTag.Length >= 2)
				{
					
					BottomRightMessage.strings[23] = new StringBuilder(WelnovoText.SHOWGAMERCARDCAPS.ToString() + " (" + Game1.netSession.gamerTag[0] + ")");
					BottomRightMessage.strings[24] = new StringBuilder(WelnovoText.SHOWGAMERCARDCAPS.ToString() + " (" + Game1.netSession.gamerTag[1] + ")");
				}
			}
			
			if(!this.active)
			{
				this.active = true;
				this.frame = 0.0f;
				this.phase = EndLevelPhase.Stats;
				
				this.players = Game1.GetPlayers();
				
				int i;
				// CashInCombo runs before the score is read, so any running combo counts toward
				// it.
				for (int player = 0; player < Game1.GetPlayers(); player++)
				{
					Game1.character[player].charUpdate.dyingFrame = 0.0f;
					Game1.gamePlayerMgr.gamePlayer[player].CashInCombo();
					
                    String s = "";
                    // Time is truncated to whole seconds and shown as m:ss. For example, 125.7
                    // gives sec 125, secs 5 padded to "05", and mins 2, so "2:05". Minutes are
                    // neither padded nor capped.
                    int sec = (int)Game1.levelMgr.elapsedTime;
					Game1.gamePlayerMgr.gamePlayer[player].time = Game1.levelMgr.elapsedTime;
					
                    int secs = sec % 60;
                    s = "" + secs;
                    if (secs < 10) s = "0" + s;
                    int mins = sec / 60;
                    s = mins + ":" + s;
					
                    this.time[player] = new StringBuilder(s);
					
					if(Game1.gamePlayerMgr.gamePlayer[player].gamerTag != null)
					{
						this.names[player] = new StringBuilder(Game1.gamePlayerMgr.gamePlayer[player].gamerTag.ToString());
					}
					
					// A host skips slot 1 and a client skips slot 0, because the remote player's
					// kills, combo, damage and score arrive through ReadEndStuff instead. Offline,
					// both slots are filled locally.
					if(!Game1.netSession.IsHost() || player != 1)
					{
						if(!Game1.netSession.IsClient() || player != 0)
						{
							this.kills[player] = new StringBuilder(Game1.gamePlayerMgr.gamePlayer[player].totalKills.ToString());
							this.maxCombo[player] = new StringBuilder(Game1.gamePlayerMgr.gamePlayer[player].maxCombos.ToString());
							this.damage[player] = new StringBuilder(((int)(Game1.gamePlayerMgr.gamePlayer[player].damage)).ToString());
							
							long s2 = Game1.gamePlayerMgr.gamePlayer[player].score;
							// Builds the score right to left, one digit per pass. Every fourth
							// pass inserts a group separator instead of a digit, and the loop
							// stops once the digits run out, so no leading separator appears. For
							// 1234567 the passes give 7, 67, 567, ,567, 4,567 … 1,234,567. Zero is
							// set to "0" directly; a negative score skips the loop and stays
							// empty.
							i = 0;
							String str2 = "";
							
							this.lscore[player] = Game1.gamePlayerMgr.gamePlayer[player].score;
							
							if(s2 == 0) str2 = "0";
							while (s2 > 0)
							{
								
								i++;
								if (i % 4 == 0)
								{
									// The separator depends on Text.language: a space for
									// LANGUAGE_FRANCE, a dot for LANGUAGE_PIGS and a comma
									// otherwise.
									if (Text.language == Text.LANGUAGE_FRANCE)
									{
										str2 = " " + str2;
									}
									else if(Text.language == Text.LANGUAGE_PIGS)
									{
										str2 = "." + str2;
									}
									else
									{
										str2 = "," + str2;
									}
								}
								else
								{
									long r = s2 % 10;
									s2 = s2 / 10;
									str2 = r + str2;
								}
							}
							
							this.score[player] = new StringBuilder(str2);
							
						}
					}
					
					// Each networked side sends only the player it owns (host slot 0, client slot
					// 1). The peer reads it back through ReadEndStuff into the same slot.
					if((Game1.netSession.IsHost() && player == 0) || 
				 	  (Game1.netSession.IsClient() && player == 1))
					{
						Game1.netSession.netGame.SendEndStuff(Game1.netSession.session, player, 
							Game1.gamePlayerMgr.gamePlayer[player].totalKills,
							Game1.gamePlayerMgr.gamePlayer[player].maxCombos,
							Game1.gamePlayerMgr.gamePlayer[player].score,
							(int)Game1.gamePlayerMgr.gamePlayer[player].damage);
					}	
					
				}

				// The host's elapsed time becomes the shared level time, which the client applies
				// in ReceiveServerTime.
				if(Game1.netSession.IsHost())
				{
					Game1.netSession.netGame.SendEndLevelTime(Game1.netSession.session, Game1.levelMgr.elapsedTime);
				}
				
				// A client postpones the leaderboard write until the host time arrives, so it
				// submits the host's time. Host and offline play write immediately.
				if(Game1.netSession.IsClient())
				{
					awaitingServerTime = true;
				}
				else
				{
				    LeaderWrite();
				}
				
			}
			
		}
		
		/// <summary>
		/// Client side: adopts the host's level time and reformats the client's own row (slot 1) as
		/// m:ss, as DoEnd does. It stores that time on the player for WriteData, then performs the
		/// leaderboard write that DoEnd deferred.
		/// </summary>
		public void ReceiveServerTime(float servertime)
		{
			Game1.levelMgr.elapsedTime = servertime;
			
			int player = 1;
			 String s = "";
            int sec = (int)Game1.levelMgr.elapsedTime;
			Game1.gamePlayerMgr.gamePlayer[player].time = Game1.levelMgr.elapsedTime;
			
            int secs = sec % 60;
            s = "" + secs;
            if (secs < 10) s = "0" + s;
            int mins = sec / 60;
            s = mins + ":" + s;
			
            this.time[player] = new StringBuilder(s);
			
			awaitingServerTime = false;
			
			LeaderWrite();
		}
		
		/// <summary>
		/// Submits the run to the leaderboard chosen by arcade mode and player setup. Times are
		/// sent in hundredths: elapsedTime 83.456 gives (long)8345.6 = 8345. With arcade mode off,
		/// only the speedrun difficulty submits, and only for the two tracks listed. Also called
		/// from UpdateStatsLevel to retry a failed write.
		/// </summary>
		private void LeaderWrite()
		{
			switch (Game1.arcade.arcadeMode)
			{
				case Arcade.ArcadeMode.Arcade:
					if(Game1.arcade.players == 1)
					{
			      		Game1.leaderBoard.Write(LeaderBoard.LEADER_SOLO_ARCADE_SCORE, Game1.levelMgr.currentLevel, lscore[0], 
							(long)(Game1.levelMgr.elapsedTime * 100.0f));
					}
					else if(Game1.netSession.IsHost())
					{
			      		Game1.leaderBoard.Write(LeaderBoard.LEADER_COOP_ARCADE_SCORE, Game1.levelMgr.currentLevel, lscore[0], 
							(long)(Game1.levelMgr.elapsedTime * 100.0f));
					}
					else if(Game1.netSession.IsClient())
					{
						// The client submits its own player's score (slot 1), read again after
						// another CashInCombo instead of the DoEnd snapshot.
						Game1.gamePlayerMgr.gamePlayer[1].CashInCombo();
						lscore[1] = Game1.gamePlayerMgr.gamePlayer[1].score;
						
			      		Game1.leaderBoard.Write(LeaderBoard.LEADER_COOP_ARCADE_SCORE, Game1.levelMgr.currentLevel, 
							lscore[1], 
							(long)(Game1.levelMgr.elapsedTime * 100.0f));
					}
					else
					{
			      		// Offline two-player arcade writes one entry carrying both scores, with
			      		// player 1's as the extra argument.
			      		Game1.leaderBoard.Write(LeaderBoard.LEADER_COOP_ARCADE_SCORE, 
								                Game1.levelMgr.currentLevel, 
			                  	  				lscore[0], 
							  					(long)(Game1.levelMgr.elapsedTime * 100.0f),
							  					lscore[1]);
					}
					
					break;
				case Arcade.ArcadeMode.DishChallenge:
					
					// Dish challenge submits player 0's score along with the weapon pair and
					// player setup from level 0 of the dish-challenge track.
					Game1.leaderBoard.WriteDishChallenge(lscore[0], Game1.levelMgr.levels[levels.LevelManager.DISH_CHALLENGE][0].arcadeWeapon[0,0],
						Game1.levelMgr.levels[levels.LevelManager.DISH_CHALLENGE][0].arcadeWeapon[0,1], Game1.levelMgr.levels[levels.LevelManager.DISH_CHALLENGE][0].arcadePlayer[0]);
					break;
				case Arcade.ArcadeMode.Off:
					
		      		if(GameSettings.difficulty == GameSettings.DIFFICULTY_SPEEDRUN)
					{
						switch(Game1.levelMgr.currentTrack)
						{
							case levels.LevelManager.WELNOVO_CAMPAIGN:
				      			Game1.leaderBoard.Write(LeaderBoard.LEADER_TOURNEY_WELNOVO, 
			                  		  					Game1.levelMgr.currentLevel, 
			                  	  						lscore[0], 
							  							(long)(Game1.levelMgr.elapsedTime * 100.0f));
							break;
							case levels.LevelManager.DISH_CAMPAIGN:
				      			Game1.leaderBoard.Write(LeaderBoard.LEADER_TOURNEY_DISH, 
			                  		  					Game1.levelMgr.currentLevel, 
			                  	  						lscore[0], 
							  							(long)(Game1.levelMgr.elapsedTime * 100.0f));
							break;
						}

					}
					
					break;
			}
		}
		
		/// <summary>
		/// Saves best results unless noSave is set or a dish challenge is running. Each networked
		/// side saves only the player it owns, into storage slot 0; offline, player i goes to
		/// storage slot i. Returns true when the summed write results are positive.
		/// </summary>
		private bool WriteData()
		{
			if(noSave) return false;
			
			if(Game1.arcade.arcadeMode == Arcade.ArcadeMode.DishChallenge) return false;
			
			int wrote = 0;
			if(Game1.netSession.IsHost())
			{
				wrote += WritePlayerData(0, 0);
			}
			else if(Game1.netSession.IsClient())
			{
				wrote += WritePlayerData(1, 0);
			}
			else //same guide
			{
				int players = Game1.GetPlayers();
				for(int i = 0; i < players; i++)
				{
					wrote += WritePlayerData(i, i);
				}
			}
	

			return wrote > 0;
		}
		
		private int WritePlayerData(int player, int storage)
		{
			// Merges this run into the stored record for the current level on the track picked by
			// difficulty, keeping the best of each stat. It then writes the storage slot and
			// returns that result.
			PlayerLevelData.LevelTrack track = PlayerLevelData.GetTrackFromDifficulty(Game1.levelMgr.currentTrack, GameSettings.difficulty);
			
			LevelTrackData trackData = Game1.storageMgr.playerData[player].levelData[(int)track];
			LevelData levelData = trackData.levelData[Game1.levelMgr.currentLevel];
			
			// A stored time of zero or less means there is no record yet, so damage is taken as it
			// is. This check must run before SetTime, because once the time is set the
			// empty-record test no longer holds.
			if(Game1.gamePlayerMgr.gamePlayer[player].damage < levelData.damage || levelData.time <= 0.0f) 
			{
				levelData.damage = Game1.gamePlayerMgr.gamePlayer[player].damage;
			}
			if(Game1.gamePlayerMgr.gamePlayer[player].time < levelData.time || levelData.time <= 0.0f) 
				levelData.SetTime(Game1.gamePlayerMgr.gamePlayer[player].time);
			// Score, combo and kills keep the higher value, while damage and time keep the lower.
			if(Game1.gamePlayerMgr.gamePlayer[player].score > levelData.score) levelData.score = Game1.gamePlayerMgr.gamePlayer[player].score;
			if(Game1.gamePlayerMgr.gamePlayer[player].maxCombos > levelData.maxCombo) levelData.maxCombo = Game1.gamePlayerMgr.gamePlayer[player].maxCombos;
			if(Game1.gamePlayerMgr.gamePlayer[player].totalKills > levelData.kills) levelData.kills = Game1.gamePlayerMgr.gamePlayer[player].totalKills;
			
			return Game1.storageMgr.storage[storage].Write(0);
			
		}
		
		/// <summary>
		/// Advances the timeline and runs the current phase. pframe keeps the value from before the
		/// step, so phase code can fire one-shot events exactly when a threshold is crossed, such
		/// as the slam as frame passes 0.1.
		/// </summary>
		public void Update()
		{	
			
			float pframe = this.frame;
			
			this.frame += FMan.realTime;
			
			switch(phase)
			{
				case EndLevelPhase.Stats:
					UpdateStatsLevel(pframe);
					
					break;
				case EndLevelPhase.Next:
					UpdateNextLevel(pframe);
					break;
			}
		}
		
		/// <summary>
		/// World-map transition: slam at 0.1 and hold at 7 until a press. Frames 20 to 22 fade out,
		/// then the next level starts.
		/// </summary>
		private void UpdateNextLevel(float pframe)
		{
			// The map is given the next level's index. The flag becomes true after the first unit
			// of frame, when Draw's fade-in is complete.
			Game1.worldMapMgr.NextUpdate(Game1.levelMgr.currentLevel + 1, frame > 1.0f);
					
			if(pframe <= 0.1f && this.frame > 0.1f)
			{
				Sound.PlaySnd(Sound.Category.FX, "slam");
			}
			
			if(this.frame < 20.0f)
			{
				// Clamping at 7 keeps the screen waiting on each update until a press, or the
				// host's click on a client, jumps frame to 20.
				if(this.frame > 7.0f)
				{
					this.frame = 7.0f;
					if(Game1.netSession.IsClient())
					{
						if(this.serverClick)
						{
							this.frame = 20.0f;
							Sound.PlaySnd(Sound.Category.FX, "bell");
							this.serverClick = false;
							return;
						}
					}
					else if(Game1.character[0].charKeys.keyJump || (Game1.GetPlayers() == 2 &&  Game1.character[1].charKeys.keyJump))
					{
						this.frame = 20.0f;
						Sound.PlaySnd(Sound.Category.FX, "bell");
						if(Game1.netSession.IsHost())
						{
							Game1.netSession.netGame.SendServerClick(Game1.netSession.session);
						}
					}
				}
			}
			else
			{
				// Past 22 the screen closes and the next level loads. On speedrun difficulty,
				// CheckLiveStart also runs.
				if(this.frame > 22.0f)
				{
					this.active = false;
					Game1.sceneMgr.playing = false;
					Game1.levelMgr.NextLevel();
					
					if(GameSettings.difficulty == GameSettings.DIFFICULTY_SPEEDRUN)
					{
						GuideStuff.CheckLiveStart(true);
					}
				}
				
				
			}
		}
		
		/// <summary>
		/// Results-table timeline. Below 20 the screen waits at 5 for input; crossing 22 saves data
		/// and decides what follows.
		/// </summary>
		private void UpdateStatsLevel(float pframe)
		{
			
			// Once, as frame crosses 4, the host ends the network game if it is still playing. It
			// is started again past 22 below.
			if(Game1.netSession.IsHost() && pframe < 4.0f && this.frame >= 4.0f)
			{
				if(Game1.netSession.session.SessionState == NetworkSessionState.Playing)
				{
					Game1.netSession.session.EndGame();
					Game1.netSession.session.Update();
				}
			}
			
			if(pframe <= 0.1f && this.frame > 0.1f)
			{
				Sound.PlaySnd(Sound.Category.FX, "slam");
			}
			
			if(this.frame >= 20.0f)
			{
				if(this.frame > 22.0f)
				{				
					// Offline, a save that reports a write sends the timeline back to 5, so the
					// screen waits for another press before leaving.
					bool didWrite = WriteData();
					
					if(didWrite && !(Game1.netSession.IsClient() || Game1.netSession.IsHost()))
					{
						frame = 5.0f;
						if(Game1.netSession.IsClient()) queuedServerClick = true;
						return;
					}
					
					// In networked play, pending messages are cleared and the host restarts the
					// session game it ended at frame 4.
					if(Game1.netSession.IsHost() || Game1.netSession.IsClient())
					{
						Game1.menuMgr.messageMgr.Kill();
					}
					
					if(Game1.netSession.IsHost() && Game1.netSession.session.SessionState != NetworkSessionState.Playing)
					{
						Game1.netSession.session.StartGame();
					}
					
					// Campaign play goes on to the world-map transition phase, but the checks
					// below may still end the screen early.
					if(Game1.arcade.arcadeMode == Arcade.ArcadeMode.Off)
					{
						phase = EndLevelPhase.Next;
						frame = 0.0f;
						
						// Trial or PAX demo resets to the menu. The PAX demo returns immediately,
						// so it skips the later checks.
						if(GameState.paxDemoMode || GuideStuff.GetTrial())
						{
							Game1.menuMgr.DemoReset();
							this.active = false;
							if(GameState.paxDemoMode) return;
						}
						
						// The long demo ends once the finished level index is above 2.
						if(GameState.longDemoMode && Game1.levelMgr.currentLevel > 2)
						{
							Game1.menuMgr.DemoReset();
							this.active = false;
						}
						
						// Finishing the first Welnovo campaign level unlocks WinLevelOne and,
						// outside the trial, hands off to the menu's EndLevelOne.
						if(Game1.levelMgr.currentLevel == 0 && Game1.levelMgr.currentTrack == levels.LevelManager.WELNOVO_CAMPAIGN)
						{
							Game1.achievementMgr.playerAchievements[0].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinLevelOne].Unlock(false);
							if(!GuideStuff.GetTrial())
							{
								Game1.menuMgr.EndLevelOne();
								this.active = false;
							}
						}
						
						
						if(Game1.levelMgr.currentLevel == 7 && Game1.levelMgr.currentTrack == levels.LevelManager.WELNOVO_CAMPAIGN)
						{
							Game1.achievementMgr.playerAchievements[0].achievementList[(int)achievements.PlayerAchievements.AchievementName.KillYourSelf].Unlock(false);
						}
						
					
						// Finishing the track's last level (for example index 9 of 10, since 9 + 1
						// >= 10) clamps currentLevel to that index and rolls the credits.
						if(Game1.levelMgr.currentLevel + 1 >= Game1.levelMgr.levels[Game1.levelMgr.currentTrack].Count)
						{
							Game1.levelMgr.currentLevel = Game1.levelMgr.levels[Game1.levelMgr.currentTrack].Count - 1;
							Game1.credits.Init();
							this.active = false;
							
							switch(Game1.levelMgr.currentTrack)
							{
								case levels.LevelManager.WELNOVO_CAMPAIGN:
									Game1.achievementMgr.playerAchievements[0].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinWelnovoCampaign].Unlock(false);
								
									// The first campaign win sets wonGame and shows the
									// difficulty-unlocked message; later wins skip both.
									if(!Game1.storageMgr.playerData[0].wonGame)
									{
										Game1.storageMgr.playerData[0].wonGame = true;
										Game1.menuMgr.messageMgr.AddMsg(WelnovoText.difficultyUnlocked, new string[]{WelnovoText.unlockedsamuraiDiff1, WelnovoText.unlockedsamuraiDiff2});
										
									}
									break;
								case levels.LevelManager.DISH_CAMPAIGN:
									Game1.achievementMgr.playerAchievements[0].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinDishCampaign].Unlock(false);
								
									if(!Game1.storageMgr.playerData[0].wonGame)
									{
										Game1.storageMgr.playerData[0].wonGame = true;
										Game1.menuMgr.messageMgr.AddMsg(WelnovoText.difficultyUnlocked, new string[]{WelnovoText.unlockedsamuraiDiff1, WelnovoText.unlockedsamuraiDiff2});
									}
									break;
								
								// On a co-op win the host gets the Welnovo campaign achievement
								// and the client gets the Dish one. Offline, player 0 and player 1
								// each get one.
								case levels.LevelManager.COOP_CAMPAIGN:
									if(Game1.netSession.IsHost())
									{
										Game1.achievementMgr.playerAchievements[0].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinWelnovoCampaign].Unlock(false);
									}
									else if(Game1.netSession.IsClient())
                                    {
                                        Game1.achievementMgr.playerAchievements[0].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinDishCampaign].Unlock(false);
                                    }
                                    else
                                    {
										Game1.achievementMgr.playerAchievements[0].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinWelnovoCampaign].Unlock(false);
										Game1.achievementMgr.playerAchievements[1].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinDishCampaign].Unlock(false);
                                    }
									break;
							}
							
							// A win on samurai difficulty unlocks WinSamuraiAny for player 0, and
							// for player 1 as well in offline co-op.
							if(GameSettings.difficulty == GameSettings.DIFFICULTY_SAMURAI)
							{
								Game1.achievementMgr.playerAchievements[0].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinSamuraiAny].Unlock(false);
								
								if(Game1.levelMgr.currentTrack == levels.LevelManager.COOP_CAMPAIGN && 
								  !Game1.netSession.IsHost() && 
								  !Game1.netSession.IsClient())
								{
									Game1.achievementMgr.playerAchievements[1].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinSamuraiAny].Unlock(false);
								}
							}
						}
					}
					else
					{
						
						// Arcade modes leave the screen here. They reset the demo or trial, end
						// the dish challenge, roll credits after the last level, or start the next
						// level directly without the world-map phase.
						this.active = false;
						Game1.sceneMgr.playing = false;
						
						if(GuideStuff.GetTrial())
						{
							Game1.menuMgr.DemoReset();
							this.active = false;
							
							return;
						}
						
						if(GameState.paxDemoMode || GameState.longDemoMode)
						{
							// Demo builds stop once the finished level index is 4 or more.
							if(Game1.levelMgr.currentLevel >= 4)
							{
								Game1.menuMgr.DemoReset();
								this.active = false;
								
								return;
							}
						}
						
						if(Game1.arcade.arcadeMode == Arcade.ArcadeMode.DishChallenge)
						{
							Game1.menuMgr.EndDishChallenge();
							return;
						}
						
						if(Game1.levelMgr.currentLevel + 1 >= Game1.levelMgr.levels[Game1.levelMgr.currentTrack].Count)
						{
							Game1.levelMgr.currentLevel = Game1.levelMgr.levels[Game1.levelMgr.currentTrack].Count - 1;
							Game1.credits.Init();
							this.active = false;
							
							// WinArcade goes to achievement slot 0 in networked play, and
							// otherwise to each arcade player.
							if(Game1.netSession.IsHost() || Game1.netSession.IsClient())
							{
								Game1.achievementMgr.playerAchievements[0].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinArcade].Unlock(false);
							}
							else
							{
								for(int i = 0; i < Game1.arcade.players; i++)
								{
									Game1.achievementMgr.playerAchievements[i].achievementList[(int)achievements.PlayerAchievements.AchievementName.WinArcade].Unlock(false);
								}
								
							}
							
							return;
						}
						
						Game1.levelMgr.NextLevel();
						GuideStuff.CheckLiveStart(true);
						
					}
				}
			}
			else
			{
				// Holding frame at 5 keeps the prompt up, so every later update runs this input
				// check again.
				if(this.frame > 5.0f)
				{	
					
					this.frame = 5.0f;
					if(Game1.netSession.IsClient())
					{
						// A click that arrived while the Guide was showing is applied only after
						// the Guide closes.
						if(!Guide.IsVisible)
						{
							if(queuedServerClick)
							{
								queuedServerClick = false;
								this.serverClick = true;
							}
						}
						
						if(this.serverClick)
						{
							this.frame = 20.0f;
							Sound.PlaySnd(Sound.Category.FX, "bell");
							this.serverClick = false;
						}
						//check for gamer card push
						if(!Guide.IsVisible)
						{
							// Attack shows the remote gamer's card and strong shows the local one.
							// Any exception from these calls is swallowed, and the screen carries
							// on.
							try
							{
								if(Game1.character[1].charKeys.keyAttack)
								{
									Guide.ShowGamerCard((PlayerIndex)Game1.mainPlayer[0], Game1.netSession.session.RemoteGamers[0]);
								}
								if(Game1.character[1].charKeys.keyStrong)
								{
									Guide.ShowGamerCard((PlayerIndex)Game1.mainPlayer[0], Game1.netSession.session.LocalGamers[0]);
								}
							}
							catch
							{

							}
						}
						
					}
					else
					{
						if(Game1.character[0].charKeys.keyJump || (Game1.GetPlayers() == 2 &&  Game1.character[1].charKeys.keyJump))
						{
							this.frame = 20.0f;
							Sound.PlaySnd(Sound.Category.FX, "bell");
							if(Game1.netSession.IsHost())
							{
								Game1.netSession.netGame.SendServerClick(Game1.netSession.session);
							}
						}
						
						if(Game1.netSession.IsHost() && !Guide.IsVisible)
						{
							//check for gamer card push
							try
							{
								if(Game1.character[0].charKeys.keyAttack)
								{
									Guide.ShowGamerCard((PlayerIndex)Game1.mainPlayer[0], Game1.netSession.session.RemoteGamers[0]);
								}
								if(Game1.character[0].charKeys.keyStrong)
								{
									Guide.ShowGamerCard((PlayerIndex)Game1.mainPlayer[0], Game1.netSession.session.LocalGamers[0]);
								}
							}
							catch
							{

							}
						}
						
						// In arcade or speedrun play, a failed leaderboard write can be retried
						// with a strong press, matching the resubmit prompt that Draw shows.
						if(Game1.arcade.arcadeMode != Arcade.ArcadeMode.Off || 
						   (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Off && GameSettings.difficulty == GameSettings.DIFFICULTY_SPEEDRUN))
						{
							if(Game1.leaderBoard.state == LeaderBoard.LeaderState.WriteFailed)
							{
								if(Game1.character[0].charKeys.keyStrong || (Game1.GetPlayers() == 2 &&  Game1.character[1].charKeys.keyStrong))
								{
									LeaderWrite();
								}
							}
						}
					}
				}
			}
			
		}
		
		/// <summary>
		/// Draws the current phase, and the sprite batch is ended at the close. threedee 0 shifts
		/// everything one pixel right and 1 shifts it one pixel left; any other value draws without
		/// a shift.
		/// </summary>
		public void Draw(SpriteBatch sprite, int threedee)
		{
			// The backdrop alpha ramps with frame over the first unit and stops at 0.9; for
			// example, frame 0.5 gives 0.45.
			float af = this.frame;
			if(af > 1.0f) af = 1.0f;
			
			af *= 0.9f;
						
			Vector2 shiftOff = new Vector2();
			switch(threedee)
			{
				case 0:
					shiftOff.X = 1.0f;
					break;
				case 1:
					shiftOff.X = -1.0f;
					break;
			}
			
			SpriteTools.BeginAlpha();

			switch(phase)
			{
				case EndLevelPhase.Stats:
					
					sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), new Color(0.0f, 0.0f, 0.0f, af));
				
					if(Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
					{
						// Portraits start fading in at frame 0.5.
						float b = this.frame - 0.5f;
						if(b > 0)
						{
							for(int i = 0; i < Game1.arcade.players; i++)
							{
								
								float x = ScrollManager.screenSize.X / 2.0f;
								// Player 0 sits at a quarter of the screen width and player 1 at
								// three quarters, such as 320 and 960 on a 1280-wide screen.
								x = ScrollManager.screenSize.X / 4.0f + ScrollManager.screenSize.X / 2.0f * i;
								
								
								// Maps the arcade character to its column in the portrait sheet,
								// where each cell is 384x640, so index 4 starts at x 1536.
								// Unlisted characters use column 0.
								int index = 0;
								switch(Game1.arcade.player[i])
					            {
					            	case Arcade.ARCADE_PLAYER_HARGREAVES:
										index = 0;
										break;
					            	case Arcade.ARCADE_PLAYER_WELNOVO:
										index = 1;
										break;
									case Arcade.ARCADE_PLAYER_LOїC:
										index = 2;
										break;
					            	case Arcade.ARCADE_PLAYER_DISHWASHER:
										index = 4;
					              		break;
									case Arcade.ARCADE_PLAYER_MARA:
										index = 3;
					              		break;
					            }
								
								sprite.Draw(Game1.portraitsTex, new Vector2(x,ScrollManager.screenSize.Y / 2.0f) + shiftOff * 0.8f, new Rectangle?(new Rectangle(index * 384, 0, 384, 640)), 
									new Color(0.25f, 0.25f, 0.25f, b), 
									0.0f, new Vector2(192.0f, 360.0f), 1.2f, SpriteEffects.None, 1.0f);
								
							}
							
						}
					}
					
					// The heading and level name fade in from frames 1 and 1.5. The rows below
					// start at 3 and follow every 0.25 (two players) or 0.3 (one player), so they
					// appear one after another.
					DrawLine(sprite, levelCompleteStr, new Vector2(ScrollManager.screenSize.X / 2.0f, 100.0f) + shiftOff, 1, 1.0f, false);
					DrawLine(sprite, Game1.levelMgr.levels[Game1.levelMgr.currentTrack][Game1.levelMgr.currentLevel].nameStr, new Vector2(ScrollManager.screenSize.X / 2.0f, 140.0f) + shiftOff, 1, 1.5f, true);
					
					float yoff = 40.0f;
					float yy = 240.0f;
					
					// Two players add a names row, which pushes every other row down one 40-pixel
					// step.
					if(players == 2){
						DrawLine(sprite, null, new Vector2(400, yy) + shiftOff, 0, 3.0f, false, names);
						DrawLine(sprite, timeStr, new Vector2(400, yy + 1 * yoff) + shiftOff, 0, 3.25f, false, time);
						DrawLine(sprite, killsStr, new Vector2(400, yy + 2 * yoff) + shiftOff, 0, 3.5f, false, kills);
						DrawLine(sprite, maxComboStr, new Vector2(400, yy + 3 * yoff) + shiftOff, 0, 3.75f, false, maxCombo);
						DrawLine(sprite, scoreStr, new Vector2(400, yy + 4 * yoff) + shiftOff, 0, 4.0f, false, score);
						DrawLine(sprite, damageStr, new Vector2(400, yy + 5 * yoff) + shiftOff, 0, 4.25f, false, damage);
					}
					else
					{
						DrawLine(sprite, timeStr, new Vector2(400, yy) + shiftOff, 0, 3.0f, false, time);
						DrawLine(sprite, killsStr, new Vector2(400, yy + 1 * yoff) + shiftOff, 0, 3.3f, false, kills);
						DrawLine(sprite, maxComboStr, new Vector2(400, yy + 2 * yoff) + shiftOff, 0, 3.6f, false, maxCombo);
						DrawLine(sprite, scoreStr, new Vector2(400, yy + 3 * yoff) + shiftOff, 0, 3.9f, false, score);
						DrawLine(sprite, damageStr, new Vector2(400, yy + 4 * yoff) + shiftOff, 0, 4.2f, false, damage);
					}
					
					
					// From 20 a black overlay fades in over one unit, covering the table before
					// the screen finishes after 22.
					if(this.frame > 20.0f)
					{
						af = this.frame - 20.0f;
						if(af > 1.0f) af = 1.0f;
				
						sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), new Color(0.0f, 0.0f, 0.0f, af));				
					}
					else
					if(this.frame >= 5.0f)
					{
						
						// Prompts appear once frame reaches 5: a client sees a wait-for-host note
						// and everyone else gets the continue button.
						if(Game1.netSession.IsClient())
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.None, BottomRightMessage.Msg.WaitingForHost, 0, 1.0f);						
						}
						else
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A, BottomRightMessage.Msg.Continue, 0, 1.0f);
						}
						
						if(Game1.netSession.IsClient() || Game1.netSession.IsHost())
						{
							
							BottomRightMessage.DrawButton(sprite, 
							 (Game1.netSession.IsClient() ? 
								 (BottomRightMessage.Button.X) : 
								 (BottomRightMessage.Button.Y)), 
								 BottomRightMessage.Msg.Gamercard2, 2, 1.0f, true);
							BottomRightMessage.DrawButton(sprite, 
							(Game1.netSession.IsClient() ? 
								(BottomRightMessage.Button.Y) : 
								(BottomRightMessage.Button.X)), 
							BottomRightMessage.Msg.Gamercard1, 3, 1.0f, true);
							
							
						}
					}
						
					// Leaderboard status appears only in arcade or speedrun play, and not in the
					// demo builds, which break out of the Stats case below. Networked play counts
					// as signed in; offline, it is enough for any local player to be signed in to
					// Live.
					if(Game1.arcade.arcadeMode != Arcade.ArcadeMode.Off || 
					   (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Off && GameSettings.difficulty == GameSettings.DIFFICULTY_SPEEDRUN))
					{
						bool signedIn = false;
						
						if(Game1.netSession.IsHost() || Game1.netSession.IsClient())
						{
							signedIn = true;
						}
						else
						{
							
							for(int i = 0; i < Game1.GetPlayers(); i++)
							{
								SignedInGamer gamer = GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[i]);
								if(gamer != null && gamer.IsSignedInToLive)
								{
									signedIn = true;
								}
							}
						}
						
						if(GameState.paxDemoMode || GameState.longDemoMode)
						{
							break;
						}
						
						if(GuideStuff.initedAsLive || signedIn)
						{
							
							switch(Game1.leaderBoard.state)
							{
								case LeaderBoard.LeaderState.ReadingDishChallenge:
								case LeaderBoard.LeaderState.ReadingWeeklyRush:
									BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.None, BottomRightMessage.Msg.CheckingHighScores, 1, 1.0f);
									break;
								
								case LeaderBoard.LeaderState.Writing:
									BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.None, BottomRightMessage.Msg.SendingScore, 1, 1.0f);
									
									break;
								
								case LeaderBoard.LeaderState.WriteComplete:
								
									// A completed write still reads as "sending" while a networked
									// session is in the Playing state.
									bool sendingServer = false;
									if(Game1.netSession.IsHost() || Game1.netSession.IsClient())
									{
										if(Game1.netSession.session.SessionState == NetworkSessionState.Playing)
										{
											sendingServer = true;
										}
									}
								
									if(sendingServer)
									{
										BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.None, BottomRightMessage.Msg.SendingScore, 1, 1.0f);
									}
									else
									{
										BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.None, BottomRightMessage.Msg.ScoreUploaded, 1, 1.0f);
									}
									
									break;
								case LeaderBoard.LeaderState.WriteFailed:
									
									// Before the hold point the failure is only reported. From 5
									// on, the resubmit button is offered, and UpdateStatsLevel
									// acts on it.
									if(this.frame < 5.0f)
									{
										BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.None, BottomRightMessage.Msg.WriteFailed, 1, 1.0f);
									}
									else
									{
										BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.Y, BottomRightMessage.Msg.ResubmitScore, 1, 1.0f);
										
									}
									
									// The explanatory popup is raised once per DoEnd, even though
									// this case is reached on every draw.
									if(!alreadyWarned)
									{
										alreadyWarned = true;
										Game1.menuMgr.messageMgr.AddMsg(WelnovoText.writeFailed, new string[]{WelnovoText.MustBeSignedInToSubmit1,WelnovoText.MustBeSignedInToSubmit2, WelnovoText.MustBeSignedInToSubmit3});
									}
		
									break;
							}
							
						}
					}
					
					break;
				
				case EndLevelPhase.Next:

					sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), new Color(0.0f, 0.0f, 0.0f, 1.0f));
					
					
					// Map brightness ramps from 0 to 1 over the first unit, stays full until 20,
					// then falls to 0 by 21 (frame 20.4 gives 0.6).
					float x2 = 1.0f;
					if(this.frame < 1.0f){ x2 = this.frame; }
					if(this.frame > 20.0f){ x2 = 21.0f - this.frame; }
					
					Game1.worldMapMgr.zoom = -5.0f;
					
					Game1.worldMapMgr.Draw(sprite, WorldMapMgr.WorldDrawMode.LevelTrans, x2, Game1.levelMgr.currentLevel + 1, threedee);
					
					// The prompt shows only while the timeline is held between 7 and 20.
					if(this.frame >= 7.0f && this.frame < 20.0f)
					{
						if(Game1.netSession.IsClient())
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.None, BottomRightMessage.Msg.WaitingForHost, 0, 1.0f);						
						}
						else
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A, BottomRightMessage.Msg.Continue, 0, 1.0f);
						}
					}
					
					break;
			}
			

			sprite.End();
			
		}
		
		/// <summary>
		/// Label-only overload, with no per-player values.
		/// </summary>
		private void DrawLine(SpriteBatch sprite, StringBuilder s, Vector2 loc, int jus, float iFrame, bool red)
		{
			DrawLine(sprite, s, loc, jus, iFrame, red, null);
		}
		
		/// <summary>
		/// Draws a label and, optionally, one value per player. Nothing shows until frame passes
		/// iFrame; alpha then rises at twice the rate of frame. For example, iFrame 3.0 and frame
		/// 3.25 give 0.5, reaching 1 half a unit later.
		/// </summary>
		private void DrawLine(SpriteBatch sprite, StringBuilder s, Vector2 loc, int jus, float iFrame, bool red, StringBuilder[] str)
		{
			if(this.frame > iFrame)
			{
				float b = (this.frame - iFrame) * 2;
				if(b > 1.0f) b = 1.0f;
				
				// Two-player rows shift 200 pixels left so two value columns fit. Values then land
				// at loc.X+300 and loc.X+650, compared with loc.X+350 for one player.
				if(str != null && players == 2)
				{
					loc.X -= 200.0f;
				}
				
				if(s != null)
				{
					Text.DrawCText(sprite, loc, s, red ? new Color(1.0f, 0.0f, 0.0f, b) : new Color(1.0f, 1.0f, 1.0f, b), 1.0f, jus, true);
				}
				
				if(str != null)
				{
					for(int i = 0; i < players; i++)
					{
						if(str[i] != null)
						{
							float x = 350.0f;
							if(players ==2)
							{
								if(i ==0) x = 300; else x = 650.0f;
							}
							
							// The last player's value is red and the others are blue, so with one
							// player the only value is red.
							Text.DrawLCText(sprite, loc + new Vector2(x, 0.0f), str[i], i == players - 1 ? new Color(1.0f, 0.0f, 0.0f, b) : new Color(0.5f, 0.5f,1.0f, b), 1.0f, jus, true);
						}
					}
				}
				
				
			}
		}
		
		/// <summary>
		/// Reads the peer's end stats into that player's slot. Field order is a byte index, then
		/// kills, max combo and damage as 32-bit ints, then score as a 64-bit int. All fields are
		/// read before the index is checked, so a rejected packet is still consumed whole.
		/// </summary>
		internal void ReadEndStuff(PacketReader reader)
		{
			int i = reader.ReadByte();
			int readKills = reader.ReadInt32();
			int readMaxCombo = reader.ReadInt32();
			int readDamage = reader.ReadInt32();
			long readScore = reader.ReadInt64();
			
			if(i < 0 || i >= this.kills.Length || i >= this.maxCombo.Length || i >= this.damage.Length ||
			   i >= this.lscore.Length || i >= this.score.Length)
			{
				return;
			}
			
			this.kills[i] = new StringBuilder(readKills.ToString());
			this.maxCombo[i] = new StringBuilder(readMaxCombo.ToString());
			this.damage[i] = new StringBuilder(readDamage.ToString());
			
			this.lscore[i] = readScore;
			
			// The score is grouped from the right as in DoEnd, but always with commas whatever the
			// language; for example, 50000 becomes 50,000.
			long s2 = this.lscore[i];
			int i2 = 0;
			String str2 = "";
							
			if(s2 == 0) str2 = "0";
			while (s2 > 0)
			{
							
				i2++;
				if (i2 % 4 == 0)
				{
					str2 = "," + str2;
				}
				else
				{
					long r = s2 % 10;
					s2 = s2 / 10;
					str2 = r + str2;
				}
			}
							
			this.score[i] = new StringBuilder(str2);
			
		}
		
	}
	
}
