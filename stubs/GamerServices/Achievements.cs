// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.Achievement and AchievementCollection (LIVE achievements), which MonoGame does not have.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// This stub holds only a key and an earned flag; XNA's Achievement also carries a name, a
    /// description, the time it was earned and its gamerscore.
    /// </summary>
    public sealed class Achievement
    {
        internal Achievement(string key, bool isEarned)
        {
            Key = key;
            IsEarned = isEarned;
        }

        public string Key { get; }

        public bool IsEarned { get; }
    }

    public sealed class AchievementCollection : ReadOnlyCollection<Achievement>
    {
        internal AchievementCollection(IList<Achievement> achievements) : base(achievements)
        {
        }
    }

    /// <summary>
    /// The achievements awarded to each gamer, kept in achievements.tsv (gamertag, key, UTC time earned).
    /// An achievement is earned once; awarding it again keeps the first time.
    /// </summary>
    internal static class AchievementStore
    {
        private const string FileName = "achievements.tsv";

        internal static void Award(string gamertag, string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("An achievement needs a key.", nameof(key));
            }
            gamertag = LocalData.Clean(gamertag);
            key = LocalData.Clean(key);
            lock (LocalData.Sync)
            {
                List<string[]> rows = LocalData.Read(FileName);
                List<string> lines = new List<string>();
                foreach (string[] row in rows)
                {
                    if (row.Length >= 3)
                    {
                        if (row[0] == gamertag && row[1] == key)
                        {
                            return;
                        }
                        lines.Add(string.Join("\t", row));
                    }
                }
                lines.Add(gamertag + "\t" + key + "\t" + DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
                LocalData.Write(FileName, lines);
            }
        }

        internal static AchievementCollection Earned(string gamertag)
        {
            gamertag = LocalData.Clean(gamertag);
            List<Achievement> earned = new List<Achievement>();
            lock (LocalData.Sync)
            {
                foreach (string[] row in LocalData.Read(FileName))
                {
                    if (row.Length >= 3 && row[0] == gamertag)
                    {
                        earned.Add(new Achievement(row[1], true));
                    }
                }
            }
            return new AchievementCollection(earned);
        }
    }
}
