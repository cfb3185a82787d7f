/*
 * Runs the front-end menus and the pause screen: a table of menu screens keyed by LevelTitle,
 * per-pad menu input, screen fades, and the work that starts or leaves a game once a fade-out
 * ends. Update runs once per frame before Draw. It ticks timers, decides which pads may steer the
 * menu, updates every screen, and counts transFrame down until the pending TransitionGoal is
 * carried out. Screens read input through GetUp, GetAccept and the other Get methods, which
 * combine every active MenuPlayer. Draw either renders the paused game through a shader chain or
 * lets the scene manager draw the title backdrop, then draws screens, the fade overlay, button
 * hints and blips.
 */
using System.Collections.Generic;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using director;
using IxdaRo.hud;
using IxdaRo.maps;
using IxdaRo.menu.levels;
using IxdaRo.menu.levels.controls;
using IxdaRo.menu.msgs;
using IxdaRo.guidestuff;
using IxdaRo.sprites;
using IxdaRo.gameRender;
using IxdaRo.audio;
using IxdaRo.arcade;

namespace IxdaRo.menu
{
	public class MenuManager
	{
		/// <summary>
		/// Screens keyed by the int value of LevelTitle. Reset registers every LevelTitle value
		/// once, so the keys run from 0 to Count-1 with no gaps. GetDrawable and GetPlayers rely on
		/// that when they index by loop counter, and a title left out of Reset makes those loops
		/// throw.
		/// </summary>
		public Dictionary<int, MenuLevel> levels;
		/// <summary>
		/// Short-lived particle. frame runs from 1 down to 0, the particle moves by traj on each
		/// update while frame is above 0, and Draw shows it only while frame is strictly between 0
		/// and 1.
		/// </summary>
		private struct Blip
		{
			public Vector2 loc, traj;
			public float frame;
		}

		/// <summary>
		/// In fades up from black as transFrame falls from 1 to 0. Out fades to black and, on
		/// reaching 0, carries out transGoal.
		/// </summary>
		public enum TransitionMode
		{
			None,
			In,
			Out
		}

		/// <summary>
		/// Tells Update what to do when an Out transition ends. None, Upsell, LevelOnePlayer and
		/// UpsellNoQuit have no case there and only end the transition.
		/// </summary>
		public enum TransitionGoal
		{
			None,
			WelnovoCampaign,
			DishCampaign,
			Arcade,
			ResetMenu,
			EndGame,
			Continue,
			RestartLevel,
			Quit,
			CoopCampaign,
			DishChallenge,
			Lobby,
			HostLobby,
			DishPractice,
			WelnovoPractice,
			Upsell,
			LevelOnePlayer,
			UpsellNoQuit,
		}

		public Map map;
		/// <summary>
		/// One entry per gamepad index, four in all. Update and the Enable methods mark which of
		/// them may steer the menu.
		/// </summary>
		public MenuPlayer[] menuPlayer;

		private Effect menuEffect;
		private EffectPass pass;

		/// <summary>
		/// Menu backdrop camera position, seeded from the PressStart screen's mapScrollGoal and
		/// combined with scrollGoalOffsetAdd when drawing.
		/// </summary>
		public Vector2 curScroll;

		public Buy buy;

		private InkBlot[] inkBlot;

		/// <summary>
		/// Advances by a fifth of the frame time each update and is never wrapped.
		/// </summary>
		public float swimFrame;

		public Vector2 scrollGoalOffsetAdd;
		public Vector2 scrollGoalOffset;
		/// <summary>
		/// Counts down on FMan.realTime. When it drops below 0, Update picks a new delay between
		/// 0.5 and 2 and a new scrollGoalOffset within ±20 on each axis.
		/// </summary>
		private float scrollGoalOffsetFrame;

		/// <summary>
		/// Glow position handed to the menu shader outside pause mode. It starts at the PressStart
		/// screen's glowGoal.
		/// </summary>
		public Vector2 glow;

		/// <summary>
		/// Recomputed each Update: true for a network client outside pause, except on the
		/// client-quit prompt and the lobby. The up, down, left, right, accept and skip queries
		/// return false while it is set. GetStart, GetCancel, GetYOption, GetLS, GetRS and
		/// GetUnlock ignore it.
		/// </summary>
		public bool blockInput;

		private Blip[] blip;

		/// <summary>
		/// Set by Pause and cleared by UnPause and by every path back to the menu. Pause also
		/// clears remotePause. In a networked game, a set remotePause stops Start from unpausing.
		/// </summary>
		public bool pauseMode;
		public bool remotePause;

		/// <summary>
		/// Wrapped by 6.28 whenever it passes that value, so it stays below it.
		/// </summary>
		public float frame;
		/// <summary>
		/// Fade levels for the press-start scene (scene 0) and the main menu scene (scene 1).
		/// Update cross-fades between them, and ResetScene zeroes both.
		/// </summary>
		public float startScreenAlpha;
		public float mainScreenAlpha;

		public MenuLevel.SceneLoc sceneLoc;

		/// <summary>
		/// Last 16 menu buttons clicked on pad 0, newest at index 0, stored as codes 0 to 3.
		/// AddQueue compares its head against fixed sequences.
		/// </summary>
		public int[] secretqueue;

		public MessageMgr messageMgr;

		public Achievable achievable;

		private Saving saving;

		/// <summary>
		/// Which main player (0 or 1, an index into Game1.mainPlayer) owns the pause menu. It is
		/// only reported while pauseMode is set.
		/// </summary>
		public int owner;

		public TransitionMode transMode;

		/// <summary>
		/// Counts down from 1 to 0 during a transition and sets the alpha of the black overlay in
		/// Draw.
		/// </summary>
		public float transFrame;

		public TransitionGoal transGoal;
		/// <summary>
		/// Level index passed to NewLevel for campaign and arcade goals. Practice and challenge
		/// goals always start level 0.
		/// </summary>
		public int transGoalLevel;

		/// <summary>
		/// Keys for the levels table. Reset registers a screen for every value, so adding a value
		/// needs a matching entry there.
		/// </summary>
		public enum LevelTitle
		{
			MainMenu,
			QuitYouSure,
			SinglePlayer,
			Difficulty,
			PauseMenu,
			EndGameYouSure,

			MovesList,

			YouAreDead,
			DeadEndGameYouSure,
			DeadRestartLevelYouSure,

			CoopLevels,
			CoopDifficulty,
			Multiplayer,
			Debug,
			ArcadeLevels,

			MultiplayerType,

			ArcadeYouAreDead,
			ArcadeDeadEndGameYouSure,

			CampaignPlayer,
			WelnovoCampaign,
			DishCampaign,
			CoopCampaign,
			PressStart,

			PAXMain,
			PAXDifficulty,

			Controls,
			PAXControls,
			PAXEnd,

			SelectPlayers,

			LeaderBoardType,
			LeaderBoardLevels,
			MenuLeaderBoard,

			BuyLev,

			HowToPlay,
			HelpAndOptions,
			XBLA,

			Lobby,
			ListGames,
			Searching,
			HostLobby,

			RemotePauseMenu,

			DishChallenge,
			DishDishChallenge,
			WelnovoDishChallenge,

			CustomMatch,
			QuickSearching,
			ClientQuitYouSure,

			LeaderboardSpeedrunWelnovo,
			LeaderboardSpeedrunDish,

			PracticePlayer,

			Settings,

			EndGameJoinInvitedYouSure,
			HostQuitYouSure,

			Credits,

			PAXArcade,
			PAX2Main,

			LevelOnePlayer,

			MouseControls,
		}

		public ControlsStrings controlsStrings;

		private Environ environ;

		/// <summary>
		/// Returns the pause owner only while paused, so outside pause callers always get main
		/// player 0.
		/// </summary>
		public int GetOwner()
		{
			if (pauseMode)
			{
				return owner;
			}

			return 0;
		}

