/*
 * Draws text with an 8x12 bitmap font cut from a fixed region of a sprite sheet, with an optional
 * highlight bar and a partial reveal. For Asian languages the work is handed to Text.DrawCText,
 * with coordinates multiplied by 5. Otherwise GetIdx maps each character to a glyph number, and
 * the glyph's source rect is found in a grid of 10 glyphs per row. Strings wider than 218 pixels
 * are squeezed horizontally.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using IxdaRo.chars;
using System.Text;
using director;
using IxdaRo.maps;

namespace IxdaRo.eightbit
{
    public class EightBitText
    {

        /// <summary>
        /// len caps how many characters are drawn: -1 means all of them, and larger values are
        /// clamped to the length. During a partial reveal the last drawn character is replaced by a
        /// random glyph from Rand.GetRandomInt(0, 44). When selected is set, a white bar is drawn
        /// behind the text and the glyphs are drawn in black.
        /// </summary>
        public static void DrawString(SpriteBatch sprite, Texture2D eightBitTex, StringBuilder text, 
            int x, int y, int len, bool selected)
        {
            // Asian path: positions are scaled by 5 and shifted 3 units right, and the text is
            // drawn at scale 1.65. len is used here as given, without the clamping below.
            if (Text.IsAsian())
            {
                if (selected) { sprite.Draw(Game1.nullTex, new Rectangle(x * 5, (y + 1) * 5, 8 * len * 5, 60), new Rectangle(0, 0, 1, 1), new Color(1f, 1f, 1f, 1f)); }
                Text.DrawCText(sprite, new Vector2((x + 3) * 5, y * 5), text, selected ? new Color(0f, 0f, 0f, 1f) : new Color(1f, 1f, 1f, 1f), 1.65f);
                return;
            }
            if (len == -1)
            {
                len = text.Length;
            }
            if(len > text.Length)
            {
                len = text.Length;
            }
            // Bar is 8 pixels per shown character and 12 high, starting one pixel below y.
            if (selected) { sprite.Draw(Game1.nullTex, new Rectangle(x, y + 1, 8 * len, 12), new Rectangle(0, 0, 1, 1), new Color(1f, 1f, 1f, 1f)); }


            // Each glyph advances 7 pixels, so over 31 characters the text is scaled in X only.
            // Example: 40 characters need 280, so zoom = 218/280 ≈ 0.779 and each step is about
            // 5.45. zoom uses the full length, not len, so the spacing stays fixed while text is
            // revealed.
            int totalWidth = 218;
            if (text.Length * 7 > totalWidth)
            {
                float zoom = totalWidth / (text.Length * 7f);
                float drawX = x;
                float drawY = y;
                for (int i = 0; i < len; i++)
                {
                    int idx = GetIdx(text[i]);
                    if (len < text.Length && i == len - 1)
                    {
                        idx = Rand.GetRandomInt(0, 44);
                    }
                    if (idx > -1)
                    {

                        // Glyph grid starts at (432, 12) in the sheet, with 10 glyphs of 8x12 per
                        // row. Example: idx 23 gives column 3 and row 2, so the source is (456,
                        // 36).
                        Rectangle rect = new Rectangle(432 + (idx % 10) * 8, 12 + (idx / 10) * 12, 8, 12);
                        sprite.Draw(eightBitTex, new Vector2(drawX, drawY), rect, !selected ? new Color(1f, 1f, 1f, 1f) : new Color(0f, 0f, 0f, 1f),
                        0f, new Vector2(), new Vector2(zoom, 1), SpriteEffects.None, 1f);

                    }
                    // Advances even when idx is -1, so spaces and unmapped characters keep their
                    // width.
                    drawX += 7 * zoom;



                }
            }
            else
            {
                // Unscaled path: each glyph fills an 8x12 destination but the pen advances only 7,
                // so neighbouring glyphs overlap by one pixel.
                for (int i = 0; i < len; i++)
                {
                    int idx = GetIdx(text[i]);
                    if (len < text.Length && i == len - 1)
                    {
                        idx = Rand.GetRandomInt(0, 44);
                    }
                    if (idx > -1)
                    {

                        Rectangle rect = new Rectangle(432 + (idx % 10) * 8, 12 + (idx / 10) * 12, 8, 12);
                        if (selected)
                        {
                            sprite.Draw(eightBitTex, new Rectangle(x, y, 8, 12), rect, new Color(0f, 0f, 0f, 1f));
                        }
                        else
                        {
                            sprite.Draw(eightBitTex, new Rectangle(x, y, 8, 12), rect, new Color(1f, 1f, 1f, 1f));
                        }

                    }
                    x += 7;



                }
            }
        }

        /// <summary>
        /// Letters map to 0-25 regardless of case, punctuation to 26-31, digits to 32-41,
        /// parentheses to 42-43, accented Latin letters to 44-58 (some only in lower case) and the
        /// hyphen to 59. Space and any unlisted character give -1, which DrawString skips.
        /// </summary>
        static int GetIdx(char c)
        {
            switch(c)
            {
                case 'A':
                case 'a':
                    return 0;
                case 'B':
                case 'b':
                    return 1;
                case 'C':
                case 'c':
                    return 2;
                case 'D':
                case 'd':
                    return 3;
                case 'E':
                case 'e':
                    return 4;
                case 'F':
                case 'f':
                    return 5;
                case 'G':
                case 'g':
                    return 6;
                case 'H':
                case 'h':
                    return 7;
                case 'I':
                case 'i':
                    return 8;
                case 'J':
                case 'j':
                    return 9;
                case 'K':
                case 'k':
                    return 10;
                case 'L':
                case 'l':
                    return 11;
                case 'M':
                case 'm':
                    return 12;
                case 'N':
                case 'n':
                    return 13;
                case 'O':
                case 'o':
                    return 14;
                case 'P':
                case 'p':
                    return 15;
                case 'Q':
                case 'q':
                    return 16;
                case 'R':
                case 'r':
                    return 17;
                case 'S':
                case 's':
                    return 18;
                case 'T':
                case 't':
                    return 19;
                case 'U':
                case 'u':
                    return 20;
                case 'V':
                case 'v':
                    return 21;
                case 'W':
                case 'w':
                    return 22;
                case 'X':
                case 'x':
                    return 23;
                case 'Y':
                case 'y':
                    return 24;
                case 'Z':
                case 'z':
                    return 25;
                case '.':
                    return 26;
                case ',':
                    return 27;
                case '!':
                    return 28;
                case ':':
                    return 29;
                case '?':
                    return 30;
                case '_':
                    return 31;
                case '0':
                    return 32;
                case '1':
                    return 33;
                case '2':
                    return 34;
                case '3':
                    return 35;
                case '4':
                    return 36;
                case '5':
                    return 37;
                case '6':
                    return 38;
                case '7':
                    return 39;
                case '8':
                    return 40;
                case '9':
                    return 41;
                case '(':
                    return 42;
                case ')':
                    return 43;
                case 'Á':
                case 'á':
                    return 44;
                case 'À':
                case 'à':
                    return 45;
                case 'É':
                case 'é':
                    return 46;
                case 'È':
                case 'è':
                    return 47;
                case 'Ó':
                case 'ó':
                    return 48;
                case 'Í':
                case 'í':
                    return 49;
                case 'Î':
                case 'î':
                    return 50;
                case 'Ê':
                case 'ê':
                    return 51;
                case 'ç':
                    return 52;
                case '¡':
                    return 53;
                case 'Ñ':
                case 'ñ':
                    return 54;
                case 'ä':
                    return 55;
                case 'ö':
                    return 56;
                case 'â':
                    return 57;
                case 'ß':
                    return 58;
                case '-':
                    return 59;
                case ' ':
                    return -1;
            }
            return -1;
        } //end GetIdx



    }


}
