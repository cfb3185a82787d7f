/*
 * Draws text and numbers from a bitmap font laid out as a 32-column grid of 64×64 cells, using the
 * XNA SpriteBatch. Each YX instance reads a data file into two parallel lists: one of character
 * codes as four-digit hex, and one of hex advance widths. Every static drawing method builds its
 * own instance to look up a character's cell and advance. Drawing methods first measure the string
 * with fy_GetStringSpace to shift the start point for centered or right alignment, then walk the
 * string, moving a caret by each glyph's advance. Bracketed button tags, characters from U+2EE0
 * upward in Japanese or Chinese mode, and a fade effect that uses a blurred sheet are handled in
 * separate branches, and fy_DrawScore lays digits out right to left with group separators.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using IxdaRo;
using System.IO;
using Microsoft.Xna.Framework.Audio;

namespace DALTELIN
{
    /// <summary>
    /// Instances only hold the lookup tables; the data file is read again whenever one is
    /// constructed.
    /// </summary>
    public class YX
    {
        /// <summary>
        /// Raw file contents; after construction only the two split lists are used.
        /// </summary>
        string fileBindata;
        /// <summary>
        /// Character codes as uppercase four-digit hex strings; an entry's position is the glyph's
        /// cell index on the sheet.
        /// </summary>
        string[] str_id;
        /// <summary>
        /// Advance widths in hex, aligned by position with str_id, so each entry applies to the
        /// code at the same index.
        /// </summary>
        string[] str_space;
        public YX()
        {
            // The relative path resolves against the working directory; if the file is missing,
            // ReadAllText throws and the constructor fails, so every drawing method fails with it.
            fileBindata = File.ReadAllText("daltelin_readme.bin");
            // Everything before the first "[endl]" lists codes, and the next segment lists widths;
            // a file without "[endl]" yields one segment, so segments[1] throws.
            string[] segments = fileBindata.Split(new string[] { "[endl]" }, StringSplitOptions.None);
            // StringSplitOptions.None keeps empty entries, so blank items still hold a position
            // and the two lists stay aligned.
            str_id = segments[0].Split(new string[] { "[n]" }, StringSplitOptions.None);
            str_space = segments[1].Split(new string[] { "[n]" }, StringSplitOptions.None);
        }

        public int getCTextIndex(char c)
        {
            // For example, 'A' (65) becomes "0041"; X4 gives uppercase digits, and the match is
            // case-sensitive, so file entries must use uppercase hex.
            String text = String.Format("{0:X4}", (int)c);
            int t = Array.IndexOf(str_id, text);
            // Characters not in the list fall back to cell 29, which is column 29 of the first row
            // of the sheet.
            if (t != -1)
                return t;
            else
                return 29;
        }

        public float getCTextSpace(char c)
        {
            String text = String.Format("{0:X4}", (int)c);
            int t = Array.IndexOf(str_id, text);
            // Unlisted characters advance 10 units before scaling.
            if (t != -1)
            {
                string str = str_space[t];
                // The entry is parsed as hex and halved, so "28" gives 40 and then 20 units; a
                // non-hex or empty entry makes Convert.ToInt32 throw.
                int s = Convert.ToInt32(str, 16);
                return s / 2f;
            }
            else
                return 10;
        }

        /// <summary>
        /// Returns the unscaled width, which callers multiply by their scale; a null builder gives
        /// 0.
        /// </summary>
        public static float fy_GetStringSpace(StringBuilder text)
        {
            float Width = 0;
            if (text == null)
                return 0;

            // Any exception inside the loop, such as a bad hex entry, is swallowed, and the width
            // accumulated up to that character is returned.
            try
            {
                for (int textIndex = 0; textIndex < text.Length; textIndex++)
                {
                    // A '[' is taken as a three-character button tag like "[A]" and counted as 32
                    // units, the same step the drawing code takes for a tag.
                    if (text[textIndex] == '[')
                    {
                        Width += 32;
                        // With the loop increment this skips the tag letter and the closing
                        // bracket; "[A]x" measures 32 plus the advance of 'x'.
                        textIndex += 2;
                    }
                    else if (text[textIndex] >= 0x02EE0)//Asian
                    {

                        // Language 4 uses 26 units and any other language 24, matching the
                        // per-glyph advances in the Chinese and Japanese drawing branches.
                        if (Text.language == 4)
                            Width += 26;
                        else
                            Width += 24;
                    }
                    else
                    {
                        YX yx = new YX();
                        Width += yx.getCTextSpace(text[textIndex]);

                    }
                }
            }
            catch
            {
            }

            return Width;
        }

        /// <summary>
        /// Tags in text are rewritten in place before drawing, so the caller's StringBuilder keeps
        /// the replaced content afterward. A maxWidth of -1 or less turns off horizontal squeezing.
        /// </summary>
        public static void JokerDrawCText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale, int justification, bool blur, float maxWidth)
        {
            if (text == null) return;

            YX yx = new YX();

            //Align left by default
            float executionCaretX = location.X;

            //Enable button icons for this string if there are any writes.
            string s = text.ToString();
            // Each tag is passed to GetButtonIcon with an input action and the tag itself;
            // lowercase b, x and y map to the same actions as their uppercase forms. Replacement
            // runs before measuring, so widths use the final text.
            if (s.Contains('['))
            {
                text.Replace("[A]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.JumpAccept, "[A]"));
                text.Replace("[B]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.GrabCancel, "[B]"));
                text.Replace("[b]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.GrabCancel, "[b]"));
                text.Replace("[X]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.Attack, "[X]"));
                text.Replace("[x]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.Attack, "[x]"));
                text.Replace("[Y]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.StrongSaw, "[Y]"));
                text.Replace("[y]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.StrongSaw, "[y]"));
                text.Replace("[r]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.SwitchWeapons, "[r]"));
                text.Replace("[l]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.SwitchLoadouts, "[l]"));
                text.Replace("[R]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.Gun, "[R]"));
                text.Replace("[L]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.Magic, "[L]"));
                text.Replace("[f]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.Inventory, "[f]"));
                text.Replace("[g]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.PauseConfirm, "[g]"));
                text.Replace("[s]", melvelinPort.GetButtonIcon(melvelinPort.InputAction.WarpRoll, "[s]"));
            }


            //Max width for a string to have, in case the normal scaling becomes too large for the window
            float stringScaleFactor = 1;
            if (maxWidth > -1)
            {
                // Example: a width of 400 at scale 1.5 gives 600; with maxWidth 480 the factor
                // becomes 0.8. The factor scales glyph widths and caret steps horizontally only,
                // not heights.
                float thisStringWidth = fy_GetStringSpace(text) * scale;
                if (thisStringWidth > maxWidth)
                    stringScaleFactor = maxWidth / thisStringWidth;
            }


            //Left alignment for 0, centered for 1, right alignment for 2
            if (justification == 1)
                executionCaretX -= fy_GetStringSpace(text) * scale * 0.5f * stringScaleFactor;
            // The shift includes the factor so that alignment matches the squeezed width.
            if (justification == 2)
                executionCaretX -= fy_GetStringSpace(text) * scale * stringScaleFactor;

            for (int i = 0; i < text.Length; i++)
            {
                char thisChar = text[i];
                // The index is looked up even for tags and Asian characters, where it goes unused.
                int icon = yx.getCTextIndex(thisChar);
                Rectangle sheet = new Rectangle();

                //Write a button icon indicator
                if (thisChar == '[')
                {
                    // The letter after '[' selects the icon; a '[' in the last position makes
                    // text[i + 1] throw, and nothing here catches it.
                    thisChar = text[i + 1];
                    melvelinPort.DrawButtonAttrib(thisChar, new Vector2(executionCaretX, location.Y), color, 0, Vector2.Zero, scale * 0.55f, SpriteEffects.None, 1);
                    // Together with the loop increment this skips the letter and closing bracket;
                    // the 32-unit step matches fy_GetStringSpace.
                    i += 2;
                    executionCaretX += 32 * scale * stringScaleFactor;
                    continue;
                }


                //Get the opacity of the text
                float opacity = (float)color.A / 256f;

                // Asian ?
                if (Text.IsAsian() && (text[i] >= 0x02EE0))
                {
                    // These glyphs come from a SpriteFont rather than the grid sheet, with a fixed
                    // advance per language that matches the measurement.
                    switch (Text.language)
                    {
                        case 3:        
                            //Japanese
                            sprite.DrawString(Game1.jpTextTex, text[i].ToString(), new Vector2(executionCaretX, location.Y), color, 0f, Vector2.Zero, 0.51f * scale, SpriteEffects.None, 1);
                            executionCaretX += 24f * scale *stringScaleFactor;
                            break;
                        case 4:
                            //Chinese
                            sprite.DrawString(Game1.chTextTex, text[i].ToString(), new Vector2(executionCaretX, location.Y), color, 0f, Vector2.Zero, 0.51f * scale, SpriteEffects.None, 1);
                            executionCaretX += 26f * scale * stringScaleFactor;
                            break;
                    }


                    continue;
                }

                // Because A is at most 255 and is divided by 256, opacity stays below 1 (255 gives
                // about 0.996), so with blur set this branch runs for every alpha value.
                if (opacity < 1 && blur == true)
                {
                    // Index to grid cell: index 70 is column 6, row 2, so the source rectangle
                    // starts at (384, 128).
                    sheet.X = icon % 32 * 64;
                    sheet.Y = icon / 32 * 64;
                    sheet.Width = 64;
                    sheet.Height = 64;

                    // Crossfade: at opacity 0.3 the blurred layer gets 0.6 and the sharp layer 0;
                    // at 0.75 both get 0.5. At 0.5 the blurred layer is full and the sharp layer
                    // only appears above half.
                    float clearOpacity = 1;
                    if (opacity > 0.5f)
                        clearOpacity = (1 - opacity) * 2;
                    else
                        clearOpacity = (opacity) * 2;

                    float dirtyOpacity = 1;
                    if (opacity > 0.5f)
                        dirtyOpacity = (opacity - 0.5f) * 2;
                    else
                        dirtyOpacity = 0;

                    // The tilt comes from the glyph index, not from a random source: index % 50 -
                    // 20 ranges from -20 to 29 and grows with transparency. Index 45 at opacity
                    // 0.5 gives 25 * 0.5 * 0.01 = 0.125 radians.
                    float randomRotation = (icon % 50 - 20) * (1 - opacity) * 0.01f;

                    if (clearOpacity <= 1 && clearOpacity > 0)
                    {
                        // The amplitude stretches the blurred glyph horizontally by 1 + amplitude
                        // and shifts it left by 15 * amplitude * scale; opacity 0.75 gives
                        // amplitude 0.5, so the glyph is 1.5 times wider and shifted 7.5 * scale
                        // to the left.
                        float opacityAmplitude = (1 - opacity) * 2;
                        sprite.Draw(Game1.comicTextBlur,
                            new Vector2(executionCaretX - opacityAmplitude * scale * 15, location.Y), sheet,
                            new Color(color.R, color.G, color.B, (byte)(clearOpacity * 255)),
                            randomRotation, new Vector2(3, 1), scale * 0.55f * new Vector2(opacityAmplitude + 1, 1) * new Vector2(stringScaleFactor, 1), SpriteEffects.None, 1);
                    }
                    if (dirtyOpacity > 0)
                    {
                        // Capped before the conversion to byte, which uses a multiplier of 256.
                        if (dirtyOpacity > 1) dirtyOpacity = 1;
                        sprite.Draw(Game1.comicText,
                            new Vector2(executionCaretX, location.Y), sheet,
                            new Color(color.R, color.G, color.B, (byte)(dirtyOpacity * 256)),
                            randomRotation, new Vector2(0, 0), scale * 0.55f * new Vector2(stringScaleFactor, 1), SpriteEffects.None, 1);
                    }
                }
                else
                {
                    sheet.X = icon % 32 * 64;
                    sheet.Y = icon / 32 * 64;
                    sheet.Width = 64;
                    sheet.Height = 64;
                    // Plain path: one draw in the full color with no rotation.
                    sprite.Draw(Game1.comicText,
                        new Vector2(executionCaretX, location.Y), sheet,
                        color, 0, new Vector2(0, 0), scale * 0.55f * new Vector2(stringScaleFactor, 1), SpriteEffects.None, 1);
                }
                // Advances by the character's table width, not by its cell index.
                executionCaretX += yx.getCTextSpace(thisChar) * scale * stringScaleFactor;
            }
        }

        /// <summary>
        /// Draws along a rotated baseline by applying each advance along the angle's direction
        /// instead of along X. There is no blur, squeezing or tag replacement, and a null text
        /// throws at text.Length.
        /// </summary>
        public static void fyDrawCText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale, int justification, float angle)
        {
            YX yx = new YX();

            Vector2 position = location;//左对齐
            // Unit direction vector; an angle of π/2 gives (0, 1), so characters step downward.
            Vector2 a = new Vector2((float)Math.Cos((double)angle), (float)Math.Sin((double)angle));

            if (justification == 1)
                position -= fy_GetStringSpace(text) * scale * 0.5f * a;//左右居中
            if (justification == 2)
                position -= fy_GetStringSpace(text) * scale * a;//右对齐

            for (int i = 0; i < text.Length; i++)
            {
                char character = text[i];
                int num3 = yx.getCTextIndex(character);
                Rectangle sheet = new Rectangle();
                if (character == '[')
                {
                    // If '[' is the last character, the exception is swallowed and '[' itself is
                    // passed to DrawButtonAttrib; i += 2 then ends the loop.
                    try
                    {
                        character = text[i + 1];
                    }
                    catch (Exception)
                    {
                    }
                    melvelinPort.DrawButtonAttrib(character, position, color, angle, Vector2.Zero, scale * 0.55f, SpriteEffects.None, 1);
                    i += 2;
                    // Tags advance 32 units along the baseline, matching the measurement.
                    position += 32 * scale * a;
                }
                else
                {
                    // Asian ?
                    if (Text.IsAsian() && (text[i] >= 0x02EE0))
                    {
                        switch (Text.language)
                        {
                            case 3:
                                //Japanese
                                sprite.DrawString(Game1.jpTextTex, text[i].ToString(), position, color, angle, Vector2.Zero, 0.51f * scale, SpriteEffects.None, 1);
                                position += 24f * scale * a;
                                break;
                            case 4:
                                //Chinese
                                sprite.DrawString(Game1.chTextTex, text[i].ToString(), position, color, angle, Vector2.Zero, 0.51f * scale, SpriteEffects.None, 1);
                                position += 26f * scale * a;
                                break;
                        }

                        continue;
                    }

                    sheet.X = num3 % 32 * 64;
                    // 0x40 is 64, the same grid as the other methods.
                    sheet.Y = num3 / 32 * 0x40;
                    sheet.Width = 0x40;
                    sheet.Height = 0x40;
                    // Each glyph rotates about its own top-left corner because the origin is
                    // Vector2.Zero.
                    sprite.Draw(Game1.comicText, position, new Rectangle?(sheet), color, angle, Vector2.Zero, scale * 0.55f, SpriteEffects.None, 1f);
                    position += yx.getCTextSpace(character) * scale * a;

                }
            }
        }

        /// <summary>
        /// Uses the same layout and fade as JokerDrawCText but without tag replacement, Asian
        /// branches or maxWidth, so every character, including '[' and CJK characters, is drawn as
        /// a cell from the comic sheet.
        /// </summary>
        public static void fy_DrawLCText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale, int justification, bool blur)
        {
            if (text == null)
                return;

            YX yx = new YX();
            float executionCaretX = location.X;

            //Left alignment for 0, centered for 1, right alignment for 2
            if (justification == 1)
                executionCaretX -= fy_GetStringSpace(text) * scale *0.5f;
            if (justification == 2)
                executionCaretX -= fy_GetStringSpace(text) * scale;
            for (int i = 0; i < text.Length; i++)
            {
                char character = text[i];
                int num3 = yx.getCTextIndex(character);
                Rectangle sheet = new Rectangle();

                //Get the opacity of the text
                float opacity = (float)color.A / 256f;

                // Same crossfade and index-based tilt as JokerDrawCText; with blur set this branch
                // is taken for every alpha, because opacity stays below 1.
                if (opacity < 1 && blur == true)
                {
                    sheet.X = num3 % 32 * 64;
                    sheet.Y = num3 / 32 * 64;
                    sheet.Width = 64;
                    sheet.Height = 64;

                    float clearOpacity = 1;
                    if (opacity > 0.5f)
                        clearOpacity = (1 - opacity) * 2;
                    else
                        clearOpacity = (opacity) * 2;

                    float dirtyOpacity = 1;
                    if (opacity > 0.5f)
                        dirtyOpacity = (opacity - 0.5f) * 2;
                    else
                        dirtyOpacity = 0;

                    float randomRotation = (num3 % 50 - 20) * (1 - opacity) * 0.01f;

                    if (clearOpacity <= 1 && clearOpacity > 0)
                    {
                        float opacityAmplitude = (1 - opacity) * 2;
                        // The blurred layer is stretched and shifted by the amplitude as in
                        // JokerDrawCText, with no squeeze factor.
                        sprite.Draw(Game1.comicTextBlur,
                            new Vector2(executionCaretX - opacityAmplitude * scale * 15, location.Y), sheet,
                            new Color(color.R, color.G, color.B, (byte)(clearOpacity * 255)),
                            randomRotation, new Vector2(3, 1), scale * 0.55f * new Vector2(opacityAmplitude + 1, 1), SpriteEffects.None, 1);
                    }
                    if (dirtyOpacity > 0)
                    {
                        if (dirtyOpacity > 1) dirtyOpacity = 1;
                        sprite.Draw(Game1.comicText,
                            new Vector2(executionCaretX, location.Y), sheet,
                            new Color(color.R, color.G, color.B, (byte)(dirtyOpacity * 256)),
                            randomRotation, new Vector2(0, 0), scale * 0.55f, SpriteEffects.None, 1);
                    }
                }
                else
                {
                    sheet.X = num3 % 32 * 64;
                    sheet.Y = num3 / 32 * 64;
                    sheet.Width = 64;
                    sheet.Height = 64;
                    sprite.Draw(Game1.comicText,
                        new Vector2(executionCaretX, location.Y), sheet,
                        color, 0, new Vector2(0, 0), scale * 0.55f, SpriteEffects.None, 1);
                }
                executionCaretX += yx.getCTextSpace(character) * scale;
            }

        }

        /// <summary>
        /// Draws from the spookyText sheet using the same cell grid. Alignment sums the table width
        /// of each character instead of calling fy_GetStringSpace, so '[' and CJK characters are
        /// measured from the table. There is no null check.
        /// </summary>
        public static void fy_DrawJText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale, int justification)
        {
            YX yx = new YX();
            float x = location.X;//左对齐


            if (justification == 1)//左右居中
            {
                for (int i = 0; i < text.Length; i++)
                {
                    // Half of each advance is subtracted; two characters with widths 20 and 16 at
                    // scale 1 move x left by 18.
                    x -= yx.getCTextSpace(text[i]) * scale * 0.5f;
                }
            }
            if (justification == 2)//右对齐
            {
                for (int i = 0; i < text.Length; i++)
                {
                    x -= yx.getCTextSpace(text[i]) * scale;
                }
            }

            for (int i = 0; i < text.Length; i++)
            {
                char character = text[i];
                int num3 = yx.getCTextIndex(character);
                // The rectangle is built before the Asian test and is unused on that path.
                Rectangle sheet = new Rectangle{X = num3 % 32 * 64, Y = num3 / 32 * 64, Width = 64, Height = 64};

                // Asian ?
                if (Text.IsAsian() && (text[i] >= (char)0x02EE0))
                {
                    switch (Text.language)
                    {
                        case 3:
                            //Japanese
                            sprite.DrawString(Game1.jpTextTex, text[i].ToString(), new Vector2(x, location.Y), color, 0f, Vector2.Zero, 0.51f * scale, SpriteEffects.None, 1);
                            x += 24f * scale;
                            break;
                        case 4:
                            //Chinese
                            sprite.DrawString(Game1.chTextTex, text[i].ToString(), new Vector2(x, location.Y), color, 0f, Vector2.Zero, 0.51f * scale, SpriteEffects.None, 1);
                            x += 26f * scale;
                            break;
                    }

                    continue;
                }

                // No fade effect is applied on this path.
                sprite.Draw(Game1.spookyText, new Vector2(x, location.Y), sheet, color, 0, Vector2.Zero, scale * 0.55f, SpriteEffects.None, 1);
                x += yx.getCTextSpace(character) * scale;
            }
        }

        /// <summary>
        /// Draws a non-negative number right-aligned at x: digits come out lowest first through %
        /// 10 and / 10, x moves left before each draw, and the last digit ends at x. With flip the
        /// number begins at x instead. Negative scores are neither 0 nor above 0, so nothing is
        /// drawn.
        /// </summary>
        public static void fy_DrawScore(int x, int y, long _score, Color color, SpriteBatch sprite, bool flip, float frame, bool dashZero, float Size, bool blur)
        {
            long score = _score;
            float num = 0;
            int tt = 0;

            YX yx = new YX();

            if (flip)
            {
                // The measuring pass always uses the ',' width and truncates each width to int, as
                // the drawing pass does.
                while (score > 0L)
                {
                    tt++;
                    if (tt % 3 == 0)
                    {
                        num += (int)(yx.getCTextSpace(',') * Size);
                    }
                    long num24 = score % 10L;
                    char character = (char)(48L + num24);
                    score /= 10L;
                    num += (int)(yx.getCTextSpace(character) * Size);
                }
                x += (int)num;
                // Restores the score consumed by the measuring pass.
                score = _score;
            }
            Rectangle sheet = new Rectangle(), DestinationRectangle = new Rectangle();

            tt = 0;
            // dashZero draws two dashes, each stepping left by the dash advance, so they end at x
            // whatever flip is.
            if (score == 0L && dashZero)
            {
                int num2 = yx.getCTextIndex('-');
                sheet.X = num2 % 32 * 64;
                sheet.Y = num2 / 32 * 64;
                sheet.Width = 64;
                sheet.Height = 64;
                for (int i = 0; i < 2; i++)
                {
                    x -= (int)(yx.getCTextSpace('-') * Size);
                    DestinationRectangle.X = x;
                    DestinationRectangle.Y = y;

                    // The 64-pixel cell is drawn into a rectangle of 32 × 36 scaled by Size.
                    DestinationRectangle.Width = (int)(32 * Size);
                    DestinationRectangle.Height = (int)(36 * Size);
                    sprite.Draw(Game1.comicText, DestinationRectangle, sheet, color);
                }
            }
            else if (score == 0L)
            {
                int num2 = yx.getCTextIndex('0');
                sheet.X = num2 % 32 * 64;
                sheet.Y = num2 / 32 * 64;
                sheet.Width = 64;
                sheet.Height = 64;
                // With flip, zero is drawn starting at x, because the measuring pass added nothing
                // for 0.
                if (!flip)
                    x -= (int)(yx.getCTextSpace('0') * Size);
                DestinationRectangle.X = x;
                DestinationRectangle.Y = y;

                DestinationRectangle.Width = (int)(32 * Size);
                DestinationRectangle.Height = (int)(36 * Size);
                sprite.Draw(Game1.comicText, DestinationRectangle, sheet, color);
            }



            while (score > 0L)
            {
                tt++;
                int num2;
                // tt counts digits and separators: positions 1–3 are digits, 4 is a separator, 5–7
                // are digits, and so on, so 1234567 becomes "1,234,567". A separator consumes no
                // digit, and none is drawn after the last digit because the loop stops when score
                // reaches 0.
                if (tt % 4 == 0)//comma
                {
                    // The separator is '.' for language 1, a space for language 2 and ','
                    // otherwise.
                    switch (Text.language)
                    {
                        default://英语
                            num2 = yx.getCTextIndex(',');
                            x -= (int)(yx.getCTextSpace(',') * Size);
                            break;
                        case 1://德语
                            num2 = yx.getCTextIndex('.');
                            x -= (int)(yx.getCTextSpace('.') * Size);
                            break;
                        case 2://法语
                            num2 = yx.getCTextIndex(' ');
                            x -= (int)(yx.getCTextSpace(' ') * Size);
                            break;
                    }
                }
                else
                {
                    long num24 = score % 10L;
                    score /= 10L;
                    // 48 plus the digit gives '0' to '9'.
                    char character = (char)(48L + num24);
                    x -= (int)(yx.getCTextSpace(character) * Size);
                    num2 = yx.getCTextIndex(character);
                }
                sheet.X = num2 % 32 * 64;
                sheet.Y = num2 / 32 * 64;
                sheet.Width = 64;
                sheet.Height = 64;

                //Get the opacity of the text
                float opacity = (float)color.A / 256f;                
                // Same crossfade as the text methods; here the glyph is placed by a Vector2 at
                // Size * 0.55 scale instead of the destination rectangle.
                if (opacity < 1 && blur == true)
                {
                    float clearOpacity = 1;
                    if (opacity > 0.5f)
                        clearOpacity = (1 - opacity) * 2;
                    else
                        clearOpacity = (opacity) * 2;

                    float dirtyOpacity = 1;
                    if (opacity > 0.5f)
                        dirtyOpacity = (opacity - 0.5f) * 2;
                    else
                        dirtyOpacity = 0;

                    float randomRotation = (num2 % 50 - 20) * (1 - opacity) * 0.01f;

                    if (clearOpacity <= 1 && clearOpacity > 0)
                    {
                        float opacityAmplitude = (1 - opacity) * 2;
                        sprite.Draw(Game1.comicTextBlur,
                            new Vector2(x - opacityAmplitude * Size * 15, y), sheet,
                            new Color(color.R, color.G, color.B, (byte)(clearOpacity * 255)),
                            randomRotation, new Vector2(3, 1), Size * 0.55f * new Vector2(opacityAmplitude + 1, 1), SpriteEffects.None, 1);
                    }
                    if (dirtyOpacity > 0)
                    {
                        if (dirtyOpacity > 1) dirtyOpacity = 1;
                        sprite.Draw(Game1.comicText,
                            new Vector2(x, y), sheet,
                            new Color(color.R, color.G, color.B, (byte)(dirtyOpacity * 256)),
                            randomRotation, new Vector2(0, 0), Size * 0.55f, SpriteEffects.None, 1);
                    }
                }
                else
                {
                    DestinationRectangle.X = x;
                    DestinationRectangle.Y = y;
                    DestinationRectangle.Width = (int)(32 * Size);
                    DestinationRectangle.Height = (int)(36 * Size);
                    sprite.Draw(Game1.comicText, DestinationRectangle, sheet, color);
                }
                // Adds four translucent white copies, each grown from the previous one: every step
                // moves left by frame * 5 and up by frame * 10 while widening by frame * 10 and
                // heightening by frame * 20, so the copies grow around the same center. At frame 1
                // the last copy is 40 pixels wider and 80 taller, with alpha frame * 0.15; at
                // frame 0.1 the X offset truncates to 0 and the width grows by 1.
                if (frame > 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        DestinationRectangle.X = DestinationRectangle.X - (int)(frame * 5);
                        DestinationRectangle.Y = DestinationRectangle.Y - (int)(frame * 10);
                        DestinationRectangle.Width = DestinationRectangle.Width + (int)(frame * 10);
                        DestinationRectangle.Height = DestinationRectangle.Height + (int)(frame * 20);
                        sprite.Draw(Game1.comicText, DestinationRectangle, sheet, new Color(new Vector4(1, 1, 1, frame * 0.15f)));
                    }
                }
            }
        }
    }
}
