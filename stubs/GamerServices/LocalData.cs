// Stand-in helper for the LIVE servers behind XNA's GamerServices: the files on this machine that keep what the game wrote.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Tab-separated text files under the user's local data folder (XDG_DATA_HOME or ~/.local/share on Linux,
    /// %LOCALAPPDATA% on Windows), in a folder named after the game: &lt;data&gt;/&lt;game&gt;/GamerServices/&lt;name&gt;.
    /// </summary>
    internal static class LocalData
    {
        internal static readonly object Sync = new object();

        internal static string GetPath(string name)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
            if (string.IsNullOrEmpty(root))
            {
                root = Directory.GetCurrentDirectory();
            }
            Assembly game = Assembly.GetEntryAssembly();
            string title = game != null ? game.GetName().Name : typeof(LocalData).Assembly.GetName().Name;
            return Path.Combine(root, title, "GamerServices", name);
        }

        /// <summary>Each line of the file split at tabs; nothing when the file does not exist yet.</summary>
        internal static List<string[]> Read(string name)
        {
            List<string[]> rows = new List<string[]>();
            string path = GetPath(name);
            if (!File.Exists(path))
            {
                return rows;
            }
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.Length > 0)
                {
                    rows.Add(line.Split('\t'));
                }
            }
            return rows;
        }

        internal static void Write(string name, List<string> lines)
        {
            string path = GetPath(name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + ".tmp";
            File.WriteAllLines(temp, lines, new UTF8Encoding(false));
            File.Move(temp, path, true);
        }

        /// <summary>Gamertags and keys are written as they are, with tabs and line breaks turned to spaces.</summary>
        internal static string Clean(string text)
        {
            return (text ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
