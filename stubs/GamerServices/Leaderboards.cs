// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices leaderboards (LeaderboardKey, LeaderboardIdentity, LeaderboardEntry, LeaderboardReader, LeaderboardWriter), which MonoGame does not have.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum LeaderboardKey
    {
        TotalScore,
    }

    /// <summary>Names one leaderboard: Create gives the key's name, which callers may replace.</summary>
    public struct LeaderboardIdentity
    {
        public string Key { get; set; }

        public static LeaderboardIdentity Create(LeaderboardKey key)
        {
            LeaderboardIdentity identity = new LeaderboardIdentity();
            identity.Key = key.ToString();
            return identity;
        }
    }

    /// <summary>One gamer's row on a leaderboard: read back by a LeaderboardReader, or being written through a LeaderboardWriter.</summary>
    public sealed class LeaderboardEntry
    {
        private long rating;

        internal LeaderboardEntry(Gamer gamer, long rating, int ranking, Dictionary<string, object> columns)
        {
            Gamer = gamer;
            this.rating = rating;
            RankingEXT = ranking;
            Columns = columns;
        }

        public Gamer Gamer { get; }

        public long Rating
        {
            get { return rating; }
            set
            {
                rating = value;
                IsWritten = true;
            }
        }

        /// <summary>FNA's call: the 1-based rank of this row on its whole leaderboard.</summary>
        public int RankingEXT { get; }

        /// <summary>The extra values of the row by name (the game keeps whole numbers there).</summary>
        public Dictionary<string, object> Columns { get; }

        internal bool IsWritten { get; private set; }
    }

    /// <summary>
    /// Collects one gamer's leaderboard writes; they are kept (LeaderboardStore) when the session's game
    /// ends or the session is disposed.
    /// </summary>
    public sealed class LeaderboardWriter
    {
        private readonly Gamer gamer;
        private readonly Dictionary<string, LeaderboardEntry> pending = new Dictionary<string, LeaderboardEntry>();

        internal LeaderboardWriter(Gamer gamer)
        {
            this.gamer = gamer;
        }

        /// <summary>The row of this gamer on that leaderboard; set its Rating (and Columns) to write it.</summary>
        public LeaderboardEntry GetLeaderboard(LeaderboardIdentity leaderboardId)
        {
            if (string.IsNullOrEmpty(leaderboardId.Key))
            {
                throw new ArgumentException("The leaderboard identity has no key.", nameof(leaderboardId));
            }
            lock (pending)
            {
                LeaderboardEntry entry;
                if (!pending.TryGetValue(leaderboardId.Key, out entry))
                {
                    entry = new LeaderboardEntry(gamer, 0, 0, new Dictionary<string, object>());
                    pending.Add(leaderboardId.Key, entry);
                }
                return entry;
            }
        }

        internal void Commit()
        {
            lock (pending)
            {
                foreach (KeyValuePair<string, LeaderboardEntry> write in pending)
                {
                    if (write.Value.IsWritten)
                    {
                        LeaderboardStore.Submit(write.Key, gamer.Gamertag, write.Value.Rating, write.Value.Columns);
                    }
                }
                pending.Clear();
            }
        }
    }

    /// <summary>A page of a leaderboard read back, with paging up and down through the rows the read covers.</summary>
    public sealed class LeaderboardReader
    {
        private readonly List<LeaderboardEntry> rows;
        private readonly List<LeaderboardEntry> page = new List<LeaderboardEntry>();
        private readonly int pageSize;
        private int pageStart;

        private LeaderboardReader(List<LeaderboardEntry> rows, int totalSize, int pageStart, int pageSize)
        {
            this.rows = rows;
            this.pageSize = pageSize;
            TotalLeaderboardSize = totalSize;
            Entries = new ReadOnlyCollection<LeaderboardEntry>(page);
            MoveTo(pageStart);
        }

        public ReadOnlyCollection<LeaderboardEntry> Entries { get; }

        /// <summary>The number of rows on the whole leaderboard.</summary>
        public int TotalLeaderboardSize { get; }

        public bool CanPageUp
        {
            get { return pageStart > 0; }
        }

        public bool CanPageDown
        {
            get { return pageStart + pageSize < rows.Count; }
        }

        /// <summary>Reads the rows from rank pageStart + 1 on.</summary>
        public static IAsyncResult BeginRead(LeaderboardIdentity leaderboardId, int pageStart, int pageSize, AsyncCallback callback, object asyncState)
        {
            // In this stub the read runs at once, from the local file, and any callback is called
            // before BeginRead returns; in XNA the read goes to the LIVE service and finishes
            // later.
            return CompletedOperation.Run(delegate
            {
                CheckPageSize(pageSize);
                List<LeaderboardEntry> board = LeaderboardStore.Ranked(leaderboardId.Key, null);
                return new LeaderboardReader(board, board.Count, Math.Max(0, pageStart), pageSize);
            }, callback, asyncState);
        }

        /// <summary>Reads the page around the pivot gamer's row; no rows when the gamer is not on the leaderboard.</summary>
        public static IAsyncResult BeginRead(LeaderboardIdentity leaderboardId, Gamer pivotGamer, int pageSize, AsyncCallback callback, object asyncState)
        {
            return CompletedOperation.Run(delegate
            {
                CheckPageSize(pageSize);
                CheckGamer(pivotGamer);
                List<LeaderboardEntry> board = LeaderboardStore.Ranked(leaderboardId.Key, new Gamer[] { pivotGamer });
                int pivot = IndexOf(board, pivotGamer);
                if (pivot < 0)
                {
                    return new LeaderboardReader(new List<LeaderboardEntry>(), board.Count, 0, pageSize);
                }
                return new LeaderboardReader(board, board.Count, PageAround(pivot, board.Count, pageSize), pageSize);
            }, callback, asyncState);
        }

        /// <summary>Reads only the rows of these gamers and the pivot gamer (a friends board), starting at the page around the pivot.</summary>
        public static IAsyncResult BeginRead(LeaderboardIdentity leaderboardId, IEnumerable<Gamer> gamers, Gamer pivotGamer, int pageSize, AsyncCallback callback, object asyncState)
        {
            return CompletedOperation.Run(delegate
            {
                CheckPageSize(pageSize);
                CheckGamer(pivotGamer);
                List<Gamer> known = new List<Gamer>();
                known.Add(pivotGamer);
                if (gamers != null)
                {
                    known.AddRange(gamers);
                }
                List<LeaderboardEntry> board = LeaderboardStore.Ranked(leaderboardId.Key, known);
                List<LeaderboardEntry> listed = new List<LeaderboardEntry>();
                foreach (LeaderboardEntry entry in board)
                {
                    if (IndexOf(known, entry.Gamer.Gamertag) >= 0)
                    {
                        listed.Add(entry);
                    }
                }
                int pivot = IndexOf(listed, pivotGamer);
                return new LeaderboardReader(listed, board.Count, pivot < 0 ? 0 : PageAround(pivot, listed.Count, pageSize), pageSize);
            }, callback, asyncState);
        }

        public static LeaderboardReader EndRead(IAsyncResult result)
        {
            return CompletedOperation.End<LeaderboardReader>(result);
        }

        public IAsyncResult BeginPageUp(AsyncCallback callback, object asyncState)
        {
            // Paging also completes inside this call in this stub, not later as it does in XNA.
            return CompletedOperation.Run(delegate
            {
                if (!CanPageUp)
                {
                    throw new InvalidOperationException("There is no page above this one.");
                }
                MoveTo(pageStart - pageSize);
                return this;
            }, callback, asyncState);
        }

        public void EndPageUp(IAsyncResult result)
        {
            CompletedOperation.End<LeaderboardReader>(result);
        }

        public IAsyncResult BeginPageDown(AsyncCallback callback, object asyncState)
        {
            return CompletedOperation.Run(delegate
            {
                if (!CanPageDown)
                {
                    throw new InvalidOperationException("There is no page below this one.");
                }
                MoveTo(pageStart + pageSize);
                return this;
            }, callback, asyncState);
        }

        public void EndPageDown(IAsyncResult result)
        {
            CompletedOperation.End<LeaderboardReader>(result);
        }

        private void MoveTo(int start)
        {
            pageStart = Math.Max(0, Math.Min(start, rows.Count - 1));
            page.Clear();
            for (int i = pageStart; i < rows.Count && i < pageStart + pageSize; i++)
            {
                page.Add(rows[i]);
            }
        }

        private static int PageAround(int index, int count, int pageSize)
        {
            int start = index - pageSize / 2;
            if (start > count - pageSize)
            {
                start = count - pageSize;
            }
            return Math.Max(0, start);
        }

        private static int IndexOf(List<LeaderboardEntry> entries, Gamer gamer)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                if (entries[i].Gamer.Gamertag == gamer.Gamertag)
                {
                    return i;
                }
            }
            return -1;
        }

        private static int IndexOf(List<Gamer> gamers, string gamertag)
        {
            for (int i = 0; i < gamers.Count; i++)
            {
                if (gamers[i] != null && gamers[i].Gamertag == gamertag)
                {
                    return i;
                }
            }
            return -1;
        }

        private static void CheckPageSize(int pageSize)
        {
            if (pageSize < 1 || pageSize > 100)
            {
                throw new ArgumentOutOfRangeException(nameof(pageSize), "A page holds 1 to 100 rows.");
            }
        }

        private static void CheckGamer(Gamer gamer)
        {
            if (gamer == null)
            {
                throw new ArgumentNullException("pivotGamer");
            }
        }
    }

    /// <summary>
    /// The leaderboards, kept in leaderboards.tsv (board, gamertag, rating, then name=value columns).
    /// Each gamer has one row per board, holding the gamer's best rating: the lowest on a board whose
    /// name holds "Time" (times in hundredths of a second), the highest on every other board.
    /// </summary>
    internal static class LeaderboardStore
    {
        private const string FileName = "leaderboards.tsv";

        private sealed class Row
        {
            public string Board;
            public string Gamertag;
            public long Rating;
            public Dictionary<string, object> Columns = new Dictionary<string, object>();
        }

        private static bool LowerIsBetter(string board)
        {
            return board.IndexOf("Time", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        internal static void Submit(string board, string gamertag, long rating, Dictionary<string, object> columns)
        {
            board = LocalData.Clean(board);
            gamertag = LocalData.Clean(gamertag);
            lock (LocalData.Sync)
            {
                List<Row> rows = Load();
                Row row = rows.Find(r => r.Board == board && r.Gamertag == gamertag);
                if (row == null)
                {
                    row = new Row { Board = board, Gamertag = gamertag, Rating = rating };
                    rows.Add(row);
                }
                else if (LowerIsBetter(board) ? rating < row.Rating : rating > row.Rating)
                {
                    row.Rating = rating;
                    row.Columns.Clear();
                }
                else
                {
                    return;
                }
                foreach (KeyValuePair<string, object> column in columns)
                {
                    row.Columns[LocalData.Clean(column.Key).Replace('=', ' ')] = column.Value;
                }
                Save(rows);
            }
        }

        /// <summary>
        /// The rows of one board, best first, ranked 1, 2, 3...; equal ratings keep the order they were
        /// first written in. A row's gamer is the signed-in profile or one of the known gamers with that
        /// gamertag, or else a gamer made from the gamertag.
        /// </summary>
        internal static List<LeaderboardEntry> Ranked(string board, IEnumerable<Gamer> known)
        {
            board = LocalData.Clean(board);
            List<Row> rows;
            lock (LocalData.Sync)
            {
                rows = Load().FindAll(r => r.Board == board);
            }
            bool lowerIsBetter = LowerIsBetter(board);
            List<Row> ordered = new List<Row>(rows);
            ordered.Sort(delegate (Row a, Row b)
            {
                int order = lowerIsBetter ? a.Rating.CompareTo(b.Rating) : b.Rating.CompareTo(a.Rating);
                return order != 0 ? order : rows.IndexOf(a).CompareTo(rows.IndexOf(b));
            });
            List<LeaderboardEntry> entries = new List<LeaderboardEntry>();
            for (int i = 0; i < ordered.Count; i++)
            {
                Row row = ordered[i];
                entries.Add(new LeaderboardEntry(GamerFor(row.Gamertag, known), row.Rating, i + 1, new Dictionary<string, object>(row.Columns)));
            }
            return entries;
        }

        private static Gamer GamerFor(string gamertag, IEnumerable<Gamer> known)
        {
            Gamer gamer = Gamer.FindSignedIn(gamertag);
            if (gamer != null)
            {
                return gamer;
            }
            if (known != null)
            {
                foreach (Gamer candidate in known)
                {
                    if (candidate != null && candidate.Gamertag == gamertag)
                    {
                        return candidate;
                    }
                }
            }
            return new Gamer(gamertag);
        }

        private static List<Row> Load()
        {
            List<Row> rows = new List<Row>();
            foreach (string[] fields in LocalData.Read(FileName))
            {
                long rating;
                if (fields.Length < 3 || !long.TryParse(fields[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out rating))
                {
                    continue;
                }
                Row row = new Row { Board = fields[0], Gamertag = fields[1], Rating = rating };
                for (int i = 3; i < fields.Length; i++)
                {
                    int split = fields[i].IndexOf('=');
                    if (split <= 0)
                    {
                        continue;
                    }
                    string name = fields[i].Substring(0, split);
                    string text = fields[i].Substring(split + 1);
                    int whole;
                    long wide;
                    if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
                    {
                        row.Columns[name] = whole;
                    }
                    else if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out wide))
                    {
                        row.Columns[name] = wide;
                    }
                    else
                    {
                        row.Columns[name] = text;
                    }
                }
                rows.Add(row);
            }
            return rows;
        }

        private static void Save(List<Row> rows)
        {
            List<string> lines = new List<string>();
            foreach (Row row in rows)
            {
                string line = row.Board + "\t" + row.Gamertag + "\t" + row.Rating.ToString(CultureInfo.InvariantCulture);
                foreach (KeyValuePair<string, object> column in row.Columns)
                {
                    line += "\t" + column.Key + "=" + LocalData.Clean(Convert.ToString(column.Value, CultureInfo.InvariantCulture));
                }
                lines.Add(line);
            }
            LocalData.Write(FileName, lines);
        }
    }
}
