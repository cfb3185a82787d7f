using System;
using System.Globalization;

namespace IxdaRo.maps.script
{
    /// <summary>
    /// One line of a map's script, split at white space: line[0] is the command ("monster", "setflag",
    /// "#tag", ...), line[1] and on its parameters, read as text or as whole numbers by their index.
    /// A parameter the line does not have reads as "" or 0.
    /// </summary>
    public class ScriptLine
    {
        public string[] line;

        public ScriptLine(string s)
        {
            // Tabs and runs of spaces act as one separator. A blank line gives an empty array.
            line = s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string GetSParam(int idx)
        {
            if (idx < 0 || idx >= line.Length)
                return "";

            return line[idx];
        }

        public int GetIParam(int idx)
        {
            string s = GetSParam(idx);

            int i;
            // Parses with the invariant culture, then falls back to a float truncated toward zero.
            // For example, "2.7" gives 2, "-2.7" gives -2, and "abc" gives 0.
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                return i;

            float f;
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                return (int)f;

            return 0;
        }
    }
}
