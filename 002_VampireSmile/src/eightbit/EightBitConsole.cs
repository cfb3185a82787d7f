/*
 * Holds up to 24 lines of text and reveals them one character at a time. AddLine fills lines after
 * Reset, and Update moves a cursor (updateLine, updateLen) forward on a random timer. Draw renders
 * every finished line plus the visible part of the current one. Once the cursor passes the last
 * line, ready is set and Draw can highlight the line at selOption.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Text;

namespace IxdaRo.eightbit
{
    /// <summary>
    /// This class handles console messages - like credit rolls, revealing them on-screen one character at a time.
    /// </summary>
    public class EightBitConsole
    {
        /// <summary>
        /// The array is fixed at 24 slots and AddLine has no bounds check, so at most 24 lines may
        /// be added between Reset calls.
        /// </summary>
        StringBuilder[] text;
        public int lines;

        /// <summary>
        /// Reveal cursor: the index of the line being typed, and how many of its characters are
        /// currently visible.
        /// </summary>
        public int updateLine;
        public int updateLen;

        public bool ready;

        float updateFrame;

        public EightBitConsole()
        {
            this.text = new StringBuilder[24];
        }

        public void Reset()
        {
            this.lines = 0;
            for (int i = 0; i < this.text.Length; i++)
            {
                this.text[i] = null;
            }
            this.updateLine = 0;
            this.updateLen = 0;
            this.ready = false;
            // Sets a delay of 1.0, in FMan.frameTime units, before the first character appears;
            // later delays are much shorter.
            this.updateFrame = 1.0f;
        }


        public void AddLine(string line)
        {
            this.text[this.lines] = new StringBuilder(line);
            this.lines++;
        }

        public void Update()
        {
            if (!this.ready)
            {
                if (this.text[this.updateLine].Length > this.updateLen)
                {

                    this.updateFrame -= FMan.frameTime;
                    if (this.updateFrame <= 0)
                    {
                        this.updateLen++;
                        if (this.updateLen == this.text[this.updateLine].Length)
                        {
                            this.updateLen = 0;
                            this.updateLine++;
                            if (this.updateLine >= this.lines)
                            {
                                this.ready = true;
                            }
                        }
                        // Each later character waits a random 0 to 0.02, which gives the typing an
                        // uneven rhythm.
                        this.updateFrame = Rand.GetRandomFloat(0.0f, 0.02f);
                    }
                }
                else if (this.text[this.updateLine].Length == this.updateLen)
                {
                    // Reached when the current line is already fully shown, such as an empty line
                    // where Length and updateLen are both 0; it is skipped with no delay.
                    this.updateLen = 0;
                    this.updateLine++;
                    if (this.updateLine >= this.lines)
                    {
                        this.ready = true;
                    }
                }
            }
        }

        public void Draw(SpriteBatch sprite, Texture2D eightBitTex, int selOption)
        {


            int x = 21;
            int y = 21;
            // Includes updateLine itself. After ready, updateLine equals lines, so that slot is
            // null and skipped; with all 24 lines used it is past the end of the array, and the
            // empty catch absorbs the exception.
            for (int i = 0; i < this.updateLine + 1; i++)
            {
                try
                {
                    if (this.text[i] != null)
                    {
                        int slen = this.text[i].Length;
                        if (i == this.updateLine)
                        {
                            slen = updateLen;
                        }
                        if (ready && selOption == i)
                        {
                            EightBitText.DrawString(sprite, eightBitTex, this.text[i], x, y, slen, true);
                        }
                        else
                        {
                            EightBitText.DrawString(sprite, eightBitTex, this.text[i], x, y, slen, false);
                        }
                        y += 12;
                    }
                }
                catch
                {
                }
            }
        }




    }
}
