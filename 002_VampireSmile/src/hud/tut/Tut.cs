using System.Text;

namespace IxdaRo.hud.tut
{
    /// <summary>
    /// A tutorial message: the lines TutManager shows in its box, one under the other.
    /// </summary>
    public class Tut
    {
        public StringBuilder[] msg;

        public Tut(params string[] lines)
        {
            // One StringBuilder per line, in argument order. No lines gives an empty message.
            msg = new StringBuilder[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                msg[i] = new StringBuilder(lines[i]);
            }
        }
    }
}
