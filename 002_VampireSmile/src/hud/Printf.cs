/*
 * Keeps an on-screen message log in a ring buffer of StringBuilder lines. AddLine appends a line,
 * Update retires the oldest line each time a 3.0 timer runs out, and Draw renders the remaining
 * lines from oldest to newest. Init must run before AddLine, because the buffer array starts as
 * null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Text;

namespace IxdaRo.hud
{
    class Printf
    {
        /// <summary>
        /// The ring has 32 slots. Live lines run from min up to but not including max, so min ==
        /// max means empty and at most 31 lines are held at once.
        /// </summary>
        public static StringBuilder[] line;
        public static int min, max;
        public static float frame; 
        public static void Init()
        {
           line = new StringBuilder[32];
        }

        public static void AddLine(String s)
        {
            line[max] = new StringBuilder(s);
            max = (max + 1) % line.Length;
            // When the write index catches up with min, the oldest line is dropped. This keeps a
            // full ring from reading as empty.
            if(max == min)
            {
                min = (min + 1) % line.Length;
            }
            // Each new line restarts the timer, so nothing expires while lines keep arriving.
            frame = 3.0F;
        }

        public static void Update()
        {
            if (min != max)
            {
                frame -= FMan.frameTime;
                if (frame < 0.0F)
                {
                    frame = 3.0F;
                    min = (min + 1) % line.Length;
                }
            }
        }

        public static void Draw(SpriteBatch sprite, SpriteFont font)
        {
            if (font != null)
            {
                if (max != min)
                {
                    SpriteTools.BeginAlpha();
                    for (int i = min, j = 0; i != max; i = (i + 1) % line.Length, j++)
                    {
                        // Lines are stacked 20 pixels apart, starting at (50, 50). The third live
                        // line, with j = 2, is drawn at (50, 90).
                        sprite.DrawString(font, line[i], new Vector2(50, 50) + new Vector2(0, j * 20), Color.White);
                    }

                    SpriteTools.End();
                }
            }
        }

        internal static void WriteLine(string p)
        {

        }
    }
}