		/// <summary>
		/// Moves every ink blot opposite to dif, scaled by 1.3, and wraps it within a band 100
		/// pixels beyond each screen edge, a period of screen size plus 200. Example: with a screen
		/// width of 1280, a blot pushed to X 1390 passes 1380 and moves to 1390 - 1480 = -90, just
		/// off the left side.
		/// </summary>
		public void BumpInk(Vector2 dif)
		{
			for (int i = 0; i < inkBlot.Length; i++)
			{
				inkBlot[i].loc -= dif * 1.3f;

				if (inkBlot[i].loc.X > ScrollManager.screenSize.X + 100)
				{
					inkBlot[i].loc.X -= (ScrollManager.screenSize.X + 200);
				}

				if (inkBlot[i].loc.Y > ScrollManager.screenSize.Y + 100)
				{
					inkBlot[i].loc.Y -= (ScrollManager.screenSize.Y + 200);
				}


				if (inkBlot[i].loc.X < -100)
				{
					inkBlot[i].loc.X += (ScrollManager.screenSize.X + 200);
				}

				if (inkBlot[i].loc.Y < -100)
				{
					inkBlot[i].loc.Y += (ScrollManager.screenSize.Y + 200);
				}
			}
		}

		/// <summary>
		/// Restarts the saving indicator, which SavingActive, UpdateSaving and DrawSaving then
		/// report and show.
		/// </summary>
		public void SetSaving()
		{
			saving.Init();
		}

		public StringBuilder connectingStr = new StringBuilder(WelnovoText.connecting);

		/// <summary>
		/// Builds the shared helpers, the screen table via Reset, blips, four menu players and ink
		/// blots, and loads the menu effect. It then starts on the PressStart screen fading in from
		/// black. Reset has to run before the loop that clears active flags, because that loop and
		/// the PressStart lookups index the table Reset creates.
		/// </summary>
		public MenuManager(ContentManager Content)
		{
			Game1.loader.DebugPrint("Initing Menu Manager");

			secretqueue = new int[16];

			messageMgr = new MessageMgr();

			controlsStrings = new ControlsStrings();

			buy = new Buy();

			saving = new Saving();

			achievable = new Achievable();

			Reset();

			Game1.loader.DebugPrint("Reset");

			

			this.blip = new Blip[120];
			for (int i = 0; i < this.blip.Length; i++)
			{
				// Staggers starting frames over [0,1), so blip 60 starts at 0.5, and the blips
				// expire on different frames. They begin at (-100,-100) with zero trajectory and
				// stay there until UpdateBlips reuses them.
				this.blip[i].frame = (float)i / (float)this.blip.Length;
				this.blip[i].loc = new Vector2(-100, -100);
			}

			this.menuPlayer = new MenuPlayer[4];
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				this.menuPlayer[i] = new MenuPlayer(i);
			}


			this.menuEffect = Content.Load<Effect>("fx/menu");

			Game1.loader.DebugPrint("Effect loaded");

			// Reset left MainMenu active, and the start screen replaces it here.
			for (int i = 0; i < this.levels.Count; i++)
			{
				this.levels[i].active = false;
			}

			this.levels[(int)LevelTitle.PressStart].active = true;

			this.curScroll = this.levels[(int)LevelTitle.PressStart].mapScrollGoal;
			this.glow = this.levels[(int)LevelTitle.PressStart].glowGoal;

			this.inkBlot = new InkBlot[128];
			for (int i = 0; i < this.inkBlot.Length; i++)
			{
				this.inkBlot[i] = new InkBlot();
			}


			Game1.loader.DebugPrint("Ink blots inited");

			// With transFrame at 1, the first frames draw a fully black overlay that Update then
			// fades out.
			this.transMode = TransitionMode.In;
			this.transFrame = 1;

			this.environ = new Environ();

			Game1.loader.DebugPrint("Environ created");

			// Scene 0 backs the press-start screen. Later returns to the menu use scene 1.
			ResetScene(0);

			Game1.loader.DebugPrint("Complete Menu Manager");
		}

		/// <summary>
		/// Rereads the scene data file on every call, picks the scene, rewinds its video, and
		/// zeroes both screen fades so Update fades the new scene in from nothing.
		/// </summary>
		public void ResetScene(int scene)
		{
			Game1.sceneMgr.Read("scene/data/screen_all.zcx", true);
			Game1.sceneMgr.curScene = scene;
			Game1.sceneMgr.video.time = 0;
			this.startScreenAlpha = 0;
			this.mainScreenAlpha = 0;
		}

		/// <summary>
		/// Replaces the whole screen table with fresh instances and drops any state the old screens
		/// held. Dictionary.Add throws on a repeated key, so each title may appear only once.
		/// Afterwards MainMenu is active, and the three difficulty screens start with item 2
		/// selected.
		/// </summary>
		public void Reset()
		{
			this.levels = new Dictionary<int, MenuLevel>();
			this.levels.Add((int)LevelTitle.MainMenu, new MainMenu());
			this.levels.Add((int)LevelTitle.QuitYouSure, new QuitYouSure());
			this.levels.Add((int)LevelTitle.SinglePlayer, new SinglePlayer());
			this.levels.Add((int)LevelTitle.Difficulty, new Difficulty());
			this.levels.Add((int)LevelTitle.PauseMenu, new PauseMenu());
			this.levels.Add((int)LevelTitle.EndGameYouSure, new EndGameYouSure());

			this.levels.Add((int)LevelTitle.MovesList, new MovesList());

			this.levels.Add((int)LevelTitle.YouAreDead, new YouAreDead());
			this.levels.Add((int)LevelTitle.DeadEndGameYouSure, new DeadEndGameYouSure());
			this.levels.Add((int)LevelTitle.DeadRestartLevelYouSure, new DeadRestartLevelYouSure());

			this.levels.Add((int)LevelTitle.CoopLevels, new CoopLevels());
			this.levels.Add((int)LevelTitle.CoopDifficulty, new CoopDifficulty());

			this.levels.Add((int)LevelTitle.Multiplayer, new Multiplayer());
			this.levels.Add((int)LevelTitle.Debug, new DebugLev());

			this.levels.Add((int)LevelTitle.ArcadeLevels, new ArcadeLevels());

			this.levels.Add((int)LevelTitle.MultiplayerType, new MultiplayerType());

			this.levels.Add((int)LevelTitle.CampaignPlayer, new CampaignPlayer());
			this.levels.Add((int)LevelTitle.WelnovoCampaign, new WelnovoCampaign());
			this.levels.Add((int)LevelTitle.DishCampaign, new DishCampaign());
			this.levels.Add((int)LevelTitle.CoopCampaign, new CoopCampaign());
			this.levels.Add((int)LevelTitle.PressStart, new PressStart());

			this.levels.Add((int)LevelTitle.PAXMain, new PAXMain());
			this.levels.Add((int)LevelTitle.PAXDifficulty, new PAXDifficulty());

			this.levels.Add((int)LevelTitle.Controls, new Controls());
			this.levels.Add((int)LevelTitle.PAXControls, new PAXControls());
			this.levels.Add((int)LevelTitle.PAXEnd, new PAXEnd());

			this.levels.Add((int)LevelTitle.SelectPlayers, new SelectPlayers());

			this.levels.Add((int)LevelTitle.HowToPlay, new HowToPlay());
			this.levels.Add((int)LevelTitle.HelpAndOptions, new HelpAndOptions());

			this.levels.Add((int)LevelTitle.DishChallenge, new DishChallenge());

			this.levels.Add((int)LevelTitle.DishDishChallenge, new DishDishChallenge());
			this.levels.Add((int)LevelTitle.WelnovoDishChallenge, new WelnovoDishChallenge());

			this.levels.Add((int)LevelTitle.CustomMatch, new CustomMatch());
			this.levels.Add((int)LevelTitle.QuickSearching, new QuickSearching());

			this.levels.Add((int)LevelTitle.LeaderBoardType, new LeaderboardType());
			this.levels.Add((int)LevelTitle.LeaderBoardLevels, new LeaderboardLevels());
			this.levels.Add((int)LevelTitle.MenuLeaderBoard, new MenuLeaderboard());

			this.levels.Add((int)LevelTitle.BuyLev, new BuyLev());

			this.levels.Add((int)LevelTitle.Settings, new IxdaRo.menu.levels.Settings());

			this.levels.Add((int)LevelTitle.LevelOnePlayer, new LevelOnePlayer());

			this.levels.Add((int)LevelTitle.XBLA, new XBLA());

			this.levels.Add((int)LevelTitle.ListGames, new ListGames());
			this.levels.Add((int)LevelTitle.Searching, new Searching());

			this.levels.Add((int)LevelTitle.Lobby, new Lobby());
			this.levels.Add((int)LevelTitle.HostLobby, new HostLobby());

			this.levels.Add((int)LevelTitle.RemotePauseMenu, new RemotePause());

			this.levels.Add((int)LevelTitle.ClientQuitYouSure, new ClientQuitYouSure());

			this.levels.Add((int)LevelTitle.LeaderboardSpeedrunDish, new LeaderboardSpeedrunDish());
			this.levels.Add((int)LevelTitle.LeaderboardSpeedrunWelnovo, new LeaderboardSpeedrunWelnovo());

			this.levels.Add((int)LevelTitle.PracticePlayer, new PracticePlayer());

			this.levels.Add((int)LevelTitle.EndGameJoinInvitedYouSure, new EndGameJoinInvitedYouSure());
			this.levels.Add((int)LevelTitle.HostQuitYouSure, new HostQuitYouSure());

			this.levels.Add((int)LevelTitle.Credits, new Credits());

			this.levels.Add((int)LevelTitle.PAX2Main, new PAX2Main());
			this.levels.Add((int)LevelTitle.PAXArcade, new PAXArcade());

			this.levels.Add((int)LevelTitle.MouseControls, new MouseControls());

			this.levels.Add((int)LevelTitle.ArcadeYouAreDead, new ArcadeYouAreDead());
			this.levels.Add((int)LevelTitle.ArcadeDeadEndGameYouSure, new ArcadeDeadEndGameYouSure());




			this.levels[(int)LevelTitle.MainMenu].active = true;
			this.levels[(int)LevelTitle.Difficulty].selected = 2;
			this.levels[(int)LevelTitle.CoopDifficulty].selected = 2;
			this.levels[(int)LevelTitle.PAXDifficulty].selected = 2;
		}

