/*
 * Runs one timed musical solo. Init looks up three audio cues (backing, guitar lead, violin lead)
 * by solo name. Play, Pause, Resume and Stop control the backing cue plus whichever leads the
 * current campaign track uses. Update measures playback time from the system clock, not from the
 * audio, and pushes the start time later while paused. Read loads the beat count, tempo and five
 * rows of chart nodes from the file at path. The expected order is Init, poll GetReady, Play, then
 * call Update every frame until GetDone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using IxdaRo;
using IxdaRo.audio;
using IxdaRo.levels;

namespace IxdaRo.solo
{
  public class GuitarMgr
  {
    public enum SoloName
    {
      Solo,
      Solo2,
      Solo3,
      Solo4,
      Solo5,
      Solo6
    }

    public enum CuePart
    {
      bg,
      guitar_lead,
      violin_lead
    }

    public enum EventRow
    {
      None,
      GemsEasy,
      GemsNormal,
      GemsHard,
      Events,
      Poses
    }

    /// <summary>
    /// Index constants for nodeRow. They match the order in which Read fills the rows.
    /// </summary>
    public const int ROW_GEMS_EASY = 0;

    public const int ROW_GEMS_NORMAL = 1;

    public const int ROW_GEMS_HARD = 2;

    public const int ROW_EVENTS = 3;

    public const int ROW_POSES = 4;

    /// <summary>
    /// Keys 0, 1 and 2 hold the backing, guitar and violin cues. Stop sets them to null, so Init
    /// must run again before the next Play.
    /// </summary>
    public Dictionary<int, Cue> solo;

    public SoloName soloName;

    /// <summary>
    /// Maps each SoloName value to its cue name prefix. Read uses it in reverse to turn a stored
    /// name back into a SoloName.
    /// </summary>
    public Dictionary<int, string> soloCatalog;

    public int bpm;

    /// <summary>
    /// startTime is in DateTime ticks (100 ns). pTime is the tick count at the last Update, used to
    /// measure paused time.
    /// </summary>
    private long startTime;

    public bool playing;

    /// <summary>
    /// Seconds since playback started, excluding paused time.
    /// </summary>
    public float currentTime;

    public NodeRow[] nodeRow = new NodeRow[3];

    public int beats;

    public bool paused;

    private long pTime;

    public string path;

    public GuitarMgr()
    {
      soloCatalog = new Dictionary<int, string>();
      soloCatalog.Add(0, "solo");
      soloCatalog.Add(1, "solo2");
      soloCatalog.Add(2, "solo3");
      soloCatalog.Add(3, "solo4");
      soloCatalog.Add(4, "solo5");
      soloCatalog.Add(5, "solo6");
      solo = new Dictionary<int, Cue>();
      bpm = 100;
      beats = 32;
      nodeRow = new NodeRow[5]
      {
        new NodeRow(),
        new NodeRow(),
        new NodeRow(),
        new NodeRow(),
        new NodeRow()
      };
    }

    public void Init(SoloName name)
    {
      soloName = name;
      // Cue names are the prefix plus a suffix, for example solo3_bg, solo3_fg and solo3_vg for
      // Solo3.
      solo[0] = Sound.GetSoloCue(soloCatalog[(int)name] + "_bg");
      solo[1] = Sound.GetSoloCue(soloCatalog[(int)name] + "_fg");
      solo[2] = Sound.GetSoloCue(soloCatalog[(int)name] + "_vg");
    }

    /// <summary>
    /// Needs Init to have filled all three keys with non-null cues; otherwise the lookup or
    /// property access throws.
    /// </summary>
    public bool GetReady()
    {
      if (solo[0].IsPrepared && solo[1].IsPrepared && solo[2].IsPrepared)
      {
        return true;
      }
      return false;
    }

    public void Play()
    {
      try
      {
        // A call while already playing only resumes from a pause and does not restart timing.
        if (playing)
        {
          if (paused)
          {
            solo[0].Resume();
            solo[1].Resume();
            paused = false;
          }
        }
        else
        {
          startTime = DateTime.UtcNow.Ticks;
          pTime = startTime;
          currentTime = 0f;
          playing = true;
          paused = false;
          solo[0].Play();
          // The track chooses the leads. One campaign plays the guitar at full volume, another
          // plays the violin at full volume, and co-op plays both at half volume. The backing cue
          // always plays.
          switch (Game1.levelMgr.currentTrack)
          {
          case LevelManager.DISH_CAMPAIGN:
          {
            solo[1].Play();
            AudioCategory guitarCategory = Sound.GetEngine().GetCategory(PlayerSolo.SOLO_FG);
            guitarCategory.SetVolume(1f);
            break;
          }
          case LevelManager.WELNOVO_CAMPAIGN:
          {
            solo[2].Play();
            AudioCategory violinCategory = Sound.GetEngine().GetCategory(PlayerSolo.SOLO_VG);
            violinCategory.SetVolume(1f);
            break;
          }
          case LevelManager.COOP_CAMPAIGN:
          {
            solo[1].Play();
            solo[2].Play();
            AudioCategory guitarCategory = Sound.GetEngine().GetCategory(PlayerSolo.SOLO_FG);
            guitarCategory.SetVolume(0.5f);
            Sound.GetEngine().GetCategory(PlayerSolo.SOLO_VG).SetVolume(0.5f);
            break;
          }
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Pauses the same cues that Play started for the current track. It does nothing when not
    /// playing.
    /// </summary>
    public void Pause()
    {
      if (!playing)
      {
        return;
      }
      paused = true;
      solo[0].Pause();
      switch (Game1.levelMgr.currentTrack)
      {
      case LevelManager.DISH_CAMPAIGN:
        solo[1].Pause();
        break;
      case LevelManager.WELNOVO_CAMPAIGN:
        solo[2].Pause();
        break;
      case LevelManager.COOP_CAMPAIGN:
        solo[1].Pause();
        solo[2].Pause();
        break;
      }
    }

    /// <summary>
    /// dif is a tick count added to startTime, which shifts elapsed time back by that amount on top
    /// of the shift Update makes while paused.
    /// </summary>
    public void Resume(long dif)
    {
      if (playing)
      {
        paused = false;
        solo[0].Resume();
        switch (Game1.levelMgr.currentTrack)
        {
        case LevelManager.DISH_CAMPAIGN:
          solo[1].Resume();
          break;
        case LevelManager.WELNOVO_CAMPAIGN:
          solo[2].Resume();
          break;
        case LevelManager.COOP_CAMPAIGN:
          solo[1].Resume();
          solo[2].Resume();
          break;
        }
        startTime += dif;
      }
    }

    /// <summary>
    /// Stops immediately, clears the cues and resets the clock, but does nothing when not playing.
    /// </summary>
    public void Stop()
    {
      if (playing)
      {
        solo[0].Stop(AudioStopOptions.Immediate);
        switch (Game1.levelMgr.currentTrack)
        {
        case LevelManager.DISH_CAMPAIGN:
          solo[1].Stop(AudioStopOptions.Immediate);
          break;
        case LevelManager.WELNOVO_CAMPAIGN:
          solo[2].Stop(AudioStopOptions.Immediate);
          break;
        case LevelManager.COOP_CAMPAIGN:
          solo[1].Stop(AudioStopOptions.Immediate);
          solo[2].Stop(AudioStopOptions.Immediate);
          break;
        }
        playing = false;
        paused = false;
        solo[0] = null;
        solo[1] = null;
        solo[2] = null;
        currentTime = 0f;
      }
    }

    public void Update()
    {
      if (playing)
      {
        long ticks = DateTime.UtcNow.Ticks;
        if (paused)
        {
          // While paused, startTime moves forward by the time since the last Update, so
          // currentTime stays frozen and does not jump when play resumes.
          long pausedTicks = ticks - pTime;
          startTime += pausedTicks;
        }
        else
        {
          // A tick is 100 ns, so 25,000,000 elapsed ticks gives 2.5 seconds.
          currentTime = (float)(ticks - startTime) / 1E+07f;
        }
        pTime = ticks;
      }
    }

    public bool GetDone()
    {
      // With the defaults of 32 beats and 100 bpm, the length is 32 * 30 / 100 = 9.6 seconds.
      float soloLength = (float)(beats * 30) / (float)bpm;
      if (currentTime > soloLength)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// The file must hold a string name, then beats and bpm as Int32, then five blocks. Each block
    /// is an Int32 count followed by that many nodes, for rows 0 to 4 in order.
    /// </summary>
    internal void Read()
    {
      BinaryReader binaryReader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read));
      string text = binaryReader.ReadString();
      // If no catalog entry matches the stored name, soloName keeps its previous value.
      foreach (KeyValuePair<int, string> item in soloCatalog)
      {
        if (item.Value == text)
        {
          soloName = (SoloName)item.Key;
        }
      }
      beats = binaryReader.ReadInt32();
      bpm = binaryReader.ReadInt32();
      // Rows are cleared before loading, so a file replaces the previous chart rather than adding
      // to it.
      nodeRow[0].Reset();
      nodeRow[1].Reset();
      nodeRow[2].Reset();
      nodeRow[4].Reset();
      nodeRow[3].Reset();
      int nodeCount = binaryReader.ReadInt32();
      for (int i = 0; i < nodeCount; i++)
      {
        nodeRow[0].AddNode(binaryReader);
      }
      nodeCount = binaryReader.ReadInt32();
      for (int i = 0; i < nodeCount; i++)
      {
        nodeRow[1].AddNode(binaryReader);
      }
      nodeCount = binaryReader.ReadInt32();
      for (int i = 0; i < nodeCount; i++)
      {
        nodeRow[2].AddNode(binaryReader);
      }
      nodeCount = binaryReader.ReadInt32();
      for (int i = 0; i < nodeCount; i++)
      {
        nodeRow[3].AddNode(binaryReader);
      }
      nodeCount = binaryReader.ReadInt32();
      for (int i = 0; i < nodeCount; i++)
      {
        nodeRow[4].AddNode(binaryReader);
      }
      binaryReader.Close();
    }
  }
}
