using Microsoft.Xna.Framework.Audio;

namespace IxdaRo.audio
{
	/// <summary>
	/// One music track of Music.library: an XACT cue of the music sound bank, played from
	/// the music wave bank, which is held in memory (both are opened with the first track, on
	/// the engine that Sound.Init opened). Its cues play in the "Music" category, whose volume
	/// is the track volume. A cue that has stopped cannot play again, so starting over
	/// takes a new cue.
	/// </summary>
	public class Track
	{
		/// <summary>
		/// The category is shared by every track, so one volume call changes all of them.
		/// </summary>
		private const string MUSIC_CATEGORY = "Music";
		private const string MUSIC_WAVEBANK = "Content/sfx/music.xwb";
		private const string MUSIC_SOUNDBANK = "Content/sfx/music.xsb";

		private static WaveBank musicWave;
		private static SoundBank musicSound;
		private static int openTracks;

		public string name;
		public Cue cue;

		public Track(string name)
		{
			this.name = name;
			// The banks are shared by all tracks. They are opened by the first one and again after
			// the last Dispose freed them.
			if (musicSound == null)
			{
				musicWave = new WaveBank(Sound.GetEngine(), MUSIC_WAVEBANK);
				musicSound = new SoundBank(Sound.GetEngine(), MUSIC_SOUNDBANK);
			}
			// Counts live tracks so that Dispose frees the shared banks with the last one.
			openTracks++;
		}

		/// <summary>
		/// Gets a fresh cue of this track and plays it.
		/// </summary>
		public void InitAndPlay()
		{
			if (cue != null)
			{
				cue.Dispose();
			}
			// GetCue hands out a new cue each call. The old one is disposed first, so a track
			// holds at most one.
			cue = musicSound.GetCue(name);
			cue.Play();
		}

		/// <summary>
		/// Plays the track again from its beginning.
		/// </summary>
		public void PlayFromStart()
		{
			if (cue != null)
			{
				// Silences the old cue at once, before InitAndPlay disposes it and starts a fresh
				// one from the beginning.
				cue.Stop(AudioStopOptions.Immediate);
			}
			InitAndPlay();
		}

		public void Pause()
		{
			if (cue != null && cue.IsPlaying && !cue.IsPaused)
			{
				cue.Pause();
			}
		}

		/// <summary>
		/// Goes on where it was paused; a track that has played to its end starts again.
		/// </summary>
		public void Resume()
		{
			if (cue == null)
			{
				return;
			}
			if (cue.IsPaused)
			{
				cue.Resume();
			}
			else if (cue.IsStopped)
			{
				// A stopped cue cannot play again, so a new one is fetched.
				InitAndPlay();
			}
		}

		public bool IsPlayingNotPaused()
		{
			return cue != null && cue.IsPlaying && !cue.IsPaused;
		}

		public void SetVolume(float volume)
		{
			Sound.GetEngine().GetCategory(MUSIC_CATEGORY).SetVolume(volume);
		}

		public void Dispose()
		{
			if (cue != null)
			{
				cue.Stop(AudioStopOptions.Immediate);
				cue.Dispose();
				cue = null;
			}

			openTracks--;
			// Held at zero, so a later track counts from zero and reopens the banks.
			if (openTracks <= 0)
			{
				openTracks = 0;
				if (musicSound != null)
				{
					musicSound.Dispose();
					musicSound = null;
				}
				if (musicWave != null)
				{
					musicWave.Dispose();
					musicWave = null;
				}
			}
		}
	}
}