		/// <summary>
		/// Returns to the menu after a demo session on scene 1 with a fade in from black. It lands
		/// on PAXEnd in either demo mode and on MainMenu otherwise.
		/// </summary>
		public void DemoReset()
		{
			GameState.state = GameState.State.Menu;
			DeactivateAllLevels();

			if (GameState.paxDemoMode || GameState.longDemoMode)
			{
				this.levels[(int)LevelTitle.PAXEnd].active = true;
			}
			else
			{
				this.levels[(int)LevelTitle.MainMenu].active = true;
			}
			ResetScene(1);
			this.transMode = TransitionMode.In;
			this.transFrame = 1;
			this.pauseMode = false;
		}

		/// <summary>
		/// Same return sequence as DemoReset, but it always lands on the LevelOnePlayer screen.
		/// </summary>
		public void EndLevelOne()
		{
			GameState.state = GameState.State.Menu;
			DeactivateAllLevels();
			this.levels[(int)LevelTitle.LevelOnePlayer].active = true;
			ResetScene(1);
			this.transMode = TransitionMode.In;
			this.transFrame = 1;
			this.pauseMode = false;
		}

		/// <summary>
		/// Same return sequence as DemoReset, but it always lands on the DishChallenge screen.
		/// </summary>
		public void EndDishChallenge()
		{
			GameState.state = GameState.State.Menu;
			DeactivateAllLevels();
			this.levels[(int)LevelTitle.DishChallenge].active = true;
			ResetScene(1);
			this.transMode = TransitionMode.In;
			this.transFrame = 1;
			this.pauseMode = false;
		}

		/// <summary>
		/// Only pad 0 feeds the secret sequence, and only while not paused. Each clicked button
		/// pushes its code, so two buttons clicked in one frame push two codes in the order checked
		/// here.
		/// </summary>
		private void UpdateSecretQueue()
		{
			if (melvelinPort.GetInputClicked(0, melvelinPort.InputAction.Attack))
			{
				AddQueue(0);
			}

			if (melvelinPort.GetInputClicked(0, melvelinPort.InputAction.StrongSaw))
			{
				AddQueue(1);
			}

			if (melvelinPort.GetInputClicked(0, melvelinPort.InputAction.SwitchLoadouts))
			{
				AddQueue(2);
			}

			if (melvelinPort.GetInputClicked(0, melvelinPort.InputAction.SwitchWeapons))
			{
				AddQueue(3);
			}
		}

		/// <summary>
		/// Shifts the history one slot toward the end, dropping the entry at index 15, and puts b
		/// at index 0. Each pattern below is read from its highest index (earliest press) down to
		/// index 0 (latest). Every pattern is checked after every press, and a match acts at once,
		/// without any transition.
		/// </summary>
		private void AddQueue(int b)
		{
			for (int i = this.secretqueue.Length - 2; i >= 0; i--)
			{
				this.secretqueue[i + 1] = this.secretqueue[i];
			}

			this.secretqueue[0] = b;

			if (this.secretqueue[6] == 3 &&
				this.secretqueue[5] == 3 &&
				this.secretqueue[4] == 2 &&
				this.secretqueue[3] == 2 &&
				this.secretqueue[2] == 0 &&
				this.secretqueue[1] == 1 &&
				this.secretqueue[0] == 0)
			{
				this.DeactivateAllLevels();
				this.levels[(int)LevelTitle.MainMenu].active = true;
			}

			if (this.secretqueue[6] == 2 &&
				this.secretqueue[5] == 2 &&
				this.secretqueue[4] == 3 &&
				this.secretqueue[3] == 3 &&
				this.secretqueue[2] == 1 &&
				this.secretqueue[1] == 0 &&
				this.secretqueue[0] == 1)
			{
				//pax
				this.DeactivateAllLevels();
				this.levels[(int)LevelTitle.PAX2Main].active = true;
			}

			if (this.secretqueue[10] == 1 &&
				this.secretqueue[9] == 1 &&
				this.secretqueue[8] == 3 &&
				this.secretqueue[7] == 2 &&
				this.secretqueue[6] == 1 &&
				this.secretqueue[5] == 1 &&
				this.secretqueue[4] == 3 &&
				this.secretqueue[3] == 2 &&
				this.secretqueue[2] == 1 &&
				this.secretqueue[1] == 1 &&
				this.secretqueue[0] == 1)
			{
				//debug
				this.DeactivateAllLevels();
				this.levels[(int)LevelTitle.Debug].active = true;
			}

			if (secretqueue[8] == 1 && secretqueue[7] == 2 && secretqueue[6] == 3 &&
				secretqueue[5] == 1 && secretqueue[4] == 2 && secretqueue[3] == 3 &&
				secretqueue[2] == 1 && secretqueue[1] == 2 && secretqueue[0] == 1)
			{
				// The two demo flags are kept exclusive. While either is set, ResetMenu, EndGame
				// and MenuReset land on PAX2Main instead of MainMenu.
				GameState.paxDemoMode = true;
				GameState.longDemoMode = false;
				this.messageMgr.AddMsg("ok!",
						new string[] { "demo mode initialized!" }, true, true);
			}

			if (secretqueue[8] == 1 && secretqueue[7] == 3 && secretqueue[6] == 2 &&
				secretqueue[5] == 1 && secretqueue[4] == 3 && secretqueue[3] == 2 &&
				secretqueue[2] == 1 && secretqueue[1] == 3 && secretqueue[0] == 1)
			{
				GameState.longDemoMode = true;
				GameState.paxDemoMode = false;
				this.messageMgr.AddMsg("ok!",
						new string[] { "demo 2 mode initialized!" }, true, true);
			}
		}

