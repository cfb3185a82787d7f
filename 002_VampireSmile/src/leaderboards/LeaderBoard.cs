/*
 * Browses and submits online leaderboards through XNA GamerServices, with every network call
 * driven by a frame-polled state machine. Read, PageUp and PageDown start an asynchronous
 * operation, store its handle in result and set state. Each frame, Update checks the handle and,
 * when it is done, finishes the call, copies the rows through UpdateEntries and picks the next
 * state, which Draw and the input methods then follow. Submitting runs ThreadedWrite on a new
 * thread, which hands each local player to WritePlayer. The dish challenge submit first reads the
 * player's own best on two boards over successive frames, so it only replaces a score that is
 * lower.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace IxdaRo.leaderboards
{
	/// <summary>
	/// Holds one leaderboard view at a time: the board type, the level index, the filter, the
	/// owning player and up to ten displayed rows, plus the values waiting to be written.
	/// </summary>
	public class LeaderBoard
	{
		/// <summary>
		/// Update and Draw both switch on this. Reading, ReadingFriends, PagingUp, PagingDown,
		/// ReadingDishChallenge and ReadingWeeklyRush mean an async call is in flight. Idle,
		/// CantRead, NotRanked and NoFriends are the resting states where input is accepted.
		/// </summary>
		public enum LeaderState
		{
			Idle,
			Writing,
			WriteFailed,
			WriteComplete,
			Reading,
			ReadComplete,
			ReadFailed,
			PagingUp,
			PagingDown,
			ReadingDishChallenge,
			ReadingWeeklyRush,
			CantRead,
			ReadingFriends,
			NotRanked,
			NoFriends
		}

		public const int LEADER_SOLO_ARCADE_SCORE = 0;

		public const int LEADER_SOLO_ARCADE_TIME = 1;

		public const int LEADER_COOP_ARCADE_SCORE = 2;

		public const int LEADER_COOP_ARCADE_TIME = 3;

		public const int LEADER_DISH_CHALLENGE = 4;

		public const int LEADER_WEEKLY_RUSH = 5;

		public const int LEADER_TOURNEY_DISH = 6;

		public const int LEADER_TOURNEY_WELNOVO = 7;

		public const int FILTER_ALL = 2;

		public const int FILTER_ME = 1;

		public const int FILTER_FRIENDS = 0;

		/// <summary>
		/// A network session that ThreadedWrite creates only to get a LeaderboardWriter when no
		/// game session exists. Any earlier one is disposed before a new one is made.
		/// </summary>
		private NetworkSession tempSession;

		/// <summary>
		/// Maps each LEADER_ constant to its leaderboard keys, indexed by level. Read and
		/// WritePlayer build the LeaderboardIdentity key as leaderList[type][level].
		/// </summary>
		private static Dictionary<int, string[]> leaderList;

		/// <summary>
		/// Spinner angle in radians. Update advances it and wraps it at 6.28, and Draw uses it as
		/// the rotation of the loading icon.
		/// </summary>
		private float frame;

		private int leaderType;

		private int leaderLevel;

		/// <summary>
		/// FILTER_FRIENDS, FILTER_ME or FILTER_ALL, in that order 0 to 2, so the filter methods can
		/// cycle it with modulo 3.
		/// </summary>
		public int filter;

		/// <summary>
		/// score1 and score2 hold the values for the first and second player slot. WritePlayer
		/// picks between them by the slot index it is given.
		/// </summary>
		private long score1;

		private long score2;

		/// <summary>
		/// time2 always mirrors time1 because the five-argument Write copies it, so both players
		/// submit the same time.
		/// </summary>
		private long time1;

		private long time2;

		private int weapon1;

		private int weapon2;

		private int character;

		/// <summary>
		/// A fixed ten-row buffer, matching the page size of 10 used by Read and the 0 to 9 clamp
		/// on the menu selection.
		/// </summary>
		private LeaderEntry[] entries;

		/// <summary>
		/// Assigned both on the game thread and by ThreadedWrite on its worker thread. The game
		/// thread sees a write result on a later frame.
		/// </summary>
		public LeaderState state;

		private LeaderboardReader leaderboardReader;

		private LeaderboardWriter leaderboardWriter;

		private StringBuilder totalEntriesStr = new StringBuilder(WelnovoText.totalentries + " ");

		private StringBuilder cantReadStr = new StringBuilder(WelnovoText.cantReadLeaderboards);

		private StringBuilder disconnectedFromXboxLive = new StringBuilder(WelnovoText.disconnectedFromXboxLive);

		private StringBuilder[] youMustBeSignedIn = new StringBuilder[3]
		{
			new StringBuilder(WelnovoText.youMustBeSignedInLive1),
			new StringBuilder(WelnovoText.youMustBeSignedInLive2),
			new StringBuilder(WelnovoText.youMustBeSignedInLive3)
		};

		private StringBuilder noFriendsStr = new StringBuilder(WelnovoText.noFriends);

		private StringBuilder notRankedStr = new StringBuilder(WelnovoText.notRanked);

		private StringBuilder noRankingsStr = new StringBuilder(WelnovoText.noRankings);

		/// <summary>
		/// Handle of whichever async read or page call the current state names. Each Begin call
		/// overwrites it, so only one operation is tracked at a time.
		/// </summary>
		private IAsyncResult result;

		public int entryCount;

		/// <summary>
		/// Rank of the first displayed row, or -1 until UpdateEntries finds one. The previous value
		/// is used to keep the highlighted row on the same player after paging.
		/// </summary>
		public int topRank;

		public int totalEntries;

		/// <summary>
		/// Index into Game1.mainPlayer, selecting whose gamer profile is used for "me" and friends
		/// reads and for gamer cards.
		/// </summary>
		public int owner;

		/// <summary>
		/// dishScore and weeklyScore hold the player's current best on the dish and weekly boards.
		/// They are read before a dish challenge submit and set to 0 when no entry exists.
		/// </summary>
		private long dishScore;

		private long weeklyScore;

		/// <summary>
		/// Friends found in the first phase of a friends read whose rating is above zero. The
		/// second phase reads only these gamers.
		/// </summary>
		private List<Gamer> friendsList = new List<Gamer>();
		/// <summary>
		/// Only the resting states draw hints. Arcade boards get a Y hint naming the other view,
		/// ShowScore while a time board is open and ShowTime while a score board is open, matching
		/// what ToggleYOption switches to. The current filter name is drawn in a second slot.
		/// </summary>
		public void DrawBottomRightButtons(SpriteBatch sprite)
		{
			switch (state)
			{
			case LeaderState.Idle:
			case LeaderState.CantRead:
			case LeaderState.NotRanked:
			case LeaderState.NoFriends:
				switch (leaderType)
				{
				case LEADER_SOLO_ARCADE_TIME:
				case LEADER_COOP_ARCADE_TIME:
					hud.BottomRightMessage.DrawButton(sprite, hud.BottomRightMessage.Button.Y, hud.BottomRightMessage.Msg.ShowScore, 2, 1f);
					break;
				case LEADER_SOLO_ARCADE_SCORE:
				case LEADER_COOP_ARCADE_SCORE:
					hud.BottomRightMessage.DrawButton(sprite, hud.BottomRightMessage.Button.Y, hud.BottomRightMessage.Msg.ShowTime, 2, 1f);
					break;
				}
				switch (filter)
				{
				case FILTER_ALL:
					hud.BottomRightMessage.DrawButton(sprite, hud.BottomRightMessage.Button.None, hud.BottomRightMessage.Msg.FilterAll, 10, 1f);
					break;
				case FILTER_FRIENDS:
					hud.BottomRightMessage.DrawButton(sprite, hud.BottomRightMessage.Button.None, hud.BottomRightMessage.Msg.FilterFriends, 10, 1f);
					break;
				case FILTER_ME:
					hud.BottomRightMessage.DrawButton(sprite, hud.BottomRightMessage.Button.None, hud.BottomRightMessage.Msg.FilterMe, 10, 1f);
					break;
				}
				break;
			case LeaderState.ReadingFriends:
				break;
			}
		}

		/// <summary>
		/// Each construction replaces the static key table, so every instance shares the most
		/// recently built table. The entry rows are created up front and reused for every page.
		/// </summary>
		public LeaderBoard()
		{
			leaderList = new Dictionary<int, string[]>();
			totalEntriesStr = new StringBuilder(WelnovoText.totalentries + " ");
			entries = new LeaderEntry[10];
			for (int i = 0; i < entries.Length; i++)
			{
				entries[i] = new LeaderEntry();
			}
			// The four arcade boards have 50 keys each, one per level, which is why Right stops at
			// index 49.
			leaderList.Add(LEADER_SOLO_ARCADE_SCORE, new string[50]
			{
				"SoloArcadeScore_01", "SoloArcadeScore_02", "SoloArcadeScore_03", "SoloArcadeScore_04", "SoloArcadeScore_05", "SoloArcadeScore_06", "SoloArcadeScore_07", "SoloArcadeScore_08", "SoloArcadeScore_09", "SoloArcadeScore_10",
				"SoloArcadeScore_11", "SoloArcadeScore_12", "SoloArcadeScore_13", "SoloArcadeScore_14", "SoloArcadeScore_15", "SoloArcadeScore_16", "SoloArcadeScore_17", "SoloArcadeScore_18", "SoloArcadeScore_19", "SoloArcadeScore_20",
				"SoloArcadeScore_21", "SoloArcadeScore_22", "SoloArcadeScore_23", "SoloArcadeScore_24", "SoloArcadeScore_25", "SoloArcadeScore_26", "SoloArcadeScore_27", "SoloArcadeScore_28", "SoloArcadeScore_29", "SoloArcadeScore_30",
				"SoloArcadeScore_31", "SoloArcadeScore_32", "SoloArcadeScore_33", "SoloArcadeScore_34", "SoloArcadeScore_35", "SoloArcadeScore_36", "SoloArcadeScore_37", "SoloArcadeScore_38", "SoloArcadeScore_39", "SoloArcadeScore_40",
				"SoloArcadeScore_41", "SoloArcadeScore_42", "SoloArcadeScore_43", "SoloArcadeScore_44", "SoloArcadeScore_45", "SoloArcadeScore_46", "SoloArcadeScore_47", "SoloArcadeScore_48", "SoloArcadeScore_49", "SoloArcadeScore_50"
			});
			leaderList.Add(LEADER_SOLO_ARCADE_TIME, new string[50]
			{
				"SoloArcadeTime_01", "SoloArcadeTime_02", "SoloArcadeTime_03", "SoloArcadeTime_04", "SoloArcadeTime_05", "SoloArcadeTime_06", "SoloArcadeTime_07", "SoloArcadeTime_08", "SoloArcadeTime_09", "SoloArcadeTime_10",
				"SoloArcadeTime_11", "SoloArcadeTime_12", "SoloArcadeTime_13", "SoloArcadeTime_14", "SoloArcadeTime_15", "SoloArcadeTime_16", "SoloArcadeTime_17", "SoloArcadeTime_18", "SoloArcadeTime_19", "SoloArcadeTime_20",
				"SoloArcadeTime_21", "SoloArcadeTime_22", "SoloArcadeTime_23", "SoloArcadeTime_24", "SoloArcadeTime_25", "SoloArcadeTime_26", "SoloArcadeTime_27", "SoloArcadeTime_28", "SoloArcadeTime_29", "SoloArcadeTime_30",
				"SoloArcadeTime_31", "SoloArcadeTime_32", "SoloArcadeTime_33", "SoloArcadeTime_34", "SoloArcadeTime_35", "SoloArcadeTime_36", "SoloArcadeTime_37", "SoloArcadeTime_38", "SoloArcadeTime_39", "SoloArcadeTime_40",
				"SoloArcadeTime_41", "SoloArcadeTime_42", "SoloArcadeTime_43", "SoloArcadeTime_44", "SoloArcadeTime_45", "SoloArcadeTime_46", "SoloArcadeTime_47", "SoloArcadeTime_48", "SoloArcadeTime_49", "SoloArcadeTime_50"
			});
			leaderList.Add(LEADER_COOP_ARCADE_SCORE, new string[50]
			{
				"CoopArcadeScore_01", "CoopArcadeScore_02", "CoopArcadeScore_03", "CoopArcadeScore_04", "CoopArcadeScore_05", "CoopArcadeScore_06", "CoopArcadeScore_07", "CoopArcadeScore_08", "CoopArcadeScore_09", "CoopArcadeScore_10",
				"CoopArcadeScore_11", "CoopArcadeScore_12", "CoopArcadeScore_13", "CoopArcadeScore_14", "CoopArcadeScore_15", "CoopArcadeScore_16", "CoopArcadeScore_17", "CoopArcadeScore_18", "CoopArcadeScore_19", "CoopArcadeScore_20",
				"CoopArcadeScore_21", "CoopArcadeScore_22", "CoopArcadeScore_23", "CoopArcadeScore_24", "CoopArcadeScore_25", "CoopArcadeScore_26", "CoopArcadeScore_27", "CoopArcadeScore_28", "CoopArcadeScore_29", "CoopArcadeScore_30",
				"CoopArcadeScore_31", "CoopArcadeScore_32", "CoopArcadeScore_33", "CoopArcadeScore_34", "CoopArcadeScore_35", "CoopArcadeScore_36", "CoopArcadeScore_37", "CoopArcadeScore_38", "CoopArcadeScore_39", "CoopArcadeScore_40",
				"CoopArcadeScore_41", "CoopArcadeScore_42", "CoopArcadeScore_43", "CoopArcadeScore_44", "CoopArcadeScore_45", "CoopArcadeScore_46", "CoopArcadeScore_47", "CoopArcadeScore_48", "CoopArcadeScore_49", "CoopArcadeScore_50"
			});
			leaderList.Add(LEADER_COOP_ARCADE_TIME, new string[50]
			{
				"CoopArcadeTime_01", "CoopArcadeTime_02", "CoopArcadeTime_03", "CoopArcadeTime_04", "CoopArcadeTime_05", "CoopArcadeTime_06", "CoopArcadeTime_07", "CoopArcadeTime_08", "CoopArcadeTime_09", "CoopArcadeTime_10",
				"CoopArcadeTime_11", "CoopArcadeTime_12", "CoopArcadeTime_13", "CoopArcadeTime_14", "CoopArcadeTime_15", "CoopArcadeTime_16", "CoopArcadeTime_17", "CoopArcadeTime_18", "CoopArcadeTime_19", "CoopArcadeTime_20",
				"CoopArcadeTime_21", "CoopArcadeTime_22", "CoopArcadeTime_23", "CoopArcadeTime_24", "CoopArcadeTime_25", "CoopArcadeTime_26", "CoopArcadeTime_27", "CoopArcadeTime_28", "CoopArcadeTime_29", "CoopArcadeTime_30",
				"CoopArcadeTime_31", "CoopArcadeTime_32", "CoopArcadeTime_33", "CoopArcadeTime_34", "CoopArcadeTime_35", "CoopArcadeTime_36", "CoopArcadeTime_37", "CoopArcadeTime_38", "CoopArcadeTime_39", "CoopArcadeTime_40",
				"CoopArcadeTime_41", "CoopArcadeTime_42", "CoopArcadeTime_43", "CoopArcadeTime_44", "CoopArcadeTime_45", "CoopArcadeTime_46", "CoopArcadeTime_47", "CoopArcadeTime_48", "CoopArcadeTime_49", "CoopArcadeTime_50"
			});
			// The dish challenge and weekly rush boards have a single key, so they are always read
			// and written at index 0.
			leaderList.Add(LEADER_DISH_CHALLENGE, new string[1]
			{
				"OverallLeaderboard"
			});
			leaderList.Add(LEADER_WEEKLY_RUSH, new string[1]
			{
				"WeeklyRush"
			});
			// The tourney tables have 13 and 14 keys. Right caps the level at 11 and 12
			// respectively, and DrawHeader dims its arrows at the same limits.
			leaderList.Add(LEADER_TOURNEY_DISH, new string[13]
			{
				"TourneyTimeDish_01", "TourneyTimeDish_02", "TourneyTimeDish_03", "TourneyTimeDish_04", "TourneyTimeDish_05", "TourneyTimeDish_06", "TourneyTimeDish_07", "TourneyTimeDish_08", "TourneyTimeDish_09", "TourneyTimeDish_10",
				"TourneyTimeDish_11", "TourneyTimeDish_12", "TourneyTimeDish_13"
			});
			leaderList.Add(LEADER_TOURNEY_WELNOVO, new string[14]
			{
				"TourneyTimeWelnovo_01", "TourneyTimeWelnovo_02", "TourneyTimeWelnovo_03", "TourneyTimeWelnovo_04", "TourneyTimeWelnovo_05", "TourneyTimeWelnovo_06", "TourneyTimeWelnovo_07", "TourneyTimeWelnovo_08", "TourneyTimeWelnovo_09", "TourneyTimeWelnovo_10",
				"TourneyTimeWelnovo_11", "TourneyTimeWelnovo_12", "TourneyTimeWelnovo_13", "TourneyTimeWelnovo_14"
			});
		}

		/// <summary>
		/// Filter changes are ignored while a request is in flight, so a new read never overwrites
		/// a pending result handle.
		/// </summary>
		public void RightFilter()
		{
			switch (state)
			{
			case LeaderState.Idle:
			case LeaderState.NotRanked:
			case LeaderState.NoFriends:
				// Steps forward through the filters, e.g. FRIENDS 0 → ME 1 → ALL 2 → FRIENDS 0,
				// and then rereads the same board and level.
				filter = (filter + 1) % 3;
				Read(leaderType, leaderLevel, owner);
				break;
			}
		}

		/// <summary>
		/// Mirror of RightFilter, with the same rule that input is accepted only in resting states.
		/// </summary>
		public void LeftFilter()
		{
			switch (state)
			{
			case LeaderState.Idle:
			case LeaderState.NotRanked:
			case LeaderState.NoFriends:
				// Adding 2 instead of subtracting 1 keeps the value non-negative, e.g. FRIENDS 0 →
				// (0+2)%3 = ALL 2, and ME 1 → FRIENDS 0.
				filter = (filter + 2) % 3;
				Read(leaderType, leaderLevel, owner);
				break;
			}
		}

		/// <summary>
		/// Returns false until a read has produced a reader. Callers should check this before
		/// PageUp, which does not test for a null reader.
		/// </summary>
		public bool CanPageUp()
		{
			if (leaderboardReader != null)
			{
				return leaderboardReader.CanPageUp;
			}
			return false;
		}

		public bool CanPageDown()
		{
			if (leaderboardReader != null)
			{
				return leaderboardReader.CanPageDown;
			}
			return false;
		}

		/// <summary>
		/// Must be called once per frame. It is the only place that completes reads and pages, and
		/// it advances the dish challenge chain from one read to the next.
		/// </summary>
		public void Update()
		{
			// The wrap keeps the angle small. It is applied only to the spinner rotation in Draw.
			frame += FMan.frameTime;
			if (frame > 6.28f)
			{
				frame -= 6.28f;
			}
			switch (state)
			{
			case LeaderState.Reading:
			case LeaderState.ReadingFriends:
				// Polls without blocking. An unfinished operation leaves the state unchanged until
				// a later frame.
				if (!result.IsCompleted)
				{
					break;
				}
				try
				{
					leaderboardReader = LeaderboardReader.EndRead(result);
					totalEntries = leaderboardReader.TotalLeaderboardSize;
					// End of the first friends phase. The state is still ReadingFriends when Read
					// is called below, which makes Read take its second-phase branch.
					if (state == LeaderState.ReadingFriends)
					{
						friendsList.Clear();
						SignedInGamer signedInGamerAtIndex = guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[owner]);
						if (signedInGamerAtIndex != null)
						{
							foreach (LeaderboardEntry entry in leaderboardReader.Entries)
							{
								// Friends with a rating of 0 are dropped, so the second read shows
								// only friends with a positive rating.
								if (entry.Rating > 0)
								{
									friendsList.Add(entry.Gamer);
								}
							}
						}
						// Starts the second read with the filtered friends. Here UpdateEntries is
						// not run and the state changes only through Read.
						Read(leaderType, leaderLevel, owner);
					}
					else if (leaderboardReader.Entries.Count == 0)
					{
						// An empty result becomes NotRanked. Draw then shows "no rankings" or "not
						// ranked" depending on whether totalEntries is 0.
						state = LeaderState.NotRanked;
						if (filter == FILTER_FRIENDS)
						{
							state = LeaderState.NoFriends;
						}
					}
					else
					{
						// UpdateEntries can itself set NotRanked or NoFriends. The check below
						// only turns a still-Reading state into Idle, so those outcomes are kept.
						UpdateEntries();
						if (state == LeaderState.Reading)
						{
							state = LeaderState.Idle;
						}
					}
				}
				catch
				{
					// Any failure to finish the read, such as a lost Live connection, ends in
					// CantRead, which Draw explains on screen.
					state = LeaderState.CantRead;
				}
				break;
			// The paging branches keep the existing reader. UpdateEntries runs while the state is
			// still PagingUp or PagingDown, which stops it from moving the selection onto the
			// player's own row.
			case LeaderState.PagingUp:
				if (!result.IsCompleted)
				{
					break;
				}
				try
				{
					leaderboardReader.EndPageUp(result);
					UpdateEntries();
					state = LeaderState.Idle;
				}
				catch
				{
					state = LeaderState.CantRead;
				}
				break;
			case LeaderState.PagingDown:
				if (!result.IsCompleted)
				{
					break;
				}
				try
				{
					leaderboardReader.EndPageDown(result);
					UpdateEntries();
					state = LeaderState.Idle;
				}
				catch
				{
					state = LeaderState.CantRead;
				}
				break;
			// First step of the dish challenge submit started by WriteDishChallenge. It reads the
			// player's own entry to learn the current best.
			case LeaderState.ReadingDishChallenge:
				if (!result.IsCompleted)
				{
					break;
				}
				try
				{
					// A missing entry counts as a best of 0, so any positive score1 will then be
					// written.
					leaderboardReader = LeaderboardReader.EndRead(result);
					if (leaderboardReader.Entries.Count <= 0)
					{
						dishScore = 0L;
					}
					else
					{
						dishScore = leaderboardReader.Entries[0].Rating;
					}
					// Chains straight into the weekly read. That call replaces result and state
					// before this branch returns.
					ReadWeeklyRush();
				}
				catch (Exception)
				{
					// A failed read in the submit chain is reported as WriteFailed, not CantRead,
					// because the goal of the chain is a write.
					state = LeaderState.WriteFailed;
				}
				break;
			case LeaderState.ReadingWeeklyRush:
				if (!result.IsCompleted)
				{
					break;
				}
				try
				{
					leaderboardReader = LeaderboardReader.EndRead(result);
					if (leaderboardReader.Entries.Count <= 0)
					{
						weeklyScore = 0L;
					}
					else
					{
						weeklyScore = leaderboardReader.Entries[0].Rating;
					}
					// leaderType is set back to the dish challenge before writing, because
					// ReadWeeklyRush changed it. WritePlayer's dish branch then compares score1
					// against both bests and can update both boards.
					leaderType = LEADER_DISH_CHALLENGE;
					Write(LEADER_DISH_CHALLENGE, 0, score1, weapon1, weapon2, character);
				}
				catch (Exception)
				{
					state = LeaderState.WriteFailed;
				}
				break;
			}
		}

		/// <summary>
		/// PageUp and PageDown assume a reader already exists. At the edge of the board they do
		/// nothing, and otherwise they start the page request for Update to finish.
		/// </summary>
		public void PageUp()
		{
			if (leaderboardReader.CanPageUp)
			{
				result = leaderboardReader.BeginPageUp(null, null);
				state = LeaderState.PagingUp;
			}
		}

		public void PageDown()
		{
			if (leaderboardReader.CanPageDown)
			{
				result = leaderboardReader.BeginPageDown(null, null);
				state = LeaderState.PagingDown;
			}
		}

		/// <summary>
		/// Copies the reader's current page into the ten display rows and sets entryCount, topRank
		/// and the menu selection. Any exception leaves entryCount at 0, so Accept ignores every
		/// row.
		/// </summary>
		private void UpdateEntries()
		{
			try
			{
				for (int i = 0; i < entries.Length; i++)
				{
					entries[i].exists = false;
				}
				// Every row is marked absent first, so a short page leaves no stale rows from the
				// previous page visible.
				int oldTopRank = topRank;
				topRank = -1;
				if (leaderboardReader == null)
				{
					entryCount = 0;
					return;
				}
				// A "me" or friends read can return just the player's own zero-rated row. With the
				// "me" filter this means the player has no score, so the method stops with
				// NotRanked. With the friends filter the state becomes NoFriends, but the row is
				// still filled in below.
				if (leaderboardReader.Entries.Count == 1)
				{
					SignedInGamer signedInGamerAtIndex = guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[owner]);
					if (signedInGamerAtIndex != null && signedInGamerAtIndex.Gamertag == leaderboardReader.Entries[0].Gamer.Gamertag && leaderboardReader.Entries[0].Rating == 0)
					{
						switch (filter)
						{
						case FILTER_ME:
							state = LeaderState.NotRanked;
							entryCount = 0;
							return;
						case FILTER_FRIENDS:
							state = LeaderState.NoFriends;
							break;
						}
					}
				}
				// Row j on screen is entry j of the page. The page size of 10 keeps j inside the
				// ten-row buffer.
				for (int j = 0; j < leaderboardReader.Entries.Count; j++)
				{
					// Only the first row sets topRank. The selection then moves by the rank
					// difference so the same ranked player stays highlighted. For example, with an
					// old top rank of 1 and a new one of 11, selection 9 becomes 9 - 10 = -1,
					// which is clamped to 0.
					if (topRank == -1)
					{
						topRank = leaderboardReader.Entries[j].RankingEXT;
						int rankShift = topRank - oldTopRank;
						Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.MenuLeaderBoard].selected -= rankShift;
						if (Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.MenuLeaderBoard].selected < 0)
						{
							Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.MenuLeaderBoard].selected = 0;
						}
						if (Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.MenuLeaderBoard].selected > 9)
						{
							Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.MenuLeaderBoard].selected = 9;
						}
					}
					// After a fresh read with the "me" filter, the highlight jumps to the player's
					// own row. After paging, the rank-shift rule above decides the highlight
					// instead.
					switch (state)
					{
					case LeaderState.PagingUp:
					case LeaderState.PagingDown:
						break;
					default:
						if (filter == FILTER_ME)
						{
							SignedInGamer signedInGamerAtIndex = guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[owner]);
							if (signedInGamerAtIndex != null && signedInGamerAtIndex.Gamertag == leaderboardReader.Entries[j].Gamer.Gamertag)
							{
								Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.MenuLeaderBoard].selected = j;
							}
						}
						break;
					}
					// Score boards store the rating as the score with -1 as the time, and time and
					// tourney boards do the reverse. Dish and weekly boards fall through to read
					// the extra columns. Unknown types leave the row untouched.
					switch (leaderType)
					{
					case LEADER_SOLO_ARCADE_SCORE:
					case LEADER_COOP_ARCADE_SCORE:
						entries[j].Init(leaderboardReader.Entries[j].RankingEXT, leaderboardReader.Entries[j].Gamer, leaderboardReader.Entries[j].Gamer.Gamertag, leaderboardReader.Entries[j].Rating, -1L);
						continue;
					case LEADER_SOLO_ARCADE_TIME:
					case LEADER_COOP_ARCADE_TIME:
						entries[j].Init(leaderboardReader.Entries[j].RankingEXT, leaderboardReader.Entries[j].Gamer, leaderboardReader.Entries[j].Gamer.Gamertag, -1L, leaderboardReader.Entries[j].Rating);
						continue;
					// Breaking out of the switch, instead of continuing, is what sends only these
					// two board types to the column check below.
					case LEADER_DISH_CHALLENGE:
					case LEADER_WEEKLY_RUSH:
						break;
					case LEADER_TOURNEY_WELNOVO:
					case LEADER_TOURNEY_DISH:
						entries[j].Init(leaderboardReader.Entries[j].RankingEXT, leaderboardReader.Entries[j].Gamer, leaderboardReader.Entries[j].Gamer.Gamertag, -1L, leaderboardReader.Entries[j].Rating);
						continue;
					default:
						continue;
					}
					// The weapon and character columns are used only when all three are present.
					// Otherwise the row is filled without them.
					if (leaderboardReader.Entries[j].Columns.ContainsKey("Weapon1") && leaderboardReader.Entries[j].Columns.ContainsKey("Weapon2") && leaderboardReader.Entries[j].Columns.ContainsKey("Character"))
					{
						entries[j].Init(leaderboardReader.Entries[j].RankingEXT, leaderboardReader.Entries[j].Gamer, leaderboardReader.Entries[j].Gamer.Gamertag, leaderboardReader.Entries[j].Rating, -1L, (int)leaderboardReader.Entries[j].Columns["Weapon1"], (int)leaderboardReader.Entries[j].Columns["Weapon2"], (int)leaderboardReader.Entries[j].Columns["Character"]);
					}
					else
					{
						entries[j].Init(leaderboardReader.Entries[j].RankingEXT, leaderboardReader.Entries[j].Gamer, leaderboardReader.Entries[j].Gamer.Gamertag, leaderboardReader.Entries[j].Rating, -1L);
					}
				}
				// Set only after every row is filled, so a failure partway through falls to the
				// catch and reports 0 rows.
				entryCount = leaderboardReader.Entries.Count;
			}
			catch (Exception)
			{
				entryCount = 0;
			}
		}

		/// <summary>
		/// A submit without a second-player score, which sets score2 to -1.
		/// </summary>
		public void Write(int leaderType, int idx, long score1, long time1)
		{
			Write(leaderType, idx, score1, time1, -1L);
		}

		/// <summary>
		/// Trial players submit nothing and the state stays unchanged. Otherwise the values are
		/// stored in fields, because the worker thread reads them from there and not from
		/// parameters.
		/// </summary>
		public void Write(int leaderType, int idx, long score1, long time1, long score2)
		{
			if (guidestuff.GuideStuff.GetTrial())
			{
				return;
			}
			this.leaderType = leaderType;
			leaderLevel = idx;
			this.score1 = score1;
			this.score2 = score2;
			this.time1 = time1;
			// Both player slots submit the same time.
			time2 = time1;
			state = LeaderState.Writing;
			// The write runs on a new thread. ThreadedWrite reports back only through state, which
			// moves to WriteComplete or WriteFailed.
			Thread thread = new Thread(ThreadedWrite);
			thread.Start();
		}

		/// <summary>
		/// Rereads using the board type already held, for example one set by SetType.
		/// </summary>
		public void Read(int idx, int owner)
		{
			Read(leaderType, idx, owner);
		}

		/// <summary>
		/// Starts the read that matches the current filter and sets the state that Update polls.
		/// Any exception, such as a level index outside leaderList or a missing signed-in gamer,
		/// ends in CantRead.
		/// </summary>
		public void Read(int leaderType, int idx, int owner)
		{
			try
			{
				this.leaderType = leaderType;
				leaderLevel = idx;
				this.owner = owner;
				SignedInGamer signedInGamerAtIndex = guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[owner]);
				// The identity is created with a stock key and then re-keyed to the board name for
				// this type and level.
				LeaderboardIdentity leaderboardIdentity = LeaderboardIdentity.Create(LeaderboardKey.TotalScore);
				// For example, leaderType 1 with idx 0 selects the first key of the solo arcade
				// time table.
				leaderboardIdentity.Key = leaderList[leaderType][idx];
				switch (filter)
				{
				// "All" reads the top ten from rank 0.
				case FILTER_ALL:
					result = LeaderboardReader.BeginRead(leaderboardIdentity, 0, 10, null, null);
					state = LeaderState.Reading;
					break;
				// "Me" reads a page of ten around the player's own position.
				case FILTER_ME:
					result = LeaderboardReader.BeginRead(leaderboardIdentity, signedInGamerAtIndex, 10, null, null);
					state = LeaderState.Reading;
					break;
				// Friends reads take two phases. The first fetches up to 100 friends' entries
				// around the player. When Update finishes it, it calls back in here while the
				// state is still ReadingFriends, and this branch then reads only the friends with
				// a positive rating.
				case FILTER_FRIENDS:
					// Second phase: the page is centred on the player when the player is among the
					// filtered gamers, otherwise on the first friend. With nobody left, the state
					// ends as NoFriends.
					if (state == LeaderState.ReadingFriends)
					{
						// The player is removed from the gamer list and passed as the pivot
						// instead.
						if (friendsList.Contains(signedInGamerAtIndex))
						{
							friendsList.Remove(signedInGamerAtIndex);
							result = LeaderboardReader.BeginRead(leaderboardIdentity, friendsList, signedInGamerAtIndex, 10, null, null);
							state = LeaderState.Reading;
						}
						else if (friendsList.Count > 0)
						{
							result = LeaderboardReader.BeginRead(leaderboardIdentity, friendsList, friendsList[0], 10, null, null);
							state = LeaderState.Reading;
						}
						else
						{
							state = LeaderState.NotRanked;
							if (filter == FILTER_FRIENDS)
							{
								state = LeaderState.NoFriends;
							}
						}
					}
					else
					{
						// First phase: friends with a pending request in either direction, and the
						// player's own gamertag, are left out.
						FriendCollection friends = signedInGamerAtIndex.GetFriends();
						List<Gamer> collection = new List<Gamer>();
						List<Gamer> friendGamers = new List<Gamer>();
						foreach (FriendGamer item in friends)
						{
							if (!item.FriendRequestReceivedFrom && !item.FriendRequestSentTo && signedInGamerAtIndex.Gamertag != item.Gamertag)
							{
								collection.Add(item);
								friendGamers.Add(item);
							}
						}
						// The larger page of 100 lets the first phase see as many friends as
						// possible before filtering.
						result = LeaderboardReader.BeginRead(leaderboardIdentity, friendGamers, signedInGamerAtIndex, 100, null, null);
						state = LeaderState.ReadingFriends;
					}
					break;
				}
			}
			catch
			{
				state = LeaderState.CantRead;
			}
		}

		/// <summary>
		/// Runs on a worker thread. All outcomes are reported through state, and any exception
		/// gives WriteFailed.
		/// </summary>
		private void ThreadedWrite()
		{
			try
			{
				// Without an active game session, a temporary local session is created so that
				// each local gamer has a LeaderboardWriter.
				switch (Game1.netSession.state)
				{
				case netplay.NetSession.State.None:
				{
					// Only local players signed in to Live take part in the temporary session.
					List<SignedInGamer> liveGamers = new List<SignedInGamer>();
					for (int j = 0; j < Game1.GetPlayers(); j++)
					{
						SignedInGamer signedInGamerAtIndex2 = guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[j]);
						if (signedInGamerAtIndex2.IsSignedInToLive)
						{
							liveGamers.Add(signedInGamerAtIndex2);
						}
					}
					// A session left over from an earlier write is disposed before a new one
					// replaces it.
					if (tempSession != null && !tempSession.IsDisposed)
					{
						tempSession.Dispose();
					}
					// The session holds one gamer slot per local player and no private slots.
					tempSession = NetworkSession.Create(NetworkSessionType.PlayerMatch, liveGamers, Game1.GetPlayers(), 0, new NetworkSessionProperties());
					tempSession.StartGame();
					// Blocks this worker thread, calling Update until StartGame moves the session
					// out of the lobby.
					while (tempSession.SessionState == NetworkSessionState.Lobby)
					{
						tempSession.Update();
					}
					// Each local network gamer is matched to the local player slot k that owns its
					// controller, and k then selects score1/time1 or score2/time2 in WritePlayer.
					foreach (LocalNetworkGamer localGamer in tempSession.LocalGamers)
					{
						for (int k = 0; k < Game1.GetPlayers(); k++)
						{
							SignedInGamer signedInGamer = localGamer.SignedInGamer;
							if (signedInGamer == null)
							{
								state = LeaderState.WriteFailed;
							}
							else if ((int)signedInGamer.PlayerIndex == Game1.mainPlayer[k] && signedInGamer.IsSignedInToLive)
							{
								WritePlayer(k, tempSession, localGamer);
							}
						}
					}
					// The game is ended and the session updated once more before disposal, which
					// completes the session.
					tempSession.EndGame();
					tempSession.Update();
					tempSession.Dispose();
					state = LeaderState.WriteComplete;
					break;
				}
				// In an existing online session, only the gamer on the first main player's
				// controller writes. It uses slot 0 as host and slot 1 as client.
				case netplay.NetSession.State.Hosting:
				case netplay.NetSession.State.Client:
				{
					foreach (LocalNetworkGamer localGamer2 in Game1.netSession.session.LocalGamers)
					{
						if ((int)localGamer2.SignedInGamer.PlayerIndex == Game1.mainPlayer[0])
						{
							// The slot only matters for the solo branches of WritePlayer. The coop
							// branches always give a client score1 and time1.
							WritePlayer(Game1.netSession.IsHost() ? 0 : 1, Game1.netSession.session, localGamer2);
						}
					}
					state = LeaderState.WriteComplete;
					break;
				}
				}
			}
			catch (Exception)
			{
				state = LeaderState.WriteFailed;
			}
		}

		/// <summary>
		/// Sets the rating values on the writer for the boards that belong to leaderType. It
		/// returns without writing when the gamer has no writer.
		/// </summary>
		private void WritePlayer(int i, NetworkSession session, LocalNetworkGamer localNetworkGamer)
		{
			leaderboardWriter = localNetworkGamer.LeaderboardWriter;
			// No writer means nothing is submitted, and the caller still goes on to report
			// WriteComplete.
			if (leaderboardWriter == null)
			{
				return;
			}
			LeaderboardIdentity leaderboard = LeaderboardIdentity.Create(LeaderboardKey.TotalScore);
			LeaderboardEntry entry;
			switch (leaderType)
			{
			// A solo arcade submit writes both the score board and the time board for the same
			// level in one call. A LEADER_SOLO_ARCADE_TIME type reaches the default branch and
			// writes nothing.
			case LEADER_SOLO_ARCADE_SCORE:
				leaderboard.Key = leaderList[LEADER_SOLO_ARCADE_SCORE][leaderLevel];
				entry = leaderboardWriter.GetLeaderboard(leaderboard);
				if (i == 0)
				{
					entry.Rating = score1;
				}
				else
				{
					entry.Rating = score2;
				}
				// The same level index selects the matching time key.
				leaderboard.Key = leaderList[LEADER_SOLO_ARCADE_TIME][leaderLevel];
				entry = leaderboardWriter.GetLeaderboard(leaderboard);
				if (i == 0)
				{
					entry.Rating = time1;
				}
				else
				{
					entry.Rating = time2;
				}
				break;
			case LEADER_COOP_ARCADE_SCORE:
				leaderboard.Key = leaderList[LEADER_COOP_ARCADE_SCORE][leaderLevel];
				entry = leaderboardWriter.GetLeaderboard(leaderboard);
				// A client in a network session always submits the first slot's values, whatever
				// slot it was given.
				if (Game1.netSession.IsClient())
				{
					entry.Rating = score1;
				}
				else if (i == 0)
				{
					entry.Rating = score1;
				}
				else
				{
					entry.Rating = score2;
				}
				leaderboard.Key = leaderList[LEADER_COOP_ARCADE_TIME][leaderLevel];
				entry = leaderboardWriter.GetLeaderboard(leaderboard);
				if (Game1.netSession.IsClient())
				{
					entry.Rating = time1;
				}
				else if (i == 0)
				{
					entry.Rating = time1;
				}
				else
				{
					entry.Rating = time2;
				}
				break;
			// A new value is written only when it beats the best read just before. For example,
			// with a dish best of 5000, a weekly best of 3000 and a score1 of 4000, only the
			// weekly board is updated.
			case LEADER_DISH_CHALLENGE:
				// The weapon and character columns are stored next to the rating so that
				// UpdateEntries can show them when it reads the board.
				if (score1 > dishScore)
				{
					leaderboard.Key = leaderList[LEADER_DISH_CHALLENGE][0];
					entry = leaderboardWriter.GetLeaderboard(leaderboard);
					entry.Rating = score1;
					entry.Columns["Weapon1"] = weapon1;
					entry.Columns["Weapon2"] = weapon2;
					entry.Columns["Character"] = character;
				}
				// Checked independently of the dish board, so the weekly board can update even
				// when the dish board does not.
				if (score1 > weeklyScore)
				{
					leaderboard.Key = leaderList[LEADER_WEEKLY_RUSH][0];
					entry = leaderboardWriter.GetLeaderboard(leaderboard);
					entry.Rating = score1;
					entry.Columns["Weapon1"] = weapon1;
					entry.Columns["Weapon2"] = weapon2;
					entry.Columns["Character"] = character;
				}
				break;
			// A direct weekly submit always writes, without comparing against a stored best.
			case LEADER_WEEKLY_RUSH:
				leaderboard.Key = leaderList[LEADER_WEEKLY_RUSH][0];
				entry = leaderboardWriter.GetLeaderboard(leaderboard);
				entry.Rating = score1;
				entry.Columns["Weapon1"] = weapon1;
				entry.Columns["Weapon2"] = weapon2;
				entry.Columns["Character"] = character;
				break;
			// Tourney boards store the time as the rating.
			case LEADER_TOURNEY_DISH:
				leaderboard.Key = leaderList[LEADER_TOURNEY_DISH][leaderLevel];
				entry = leaderboardWriter.GetLeaderboard(leaderboard);
				entry.Rating = time1;
				break;
			case LEADER_TOURNEY_WELNOVO:
				leaderboard.Key = leaderList[LEADER_TOURNEY_WELNOVO][leaderLevel];
				entry = leaderboardWriter.GetLeaderboard(leaderboard);
				entry.Rating = time1;
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Draws the view for the current state: a spinner while loading, the rows when Idle, or a
		/// centred message, plus the total entry count in the resting states. threedee 0 or 1
		/// shifts the text one pixel left or right, and any other value shifts it by nothing.
		/// </summary>
		public void Draw(SpriteBatch sprite, int selected, float alpha, int threedee)
		{
			Vector2 orig = new Vector2(340f, 170f);
			Vector2 threedeeOffset = Vector2.Zero;
			// The shift is applied only to the message and footer text, not to the rows or the
			// spinner.
			switch (threedee)
			{
			case 0:
				threedeeOffset.X += 1f;
				break;
			case 1:
				threedeeOffset.X -= 1f;
				break;
			}
			// Every in-flight state shows the spinner at screen centre, rotated by frame.
			if (state == LeaderState.ReadingFriends || state == LeaderState.ReadingWeeklyRush || state == LeaderState.ReadingFriends || state == LeaderState.ReadingDishChallenge || state == LeaderState.Reading || state == LeaderState.PagingUp || state == LeaderState.PagingDown)
			{
				sprite.Draw(Game1.spritesTex, new Vector2(640f, 360f), new Rectangle(832, 192, 64, 64), new Color(1f, 1f, 1f, 0.5f), frame, new Vector2(32f, 32f), 1f, SpriteEffects.None, 1f);
			}
			else if (state == LeaderState.Idle)
			{
				// Only rows that UpdateEntries marked as present are drawn. The selected index is
				// highlighted by the row itself.
				for (int i = 0; i < entries.Length; i++)
				{
					if (entries[i].exists)
					{
						entries[i].Draw(sprite, orig, i, alpha, selected == i);
					}
				}
			}
			else if (state == LeaderState.NoFriends)
			{
				// Each message is drawn twice at the same spot, first in translucent black and
				// then in white.
				Text.DrawCText(sprite, new Vector2(640f, 300f) + threedeeOffset, noFriendsStr, new Color(0f, 0f, 0f, alpha * 0.4f), 0.9f, 1, true);
				Text.DrawCText(sprite, new Vector2(640f, 300f) + threedeeOffset, noFriendsStr, new Color(1f, 1f, 1f, alpha * 1f), 0.9f, 1, true);
			}
			else if (state == LeaderState.NotRanked)
			{
				// totalEntries of 0 means the board itself is empty, as opposed to the player
				// having no entry on a board that has entries.
				if (totalEntries == 0)
				{
					Text.DrawCText(sprite, new Vector2(640f, 300f) + threedeeOffset, noRankingsStr, new Color(0f, 0f, 0f, alpha * 0.4f), 0.9f, 1, true);
					Text.DrawCText(sprite, new Vector2(640f, 300f) + threedeeOffset, noRankingsStr, new Color(1f, 1f, 1f, alpha * 1f), 0.9f, 1, true);
				}
				else
				{
					Text.DrawCText(sprite, new Vector2(640f, 300f) + threedeeOffset, notRankedStr, new Color(0f, 0f, 0f, alpha * 0.4f), 0.9f, 1, true);
					Text.DrawCText(sprite, new Vector2(640f, 300f) + threedeeOffset, notRankedStr, new Color(1f, 1f, 1f, alpha * 1f), 0.9f, 1, true);
				}
			}
			else if (state == LeaderState.CantRead)
			{
				Text.DrawCText(sprite, new Vector2(640f, 300f) + threedeeOffset, cantReadStr, new Color(0f, 0f, 0f, alpha * 0.4f), 0.9f, 1, true);
				Text.DrawCText(sprite, new Vector2(640f, 300f) + threedeeOffset, cantReadStr, new Color(1f, 1f, 1f, alpha * 1f), 0.9f, 1, true);
				// The extra sign-in lines appear only when a profile exists on the owner's
				// controller but is not signed in to Live.
				SignedInGamer signedInGamerAtIndex = guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[owner]);
				if (signedInGamerAtIndex != null && !signedInGamerAtIndex.IsSignedInToLive)
				{
					for (int j = 0; j < 3; j++)
					{
						Text.DrawCText(sprite, new Vector2(640f, 340 + j * 28) + threedeeOffset, youMustBeSignedIn[j], new Color(0f, 0f, 0f, alpha * 0.4f), 0.9f, 1, true);
						Text.DrawCText(sprite, new Vector2(640f, 340 + j * 28) + threedeeOffset, youMustBeSignedIn[j], new Color(1f, 1f, 1f, alpha * 1f), 0.9f, 1, true);
					}
				}
			}
			// The footer shows the total size of the board from the last read. It is drawn only
			// when no request is in flight.
			switch (state)
			{
			case LeaderState.Idle:
			case LeaderState.NotRanked:
			case LeaderState.NoFriends:
				Text.DrawCText(sprite, orig + new Vector2(-16f, 300f) + threedeeOffset, totalEntriesStr, new Color(0f, 0f, 0f, alpha * 0.4f), 0.9f, 0, true);
				Text.DrawCText(sprite, orig + new Vector2(-16f, 300f) + threedeeOffset, totalEntriesStr, new Color(1f, 1f, 1f, alpha), 0.9f, 0, true);
				Text.DrawScore((int)(orig.X + 200f + threedeeOffset.X), (int)(orig.Y + 300f), totalEntries, new Color(0f, 0f, 0f, alpha * 0.4f), sprite, true, 0f, false, 0.9f, true);
				Text.DrawScore((int)(orig.X + 200f + threedeeOffset.X), (int)(orig.Y + 300f), totalEntries, new Color(1f, 1f, 1f, alpha), sprite, true, 0f, false, 0.9f, true);
				break;
			}
		}

		/// <summary>
		/// Swaps an arcade board between its score and time version at the same level and starts a
		/// reread. Other board types ignore it.
		/// </summary>
		internal void ToggleYOption()
		{
			switch (leaderType)
			{
			case LEADER_SOLO_ARCADE_SCORE:
				Read(LEADER_SOLO_ARCADE_TIME, leaderLevel, owner);
				break;
			case LEADER_SOLO_ARCADE_TIME:
				Read(LEADER_SOLO_ARCADE_SCORE, leaderLevel, owner);
				break;
			case LEADER_COOP_ARCADE_SCORE:
				Read(LEADER_COOP_ARCADE_TIME, leaderLevel, owner);
				break;
			case LEADER_COOP_ARCADE_TIME:
				Read(LEADER_COOP_ARCADE_SCORE, leaderLevel, owner);
				break;
			}
		}

		/// <summary>
		/// Draws the level name with two arrows beside it. Each arrow dims to 20% at its end of the
		/// level range (0 to 49 for arcade, 0 to 11 and 0 to 12 for the tourneys), matching where
		/// Left and Right stop.
		/// </summary>
		internal void DrawHeader(SpriteBatch sprite, float ptA, Vector2 orig)
		{
			float arrowY = 0f;
			switch (leaderType)
			{
			case LEADER_SOLO_ARCADE_SCORE:
			case LEADER_SOLO_ARCADE_TIME:
			case LEADER_COOP_ARCADE_SCORE:
			case LEADER_COOP_ARCADE_TIME:
				Text.DrawCText(sprite, orig + new Vector2(2f, 2f) + new Vector2(0f, -5f), Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][leaderLevel].nameStr, new Color(0f, 0f, 0f, ptA * 0.4f), 0.9f, 1);
				Text.DrawCText(sprite, orig + new Vector2(0f, -5f), Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][leaderLevel].nameStr, new Color(0.9f, 0.8f, 0.7f, ptA), 0.9f, 1);
				arrowY = -5f;
				// The arrow is placed half the name's width plus 20 pixels from the centre, so it
				// follows the length of the name.
				sprite.Draw(Game1.spritesTex, orig + new Vector2(Text.GetStringSpace(Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][leaderLevel].nameStr) * -0.5f - 20f, arrowY), new Rectangle(384, 576, 64, 64), new Color(1f, 1f, 1f, ptA * ((leaderLevel <= 0) ? 0.2f : 1f)), 0f, new Vector2(32f, 2f), 0.5f, SpriteEffects.None, 1f);
				// The right arrow dims at level 49, which is the last arcade key.
				sprite.Draw(Game1.spritesTex, orig + new Vector2(Text.GetStringSpace(Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][leaderLevel].nameStr) * 0.5f + 20f, arrowY), new Rectangle(448, 576, 64, 64), new Color(1f, 1f, 1f, ptA * ((leaderLevel >= 49) ? 0.2f : 1f)), 0f, new Vector2(32f, 2f), 0.5f, SpriteEffects.None, 1f);
				break;
			case LEADER_TOURNEY_DISH:
				Text.DrawCText(sprite, orig + new Vector2(2f, 2f) + new Vector2(0f, -5f), Game1.levelMgr.levels[IxdaRo.levels.LevelManager.DISH_CAMPAIGN][leaderLevel].nameStr, new Color(0f, 0f, 0f, ptA * 0.4f), 0.9f, 1);
				Text.DrawCText(sprite, orig + new Vector2(0f, -5f), Game1.levelMgr.levels[IxdaRo.levels.LevelManager.DISH_CAMPAIGN][leaderLevel].nameStr, new Color(0.9f, 0.8f, 0.7f, ptA), 0.9f, 1);
				arrowY = -5f;
				sprite.Draw(Game1.spritesTex, orig + new Vector2(Text.GetStringSpace(Game1.levelMgr.levels[IxdaRo.levels.LevelManager.DISH_CAMPAIGN][leaderLevel].nameStr) * -0.5f - 20f, arrowY), new Rectangle(384, 576, 64, 64), new Color(1f, 1f, 1f, ptA * ((leaderLevel <= 0) ? 0.2f : 1f)), 0f, new Vector2(32f, 2f), 0.5f, SpriteEffects.None, 1f);
				// For the dish tourney the right arrow dims at 11, the same cap that Right uses.
				sprite.Draw(Game1.spritesTex, orig + new Vector2(Text.GetStringSpace(Game1.levelMgr.levels[IxdaRo.levels.LevelManager.DISH_CAMPAIGN][leaderLevel].nameStr) * 0.5f + 20f, arrowY), new Rectangle(448, 576, 64, 64), new Color(1f, 1f, 1f, ptA * ((leaderLevel >= 11) ? 0.2f : 1f)), 0f, new Vector2(32f, 2f), 0.5f, SpriteEffects.None, 1f);
				break;
			case LEADER_DISH_CHALLENGE:
			case LEADER_WEEKLY_RUSH:
				break;
			case LEADER_TOURNEY_WELNOVO:
				Text.DrawCText(sprite, orig + new Vector2(2f, 2f) + new Vector2(0f, -5f), Game1.levelMgr.levels[IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN][leaderLevel].nameStr, new Color(0f, 0f, 0f, ptA * 0.4f), 0.9f, 1);
				Text.DrawCText(sprite, orig + new Vector2(0f, -5f), Game1.levelMgr.levels[IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN][leaderLevel].nameStr, new Color(0.9f, 0.8f, 0.7f, ptA), 0.9f, 1);
				arrowY = -5f;
				sprite.Draw(Game1.spritesTex, orig + new Vector2(Text.GetStringSpace(Game1.levelMgr.levels[IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN][leaderLevel].nameStr) * -0.5f - 20f, arrowY), new Rectangle(384, 576, 64, 64), new Color(1f, 1f, 1f, ptA * ((leaderLevel <= 0) ? 0.2f : 1f)), 0f, new Vector2(32f, 2f), 0.5f, SpriteEffects.None, 1f);
				// For the welnovo tourney the right arrow dims at 12, the same cap that Right
				// uses.
				sprite.Draw(Game1.spritesTex, orig + new Vector2(Text.GetStringSpace(Game1.levelMgr.levels[IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN][leaderLevel].nameStr) * 0.5f + 20f, arrowY), new Rectangle(448, 576, 64, 64), new Color(1f, 1f, 1f, ptA * ((leaderLevel >= 12) ? 0.2f : 1f)), 0f, new Vector2(32f, 2f), 0.5f, SpriteEffects.None, 1f);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Steps to the previous level and rereads, only in resting states and only above level 0.
		/// Dish challenge and weekly boards have no levels, so they ignore it.
		/// </summary>
		internal void Left()
		{
			switch (state)
			{
			case LeaderState.Idle:
			case LeaderState.NotRanked:
			case LeaderState.NoFriends:
				switch (leaderType)
				{
				case LEADER_SOLO_ARCADE_SCORE:
				case LEADER_SOLO_ARCADE_TIME:
				case LEADER_COOP_ARCADE_SCORE:
				case LEADER_COOP_ARCADE_TIME:
					if (leaderLevel > 0)
					{
						leaderLevel--;
						Read(leaderType, leaderLevel, owner);
					}
					break;
				case LEADER_TOURNEY_DISH:
				case LEADER_TOURNEY_WELNOVO:
					if (leaderLevel > 0)
					{
						leaderLevel--;
						Read(leaderType, leaderLevel, owner);
					}
					break;
				}
				break;
			}
		}

		/// <summary>
		/// Steps to the next level and rereads. Each board family has its own cap, which matches
		/// the dimmed arrow in DrawHeader.
		/// </summary>
		internal void Right()
		{
			switch (state)
			{
			case LeaderState.Idle:
			case LeaderState.NotRanked:
			case LeaderState.NoFriends:
				switch (leaderType)
				{
				case LEADER_SOLO_ARCADE_SCORE:
				case LEADER_SOLO_ARCADE_TIME:
				case LEADER_COOP_ARCADE_SCORE:
				case LEADER_COOP_ARCADE_TIME:
					// 49 is the last index of the 50-key arcade tables.
					if (leaderLevel < 49)
					{
						leaderLevel++;
						Read(leaderType, leaderLevel, owner);
					}
					break;
				case LEADER_TOURNEY_DISH:
					if (leaderLevel < 11)
					{
						leaderLevel++;
						Read(leaderType, leaderLevel, owner);
					}
					break;
				case LEADER_TOURNEY_WELNOVO:
					if (leaderLevel < 12)
					{
						leaderLevel++;
						Read(leaderType, leaderLevel, owner);
					}
					break;
				}
				break;
			}
		}

		/// <summary>
		/// Changes the board type without reading. The next Read(idx, owner) uses it.
		/// </summary>
		internal void SetType(int p)
		{
			leaderType = p;
		}

		/// <summary>
		/// Starts the dish challenge submit chain: read the dish best, then read the weekly best,
		/// then write on a worker thread. Each step is advanced by Update on later frames. The
		/// values are stored in fields first because the final Write takes them from there.
		/// </summary>
		internal void WriteDishChallenge(long score1, player.InvCatalog.InvItemName weapon1, player.InvCatalog.InvItemName weapon2, int character)
		{
			this.character = character;
			this.score1 = score1;
			leaderType = LEADER_DISH_CHALLENGE;
			this.weapon1 = GetWeaponIdxFromInvName(weapon1);
			this.weapon2 = GetWeaponIdxFromInvName(weapon2);
			// The bests are reset so that a missing entry counts as 0, and any positive score then
			// beats it.
			dishScore = 0L;
			weeklyScore = 0L;
			SignedInGamer signedInGamerAtIndex = guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[owner]);
			LeaderboardIdentity leaderboardIdentity = LeaderboardIdentity.Create(LeaderboardKey.TotalScore);
			leaderboardIdentity.Key = leaderList[LEADER_DISH_CHALLENGE][0];
			// A page of one entry centred on the player returns only the player's own row, if
			// there is one.
			result = LeaderboardReader.BeginRead(leaderboardIdentity, signedInGamerAtIndex, 1, null, null);
			state = LeaderState.ReadingDishChallenge;
		}

		/// <summary>
		/// Second read of the chain, called by Update after the dish best is known. It changes
		/// leaderType, which Update restores before writing.
		/// </summary>
		internal void ReadWeeklyRush()
		{
			SignedInGamer signedInGamerAtIndex = guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[owner]);
			leaderType = LEADER_WEEKLY_RUSH;
			LeaderboardIdentity leaderboardIdentity = LeaderboardIdentity.Create(LeaderboardKey.TotalScore);
			leaderboardIdentity.Key = leaderList[LEADER_WEEKLY_RUSH][0];
			result = LeaderboardReader.BeginRead(leaderboardIdentity, signedInGamerAtIndex, 1, null, null);
			state = LeaderState.ReadingWeeklyRush;
		}

		/// <summary>
		/// Final step of the chain. ThreadedWrite uses the score, weapons and character that
		/// WriteDishChallenge stored, and the leaderType that Update set just before this call.
		/// </summary>
		internal void Write(int leaderType, int idx, long score1, int weapon1, int weapon2, int character)
		{
			state = LeaderState.Writing;
			Thread thread = new Thread(ThreadedWrite);
			thread.Start();
		}

		/// <summary>
		/// Turns an inventory weapon into the number stored in the leaderboard columns. The first
		/// four listed items map to 0 to 3 and the next five to 0 to 4, so two items can share a
		/// number. Anything else maps to 0. For example, Painkiller gives 3 and Dekkentozter gives
		/// 4.
		/// </summary>
		private int GetWeaponIdxFromInvName(player.InvCatalog.InvItemName weapon)
		{
			switch (weapon)
			{
			case player.InvCatalog.InvItemName.Conviction:
				return 0;
			case player.InvCatalog.InvItemName.CloudSword:
				return 1;
			case player.InvCatalog.InvItemName.Kamakazi:
				return 2;
			case player.InvCatalog.InvItemName.Painkiller:
				return 3;
			case player.InvCatalog.InvItemName.ShiftBlade:
				return 0;
			case player.InvCatalog.InvItemName.MeatCleavers:
				return 1;
			case player.InvCatalog.InvItemName.ViolenceHammer:
				return 2;
			case player.InvCatalog.InvItemName.TheGuillotine:
				return 3;
			case player.InvCatalog.InvItemName.Dekkentozter:
				return 4;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Opens the gamer card of the selected row. Any exception is ignored so the menu keeps
		/// running.
		/// </summary>
		internal void Accept(int owner, int selected)
		{
			try
			{
				// Requires a loaded list, a selection inside the filled rows and no Guide overlay
				// already open.
				if (state != LeaderState.NoFriends && state != LeaderState.NotRanked && state != LeaderState.CantRead && selected < entryCount && !Guide.IsVisible)
				{
					Guide.ShowGamerCard((PlayerIndex)Game1.mainPlayer[owner], entries[selected].gamer);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
