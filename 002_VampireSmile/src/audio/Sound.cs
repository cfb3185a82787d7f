/*
 * Static wrapper around an XACT AudioEngine with three wave/sound bank pairs: effects, vox and
 * solo. Init loads the engine and banks, then sets up Music and applies the saved volume settings.
 * Update is meant to run once per frame; it counts down the throttle and silence timers, then
 * drives Music.Update and engine.Update. The Play methods go through PlaySnd or the vox bank and
 * do nothing while silenceFrame is positive. Dispose stops all sound, then releases music, the
 * banks and finally the engine.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using IxdaRo;
using IxdaRo.chars;
using IxdaRo.hud;

namespace IxdaRo.audio
{
	public class Sound
	{
		/// <summary>
		/// Chooses the bank PlaySnd uses; the solo bank is reached only through GetSoloCue.
		/// </summary>
		public enum Category
		{
			FX,
			Vox
		}

		private const string PAIN = "pain";
		private const string DIE = "die";
		private const string FIERCE = "fierce";
		private const string JAB = "jab";
		private const string LAUGH = "laugh";
		private const string GROWL = "growl";
		private const string SCREAM = "scream";

		private const string CATEGORY_DEFAULT = "Default";

		private static AudioEngine engine;

		private static SoundBank sound;
		private static WaveBank wave;

		private static SoundBank voxsnd;
		private static WaveBank voxwav;
		
		private static SoundBank solosnd;
		private static WaveBank solowav;

		/// <summary>
		/// Throttle timers: chunk, spray, crunch, crush and splat count down in FMan.realTime,
		/// explode in FMan.frameTime.
		/// </summary>
		private static float chunkFrame;

		private static float sprayFrame;

		private static float crunchFrame;

		private static float crushFrame;

		private static float splatFrame;

		private static float explodeFrame;

		/// <summary>
		/// While positive, every Play method returns at once; it counts down in frameTime.
		/// </summary>
		public static float silenceFrame;

		/// <summary>
		/// Set to 20 by PlayLarry and counted down in frameTime; Music.Update reads it to dip the
		/// music.
		/// </summary>
		public static float larryFrame;

		public static void UpdateVolume(float vol)
		{
			engine.GetCategory(CATEGORY_DEFAULT).SetVolume(vol);
		}

		/// <summary>
		/// The banks need the engine, so it is created first. Music.Init must come before
		/// Music.UpdateVolume, because it builds the library that UpdateVolume indexes and resets
		/// settingsVol to 1. Saved volumes run 0 to 10 and are scaled to 0 to 1.
		/// </summary>
		public static void Init()
		{
			engine = new AudioEngine("Content/sfx/sfxproj2.xgs");
			wave = new WaveBank(engine, "Content/sfx/fx.xwb");
			sound = new SoundBank(engine, "Content/sfx/fx.xsb");
			voxwav = new WaveBank(engine, "Content/sfx/vox.xwb");
			voxsnd = new SoundBank(engine, "Content/sfx/vox.xsb");
			
			solowav = new WaveBank(engine, "Content/sfx/solo.xwb");
			solosnd = new SoundBank(engine, "Content/sfx/solo.xsb");
			
			Music.Init();
			UpdateVolume((float)melvelinPort.CurrentSoundVolume / 10f);
			Music.UpdateVolume((float)melvelinPort.CurrentMusicVolume / 10f);
		}

		/// <summary>
		/// Stopping the Global category first silences every cue before the tracks and banks go;
		/// the engine is disposed last because every bank was created on it.
		/// </summary>
		public static void Dispose()
		{
			if (engine != null)
			{
				engine.GetCategory("Global").Stop(AudioStopOptions.Immediate);
			}
			Music.Dispose();
			if (sound != null)
			{
				sound.Dispose();
			}
			if (voxsnd != null)
			{
				voxsnd.Dispose();
			}
			if (solosnd != null)
			{
				solosnd.Dispose();
			}
			if (wave != null)
			{
				wave.Dispose();
			}
			if (voxwav != null)
			{
				voxwav.Dispose();
			}
			if (solowav != null)
			{
				solowav.Dispose();
			}
			if (engine != null)
			{
				engine.Dispose();
			}
		}

		public static AudioEngine GetEngine()
		{
			return engine;
		}

		/// <summary>
		/// Looks up the character's metadata by def and plays the cue for the named action. An
		/// empty cue string means the character has no such sound, and unknown names play nothing.
		/// </summary>
		public static void PlayVox(int def, string name)
		{
			if(silenceFrame > 0)
				return;
			
			CharMeta meta = Game1.charMeta[def];
			switch (name)
			{
				case PAIN:
					if (meta.painsnd != "")
						voxsnd.PlayCue(meta.painsnd);
					break;
                case DIE:
					if(meta.diesnd != "")
						voxsnd.PlayCue(meta.diesnd);
					break;
                case JAB:
					if(meta.jabsnd != "")
						voxsnd.PlayCue(meta.jabsnd);
					break;
                case FIERCE:
					if(meta.fiercesnd != "")
						voxsnd.PlayCue(meta.fiercesnd);
					break;
				case GROWL:
					if(meta.growlsnd != "")
						voxsnd.PlayCue(meta.growlsnd);
					break;
                case LAUGH:
					if(meta.laughsnd != "")
						voxsnd.PlayCue(meta.laughsnd);
					break;
                case SCREAM:
					if(meta.screamsnd != "")
						voxsnd.PlayCue(meta.screamsnd);
					break;
			}
		}
		
		/// <summary>
		/// The Larry category plays at full volume in the lobby and at 0.2 elsewhere.
		/// </summary>
		public static void EnterLobby()
		{
			engine.GetCategory("Larry").SetVolume(1.0f);
		}
		
		public static void ExitLobby()
		{
			engine.GetCategory("Larry").SetVolume(0.2f);
		}

		/// <summary>
		/// If the cue is missing, the InvalidOperationException is caught and the name is logged
		/// instead of crashing.
		/// </summary>
		public static void PlaySnd(Category category, string name)
		{
			if(silenceFrame > 0)
				return;
			
			try
			{
				switch (category)
				{
					case Category.FX:
						Sound.sound.PlayCue(name);
						break;
					case Category.Vox:
						voxsnd.PlayCue(name);
						break;
				}
			}
			catch (InvalidOperationException)
			{
				Printf.WriteLine("ERROR: Can't find sound: " + name);
			}
		}

		/// <summary>
		/// Music.Update runs before engine.Update, so the engine processes the category volume
		/// changes made this frame.
		/// </summary>
		public static void Update()
		{
			if (larryFrame > 0)
			{
				larryFrame -= FMan.frameTime;
			}
			if(silenceFrame > 0)
			{
				silenceFrame -= FMan.frameTime;
			}
			if (chunkFrame > 0)
			{
				chunkFrame -= FMan.realTime;
			}
			if (crushFrame > 0)
			{
				crushFrame -= FMan.realTime;
			}
			if (sprayFrame > 0)
			{
				sprayFrame -= FMan.realTime;
			}
			if (crunchFrame > 0)
			{
				crunchFrame -= FMan.realTime;
			}
			if (splatFrame > 0)
			{
				splatFrame -= FMan.realTime;
			}
			if (explodeFrame > 0) 
			{
                explodeFrame -= FMan.frameTime;
			}
			Music.Update();
			engine.Update();
		}

		/// <summary>
		/// Each of these throttled effects plays at most once per window (0.1, or 0.2 for spray);
		/// calls that land inside the window are dropped, not queued.
		/// </summary>
		public static void PlaySplat()
		{
			if(silenceFrame > 0)
				return;
			
			if (splatFrame <= 0f)
			{
				PlaySnd(Sound.Category.FX, "splat");
				splatFrame = 0.1f;
			}
		}

		public static void PlayExplode()
		{
			if(silenceFrame > 0)
				return;
			
			if (explodeFrame <= 0) 
			{
				PlaySnd(Sound.Category.FX, "explode");
				explodeFrame = 0.1f;
			}
		}

		public static void PlayChunk()
		{
			if(silenceFrame > 0)
				return;
			
			if (chunkFrame <= 0f)
			{
				PlaySnd(Sound.Category.FX, "chunk");
				chunkFrame = 0.1f;
			}
		}

		public static void PlayCrunch()
		{
			if(silenceFrame > 0)
				return;
			
			if (crunchFrame <= 0f)
			{
				PlaySnd(Sound.Category.FX, "crunch");
				crunchFrame = 0.1f;
			}
		}

		public static void PlaySpray()
		{
			if(silenceFrame > 0)
				return;
			
			if (sprayFrame <= 0f)
			{
				PlaySnd(Sound.Category.FX, "spray");
				sprayFrame = 0.2f;
			}
		}

		public static void PlayCrush()
		{
			if(silenceFrame > 0)
				return;
			
			if (crushFrame <= 0f)
			{
				PlaySnd(Sound.Category.FX, "crush");
				crushFrame = 0.1f;
			}
		}

		/// <summary>
		/// Returns the solo cue without playing it, leaving the caller to start and control it.
		/// </summary>
		internal static Cue GetSoloCue(string cueName)
		{
			return Sound.solosnd.GetCue(cueName);
		}

		/// <summary>
		/// The 20-unit timer is set even while silenceFrame mutes the sound itself, so the music
		/// still dips.
		/// </summary>
		internal static void PlayLarry()
		{
			larryFrame = 20;
			PlaySnd(Sound.Category.FX, "larry");
		}
	}
}
