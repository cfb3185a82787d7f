/*
 * Loads and saves the main player's game state as a binary file in a per-platform save folder,
 * which GetSaveDir finds once in a static field initializer. Read loads the file if it exists;
 * otherwise it resets the player's in-memory state and writes a fresh file. Both paths go through
 * ReadData and WriteData, which handle a version number followed by player data, game player,
 * achievements and inventory, in that fixed order. Only DATA_GAMESAVE is handled: DATA_SETTINGS
 * passes through the switches with no effect, and every path returns 0.
 */
using System;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using Microsoft.Xna.Framework;
using SDL2;

namespace IxdaRo.storage
{
    public class Storage
    {
        private const int GAMESAVE_VERSION = 101;
        private const int SETTINGS_VERSION = 104;
        public const int DEVICE_EMPTY                   = 0;
        public const int DEVICE_GETTING_DEVICE          = 1;
        public const int DEVICE_CONNECTED               = 2;
        public const int DEVICE_ERROR                   = 3;
        public const int DEVICE_DISCONNECTED            = 4;
        public const int DATA_GAMESAVE                  = 0;
        public const int DATA_SETTINGS                  = 1;
        /// <summary>
        /// This runs in a static initializer, so an exception from GetSaveDir surfaces as a
        /// TypeInitializationException on first use of Storage.
        /// </summary>
        public static readonly string SaveDir   = GetSaveDir();
        /// <summary>
        /// The array is indexed by the DATA_ constants: 0 is the save file name and 1 the settings
        /// file name.
        /// </summary>
        public string[] dataStr                         = { "save.slv", "settings.slv" };
        private const int MIN_FREESPACE                 = 262144;    // 256 kb
        private StorageDevice device;
        private StorageContainer container;
        private IAsyncResult deviceResult;
        public int controllerIdx;
        /// <summary>
        /// This is the slot whose data is read and reset, and normally written.
        /// </summary>
        public int mainPlayerIdx;
        private bool containerOpen;
        public int state;
        public bool retryOnceInGamePlay;

        public int Read(int type)
        {
            switch (type)
            {
                case DATA_GAMESAVE:
                    // A missing file is not an error. Defaults for mainPlayerIdx are created and
                    // written out at once, so the next start finds a file.
                    if (!File.Exists(Path.Combine(SaveDir, dataStr[type])))
                    {
                        ResetFile(type);
                        Write(type);
                        return 0;
                    }
                    else
                    {
                        // The four blocks are read in sequence from this one stream.
                        BinaryReader reader = new BinaryReader(File.Open(Path.Combine(SaveDir, dataStr[type]), FileMode.Open, FileAccess.Read));
                        this.ReadData(reader, type);
                        reader.Close();

                        return 0;
                    }
            }
            return 0;
        }

        public int Write(int type)
        {
            switch (type)
            {
                case DATA_GAMESAVE:
                    // OpenOrCreate creates the file when it does not exist yet.
                    BinaryWriter writer = new BinaryWriter(File.Open(Path.Combine(SaveDir, dataStr[type]), FileMode.OpenOrCreate, FileAccess.Write));
                    this.WriteData(writer, type);
                    writer.Close();
                    return 0;
            }

            return 0;
        }

        public void ReadData(BinaryReader reader, int type)
        {
            int version;

            switch (type)
            {
                case DATA_GAMESAVE:
                    {
                        version = reader.ReadInt32();
                        // A different version number stops reading after the first four bytes. The
                        // player gets a message and default data, and nothing is written back
                        // here.
                        if (version != GAMESAVE_VERSION)
                        {
                            Game1.menuMgr.messageMgr.AddMsg(WelnovoText.readFail, new string[] { WelnovoText.saveDataWrongVersion1, WelnovoText.saveDataWrongVersion2 }, true, true, 0, 3);
                            ResetFile(DATA_GAMESAVE);
                        }
                        else
                        {
                            Game1.storageMgr.playerData[mainPlayerIdx].Read(reader, mainPlayerIdx);
                            Game1.gamePlayerMgr.gamePlayer[mainPlayerIdx].Read(reader, mainPlayerIdx);
                            Game1.achievementMgr.playerAchievements[mainPlayerIdx].Read(reader);
                            Game1.hud.invMgr.inv[mainPlayerIdx].Read(reader);
                        }
                    }
                    break;
            }
        }

