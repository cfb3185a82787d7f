/*
 * Static music controller that keeps one Track per MUSIC_* key and, each time Update runs
 * (Sound.Update calls it every frame), decides what plays and how loud. Update first picks the
 * track for end-level and credits screens, mutes everything in upsell, solo and video-record
 * modes, and then either cross-fades or sets the level. A cross-fade works by lowering vol while
 * any other track is still playing, then pausing every track and starting the current one. Without
 * a cross-fade, vol is held quiet, follows a scroll ramp, or rises toward a target that dips while
 * larryFrame runs. Every level written is vol * settingsVol, applied to both the "Music" category
 * and the current track.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using IxdaRo;
using IxdaRo.eightbit;
using IxdaRo.maps;
using IxdaRo.debug;
using IxdaRo.hud;

namespace IxdaRo.audio
{
	public class Music
	{
		public const int MUSIC_PULSE = 0;

		public const int MUSIC_JUNGLE = 1;

		public const int MUSIC_ASYLUM = 2;

		public const int MUSIC_BOSS = 3;

		public const int MUSIC_DARK = 4;

		public const int MUSIC_STEADY = 5;

		public const int MUSIC_MONSTER = 6;

		public const int MUSIC_ROCK = 7;

		public const int MUSIC_DOOM = 8;

		public const int MUSIC_CREDITS = 9;

		public const int MUSIC_DISTURBY = 10;

		public const int MUSIC_FINAL = 11;
		
		public const int MUSIC_NEURO = 12;

		private const string MUSIC = "Music";

		private const string MOANER = "Moaner";

		/// <summary>
		/// Key into library for the wanted track; the volume setters check track &gt; -1 before
		/// indexing.
		/// </summary>
		public static int track = MUSIC_DARK;

		public static Dictionary<int, Track> library;

		/// <summary>
		/// Fade level set by Update, 0 to 1 outside the brief -0.1 used to force a switch; always
		/// multiplied by settingsVol.
		/// </summary>
		private static float vol;

		/// <summary>
		/// User music setting; Sound.Init passes CurrentMusicVolume / 10, so a saved 7 becomes 0.7.
		/// </summary>
		public static float settingsVol;

		/// <summary>
		/// Applies the new setting right away to the category and current track instead of waiting
		/// for the next fade step.
		/// </summary>
		public static void UpdateVolume(float newVol)
		{
			settingsVol = newVol;
			Sound.GetEngine().GetCategory("Music").SetVolume(Music.vol * Music.settingsVol);
			if (track > -1)
			{
				library[track].SetVolume(Music.vol * Music.settingsVol);
			}
		}

		/// <summary>
		/// Keys run 0 to 12 with no gaps, which Update relies on when it walks library[i] for i
		/// below Count; a new track needs the next free number. settingsVol is reset to 1 here, so
		/// Sound.Init calls UpdateVolume after this.
		/// </summary>
		public static void Init()
		{
			library = new Dictionary<int, Track>();
			library.Add(MUSIC_PULSE, new Track("pulse"));
			library.Add(MUSIC_JUNGLE, new Track("jungle"));
			library.Add(MUSIC_ASYLUM, new Track("asylum"));
			library.Add(MUSIC_BOSS, new Track("boss"));
			library.Add(MUSIC_DARK, new Track("dark"));
			library.Add(MUSIC_STEADY, new Track("steady"));
			library.Add(MUSIC_MONSTER, new Track("monster"));
			library.Add(MUSIC_ROCK, new Track("rock"));
			library.Add(MUSIC_DOOM, new Track("doom"));
			library.Add(MUSIC_CREDITS, new Track("credits"));
			library.Add(MUSIC_DISTURBY, new Track("disturby"));
			library.Add(MUSIC_FINAL, new Track("final"));
			library.Add(MUSIC_NEURO, new Track("neuro"));
			settingsVol = 1;
			Sound.GetEngine().Update();
		}

		public static void Dispose()
		{
			if (library != null)
			{
				foreach (KeyValuePair<int, Track> keyValuePair in library)
				{
					if (keyValuePair.Value != null)
					{
						keyValuePair.Value.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// The end-level and credits checks come first, so the mute branches below still see the
		/// track they chose.
		/// </summary>
		public static void Update()
		{
			if(Game1.hud.IsEndLevel())
				track = MUSIC_PULSE;
		
			if(GameState.state == GameState.State.Credits)
				track = MUSIC_CREDITS;
		
			// Each mute branch zeroes vol and returns without pausing anything, so once the mode
			// ends the music fades back up from silence.
			if (GameState.state == GameState.State.Upsell)
			{
				Music.vol = 0f;
				AudioCategory category = Sound.GetEngine().GetCategory(MUSIC);
				category.SetVolume(0f);
				if (track > -1)
				{
					Music.library[track].SetVolume(0f);
				}
				return;
			}
		
			if(Game1.soloMgr.active)
			{
				Music.vol = 0f;
				AudioCategory category = Sound.GetEngine().GetCategory(MUSIC);
				category.SetVolume(0f);
				if (track > -1)
				{
					Music.library[track].SetVolume(0f);
				}
				return;
			}
			
			if (DebugManager.videoRecordMode)
			{
				Music.vol = 0f;
				AudioCategory category = Sound.GetEngine().GetCategory(MUSIC);
				category.SetVolume(0f);
				if (track > -1)
				{
					Music.library[track].SetVolume(0f);
				}
				return;
			}
		
			// Any track other than the wanted one that is still audible means a switch is under
			// way.
			bool otherTrackPlaying = false;
			for (int i = 0; i < Music.library.Count; i++)
			{
				if (i != Music.track && Music.library[i].IsPlayingNotPaused())
				{
					otherTrackPlaying = true;
				}
			}
			// Moaner ambience is either full (scaled by the setting) or off, following the map
			// flag.
			if (Game1.gameMap.moaner)
			{
				AudioCategory category = Sound.GetEngine().GetCategory(MOANER);
				category.SetVolume(1f * settingsVol);
			}
			else
			{
				AudioCategory category = Sound.GetEngine().GetCategory(MOANER);
				category.SetVolume(0f);
			}
			if (otherTrackPlaying)
			{
				// Drops by 3 per unit of FMan.frameTime, so from full volume the switch happens
				// after about 0.33 units.
				Music.vol -= FMan.frameTime * 3f;
				
				if(Game1.gameMap.theme.theme == maps.Themes.ThemeType.Final && GameState.state == GameState.State.Playing && Game1.arcade.arcadeMode == arcade.Arcade.ArcadeMode.Off)
				{
					// In the Final theme during normal play, the fade is skipped: -0.1 trips the
					// check below on this same frame.
					Music.vol = -0.1f;
				}
				
				// Only when the fade bottoms out does every track pause and the wanted one start,
				// so the old track never overlaps at full volume.
				if (Music.vol < 0f)
				{
					Music.vol = 0f;
					otherTrackPlaying = false;
					for (int i = 0; i < Music.library.Count; i++)
					{
						Music.library[i].Pause();
					}
					if (Music.library[track].cue != null)
					{
						// The listed tracks restart from the beginning; doom restarts only on the
						// arcade level track and resumes elsewhere; every other track resumes
						// where it was paused.
						switch (track)
						{
							case MUSIC_BOSS:
							case MUSIC_STEADY:
							case MUSIC_ROCK:
							case MUSIC_DOOM:
							case MUSIC_CREDITS:
							case MUSIC_FINAL:
								try
								{
									if(track==MUSIC_DOOM && (Game1.levelMgr.currentTrack != levels.LevelManager.ARCADE))
									{
										Music.library[track].Resume();
									}
									else
									{
										Music.library[track].PlayFromStart();
									}
								}
								catch(System.Exception e)
								{
									Printf.WriteLine(e.StackTrace);
								}
								break;
							default:
								Music.library[track].Resume();
								break;
						}
					}
					else
					{
						// No cue yet means the track has never played, so it is created and
						// started here.
						try
						{
							Music.library[track].InitAndPlay();
						}
						catch(System.Exception e)
						{
							Printf.WriteLine(e.StackTrace);
						}
					}
				}
				AudioCategory category = Sound.GetEngine().GetCategory(MUSIC);
				category.SetVolume(Music.vol * Music.settingsVol);
				
				if (track > -1)
				{
					library[track].SetVolume(vol * settingsVol);
				}
			}
			else
			{
				// While Playing, these map themes and flags pin vol at 0.01 and skip both the ramp
				// and the fade-up.
				bool quiet = false;
				if (GameState.state == GameState.State.Playing)
				{
					// && binds tighter than ||, so this reads as (EliteDarkQuiet and not
					// eight-bit) or quiet or welnovoDeathFocus or Judge.
					if ((Game1.gameMap.theme.theme == maps.Themes.ThemeType.EliteDarkQuiet) && (!EightBitGame.enabled) || (Game1.gameMap.theme.quiet || Game1.gameMap.welnovoDeathFocus || (Game1.gameMap.theme.theme == maps.Themes.ThemeType.Judge)))
					{
						Music.vol = 0.01f;
						AudioCategory category = Sound.GetEngine().GetCategory(MUSIC);
						category.SetVolume(Music.vol * Music.settingsVol);
						if (track > -1)
						{
							library[track].SetVolume(vol * settingsVol);
						}
						quiet = true;
					}
				}
				if (Game1.gameMap.musicRamp && !quiet)
				{
					// Maps scroll X linearly onto 0 to 1 between the map's limits: with min 1000
					// and max 3000, a scroll of 2000 gives 0.5; the clamps below hold it inside
					// that range.
					float rampVol = (global::director.ScrollManager.scroll.X - Game1.gameMap.musicRampMin) / (Game1.gameMap.musicRampMax - Game1.gameMap.musicRampMin);
					if (rampVol < 0f)
					{
						rampVol = 0f;
					}
					if (rampVol > 1f)
					{
						rampVol = 1f;
					}
					Music.vol = rampVol;
					AudioCategory category = Sound.GetEngine().GetCategory(MUSIC);
					category.SetVolume(Music.vol * Music.settingsVol);
					
					if (track > -1)
					{
						library[track].SetVolume(vol * settingsVol);
					}
				}
				else if (!quiet)
				{
					// larryFrame counts down from 20, and ramp = larryFrame / 2 gives a dip: at
					// 19, ramp 9.5 becomes 10 - 9.5 = 0.5 and the target is 0.6; from 18 down to 2
					// the ramp clamps to 1 and the target is 0.2; at 1 the target is 0.6 again.
					float targetVol = 1f;
					if(Sound.larryFrame > 0)
					{
						float ramp = Sound.larryFrame/2;
						if (ramp > 9f)
						{
							ramp = 10f - (Sound.larryFrame / 2);
						}
						if (ramp > 1f)
						{
							ramp = 1f;
						}
						if (ramp < 0f)
						{
							ramp = 0f;
						}
						targetVol = 1 - ramp * 0.8f;
					}
					// Only raises vol, by 3 per frameTime unit, stopping at targetVol; the boss
					// track jumps straight to full.
					if(Music.vol < targetVol)
					{
						Music.vol += FMan.frameTime*3f;
						if(Music.vol > targetVol)
							Music.vol = targetVol;
						
						if(track == MUSIC_BOSS)
							Music.vol = 1;
						
						AudioCategory category = Sound.GetEngine().GetCategory(MUSIC);
						category.SetVolume(Music.vol * Music.settingsVol);
						
						if (track > -1)
						{
							library[track].SetVolume(vol * settingsVol);
						}
					}
				}
				// Runs every frame so the wanted track keeps playing: it builds the cue on first
				// use, otherwise resumes it.
				if (Music.library[track].cue == null)
				{
					Music.library[track].InitAndPlay();
					return;
				}
				Music.library[track].Resume();
			}
		}
	}
}