		public bool GetMessageActive()
		{
			return messageMgr.GetActive();
		}

		/// <summary>
		/// Hands the menu players to the message manager and then refreshes each player, without
		/// the rest of Update's work.
		/// </summary>
		public void UpdateMessages()
		{
			messageMgr.Update(menuPlayer);

			for (int i = 0; i < menuPlayer.Length; i++)
			{
				menuPlayer[i].Update();
			}
		}

		public void DrawMessages(SpriteBatch sprite)
		{
			messageMgr.Draw(sprite);
		}

		public void DrawAchievable(SpriteBatch sprite)
		{
			achievable.Draw(sprite);
		}

		public bool SavingActive()
		{
			return saving.Active();
		}

		public void UpdateSaving()
		{
			saving.Update();
		}

		/// <summary>
		/// The defaults pass no centring and -1 for both alpha and frame.
		/// </summary>
		public void DrawSaving(SpriteBatch sprite)
		{
			DrawSaving(sprite, false, -1, -1);
		}

		public void DrawSaving(SpriteBatch sprite, bool center, float a, float frame)
		{
			SpriteTools.BeginAlpha();
			this.saving.Draw(sprite, 0, center, a, frame);
			SpriteTools.End();
		}


		/// <summary>
		/// Per-frame menu logic. Input ownership is settled before the screens update, and the
		/// transition timer is advanced last, so a goal reached this frame is applied before the
		/// next Draw.
		/// </summary>
		public void Update()
		{
			this.swimFrame += FMan.frameTime * 0.2f;

			this.frame += FMan.frameTime * 0.2f;
			if (this.frame > 6.28f)
			{
				this.frame -= 6.28f;
			}

			// Outside pause, the upsell state stops everything after the secret queue, including
			// screens, blips and transitions.
			if (!pauseMode)
			{
				this.UpdateSecretQueue();

				if (GameState.state == GameState.State.Upsell)
				{
					return;
				}
			}

			for (int i = 0; i < this.blip.Length; i++)
			{
				// Frames keep falling below 0, and UpdateBlips treats any frame at or below 0 as
				// free.
				this.blip[i].frame -= FMan.frameTime;

				if (this.blip[i].frame > 0)
				{
					this.blip[i].loc += this.blip[i].traj * FMan.frameTime;
				}
			}


			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				this.menuPlayer[i].Update();
			}

			// Main player 0 always gets menu control here. When player 1 owns the pause, control
			// passes to player 1 and player 0 is switched off. Other pads keep whatever state
			// earlier calls gave them.
			this.menuPlayer[Game1.mainPlayer[0]].active = true;

			if (pauseMode)
			{
				if (owner == 1)
				{
					this.menuPlayer[Game1.mainPlayer[1]].active = true;
					this.menuPlayer[Game1.mainPlayer[0]].active = false;
				}
			}


			// On these screens, any active pad whose signed-in gamer is not on Live sends the menu
			// back to the pause menu or main menu with a message, and the network session is
			// disposed. Pads with no signed-in gamer are not checked.
			if (this.levels[(int)LevelTitle.LeaderBoardLevels].active ||
				this.levels[(int)LevelTitle.LeaderBoardType].active ||
				this.levels[(int)LevelTitle.MenuLeaderBoard].active ||
				this.levels[(int)LevelTitle.LeaderboardSpeedrunDish].active ||
				this.levels[(int)LevelTitle.LeaderboardSpeedrunWelnovo].active ||
				this.levels[(int)LevelTitle.XBLA].active ||
				this.levels[(int)LevelTitle.CustomMatch].active ||
				this.levels[(int)LevelTitle.Searching].active ||
				this.levels[(int)LevelTitle.QuickSearching].active)
			{
				for (int i = 0; i < this.menuPlayer.Length; i++)
				{
					if (this.menuPlayer[i].active)
					{
						SignedInGamer gamer = Gamer.SignedInGamers[(PlayerIndex)i];

						if (gamer != null)
						{
							if (!gamer.IsSignedInToLive)
							{
								if (pauseMode)
								{
									SetLevel(LevelTitle.PauseMenu);
									messageMgr.AddMsg(WelnovoText.notConnectToXboxLive, new string[] { WelnovoText.returningtoPause1, WelnovoText.returningtoPause2 });
								
								}
								else
								{
									SetLevel(LevelTitle.MainMenu);
									messageMgr.AddMsg(WelnovoText.notConnectToXboxLive, new string[] { WelnovoText.returningToMain1, WelnovoText.returningToMain2 });
								}


								Game1.netSession.Dispose();
							}
						}
					}
				}
			}

			if (this.levels[(int)LevelTitle.SelectPlayers].active)
			{
				// A second player can join only once SelectPlayers is almost fully faded in and
				// the second slot is empty. The first pad other than main player 0 that presses
				// accept or confirm becomes main player 1. After that the slot is no longer -1, so
				// later pads in the loop are ignored.
				if (this.levels[(int)LevelTitle.SelectPlayers].alpha > 0.9f)
				{
					for (int i = 0; i < 4; i++)
					{
						if (Game1.mainPlayer[1] == -1)
						{
							if (melvelinPort.GetInputDigital(i, melvelinPort.InputAction.JumpAccept) ||
								melvelinPort.GetInputDigital(i, melvelinPort.InputAction.PauseConfirm))
							{
								if (Game1.mainPlayer[0] != i && Game1.mainPlayer[1] != i)
								{
									Game1.mainPlayer[1] = i;
									Game1.gamePlayerMgr.gamePlayer[1].nameStr = null;

									Sound.PlaySnd(Sound.Category.FX, "sword1");
								}
							}
						}
					}
				}
			}

			// Cleared before the client check, so blocking lasts only while that condition holds
			// this frame.
			this.blockInput = false;
			if (Game1.netSession.IsClient())
			{
				if (!pauseMode)
				{
					this.blockInput = true;
					if (this.levels[(int)LevelTitle.ClientQuitYouSure].active ||
						this.levels[(int)LevelTitle.Lobby].active)
					{
						this.blockInput = false;
					}
				}
			}

			// Every screen is updated every frame, active or not.
			foreach (MenuLevel lev in this.levels.Values)
			{
				lev.Update();
			}

			for (int i = 0; i < inkBlot.Length; i++)
			{
				inkBlot[i].Update();
			}

			this.scrollGoalOffsetFrame -= FMan.realTime;
			if (this.scrollGoalOffsetFrame < 0)
			{
				this.scrollGoalOffsetFrame = Rand.GetRandomFloat(0.5f, 2);
				this.scrollGoalOffset = Rand.GetRandomVec2(-20, 20, -20, 20);
			}