        public void WriteData(BinaryWriter writer, int type)
        {
            switch (type)
            {
                case DATA_GAMESAVE:
                    {
                        // The version goes first so that ReadData can check it before any other
                        // field. The four Write calls below must stay in the same order as the
                        // Read calls in ReadData.
                        writer.Write(GAMESAVE_VERSION);
                        // A client saves slot 1 instead of mainPlayerIdx, while ReadData always
                        // loads into mainPlayerIdx.
                        if (Game1.netSession.IsClient())
                        {
                            Game1.storageMgr.playerData[1].Write(writer, 1);
                            Game1.gamePlayerMgr.gamePlayer[1].Write(writer, 1);
                            Game1.achievementMgr.playerAchievements[1].Write(writer);
                            Game1.hud.invMgr.inv[1].Write(writer);
                        }
                        else
                        {
                            Game1.storageMgr.playerData[mainPlayerIdx].Write(writer, mainPlayerIdx);
                            Game1.gamePlayerMgr.gamePlayer[mainPlayerIdx].Write(writer, mainPlayerIdx);
                            Game1.achievementMgr.playerAchievements[mainPlayerIdx].Write(writer);
                            Game1.hud.invMgr.inv[mainPlayerIdx].Write(writer);

                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Replaces each piece of the main player's state with a new default object. Beads are
        /// reset too, although they are not part of the saved data.
        /// </summary>
        private void ResetFile(int type)
        {
            switch (type)
            {
                case DATA_GAMESAVE:
                    {
                        Game1.storageMgr.playerData[mainPlayerIdx] = new PlayerLevelData();
                        Game1.gamePlayerMgr.gamePlayer[mainPlayerIdx] = new IxdaRo.player.GamePlayer(mainPlayerIdx);
                        Game1.achievementMgr.playerAchievements[mainPlayerIdx] = new IxdaRo.achievements.PlayerAchievements(mainPlayerIdx);
                        Game1.hud.invMgr.inv[mainPlayerIdx] = new IxdaRo.player.inventory.Inv(mainPlayerIdx);
                        Game1.beadMgr.beads[mainPlayerIdx] = new IxdaRo.player.beads.Beads(); 
                    }
                    break;
            }
        }

        /// <summary>
        /// Also reads the settings type, which Read ignores.
        /// </summary>
        internal void ReadAll()
        {
            Read(DATA_GAMESAVE);
            Read(DATA_SETTINGS);
        }

        /// <summary>
        /// Chooses an application folder from the SDL platform name and creates it if needed.
        /// </summary>
        private static string GetSaveDir()
        {
            string env;
            string path;
            string platform = SDL.SDL_GetPlatform();

            if (platform.Equals("Linux"))
            {
                env = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                // Falls back from XDG_DATA_HOME to HOME/.local/share, giving
                // HOME/.local/share/VampireSmile. With neither variable set, it returns the
                // current directory "." without creating anything.
                if (string.IsNullOrEmpty(env))
                {
                    env = Environment.GetEnvironmentVariable("HOME");
                    if (string.IsNullOrEmpty(env))
                    {
                        return ".";
                    }
                    env = Path.Combine(env, ".local/share");
                }
                path = Path.Combine(env, "VampireSmile");
            }
            else if (platform.Equals("Mac OS X"))
            {
                // Uses HOME/Library/Application Support/VampireSmile, or "." if HOME is unset.
                env = Environment.GetEnvironmentVariable("HOME");
                if (string.IsNullOrEmpty(env))
                {
                    return ".";
                }
                path = Path.Combine(env, "Library/Application Support/VampireSmile");
            }
            else if (platform.Equals("Windows"))
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VampireSmile");
            }
            else
            {
                // Any other platform name throws, which stops Storage from initializing.
                throw new NotSupportedException("Unhandled SDL2 platform!");
            }

            // CreateDirectory is skipped for an existing folder, so repeated runs keep the saves.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }
    }
}
