/*
 * Static debug and profiling state: toggles, a 256-slot ring of per-frame timing phases, and
 * rolling FPS and sprite-count histories drawn as overlay graphs. Init must run before PerfSnap,
 * PerfFinish or DrawPerf, because perfHistory slots stay null until then. During a frame, callers
 * record cumulative timestamps with PerfSnap, then PerfFinish turns them into per-phase durations
 * and moves to the next slot. Update is called once per frame: it shifts the history arrays,
 * recomputes fps every half second, handles single-step toggling and applies the left-trigger
 * action while it is held.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.GamerServices;
using System.Text;
using IxdaRo;
using IxdaRo.gameRender;
using IxdaRo.player;
using IxdaRo.hud;

namespace IxdaRo.debug
{
	public class DebugManager
	{
		public class PerfFrame
		{
			/// <summary>
			/// DrawPerf skips any slot whose sum is not positive, so a slot never filled with data
			/// draws nothing.
			/// </summary>
			public long GetTotal()
			{
				long total = 0;
				for(int i=0; i<phase.Length; i++)
				{
					total += phase[i];
				}
				return total;
			}
			
			/// <summary>
			/// There are ten phase slots, so PerfSnap's phase index must be 0 to 9.
			/// </summary>
			public long[] phase = new long[10];
		}
		
		public static PerfFrame[] perfHistory = new PerfFrame[256];
		public static int perfFrame = 0;
		
		public enum ClickAction
		{
			None,
			SpawnTransmara,
			SpawnMidEngie,
			SpawnFreak,
			EndLevel,
			EnableWater,
			SpawnForeguy,
			SpawnGoonPuppet,
			MakeGibs,
			SpawnSwordsman,
			Goresplode,
			DoGuitar,
			SpawnInvalid,
			SpawnBigEngie,
			CycleTheme,
			SpawnBox,
			ToggleFilterMode,
			DoPickup,
			SpawnChef,
			SpawnWelnovoNPC,
			AwardAchievement,
			Beatdown,
			SpawnSamurai,
			PrisonStart,
			EightbitGame,
			NekoToasty,
			DustinTerror
		}
		
		public enum LeftTrigAction
		{
			None,
			Slow,
			Fast,
			Zoom,
			DataJam
		}
		
		public enum PlayMode
		{
			Playing,
			Step
		}
		
		public enum StatMode
		{
			Off,
			On,
			History
		}
		public static PlayMode playMode = PlayMode.Playing;
		
		public static bool canStep;
		public static bool godMode;
		public static bool ropeTest;
		public static float fpsTimer;
		public static int framesRendered;
		public static float fps;
		public static StringBuilder fpsString = new StringBuilder("fps: ");
		public static StatMode showFPS;
		public static bool hideChars;
		public static int totalSprites;
		public static StringBuilder spritesString = new StringBuilder("particles: ");
		public static StatMode showSprites;
		public static bool showHitRects;
		public static bool stepMode;
		public static bool threeDeeMode;
		public static ClickAction clickAction;
		public static LeftTrigAction leftTrigAction;
		private static int achievementToAward = 0;
		private static int stagnantFrames;
		public static int[] spriteHistory = new int[256];
		public static int[] frameHistory = new int[256];
		public static bool showPerf;
		public static bool instakill;
		public static bool noclipwarp;
		public static bool unlockAll;
		public static bool netLackeyMode;
		public static bool videoRecordMode;
		
		public static void Init()
		{
			for(int i=0; i<perfHistory.Length; i++)
			{
				perfHistory[i] = new PerfFrame();
			}
		}
		
		/// <summary>
		/// Stores a raw timestamp rather than a duration. PerfFinish later subtracts neighbouring
		/// phases, so each phase's value should be no earlier than the phase before it.
		/// </summary>
		public static void PerfSnap(int p, long v)
		{
			if(!showPerf)
			{
				return;
			}
			perfHistory[perfFrame].phase[p] = v;
		}
		
		public static void PerfFinish(long start)
		{
			if(!showPerf)
			{
				return;
			}
			// The loop runs from the top down so that each phase subtracts its predecessor's
			// still-raw timestamp. For example, start 5 with snaps 10, 25, 40 becomes 5, 15, 15.
			for(int i=perfHistory[perfFrame].phase.Length-1; i>0; i--)
			{
				perfHistory[perfFrame].phase[i] -= perfHistory[perfFrame].phase[i-1];
			}
			perfHistory[perfFrame].phase[0] -= start;
			// Wraps back to slot 0 after 255, overwriting the oldest frame.
			perfFrame = (perfFrame+1)%perfHistory.Length;
		}
		
		public static void DrawPerf(SpriteBatch sprite, Vector2 loc, int threedee)
		{
			// threedee 0 and 1 nudge the graph one pixel in opposite directions; any other value
			// leaves it in place.
			switch(threedee)
			{
				case 0: loc.X += 1; break;
				case 1: loc.X -= 1; break;
			}
			// The 1x1 texel is scaled to a 246x100 backdrop at 80% opacity.
			sprite.Draw(Game1.nullTex, loc, new Rectangle(0, 0, 1, 1), new Color(0, 0, 0, 0.8f), 0, new Vector2(0, 0), new Vector2(246, 100), SpriteEffects.None, 1);
			// Drawing starts at perfFrame, the oldest slot, so columns run from oldest to newest.
			// Stopping 10 columns short keeps each column's 8-slot averaging window from wrapping
			// past the newest finished slot.
			int frame = perfFrame;
			for(int i=0; i<perfHistory.Length-10; i++)
			{
				long total = perfHistory[frame].GetTotal();
				if(total > 0)
				{
					float baseline = loc.Y + 100;
					float lastBaseline = loc.Y + 100;
					for(int p=0; p<perfHistory[frame].phase.Length; p++)
					{
						Color c = Color.White;
						switch(p)
						{
							case 0: c = new Color(1f, 1f, 1f, 1f); break;
							case 1: c = new Color(1f, 0f, 0f, 1f); break;
							case 2: c = new Color(0f, 1f, 0f, 1f); break;
							case 3: c = new Color(0.3f, 0.3f, 0.3f, 1); break;
							case 4: c = new Color(0f, 1f, 1f, 1f); break;
							case 5: c = new Color(0f, 0f, 1f, 1f); break;
							case 6: c = new Color(1, 0.5f, 0, 1); break;
							case 7: c = new Color(1f, 0f, 1f, 1f); break;
							case 8: c = new Color(0.5f, 0, 0, 1); break;
							case 9: c = new Color(1, 0.7f, 0.7f, 1); break;
						}
						long total2 = 0;
						int frame2 = frame;
						// Averages phase p over this slot and the next seven to smooth the graph.
						for(int j=0; j<8; j++)
						{
							total2 += perfHistory[frame2].phase[p];
							frame2 = (frame2+1) % perfHistory.Length;
						}
						total2 /= 8;
						// Each phase stacks above the previous one at 1000 units per pixel. For
						// example, an average of 16000 adds a 16-pixel segment.
						baseline -= total2 / 1000;
						sprite.Draw(Game1.nullTex, new Rectangle((int)loc.X + i, (int)baseline, 1, (int)(lastBaseline - baseline)), new Rectangle(0, 0, 1, 1), c);
						lastBaseline = baseline;
					}
				}
				frame = (frame + 1) % perfHistory.Length;
			}
		}
		
		public static void DrawHistory(SpriteBatch sprite, Vector2 loc, int threedee)
		{
			switch(threedee)
			{
				case 0: loc.X += 1; break;
				case 1: loc.X -= 1; break;
			}
			sprite.Draw(Game1.nullTex, loc, new Rectangle(0, 0, 1, 1), new Color(0, 0, 0, 0.8f), 0, new Vector2(0, 0), new Vector2(226, 100), SpriteEffects.None, 1);
			if(showSprites == StatMode.History)
			{
				// The scale maps 2048 to the full 100 pixels, so 1024 draws 50 pixels; the newest
				// 30 entries are not drawn.
				for(int i=0; i<spriteHistory.Length-30; i++)
				{
					float height = (spriteHistory[i] / 2048f);
					height *= 100;
					
					sprite.Draw(Game1.nullTex,
						new Rectangle(
						(int)loc.X + i, (int)loc.Y + 100 - (int)height, 1, (int)height),
						new Color(1, 0, 0, 0.7f)
					);
				}
			}
			
			if(showFPS == StatMode.History)
			{
				for(int i=0; i<frameHistory.Length-30; i++)
				{
					// A value of -1 marks a frame still waiting for Update to interpolate it.
					if(frameHistory[i] > -1)
					{
						// The scale maps 60 fps to 100 pixels. Random alpha and scale make each
						// dot flicker.
						float height = frameHistory[i] / 60f;
						height *= 100;
						
						sprite.Draw(Game1.nullTex, loc + new Vector2(i, 100 - height), new Rectangle(0, 0, 1, 1), new Color(0, 1, 0, Rand.GetRandomFloat(0.2f, 0.3f)), 0, new Vector2(0.5f, 0.5f), Rand.GetRandomFloat(1, 4), SpriteEffects.None, 1f);
					}
				}
			}
		}
		
		public static void Update()
		{
			if(showFPS == StatMode.History)
			{
				// Shifts the history left by one entry each Update, and the newest value goes in
				// the last slot.
				for(int i=1; i<frameHistory.Length; i++)
				{
					frameHistory[i-1] = frameHistory[i];
				}
				// Until the next half-second measurement arrives, a -1 placeholder is appended
				// instead of a stale fps.
				if(stagnantFrames > 0)
				{
					frameHistory[frameHistory.Length-1] = -1;
				}
				else
				{
					frameHistory[frameHistory.Length-1] = (int)fps;
				}
			}
			if(showSprites == StatMode.History)
			{
				for(int i=1; i<spriteHistory.Length; i++)
				{
					spriteHistory[i-1] = spriteHistory[i];
				}
				spriteHistory[spriteHistory.Length-1] = totalSprites;
			}
			
			// Every 0.5 s of real time, the frame count is doubled to get frames per second, so 30
			// frames gives 60. Adding 0.5 keeps any overshoot, where resetting the timer would
			// lose it.
			fpsTimer -= FMan.realTime;
			if(fpsTimer < 0f)
			{
				fps = (float)framesRendered / 0.5f;
				fpsTimer += 0.5f;
				framesRendered = 0;
				
				if(showFPS == StatMode.History)
				{
					// Ramps linearly from the entry before the placeholders to the new fps. With 3
					// stagnant frames, lastFps 50 and fps 60, the entries become 50, 53, 56, 60.
					int last = frameHistory.Length - stagnantFrames - 1;
					float lastFps = frameHistory[last];
					for(int i=last; i<frameHistory.Length; i++)
					{
						float interpolated = ((fps - lastFps) * (((float)(i - last) / stagnantFrames))) + lastFps;
						frameHistory[i] = (int)interpolated;
					}
					stagnantFrames = 0;
				}
			}
			else if(showFPS == StatMode.History)
			{
				// Counts the trailing -1 entries that the next measurement must fill.
				stagnantFrames ++;
			}
			
			if(stepMode)
			{
				// Inventory toggles between Playing and Step. In Step mode, PauseConfirm sets
				// canStep, which this method never clears.
				if(melvelinPort.GetInputClicked(0, melvelinPort.InputAction.Inventory))
				{
					if(playMode == PlayMode.Playing)
					{
						playMode = PlayMode.Step;
					}
					else if(playMode == PlayMode.Step)
					{
						playMode = PlayMode.Playing;
					}
				}
				
				if(playMode == PlayMode.Step)
				{
					if(melvelinPort.GetInputClicked(0, melvelinPort.InputAction.PauseConfirm))
					{
						canStep = true;
					}
				}
			}
			else
			{
				// When stepMode is off, Playing is forced, so Step cannot persist.
				playMode = PlayMode.Playing;
			}
			
			// The trigger counts as held above 0.1 and applies its action every Update. Fast
			// multiplies this frame's frameTime by 4, and Zoom adds 5 zoom per second of
			// frameTime.
			if(melvelinPort.GetInputAnalog(0, melvelinPort.InputAction.Magic) > 0.1f)
			{
				switch(leftTrigAction)
				{
					case LeftTrigAction.Fast: FMan.frameTime *= 4; break;
					case LeftTrigAction.Slow: FMan.slowFrame = 0.1f; break;
					case LeftTrigAction.Zoom: global::director.ScrollManager.zoom += FMan.frameTime * 5; break;
					case LeftTrigAction.DataJam: Game1.netSession.netGame.dataJam = true; break;
				}
			}
		}
	}
}