			if (pauseMode)
			{
				// Only the None case is handled, so Start cannot unpause while the pause fade-in
				// is still running.
				switch (this.transMode)
				{
					case TransitionMode.None:

						if (this.owner == 1)
						{
							this.menuPlayer[Game1.mainPlayer[0]].active = false;
							this.menuPlayer[Game1.mainPlayer[1]].active = true;
						}

						if (this.GetStart())
						{
							// Parsed as (neither host nor client) || !remotePause. A local game
							// always unpauses on Start, while a networked game does so only when
							// remotePause is clear.
							if (!Game1.netSession.IsHost() &&
								!Game1.netSession.IsClient() || !this.remotePause)
							{
								
								Game1.menuMgr.UnPause();
							}
						}
						break;
				}
			}
			else
			{
				// alpha is the fade applied to the scene this frame. On PressStart the main scene
				// fades out first and scene 0 is chosen when it reaches 0, then the start scene
				// fades in to 1. On other screens the start scene fades out and scene 1 is chosen,
				// then the main scene fades in.
				float alpha = 1;

				if (this.levels[(int)LevelTitle.PressStart].active)
				{
					if (this.mainScreenAlpha > 0)
					{
						this.mainScreenAlpha -= FMan.frameTime;
						if (this.mainScreenAlpha <= 0)
						{
							Game1.sceneMgr.curScene = 0;
						}

						alpha *= this.mainScreenAlpha;
					}
					else
					{
						if (startScreenAlpha < 1)
						{
							startScreenAlpha += FMan.frameTime;
						}

						alpha *= this.startScreenAlpha;
					}
				}
				else
				{
					// On scene 0 with startScreenAlpha at 0, the fade-out branch would be skipped
					// and the scene would never switch, so a small value forces the switch. With a
					// frame time of 0.016, 0.01 - 0.016 is below 0 and scene 1 is chosen this
					// frame.
					if (Game1.sceneMgr.curScene == 0)
					{
						this.startScreenAlpha = 0.01f;
					}

					if (this.startScreenAlpha > 0)
					{
						this.startScreenAlpha -= FMan.frameTime;
						if (this.startScreenAlpha <= 0)
						{
							Game1.sceneMgr.curScene = 1;
						}

						alpha *= this.startScreenAlpha;
					}
					else
					{
						if (this.mainScreenAlpha < 1)
						{
							this.mainScreenAlpha += FMan.frameTime;
						}

						alpha *= this.mainScreenAlpha;
					}
				}

				if (GameState.state != GameState.State.Playing)
				{
					Game1.sceneMgr.Update(alpha);

					// Environ is updated at the menu camera, the same one DrawBack uses, at zoom
					// 1. The game's scroll and zoom are then restored so gameplay code sees them
					// unchanged.
					Vector2 scrollOld = ScrollManager.scroll;
					float zoomOld = ScrollManager.zoom;

					// The camera is shifted by the main menu player's rVec scaled by 40, with Y
					// flipped.
					ScrollManager.scroll = this.curScroll + this.scrollGoalOffsetAdd +
							this.menuPlayer[Game1.mainPlayer[0]].rVec * new Vector2(40, -40);
					ScrollManager.zoom = 1;

					this.environ.Update(Game1.gameMap);

					ScrollManager.scroll = scrollOld;
					ScrollManager.zoom = zoomOld;
				}
			}

			if (transMode != TransitionMode.None)
			{
				// In pause mode the timer runs five times as fast (1 + 4 per unit of real time),
				// so a pause fade takes a fifth as long.
				this.transFrame -= FMan.realTime;
				if (pauseMode)
				{
					this.transFrame -= FMan.realTime * 4;
				}

				// While the loader is still working, an Out fade holds at 0.1, just short of
				// black, so no goal runs until loading completes.
				if (!Game1.loader.complete)
				{
					if (transMode == TransitionMode.Out)
					{
						if (transFrame <= 0.1f)
						{
							transFrame = 0.1f;
						}
					}
				}

				if (this.transFrame <= 0)
				{
					// Goals that start play end the transition with None. Goals that go back to a
					// menu restart an In fade from 1, so the new screen fades up from black.
					if (this.transMode == TransitionMode.Out)
					{
						switch (this.transGoal)
						{
							case TransitionGoal.Quit:

								Game1.mustExit = true;

								break;
							case TransitionGoal.WelnovoCampaign:

								Game1.levelMgr.NewLevel(this.transGoalLevel, IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN, true);
								this.transMode = TransitionMode.None;

								GuideStuff.CheckLiveStart();

								break;
							case TransitionGoal.DishCampaign:

								Game1.levelMgr.NewLevel(this.transGoalLevel, IxdaRo.levels.LevelManager.DISH_CAMPAIGN, true);
								this.transMode = TransitionMode.None;

								GuideStuff.CheckLiveStart();

								break;
							case TransitionGoal.CoopCampaign:

								Game1.arcade.arcadeMode = Arcade.ArcadeMode.Off;

								Game1.levelMgr.NewLevel(this.transGoalLevel, IxdaRo.levels.LevelManager.COOP_CAMPAIGN, true);
								this.transMode = TransitionMode.None;

								GuideStuff.CheckLiveStart();

								break;
							case TransitionGoal.Arcade:

								Game1.levelMgr.NewLevel(this.transGoalLevel, IxdaRo.levels.LevelManager.ARCADE, true);
								this.transMode = TransitionMode.None;

								GuideStuff.CheckLiveStart();
							break;
						case TransitionGoal.DishPractice:

							Game1.levelMgr.NewLevel(0, IxdaRo.levels.LevelManager.DISH_PRACTICE, true);
							this.transMode = TransitionMode.None;
							break;
						case TransitionGoal.WelnovoPractice:

							Game1.levelMgr.NewLevel(0, IxdaRo.levels.LevelManager.WELNOVO_PRACTICE, true);
							this.transMode = TransitionMode.None;
							break;
						case TransitionGoal.DishChallenge:

							Game1.levelMgr.NewLevel(0, IxdaRo.levels.LevelManager.DISH_CHALLENGE, true);
							this.transMode = TransitionMode.None;

							GuideStuff.CheckLiveStart();
							break;
						case TransitionGoal.ResetMenu:

							this.DeactivateAllLevels();
							if (GameState.paxDemoMode || GameState.longDemoMode)
							{
								this.levels[(int)LevelTitle.PAX2Main].active = true;
							}
							else
							{
								this.levels[(int)LevelTitle.MainMenu].active = true;
							}
							this.ResetScene(1);
							this.transMode = TransitionMode.In;
							this.transFrame = 1;
							Game1.storageMgr.storage[0].Read(0);
							this.pauseMode = false;

							break;
						case TransitionGoal.Lobby:

							GameState.state = GameState.State.Menu;
							this.DeactivateAllLevels();
							this.levels[(int)LevelTitle.Lobby].active = true;
							this.ResetScene(1);
							this.transMode = TransitionMode.In;
							this.transFrame = 1;
							this.pauseMode = false;

							break;
						case TransitionGoal.HostLobby:

							GameState.state = GameState.State.Menu;
							this.DeactivateAllLevels();
							this.levels[(int)LevelTitle.HostLobby].active = true;
							this.ResetScene(1);
							this.transMode = TransitionMode.In;
							this.transFrame = 1;
							this.pauseMode = false;

							// Only the host ends the network game, and any exception from EndGame
							// is swallowed so the return to the lobby still completes.
							if (Game1.netSession.IsHost())
							{
								try
								{
									Game1.netSession.session.EndGame();
								}
								catch
								{

								}
							}

							break;

						case TransitionGoal.EndGame:

							GameState.state = GameState.State.Menu;
							this.DeactivateAllLevels();
							if (GameState.paxDemoMode || GameState.longDemoMode)
							{
								this.levels[(int)LevelTitle.PAX2Main].active = true;
							}
							else
							{
								this.levels[(int)LevelTitle.MainMenu].active = true;
							}
							this.ResetScene(1);
							Game1.storageMgr.storage[0].Read(0);
							this.transMode = TransitionMode.In;
							this.transFrame = 1;
							this.pauseMode = false;
							break;


						case TransitionGoal.RestartLevel:
							// Restarts the current level and track with the two-argument NewLevel,
							// unlike the other goals, which pass true as a third argument.
							Game1.levelMgr.NewLevel(
								Game1.levelMgr.currentLevel,
								Game1.levelMgr.currentTrack);
							this.transMode = TransitionMode.None;
							break;
						case TransitionGoal.Continue:
							Game1.levelMgr.Continue();

							

							this.transMode = TransitionMode.None;
							break;
						default:
							this.transMode = TransitionMode.None;
							break;
						}
					}
					else
					{
						this.transMode = TransitionMode.None;
					}
				}
			}
		}

		public void UnPause()
		{
			this.UnPause(false);
		}

		/// <summary>
		/// netInduced is true when the unpause came from the network peer. Only a local unpause is
		/// sent on, so a received unpause is not sent back.
		/// </summary>
		public void UnPause(bool netInduced)
		{
			GameState.state = GameState.State.Playing;
			Game1.transMgr.pauseResumeFrame = 1;

			ScrollManager.zoom += 1;

			if (!netInduced)
			{
				if (Game1.netSession.IsHost() ||
					Game1.netSession.IsClient())
				{
					Game1.netSession.netGame.SendUnPause(Game1.netSession.session);
				}
			}

			if (Game1.soloMgr.active)
			{
				Game1.soloMgr.Resume();
			}

			this.pauseMode = false;
		}

		/// <summary>
		/// Same return to the menu as the ResetMenu goal, but it leaves GameState.state unchanged
		/// and does not reread storage.
		/// </summary>
		public void MenuReset()
		{
			this.DeactivateAllLevels();
			if (GameState.paxDemoMode || GameState.longDemoMode)
			{
				this.levels[(int)LevelTitle.PAX2Main].active = true;
			}
			else
			{
				this.levels[(int)LevelTitle.MainMenu].active = true;
			}
			this.ResetScene(1);
			this.transMode = TransitionMode.In;
			this.transFrame = 1;
			this.pauseMode = false;
		}

		/// <summary>
		/// Hides every screen at once by setting alpha to 0, so nothing fades out. Callers then
		/// activate the screen to show.
		/// </summary>
		public void DeactivateAllLevels()
		{
			foreach (MenuLevel lev in this.levels.Values)
			{
				lev.active = false;
				lev.alpha = 0;
			}
		}

		/// <summary>
		/// Like DeactivateAllLevels, but the chosen screen appears at full alpha at once and skips
		/// its fade-in.
		/// </summary>
		public void SetLevel(LevelTitle goal)
		{
			foreach (MenuLevel lev in this.levels.Values)
			{
				lev.active = false;
				lev.alpha = 0;
			}

			this.levels[(int)goal].active = true;
			this.levels[(int)goal].alpha = 1;
		}

		/// <summary>
		/// Draws the background texture, environ and menu map at the menu camera, then restores
		/// ScrollManager before drawing ink blots and the headings of visible screens. It sets the
		/// shared gameMap's weather flags off and its theme to Marble and leaves them that way. The
		/// batch is ended before map.Draw, and a new one is begun afterwards.
		/// </summary>
		public void DrawBack(SpriteBatch sprite)
		{
			Vector2 scrollOld = ScrollManager.scroll;
			float zoomOld = ScrollManager.zoom;

			ScrollManager.scroll = this.curScroll + this.scrollGoalOffsetAdd +
					this.menuPlayer[Game1.mainPlayer[0]].rVec * new Vector2(40, -40);
			ScrollManager.zoom = 1;

			SpriteTools.BeginAlpha();
			sprite.Draw(Game1.bgTex[0], new Rectangle(0, 0,
				(int)ScrollManager.screenSize.X,
				(int)ScrollManager.screenSize.Y), Color.White);

			Game1.gameMap.haze = false;
			Game1.gameMap.fog = false;
			Game1.gameMap.drips = false;
			Game1.gameMap.glows = false;
			Game1.gameMap.rain = false;
			Game1.gameMap.strobe = false;
			Game1.gameMap.theme.theme = Themes.ThemeType.Marble;

			this.environ.Draw(sprite, Game1.gameMap);

			sprite.End();


			this.map.Draw(sprite, 0, 5, false, Game1.gameMap,
					Game1.nullTex, Game1.vGradTex, Game1.hGradTex,
					Game1.mapsTex, 1);

			ScrollManager.scroll = scrollOld;
			ScrollManager.zoom = zoomOld;

			SpriteTools.BeginAlpha();
			for (int i = 0; i < inkBlot.Length; i++)
			{
				inkBlot[i].Draw(sprite);
			}

			foreach (MenuLevel lev in this.levels.Values)
			{
				if (lev.alpha > 0)
				{
					lev.DrawHeading(sprite);
				}
			}
			SpriteTools.End();
		}

		/// <summary>
		/// True while any screen is active or still has alpha above 0. It indexes by counter and
		/// relies on the contiguous keys Reset creates.
		/// </summary>
		public bool GetDrawable()
		{
			for (int i = 0; i < this.levels.Count; i++)
			{
				if (this.levels[i].active || this.levels[i].alpha > 0)
				{
					return true;
				}
			}

			return false;
		}

		public void Draw(GraphicsDeviceManager graphics, SpriteBatch sprite)
		{
			this.Draw(graphics, sprite, -1);
		}

		/// <summary>
		/// threedee is -1 for the normal back buffer, or 0 or 1 to pick an entry of
		/// Game1.threeDeeTarg. In the pause path, any other value sets no new target.
		/// </summary>
		public void Draw(GraphicsDeviceManager graphics, SpriteBatch sprite, int threedee)
		{
			if (GameState.state != GameState.State.Playing)
			{
				Game1.gameMap.theme.UpdateColors();

				// Pause path: gameplay is drawn into menuTarg and passed through menuEffect, with
				// the hatch texture in slot 1, into mainTarg. mainTarg is then copied to
				// threshTarg, and both are composed onto the final target.
				if (pauseMode)
				{
					graphics.GraphicsDevice.SetRenderTarget(Game1.menuTarg);
					graphics.GraphicsDevice.Clear(Color.Black);


					if (pauseMode)
					{
						Vector2 scrollOld = ScrollManager.scroll;
						float zoomOld = ScrollManager.zoom;

						// The camera is pinned near character 0 at zoom 6. During an In fade, zoom
						// starts at 7 and settles to 6 as transFrame falls to 0.
						ScrollManager.scroll =
							Game1.character[0].charUpdate.loc + new Vector2(50, -50) + 
							scrollGoalOffsetAdd / 10;
						ScrollManager.zoom = 6;

						if (transMode == TransitionMode.In)
						{
							ScrollManager.zoom += this.transFrame;
						}

						GameRender.DrawNoShaders(graphics, Game1.character, Game1.gameMap,
								sprite, Game1.spriteMan, Game1.spritesTex);
						ScrollManager.zoom = zoomOld;
						ScrollManager.scroll = scrollOld;
					}
					else
					{
						this.DrawBack(sprite);
					}

					graphics.GraphicsDevice.SetRenderTarget(Game1.mainTarg);
					graphics.GraphicsDevice.Clear(new Color(0.9f, 0.8f, 0.7f, 1));

					if (pauseMode)
					{
						this.menuEffect.Parameters["add"].SetValue(0.09f);
						this.menuEffect.Parameters["fac"].SetValue(3f);
						this.menuEffect.Parameters["glowX"].SetValue(0f);
						this.menuEffect.Parameters["glowY"].SetValue(1f);
					}
					else
					{
						this.menuEffect.Parameters["add"].SetValue(0.15f);
						this.menuEffect.Parameters["fac"].SetValue(3f);
						this.menuEffect.Parameters["glowX"].SetValue(glow.X);
						this.menuEffect.Parameters["glowY"].SetValue(glow.Y);
					}

					graphics.GraphicsDevice.Textures[1] = Game1.hatchText;

					SpriteTools.BeginAlpha(this.menuEffect);
					sprite.Draw(Game1.menuTarg, new Rectangle(0, 0,
						(int)ScrollManager.screenSize.X,
						(int)ScrollManager.screenSize.Y), Color.White);
					SpriteTools.End();

					// Texture slot 1 is cleared, so later draws no longer have the hatch texture
					// bound there.
					graphics.GraphicsDevice.Textures[1] = null;

					graphics.GraphicsDevice.SetRenderTarget(Game1.threshTarg);

					SpriteTools.BeginOpaque();
					sprite.Draw(Game1.mainTarg, new Rectangle(0, 0,
						(int)ScrollManager.screenSize.X,
						(int)ScrollManager.screenSize.Y), Color.White);
					SpriteTools.End();

					switch (threedee)
					{
						case -1:
							graphics.GraphicsDevice.SetRenderTarget(null);
							break;
						case 0:
						case 1:
							graphics.GraphicsDevice.SetRenderTarget(Game1.threeDeeTarg[threedee]);
							break;
					}

					graphics.GraphicsDevice.Clear(new Color(0, 0, 0, 1));

					SpriteTools.BeginAlpha();
					sprite.Draw(Game1.mainTarg, new Rectangle(0, 0,
						(int)ScrollManager.screenSize.X,
						(int)ScrollManager.screenSize.Y), new Color(1, 1, 1, 0.7f));
					SpriteTools.End();

					SpriteTools.BeginAdditive();
					// Draws four additive copies of threshTarg at alpha 0.15. Each step is 16 by 9
					// pixels larger and shifted up-left by 8 and 4. Step 3 covers (-24,-12) at
					// width+48 by height+27, spreading light around the base image drawn at 0.7
					// alpha.
					for (int i = 0; i < 4; i++)
					{
						sprite.Draw(Game1.threshTarg, new Rectangle(i * -8, i * -4,
							(int)ScrollManager.screenSize.X + i * 16,
							(int)ScrollManager.screenSize.Y + i * 9),
							new Color(0.98f, 0.99f, 1f, 0.15f));
					}
					SpriteTools.End();
				}
				else
				{
					if (GameState.state != GameState.State.Playing)
					{
						// The title scene is not drawn once any campaign screen is more than half
						// faded in.
						if (!(this.levels[(int)MenuManager.LevelTitle.CoopCampaign].alpha > 0.5f) &&
							!(this.levels[(int)MenuManager.LevelTitle.WelnovoCampaign].alpha > 0.5f) &&
							!(this.levels[(int)MenuManager.LevelTitle.DishCampaign].alpha > 0.5f))
						{
							Game1.sceneMgr.Draw(graphics, sprite, threedee, false);
						}
					}
				}
			}

			SpriteTools.BeginAlpha();
			// Until loading finishes, the single and multiplayer screens are kept invisible by
			// forcing their alpha to 0 every frame.
			if (this.levels[(int)LevelTitle.SinglePlayer].active ||
				this.levels[(int)LevelTitle.Multiplayer].active)
			{
				if (!Game1.loader.complete)
				{
					if (this.levels[(int)LevelTitle.SinglePlayer].active)
					{
						this.levels[(int)LevelTitle.SinglePlayer].alpha = 0;
					}

					if (this.levels[(int)LevelTitle.Multiplayer].active)
					{
						this.levels[(int)LevelTitle.Multiplayer].alpha = 0;
					}
				}
			}

			// Every screen's Draw is called, active or not.
			foreach (MenuLevel lev in this.levels.Values)
			{
				lev.Draw(sprite, threedee);
			}



			// Overlay alpha is transFrame on In (black fading away) and 1 - transFrame on Out. For
			// example, Out at transFrame 0.25 draws black at 0.75.
			if (this.transMode != TransitionMode.None)
			{
				float frame = this.transFrame;
				if (this.transMode == TransitionMode.Out)
				{
					frame = 1 - frame;
				}

				sprite.Draw(Game1.nullTex, new Rectangle(0, 0,
					(int)ScrollManager.screenSize.X,
					(int)ScrollManager.screenSize.Y),
					new Color(0, 0, 0, frame));
			}
			else
			{
				// Button hints show only with no transition and no message, and never on
				// PressStart. The first matching screen in this chain wins. A client on none of
				// those screens gets Exit outside pause and Accept and Back in pause.
				if (!this.messageMgr.GetActive())
				{
					if (!this.levels[(int)LevelTitle.PressStart].active)
					{
						if (this.levels[(int)LevelTitle.MenuLeaderBoard].active)
						{
							Game1.leaderBoard.DrawBottomRightButtons(sprite);
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
								BottomRightMessage.Msg.ViewGamercard, 1, 1);
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
								BottomRightMessage.Msg.Back, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.LevelOnePlayer].active)
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
								BottomRightMessage.Msg.Continue, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.BuyLev].active)
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.X,
								BottomRightMessage.Msg.UnlockFullGame, 1, 1);
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
								BottomRightMessage.Msg.Cancel, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.MovesList].active)
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
								BottomRightMessage.Msg.Back, 1, 1);
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.LT,
								BottomRightMessage.Msg.PreviousWeapon, 2, 1);
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.RT,
								BottomRightMessage.Msg.NextWeapon, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.Credits].active)
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
								BottomRightMessage.Msg.Back, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.YouAreDead].active)
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
								BottomRightMessage.Msg.Accept, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.PAXEnd].active)
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
								BottomRightMessage.Msg.Continue, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.HostLobby].active)
						{
							// In both lobbies, A views a gamercard while the selection is below 2
							// and accepts otherwise.
							if (this.levels[(int)LevelTitle.HostLobby].selected < 2)
							{
								BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
									BottomRightMessage.Msg.ViewGamercard, 1, 1);
							}
							else
							{
								BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
									BottomRightMessage.Msg.Accept, 1, 1);
							}
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
								BottomRightMessage.Msg.Exit, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.Lobby].active)
						{
							if (this.levels[(int)LevelTitle.Lobby].selected < 2)
							{
								BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
									BottomRightMessage.Msg.ViewGamercard, 1, 1);
							}
							else
							{
								BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
									BottomRightMessage.Msg.Accept, 1, 1);
							}
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
								BottomRightMessage.Msg.Exit, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.HowToPlay].active)
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
								BottomRightMessage.Msg.Back, 0, 1);
						}
						else if (this.levels[(int)LevelTitle.ClientQuitYouSure].active)
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
								BottomRightMessage.Msg.Accept, 1, 1);
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
								BottomRightMessage.Msg.Back, 0, 1);
						}
						else if (Game1.netSession.IsClient())
						{
							if (this.pauseMode)
							{
								BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
									BottomRightMessage.Msg.Accept, 1, 1);
								BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
									BottomRightMessage.Msg.Back, 0, 1);
							}
							else
							{
								BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
									BottomRightMessage.Msg.Exit, 0, 1);
							}
						}
						else
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A,
								BottomRightMessage.Msg.Accept, 1, 1);
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.B,
								BottomRightMessage.Msg.Back, 0, 1);
						}
					}

					if (!this.levels[(int)LevelTitle.PressStart].active &&
						!this.levels[(int)LevelTitle.BuyLev].active)
					{
						// Trial copies show the unlock hint on every screen except PressStart and
						// BuyLev.
						if (GuideStuff.GetTrial())
						{
							BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.X,
								BottomRightMessage.Msg.UnlockFullGame, 3, 1);
						}
					}
				}
			}
			

			for (int i = 0; i < this.blip.Length; i++)
			{
				if (this.blip[i].frame > 0 && this.blip[i].frame < 1)
				{
					float alpha = 1;

					// Above frame 0.75 the scale multiplier is (1 - frame) * 4, so frame 0.9 gives
					// 0.4 and a scale of 0.12. Colour alpha is frame * 0.3 and rotation is -frame,
					// so a blip grows in, then fades as its frame runs down.
					if (this.blip[i].frame > 0.75f)
					{
						alpha = (1 - this.blip[i].frame) * 4;
					}

					sprite.Draw(Game1.spritesTex, this.blip[i].loc,
						new Rectangle(
							26 * 32, 6 * 32, 64, 64),
						new Color(1, 0, 0, this.blip[i].frame * 0.3f),
						-this.blip[i].frame,
						new Vector2(32, 32),
						0.3f * alpha, SpriteEffects.None, 1);
				}
			}

			sprite.End();
		}

		/// <summary>
		/// Switches every pad off, then enables main player 0 and, if one has joined, main player
		/// 1. An out-of-range index for player 1 is swallowed.
		/// </summary>
		public void EnablePlayerTwo()
		{
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				this.menuPlayer[i].active = false;
			}

			this.menuPlayer[Game1.mainPlayer[0]].active = true;
			if (Game1.mainPlayer[1] > -1)
			{
				try
				{
					this.menuPlayer[Game1.mainPlayer[1]].active = true;
				}
				catch
				{
					
				}
			}
		}

		public void EnablePlayerOne()
		{
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				this.menuPlayer[i].active = false;
			}

			this.menuPlayer[Game1.mainPlayer[0]].active = true;
		}

		/// <summary>
		/// True for the first active pad pressing up, or paging up on scrolling or leaderboard
		/// screens. The paging sound plays only while newPage is set, and the flag is then cleared,
		/// so it plays once until MenuPlayer sets it again.
		/// </summary>
		public bool GetUp(MenuLevel lev)
		{
			if (this.blockInput)
			{
				return false;
			}

			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyUp)
					{
						Sound.PlaySnd(Sound.Category.FX, "throw");
						
						return true;
					}

					if (lev.scrolling || lev.leaderboard)
					{
						if (this.menuPlayer[i].GetPageUp())
						{
							if (this.menuPlayer[i].newPage)
							{
								this.menuPlayer[i].newPage = false;
								Sound.PlaySnd(Sound.Category.FX, "throw");
							}

							return true;
						}
					}
				}
			}

			return false;
		}

		public bool GetHeldUp()
		{
			if (this.blockInput)
			{
				return false;
			}

			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyHeldUp)
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool GetHeldDown()
		{
			if (this.blockInput)
			{
				return false;
			}

			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyHeldDown)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Ignores blockInput, so clients still see Start. During pause, Update uses this to
		/// unpause.
		/// </summary>
		public bool GetStart()
		{
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyStart)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Mirrors GetUp for the down direction, with the "swing" sound.
		/// </summary>
		public bool GetDown(MenuLevel lev)
		{
			if (this.blockInput)
			{
				return false;
			}

			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyDown)
					{
						Sound.PlaySnd(Sound.Category.FX, "swing");
						return true;
					}

					if (lev.scrolling || lev.leaderboard)
					{
						if (this.menuPlayer[i].GetPageDown())
						{
							if (this.menuPlayer[i].newPage)
							{
								this.menuPlayer[i].newPage = false;
								Sound.PlaySnd(Sound.Category.FX, "swing");
							}

							return true;
						}
					}
				}
			}

			return false;
		}

		public bool GetYOption()
		{
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyYOption)
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool GetLS()
		{
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyLS)
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool GetRS()
		{
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyRS)
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool GetLeft()
		{
			if (this.blockInput)
			{
				return false;
			}

			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyLeft)
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool GetRight()
		{
			if (this.blockInput)
			{
				return false;
			}

			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyRight)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the index of the first active pad pressing unlock, or -1 if there is none.
		/// </summary>
		public int GetUnlock()
		{
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyUnlock)
					{
						return i;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Start also counts as accept outside pause. During pause, Start is left to Update's
		/// unpause check.
		/// </summary>
		public bool GetAccept()
		{
			if (this.blockInput)
			{
				return false;
			}

			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyAccept ||
						(!pauseMode && this.menuPlayer[i].keyStart))
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool GetCancel()
		{
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].keyCancel)
					{
						return true;
					}
				}
			}

			return false;
		}

		internal void EnableAll()
		{
			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				this.menuPlayer[i].active = true;
			}
		}

		/// <summary>
		/// Hides only the given screen and records it in backLev, then shows ClientQuitYouSure.
		/// Other screens keep their state.
		/// </summary>
		internal void NetGameQuitYouSure(LevelTitle levelTitle)
		{
			this.levels[(int)levelTitle].active = false;

			ClientQuitYouSure lev =
				(ClientQuitYouSure)this.levels[(int)LevelTitle.ClientQuitYouSure];
			lev.backLev = (int)levelTitle;

			lev.active = true;
		}

		/// <summary>
		/// Reuses free blips (frame at or below 0), at most two per call. Each starts at frame 1 at
		/// blipVec, offset by ±size/2 sideways and 4 to 32 pixels down, drifting up to 10 sideways
		/// and 0 to 30 upward. If fewer than two are free, fewer are spawned, and a new blip is not
		/// drawn until Update lowers its frame below 1.
		/// </summary>
		internal void UpdateBlips(Vector2 blipVec, float size)
		{
			int blipped = 0;
			for (int i = 0; i < this.blip.Length; i++)
			{
				if (this.blip[i].frame <= 0)
				{
					this.blip[i].frame = 1;
					this.blip[i].loc = 
						blipVec + Rand.GetRandomVec2(-size / 2, size / 2, 4, 32);
					this.blip[i].traj = Rand.GetRandomVec2(-10, 10, -30, 0);

					blipped++;

					if (blipped >= 2)
					{
						return;
					}
				}
			}
		}

		/// <summary>
		/// Opens the pause menu with a fade in. PauseMenu item alphas are zeroed so they fade in
		/// anew. In a networked game the pause is sent to the peer and owner stays 0; in a local
		/// game, ID 1 hands the menu to main player 1.
		/// </summary>
		internal void Pause(int ID)
		{
			GameState.state = GameState.State.Menu;
			this.pauseMode = true;
			this.remotePause = false;

			this.transMode = TransitionMode.In;
			this.transFrame = 1;

			for (int i = 0; i < Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].item.Length; i++)
			{
				this.levels[(int)MenuManager.LevelTitle.PauseMenu].item[i].alpha = 0;
			}

			this.SetLevel(LevelTitle.PauseMenu);

			this.owner = 0;
			if (Game1.netSession.IsHost() ||
				Game1.netSession.IsClient())
			{
				Game1.netSession.netGame.SendPause(Game1.netSession.session);
			}
			else
			{
				if (ID == 1)
				{
					this.owner = 1;
				}
			}

			if (Game1.soloMgr.active)
			{
				Game1.soloMgr.Pause();
			}
		}

		/// <summary>
		/// Returns 2 if any active screen is a co-op screen and 1 otherwise. It relies on the
		/// contiguous keys Reset creates.
		/// </summary>
		internal int GetPlayers()
		{
			for (int i = 0; i < this.levels.Count; i++)
			{
				if (this.levels[i].active)
				{
					if (this.levels[i].coopLev)
					{
						return 2;
					}
				}
			}

			return 1;
		}

		internal void KillSaving()
		{
			this.saving.Kill();
		}

		/// <summary>
		/// GetSkipUp and GetSkipDown honour blockInput and report the first active pad whose skip
		/// query is true.
		/// </summary>
		internal bool GetSkipUp()
		{
			if (this.blockInput)
			{
				return false;
			}

			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].GetSkipUp())
					{
						return true;
					}
				}
			}

			return false;
		}

		internal bool GetSkipDown()
		{
			if (this.blockInput)
			{
				return false;
			}

			for (int i = 0; i < this.menuPlayer.Length; i++)
			{
				if (this.menuPlayer[i].active)
				{
					if (this.menuPlayer[i].GetSkipDown())
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
