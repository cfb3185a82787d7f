/*
 * Renders game text from sprite-atlas fonts. Each character is mapped to a cell index, the index
 * becomes a 64-by-64 source rectangle, and a pen position moves on by a per-character width times
 * the scale. Index tables and width tables come in sets for each atlas: the comic atlas, its LC
 * variant, the spooky J atlas and a blocky atlas. The measuring methods sum those widths so that
 * justification can move the start point left before drawing. The static language field is shared
 * state read while measuring, drawing and formatting scores, so it must be set before any of these
 * run.
 */
using System;
namespace IxdaRo
{
	using System;
	using System.Linq;
	using System.Text;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using global::director;
	
	/**
	 * Class that handles displaying text on the screen.
	 */
	public class Text
	{
	    /**
	     * Justification constants
	     */
	    public const int JUSTIFY_LEFT = 0;
	    /// <summary>
	    /// Values passed as justification. LEFT draws from location.X. MIDDLE starts half the
	    /// measured width to the left, and RIGHT starts the full width to the left. Only MIDDLE and
	    /// RIGHT are tested, so any other value behaves like LEFT.
	    /// </summary>
	    public const int JUSTIFY_MIDDLE = 1;
	    public const int JUSTIFY_RIGHT = 2;
	    //langauge constants
	    public const int LANGUAGE_ENGLISH = 0;
	    /// <summary>
	    /// Values stored in language. DrawScore picks its thousands separator from them. IsAsian
	    /// treats JAPAN and CHINA as the languages that send high characters to the jpTextTex and
	    /// chTextTex fonts.
	    /// </summary>
	    public const int LANGUAGE_PIGS = 1;
	    public const int LANGUAGE_FRANCE = 2;
	    public const int LANGUAGE_JAPAN = 3;
	    public const int LANGUAGE_CHINA = 4;

        /// <summary>
        /// Horizontal advance, in unscaled units, for a character with code 12000 or above drawn
        /// through the Japanese or Chinese font; callers multiply it by scale. The same 24 and 26
        /// are also used as plain widths in GetBlockCharSize and getCTextSpace, so changing these
        /// constants changes those widths too.
        /// </summary>
        private const float JPN_CHAR_BLOCK = 24f;
        private const float CHT_CHAR_BLOCK = 26f;

        /// <summary>
        /// Extra factor applied on top of the caller's scale when drawing with the Japanese or
        /// Chinese font. Those glyphs are drawn at 0.51 times scale but still advance by the block
        /// widths above.
        /// </summary>
        private const float JPN_SCALE = 0.51f;
        private const float CHT_SCALE = 0.51f;

	    /// <summary>
	    /// Current language, one of the LANGUAGE_ values. It is static and read on every measure
	    /// and draw, so changing it changes both the measured width and the chosen font.
	    /// </summary>
	    public static int language;
        public static int region;

	    public const int REGION_US = 0;
	    public const int REGION_WW = 1;
	    
	    /// <summary>
	    /// Returns the unscaled width of a line in the comic font, or 0 for null. A '[' counts as a
	    /// three-character button token worth 32 units. Characters at code 12000 and above count 26
	    /// in Chinese and 24 otherwise. Everything else uses getCTextSpace. Example: "Hi" gives 17
	    /// + 7 = 24, and "[A]!" gives 32 + 10 = 42.
	    /// </summary>
	    public static float GetStringSpace(StringBuilder text)
	    {
	        float width = 0;
	        if (text == null)
	            return 0;
	
	        try
	        {
	            for (int i = 0; i < text.Length; i++)
	            {
	                if (text[i] == '[')
	                {
	                    width += 32;
	                    // Together with the loop's own increment this skips the letter and the
	                    // closing bracket, so a token such as "[A]" is counted once.
	                    i += 2;
	                }
	                else
	                {
                        // Code 12000 is the split point the draw methods also use. Above it a
                        // fixed block width replaces the per-character table, and language alone
                        // picks 26 or 24, even when IsAsian is false.
                        if (text[i] >= 12000)
	                    {
                            if (language == LANGUAGE_CHINA)
                                width += CHT_CHAR_BLOCK;
                            else
                                width += JPN_CHAR_BLOCK;
	                    }
	                    else
	                    {
	                        // Characters below 12000 use the comic width table, including spaces
	                        // and characters that have no glyph.
	                        width += getCTextSpace(text[i]);
	                    }
	                }
	            }
	        }
	        catch
	        {
	        }
	        // If anything in the loop throws, the empty catch lets the width summed so far be
	        // returned.
	        return width;
	    }
	
	    /// <summary>
	    /// Draws a line from the blocky atlas, an 8-column grid of 64-pixel cells. Lowercase
	    /// letters are cells 0-25 and digits 26-35; O, A, apostrophe, '!' and '"' are 36-40. Each
	    /// glyph is drawn at loc plus the running offset and scaled evenly by size. Example: 'k' is
	    /// cell 10, source (128, 64); at size 2 it advances 29 * 2 = 58 pixels.
	    /// </summary>
	    public static void DrawBlockString(SpriteBatch sprite, Vector2 loc, StringBuilder text, float size, Color c)
	    {
	        float offset = 0;
	        for (int i = 0; i < text.Length; i++)
	        {
	            // -1 stays for any other character, such as a space or an uppercase letter other
	            // than O and A. C# remainder keeps the sign, so the source rectangle becomes (-64,
	            // 0), while the offset still advances by GetBlockCharSize, 32 for a space.
	            int tIndex = -1;
	            if (text[i] >= 'a' && text[i] <= 'z')
	                tIndex = (text[i] - 97);
	            else if (text[i] >= '0' && text[i] <= '9')
	                tIndex = 26 + (text[i] - 48);
	            else
	            {
	                switch(text[i])
	                {
	                    case 'O':
	                        tIndex = 36;
	                        break;
	                    case 'A':
	                        tIndex = 37;
	                        break;
	                    case '\'':
	                        tIndex = 38;
	                        break;
	                    case '!':
	                        tIndex = 39;
	                        break;
	                    case '\"':
	                        tIndex = 40;
	                        break;
	                    default:
	                        break;
	                }
	            }
	            sprite.Draw(Game1.blockText, new Vector2(offset, 0) + loc, new Rectangle((tIndex % 8) * 64, (tIndex / 8) * 64, 64, 64), c, 0.0f, new Vector2(0,0), size, SpriteEffects.None, 1f);
	            // The advance is added after drawing, so the first glyph sits exactly at loc.
	            offset += GetBlockCharSize(text[i]) * size;
	        }
	    }

	    /// <summary>
	    /// Unscaled length in block units, the sum of GetBlockCharSize. DrawBlockyTwoLines divides
	    /// a target width by it to get a scale that fits the line. Example: "hello" gives 32 + 32 +
	    /// 26 + 26 + 32 = 148.
	    /// </summary>
	    public static float GetBlockStringLength(StringBuilder s)
        {
            float r = 0;
	        for (int i = 0; i < s.Length; i++)
	        {
                r += GetBlockCharSize(s[i]);
	        }
	        return r;
	    }
	
	    /// <summary>
	    /// Draws two lines of block text scaled to a width, in two passes. The first pass uses
	    /// alpha blending as a faint black backdrop fitted to 2000 units. The second draws
	    /// additively in white at maxSize wide with the given alpha. Example: line1 "hello" (148
	    /// units) with maxSize 740 gives size 5 in the second pass, so line2 starts 5 * 62 = 310
	    /// pixels lower.
	    /// </summary>
	    public static void DrawBlockyTwoLines(SpriteBatch sprite, Vector2 loc, float maxSize, StringBuilder line1, StringBuilder line2, float alpha)
	    {
	        for (int i = 0; i < 2; i++)
	        {///draw 2x: first as alpha, then addative so the letters appear to glow
	            // Each pass picks its blend state through SpriteTools and ends with sprite.End, so
	            // the backdrop pass is flushed before the additive pass starts.
	            if(i==0)
                    SpriteTools.BeginAlpha();
	            else
                    SpriteTools.BeginAdditive();
	            // Only the first pass darkens the whole screen with nullTex at alpha 0.1, so the
	            // glowing pass draws over the darkening rather than under it.
	            if (i == 0)
                    sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)(ScrollManager.screenSize.X), (int)(ScrollManager.screenSize.Y)), new Color(0, 0, 0, 0.1f));
                // Pass 0 fits line1 to 2000 units; pass 1 uses the caller's maxSize.
                float maxsiIze = i == 0 ? 2000 : maxSize;
	            float temp = GetBlockStringLength(line1);
	            float size = maxsiIze / temp;
                float Grayscale = i == 0 ? 0 : 1;
                float AlphaMod = i == 0 ? 0.2f : alpha;
	              // The additive pass is shifted by (-500, -500) from loc, while the backdrop pass
	              // draws at loc itself. Moving loc moves both.
	              Vector2 OffCenter = i == 0 ? Vector2.Zero : new Vector2(-500, -500);
	            DrawBlockString(sprite, loc + OffCenter, line1, size, new Color(Grayscale, Grayscale, Grayscale, AlphaMod));
	            temp = GetBlockStringLength(line2);
	            // line2's vertical offset comes from line1's size times 62, but its own scale
	            // comes from its own length. A shorter line2 is therefore drawn larger, yet starts
	            // at a gap set by line1.
	            DrawBlockString(sprite, loc + new Vector2(0, size * 62)+ OffCenter, line2, maxsiIze / temp, new Color(Grayscale, Grayscale, Grayscale, AlphaMod));
	
	            sprite.End();
	        }
	    }
	
	    /// <summary>
	    /// Per-character advance in the block atlas, in unscaled units, with 32 for anything not
	    /// listed. j, l and u take CHT_CHAR_BLOCK (26) and '4' takes JPN_CHAR_BLOCK (24) as plain
	    /// numbers.
	    /// </summary>
	    private static float GetBlockCharSize(char c)
	    {
	        switch (c)
	        {
	            case 'j':
	                return CHT_CHAR_BLOCK;
	            case 'l':
	                return CHT_CHAR_BLOCK;
	            case 'k':
	                return 29f;
	            case '1':
	                return 20f;
	            case '4':
	                return JPN_CHAR_BLOCK;
	            case 'p':
	                return 29F;
	            case 'm':
	                return 35f;
	            case 'y':
	                return 22f;
	            case 'v':
	                return 22f;
	            case 'r':
	                return 29f;
	            case 'i':
	                return 12f;
	            case '\"':
	                return 12f;
	            case 'u':
	                return CHT_CHAR_BLOCK;
	            case 's':
	                return 29f;
	            case 'd':
	                return 36f;
	            case 'A':
	                return 36f;
	            case '!':
	                return 8f;
	            case '\'':
	                return 9f;
	            default:
	                return 32f;
	        }
	    }
	
	    //Draw text in comicsans
	    public static void DrawCText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale,
	        int justification = JUSTIFY_LEFT)
	    {
	        // Overload with no blur and maxWidth -1, which turns off fit-to-width scaling.
	        DrawCText(sprite, location, text, color, scale, justification, false, -1);
	    }
	    public static void DrawCText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale,
	        int justification, bool blur)
	    {
	        // Overload that adds a blur choice, still with fit-to-width turned off.
	        DrawCText(sprite, location, text, color, scale, justification, blur, -1);
	    }

	    /// <summary>
	    /// True for Japanese or Chinese. The draw methods need both this and a character at code
	    /// 12000 or above to use the font path.
	    /// </summary>
	    public static bool IsAsian()
	    {
	        return (language == LANGUAGE_JAPAN) || (language == LANGUAGE_CHINA);
	    }

	    /// <summary>
	    /// Main comic-font renderer. It expands button tokens, works out a horizontal shrink factor
	    /// so the line fits maxWidth, and moves the start for justification. It then walks the
	    /// characters: button tokens draw an icon, high characters in Japanese or Chinese go
	    /// through a font, and the rest are cut from the comicText atlas. That last case has an
	    /// optional blur-in effect driven by the colour's alpha.
	    /// </summary>
	    public static void DrawCText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale,
	        int justification, bool blur, float maxWidth)
	    {
	
	        // A null builder draws nothing; an empty one passes through the loop without drawing.
	        if (text == null)
	            return;
	
	        float xpos = location.X;///also used for measureing offset for multiline
	
            // StringBuilder.Replace edits the caller's builder itself, so the text passed in holds
            // the replacements after the call returns. The ToString check only skips this work
            // when there is no '['.
            if (text.ToString().Contains("["))
            {
                // Upper and lower case B, X and Y map to the same action. R and r, and L and l,
                // map to different actions. The token itself is passed as the second argument of
                // GetButtonIcon.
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
            // GlobalScaleAdjust stays 1 unless maxWidth is given. It multiplies every advance and
            // the horizontal glyph scale but not glyph height, so fitted text is squeezed sideways
            // rather than shrunk.
            float GlobalScaleAdjust = 1;
            if (maxWidth > -1)//scale the font down to fit a width... only supports one line
	        {
	            // Example: a line of 200 units at scale 1.5 is 300 pixels. With maxWidth 240 the
	            // adjust becomes 0.8, and middle justification then starts 200 * 1.5 * 0.5 * 0.8 =
	            // 120 pixels left of location.X.
	            float StringSize = GetStringSpace(text)*scale;
	            if (StringSize > maxWidth)
	                GlobalScaleAdjust = maxWidth / StringSize;
	        }

	        if (justification == JUSTIFY_MIDDLE)
	        {
	            // Both the measurement here and the advances below include GlobalScaleAdjust, so a
	            // fitted line is centred or right-aligned at its fitted width.
	            xpos -= GetStringSpace(text) * scale * .5f * GlobalScaleAdjust;
	        }
	        else if (justification == JUSTIFY_RIGHT)
	        {
	            xpos -= GetStringSpace(text) * scale * GlobalScaleAdjust;
	        }
	
	        for (int i = 0; i < text.Length; i++)
	        {
	            char bufferChar = text[i];
	            // The index is looked up before the bracket test. For a token it goes unused,
	            // because the icon is chosen from the next character.
	            int textIndex = getCTextIndex(bufferChar);
	
	            Rectangle textIcon = new Rectangle();
	
	            // A '[' still in the text is drawn as a button icon chosen by the next character,
	            // at 0.55 of scale. It uses up three characters and 32 scaled units, the same
	            // amount GetStringSpace counted.
	            if (bufferChar == '[')
	            {
	                bufferChar = text[i + 1];
	                melvelinPort.DrawButtonAttrib(bufferChar, new Vector2(xpos, location.Y), color, 0.0f, Vector2.Zero, scale * .55f, SpriteEffects.None, 1);
	                i += 2;
                    xpos += 32 * scale*GlobalScaleAdjust;
	            }
	            else
	            {
	                // textAtom maps the colour's alpha byte into the range 0 to 255/256 and drives
	                // the blur blend below.
	                float textAtom = color.A / 256f;
                    // High glyphs are drawn with the font at scale times 0.51, without
                    // GlobalScaleAdjust on the glyph itself. They advance by the fixed block
                    // width, so fitting only narrows their spacing.
                    if (IsAsian() && text[i] >= 12000)
                    {
                        switch (language)
                        {
                            case LANGUAGE_JAPAN:
                                sprite.DrawString(Game1.jpTextTex, text[i].ToString(), new Vector2(xpos, location.Y),
                                    color, 0.0f, new Vector2(0, 0), scale * JPN_SCALE, SpriteEffects.None, 1f);
                                // This advance matches what GetStringSpace counted for the same
                                // character in Japanese.
                                xpos += JPN_CHAR_BLOCK*scale*GlobalScaleAdjust;
	                            break;
                            case LANGUAGE_CHINA:
                                sprite.DrawString(Game1.chTextTex, text[i].ToString(), new Vector2(xpos, location.Y),
                                    color, 0.0f, new Vector2(0, 0), scale * CHT_SCALE, SpriteEffects.None, 1f);
                                xpos += CHT_CHAR_BLOCK * scale * GlobalScaleAdjust;
	                            break;
                        }
	                }
	                else
	                {
	                    // Without blur the glyph is cut from comicText, laid out in pages of 112
	                    // cells (8 columns by 14 rows of 64 pixels) placed 512 pixels apart.
	                    // Example: index 140 is page 1, cell 28, giving source (768, 192); index 1
	                    // gives (64, 0).
	                    if (blur == false || textAtom >= 1)
	                    {
	                        textIcon.X = ((textIndex % 112) % 8) * 64 + ((textIndex / 112) * 512);
	                        textIcon.Y = ((textIndex % 112) / 8) * 64;
	                        textIcon.Width = 64;
	                        textIcon.Height = 64;
	                        sprite.Draw(Game1.comicText, new Vector2(xpos, location.Y), textIcon,
	                                    color, 0.0f, new Vector2(0, 0), scale * .55f*new Vector2(GlobalScaleAdjust,1), SpriteEffects.None, 1f);
	                    }
	                    else
	                    {
	                        // The blur path cuts the same source rectangle as the plain path.
	                        textIcon.X = ((textIndex%112)%8)*64 + ((textIndex/112)*512);
	                        textIcon.Y = ((textIndex%112)/8)*64;
	                        textIcon.Width = 64;
	                        textIcon.Height = 64;
	                        // inverseAtom is a triangle over alpha that peaks at 0.5 and sets the
	                        // blurred copy's opacity. greatAtom is 0 up to 0.5, then rises and
	                        // sets the sharp copy's opacity, so as alpha climbs the blur fades out
	                        // and the sharp glyph fades in. Example: alpha 200 gives textAtom
	                        // 0.78125, inverseAtom 0.4375 and greatAtom 0.5625.
	                        float inverseAtom = 1;
	                        if (textAtom > 0.5f)
	                        {
	                            inverseAtom = (1 - textAtom)*2;
	                        }
	                        else
	                        {
	                            inverseAtom = (textAtom)*2;
	                        }
	                        float greatAtom = 1;
	                        if (textAtom > 0.5f)
	                        {
	                            greatAtom = (textAtom - .5f)*2;
	                        }
	                        else
	                        {
	                            greatAtom = 0;
	                        }
	                        // Both copies tilt by an angle taken from the glyph index, which
	                        // shrinks toward zero as alpha rises. Example: index 0 at textAtom
	                        // 0.78125 gives (0 - 20) * 0.21875 * 0.01 = -0.04375 radians.
	                        var rotation = ((textIndex % 50) - 20) * (1 - textAtom) * .01f;
                            // The blurred copy is moved left by shaftFactor * scale * 15 and
                            // widened by shaftFactor + 1, so at low alpha it trails stretched
                            // behind the glyph. At textAtom 0.78125, shaftFactor is 0.4375, so the
                            // copy sits 6.5625 * scale pixels left and is 1.4375 times as wide.
                            if (inverseAtom <=1 && inverseAtom > 0)
	                        {
	                            float shaftFactor = (1 - textAtom)*2;
	                            sprite.Draw(Game1.comicTextBlur,
	                                        new Vector2(xpos - shaftFactor*scale*15, location.Y),
	                                        textIcon,
	                                        new Color(color.R, color.G, color.B, (byte) (inverseAtom*255)),
	                                        rotation,
                                            new Vector2(3, 1),
	                                        scale*.55f*new Vector2((shaftFactor + 1), 1)*new Vector2(GlobalScaleAdjust,1),
	                                        SpriteEffects.None, 1f);
	                        }
	                        // The sharp copy appears only above half alpha. Its alpha byte is
	                        // greatAtom times 256 after greatAtom is clamped to 1.
	                        if (greatAtom > 0)
	                        {
	                            if (greatAtom > 1)
	                            {
	                                greatAtom = 1;
	                            }
	                            sprite.Draw(Game1.comicText,
	                                        new Vector2(xpos, location.Y),
	                                        textIcon,
	                                        new Color(color.R, color.G, color.B, (byte) (greatAtom*256)),
	                                        rotation,
	                                        Vector2.Zero,
	                                        scale*.55f*new Vector2(GlobalScaleAdjust,1),
	                                        SpriteEffects.None, 1f);
	                        }
	                    }
	                    // Comic glyphs advance by getCTextSpace, the same table GetStringSpace
	                    // sums, so justification lines up with what is drawn for these characters.
	                    xpos += getCTextSpace(bufferChar)*scale * GlobalScaleAdjust;
	                }
	            }
	        }
	    }

	    /// <summary>
	    /// Cuts a string into 60-character pieces without regard for word boundaries; strings
	    /// shorter than 60 come back as a one-element array. Example: 130 characters give an array
	    /// of 130 / 60 + 1 = 3 slots, holding characters 0-59, 60-119 and 120-129.
	    /// </summary>
	    public static String[] SplitString(String sIn)
        {
            int size = 60;
	        if (sIn.Length < size)
	        {
                return new String[] {sIn};
	        }
            var sOut = new string[(sIn.Length/size)+1];
	        int i = 0;
	        while (true)
	        {
	            // Full 60-character chunks are copied until 60 or fewer remain, and the rest goes
	            // into the next slot.
	            if (sIn.Length <= size)
	            {
	                sOut[i] = sIn;
	                break;
	            }
	            sOut[i] = sIn.Substring(0, size);
	            sIn = sIn.Substring(size);
	            i++;
	        }
	        return sOut;
	    }
	
	    /// <summary>
	    /// Overload of DrawLCText without blur.
	    /// </summary>
	    public static void DrawLCText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale,
	        int justification)
	    {
	        DrawLCText(sprite, location, text, color, scale, justification, false);
	    }
	    /// <summary>
	    /// Draws with the LC index and width tables, which give uppercase and lowercase separate
	    /// cells. It has no button tokens, no high-character font path and no fit-to-width.
	    /// Justification is measured with GetStringSpace, while the pen advances with
	    /// getLCTextSpace.
	    /// </summary>
	    public static void DrawLCText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale,
	        int justification, bool blur)
	    {
	        if (text == null)
	            return;
	
	        float xpos = location.X;
	
	        if (justification == JUSTIFY_MIDDLE)
	        {
	            xpos -= GetStringSpace(text)*scale*.5f;
	        }
	        else if (justification == JUSTIFY_RIGHT)
	        {
	            xpos -= GetStringSpace(text)*scale;
	        }
	
	        for (int i = 0; i < text.Length; i++)
	        {
	            char bufferChar = text[i];
	            int textIndex = getLCTextIndex(bufferChar);
	
	            Rectangle textIcon = new Rectangle();
	            float textAtom = color.A/256f;
	            // Same two-copy blur-in as DrawCText: a shifted, stretched blurred copy fading by
	            // inverseAtom and a sharp copy fading in by greatAtom, both tilted by an
	            // index-based angle. Nothing here scales the width to fit.
	            if (textAtom < 1 && blur == true)
	            {
	                textIcon.X = ((textIndex%112)%8)*64 + ((textIndex/112)*512);
	                textIcon.Y = ((textIndex%112)/8)*64;
	                textIcon.Width = 64;
	                textIcon.Height = 64;
	                float inverseAtom = 1;
	                if (textAtom > 0.5f)
	                {
	                    inverseAtom = (1 - textAtom)*2;
	                }
	                else
	                {
	                    inverseAtom = (textAtom)*2;
	                }
	                float greatAtom = 1;
	                if (textAtom > 0.5f)
	                {
	                    greatAtom = (textAtom - .5f)*2;
	                }
	                else
	                {
	                    greatAtom = 0;
	                }
	                var	rotation = ((textIndex % 50) - 20) * (1 - textAtom) * .01f;
                    if (inverseAtom <= 1 && inverseAtom > 0)
	                {
	                    float shaftFactor = (1 - textAtom)*2;
	                    sprite.Draw(Game1.comicTextBlur, new Vector2(xpos - shaftFactor*scale*15, location.Y), textIcon,
	                                new Color(color.R, color.G, color.B, (byte) (inverseAtom*255)), rotation,
	                                new Vector2(3, 1), scale*.55f*new Vector2(shaftFactor + 1, 1), SpriteEffects.None, 1f);
	                }
	                if (greatAtom > 0)
	                {
	                    if (greatAtom > 1)
	                    {
	                        greatAtom = 1;
	                    }
	                    sprite.Draw(Game1.comicText, new Vector2(xpos, location.Y), textIcon,
	                                new Color(color.R, color.G, color.B, (byte) (greatAtom*256)), rotation,
	                                new Vector2(0,0), scale*.55f, SpriteEffects.None, 1);
	                }
	            }
                else
	            {
	                // Uppercase letters sit at cells 0-25 and lowercase at 64-89 on page 0.
	                // Example: 'a' is 64, giving source (0, 512).
	                textIcon.X = ((textIndex%112)%8)*64 + ((textIndex/112)*512);
	                textIcon.Y = ((textIndex%112)/8)*64;
	                textIcon.Width = 64;
	                textIcon.Height = 64;
	
	                sprite.Draw(Game1.comicText, new Vector2(xpos, location.Y), textIcon,
	                            color, 0.0f, new Vector2(0,0), scale * .55f, SpriteEffects.None, 1);
	            }
	            // The LC width table gives several uppercase letters the widths the comic table
	            // gives their lowercase forms, such as W 24, M 20 and Y 12.
	            xpos += getLCTextSpace(bufferChar) * scale;
	        }
	    }
	
	    //draw straight text angled..
	    public static void DrawCText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale,
	        int justification, float angle)
	    {
	        // Draws comic text along a direction. The pen is a Vector2 that moves by each advance
	        // times the unit vector (cos angle, sin angle), and every glyph is rotated by the same
	        // angle about its top-left. Example: angle 0 runs right as usual; angle pi/2 runs
	        // downward, with each advance moving the pen in y.
	        Vector2 xpos = location;
	
	        var shift = new Vector2((float) Math.Cos(angle), (float) Math.Sin(angle));
	
	        if (justification == JUSTIFY_MIDDLE)
	        {
	            // Justification moves the start back along the same direction, so a
	            // middle-justified line is centred on location along the slope.
	            xpos -= GetStringSpace(text)*scale*.5f*shift;
	        }
	        else if (justification == JUSTIFY_RIGHT)
	        {
                xpos -= GetStringSpace(text) * scale * shift;
	        }
	
	        for (int i = 0; i < text.Length; i++)
	        {
	            char bufferChar = text[i];
	            int textIndex = getCTextIndex(bufferChar);
	
	            Rectangle textIcon = new Rectangle();
	
	            // A button token reads its letter inside a try block. If '[' is the last
	            // character, the exception is swallowed and '[' itself is passed to
	            // DrawButtonAttrib.
	            if (bufferChar == '[')
	            {
	                try {
	                    bufferChar = text[i + 1];
	                } catch (Exception) { }
	                melvelinPort.DrawButtonAttrib(bufferChar, xpos, color, angle, Vector2.Zero, scale * .55f, SpriteEffects.None, 1);
	                i += 2;
	                // A token moves the pen 32 scaled units along the angle, as in the horizontal
	                // version.
	                xpos += 32*scale*shift;
	            }
	            else
	            {
	                // Same high-character routing as the horizontal version. Advances are applied
	                // along shift, and glyphs are rotated by angle.
	                if (IsAsian() && text[i] >= 12000)
	                {
	                    switch (language)
	                    {
                            case LANGUAGE_JAPAN:
                                sprite.DrawString(Game1.jpTextTex, text[i].ToString(), xpos, color, angle, new Vector2(0, 0), scale * JPN_SCALE, SpriteEffects.None, 1f);
                                xpos += JPN_CHAR_BLOCK * scale * shift;
	                            break;
                            case LANGUAGE_CHINA:
                                sprite.DrawString(Game1.chTextTex, text[i].ToString(), xpos, color, angle, new Vector2(0, 0), scale * CHT_SCALE, SpriteEffects.None, 1f);
                                xpos += CHT_CHAR_BLOCK * scale * shift;
	                            break;
	                    }
	                }
	                else
	                {
	                    // There is no blur or fit-to-width here; the glyph comes from the same
	                    // 112-cell pages as DrawCText.
	                    textIcon.X = ((textIndex%112)%8)*64 + ((textIndex/112)*512);
	                    textIcon.Y = ((textIndex%112)/8)*64;
	                    textIcon.Width = 64;
	                    textIcon.Height = 64;

                        sprite.Draw(Game1.comicText, xpos, textIcon, color, angle, new Vector2(0, 0), scale * .55f, SpriteEffects.None, 1f);
	
                        xpos += getCTextSpace(bufferChar) * scale * shift;
	                }
	            }
	        }
	    }
	
	    /// <summary>
	    /// Scaled width of a string in the J font: the sum of getJTextSpace times scale. Unlike
	    /// GetStringSpace, it takes scale itself and has no token or high-character handling.
	    /// Example: "hi!" at scale 2 gives (17 + 10 + 10) * 2 = 74.
	    /// </summary>
	    public static float GetJStringSpace(StringBuilder text, float scale)
	    {
	        float xpos = 0;
	        for (int i = 0; i < text.Length; i++)
	        {
	            xpos += getJTextSpace(text[i])*scale;
	        }
	        return xpos;
	    }
	
	    /// <summary>
	    /// Draws from the spookyText atlas using the J index and width tables. High characters are
	    /// routed as in DrawCText, and there are no tokens, blur or fitting.
	    /// </summary>
	    public static void DrawJText(SpriteBatch sprite, Vector2 location, StringBuilder text, Color color, float scale,
	        int justification = JUSTIFY_LEFT)
	    {
	        float xpos = location.X;
	
	        // Justification subtracts each character's J width in turn, which gives the same total
	        // as GetJStringSpace.
	        if (justification == JUSTIFY_MIDDLE)
	        {
	            for (int i = 0; i < text.Length; i++)
	            {
	                xpos -= getJTextSpace(text[i])*scale*.5f;
	            }
	        }
	        else if (justification == JUSTIFY_RIGHT)
	        {
	            for (int i = 0; i < text.Length; i++)
	            {
	                xpos -= getJTextSpace(text[i])*scale;
	            }
	        }
	
	        for (int i = 0; i < text.Length; i++)
	        {
	            char bufferChar = text[i];
	            int textIndex = getJTextIndex(bufferChar);
	
	            Rectangle textIcon = new Rectangle();
	
	            textIcon.X = ((textIndex%8))*64;
	            textIcon.Y = ((textIndex/8))*64;
	
	            // The J atlas uses pages of 64 cells, 8 by 8, placed 512 pixels apart. Example:
	            // 'E' is 47, giving (448, 320); 'æ' is 92, which is page 1 cell 28 at (768, 192).
	            textIcon.X = ((textIndex%64)%8)*64 + ((textIndex/64)*512);
	            textIcon.Y = ((textIndex%64)/8)*64;
	            textIcon.Width = 64;
	            textIcon.Height = 64;
	
	            if (IsAsian() && text[i] >= 12000)
	            {
	                switch (language)
	                {
                        case LANGUAGE_JAPAN:
                            sprite.DrawString(Game1.jpTextTex, text[i].ToString(), new Vector2(xpos, location.Y),
                                color, 0.0f, new Vector2(0, 0), scale * JPN_SCALE, SpriteEffects.None, 1f);
                            xpos += JPN_CHAR_BLOCK * scale;
	                        break;
                        case LANGUAGE_CHINA:
                            sprite.DrawString(Game1.chTextTex, text[i].ToString(), new Vector2(xpos, location.Y),
                                color, 0.0f, new Vector2(0, 0), scale * CHT_SCALE, SpriteEffects.None, 1f);
                            xpos += CHT_CHAR_BLOCK * scale;
	                        break;
	                }
	            }
	            else
	            {
	                // Glyphs are drawn at 0.55 of scale with no rotation and advance by the J
	                // width table.
	                sprite.Draw(Game1.spookyText, new Vector2(xpos, location.Y), textIcon,
	                            color, 0.0f, new Vector2(0,0), scale * .55f, SpriteEffects.None, 1);
	                xpos += getJTextSpace(bufferChar) * scale;
	            }
	
	        }
	    }
	
	    /// <summary>
	    /// Overload without dash-for-zero or blur.
	    /// </summary>
	    public static void DrawScore(int x, int y, long c, Color color, SpriteBatch sprite, Boolean flip, float frame,
	        float size)
	    {
	        DrawScore(x, y, c, color, sprite, flip, frame, false, size);
	    }
        /// <summary>
        /// Overload without blur.
        /// </summary>
        public static void DrawScore(int x, int y, long c, Color color, SpriteBatch sprite, Boolean flip, float frame,
            Boolean dashZero, float Size)
        {
            DrawScore(x, y, c, color, sprite, flip, frame, dashZero, Size, false);
        }

	    /// <summary>
	    /// Draws a non-negative integer from right to left in the comic atlas, with x as the right
	    /// edge. Each digit first moves x left by its width and is then drawn. A separator step
	    /// comes every fourth step. Example: 12345 is drawn as 5, 4, 3, separator, 2, 1, reading
	    /// "12,345". Negative values draw nothing, because neither the zero branch nor the loop
	    /// runs.
	    /// </summary>
	    public static void DrawScore(int x, int y, long c, Color color, SpriteBatch sprite, Boolean flip, float frame,
	        Boolean dashZero, float Size, bool blur)
	    {
	        var count = c;
	        float finalWidth = 0;
	        var safety = 0;
	
	        // With flip, the width of the digits and commas is measured first and x moved right by
	        // it, so the leftward layout lands further right. count is then reset to c, because
	        // the measuring loop used it up.
	        if (flip)//measures string then moves accoridingly inverting the draw process
	        {
	            while (count > 0)
	            {
	                safety++;
	                if (safety%3 == 0)
	                {
	                    finalWidth += (int) (getCTextSpace(',')*Size);
	                }
	                // Each width is cut to whole pixels before it is added, the same truncation
	                // the drawing loop applies to x.
	                var number = count%10;
	                var bufferChar = (char) ('0' + number);
	                count /= 10;
                    finalWidth += (int)(getCTextSpace(bufferChar) * Size);
	            }
	            x += (int) finalWidth;
	            count = c;
	        }
	
	        var textIcon = new Rectangle();
	        var textBox = new Rectangle();

	        safety = 0;
	        // Zero needs its own branch because the digit loop stops at once when count is 0.
	        if (count == 0)
	        {
	            // dashZero draws two dashes, each moving x left by the dash width first. The dash
	            // is cell 46, source (384, 320), drawn into a box 32 by 36 times Size.
	            if (dashZero)
	            {
	                var textIndex = getCTextIndex('-');
	                textIcon.X = ((textIndex%8))*64;
	                textIcon.Y = ((textIndex/8))*64;
	                textIcon.Width = 64;
	                textIcon.Height = 64;
	                for (int j = 0; j < 2; j++)
	                {
                        x -= (int)(getCTextSpace('-') * Size);
	                    textBox.X = x;
	                    textBox.Y = y;
                        textBox.Width = (int)(32 * Size);
                        textBox.Height = (int)(36 * Size);

	                    sprite.Draw(Game1.comicText, textBox, textIcon, color);
	                }
	            }
	            else
	            {
	                var textIndex = getCTextIndex('0');
	                textIcon.X = ((textIndex%8))*64;
	                textIcon.Y = ((textIndex/8))*64;
	                textIcon.Width = 64;
	                textIcon.Height = 64;
	                // Without flip a single 0 is moved left by its width, so it ends at x like
	                // other numbers do; with flip it is drawn starting at x.
	                if (!flip)
	                {
                        x -= (int)(getCTextSpace('0') * Size);
	                }
	                textBox.X = x;
	                textBox.Y = y;
                    textBox.Width = (int)(32 * Size);
                    textBox.Height = (int)(36 * Size);
	
	                sprite.Draw(Game1.comicText, textBox, textIcon, color);
	            }
	        }
	        while (count > 0)
	        {
	            safety++;
	            int textIndex;
	            // safety counts steps, not digits. Every fourth step draws a separator without
	            // using a digit, which is why count only shrinks in the else branch.
	            if (safety%4 == 0)
	            {
	                switch (language)
	                {
	                    case LANGUAGE_FRANCE:///france gets a thousands seperator of a space, PIGS a period, everyone else a comma
	                        textIndex = getCTextIndex(' ');
                            x -= (int)(getCTextSpace(' ') * Size);
	                        break;
	                    case LANGUAGE_PIGS:
	                        textIndex = getCTextIndex('.');
                            x -= (int)(getCTextSpace('.') * Size);
	                        break;
	                    default:
	                        textIndex = getCTextIndex(',');
                            x -= (int)(getCTextSpace(',') * Size);
	                        break;
	                }
	            }
	            else
	            {
	                // Digits come off the least significant end with % 10 and / 10, which is why
	                // drawing runs right to left.
	                var number = count%10;
	                count /= 10;
	                var bufferChar = (char) ('0' + number);
                    x -= (int)(getCTextSpace(bufferChar) * Size);
	                textIndex = getCTextIndex(bufferChar);
	            }
	            // Score glyphs use only the 8-column grid of page 0. For indices from -1 to 111,
	            // including the -1 the space separator maps to, this gives the same rectangle as
	            // the paged formula.
	            textIcon.X = ((textIndex%8))*64;
	            textIcon.Y = ((textIndex/8))*64;
	            textIcon.Width = 64;
	            textIcon.Height = 64;
  
                // The blur path mirrors DrawCText's, with Size in place of scale. The rotation
                // here divides by 100 rather than multiplying by 0.01, which gives the same angle.
                float textAtom = color.A / 256f;
                if (textAtom < 1 && blur == true)
                {
                    float inverseAtom = 1;
                    if (textAtom > 0.5f)
                    {
                        inverseAtom = (1 - textAtom) * 2;
                    }
                    else
                    {
                        inverseAtom = (textAtom) * 2;
                    }
                    float greatAtom = 1;
                    if (textAtom > 0.5f)
                    {
                        greatAtom = (textAtom - .5f) * 2;
                    }
                    else
                    {
                        greatAtom = 0;
                    }
                    var	rotation = ((((textIndex%50)-20)*(1-textAtom))/100);
                    if (inverseAtom <= 1 && inverseAtom > 0)
                    {
                        float shaftFactor = (1 - textAtom)*2;
                        sprite.Draw(Game1.comicTextBlur, new Vector2(x - shaftFactor * Size * 15, y), textIcon,
                                    new Color(color.R, color.G, color.B, (byte)(inverseAtom * 255)), rotation,
                                    new Vector2(3, 1), Size * .55f * new Vector2(shaftFactor + 1, 1), SpriteEffects.None, 1);
                    }
                    if (greatAtom > 0)
                    {
                        if (greatAtom > 1)
                        {
                            greatAtom = 1;
                        }
                        sprite.Draw(Game1.comicText, new Vector2(x, y), textIcon,
                                    new Color(color.R, color.G, color.B, (byte)(greatAtom * 256)), rotation,
                                    Vector2.Zero, Size * .55f, SpriteEffects.None, 1);
                    }
                }
                else
                {
                    // Without blur the digit is stretched into a box 32 by 36 times Size at (x,
                    // y), rather than drawn at a scale.
                    textBox.X = x;
                    textBox.Y = y;
                    textBox.Width = (int)(32 * Size);
                    textBox.Height = (int)(36 * Size);

                    sprite.Draw(Game1.comicText, textBox, textIcon, color);
                }

	            // A positive frame adds four white copies at alpha frame * 0.15. Each copy grows
	            // the previous box by frame * 10 wide and frame * 20 tall and moves it up and left
	            // by half that. Example: frame 1 on a 32 by 36 box gives 42 by 56, 52 by 76, 62 by
	            // 96 and 72 by 116.
	            if (frame > 0)
	            {
	                for (int j = 0; j < 4; j++)
	                {
	                    textBox.X -= (int) (frame*5);
	                    textBox.Y -= (int) (frame*10);
	                    textBox.Width += (int) (frame*10);
	                    textBox.Height += (int) (frame*20);
	                    sprite.Draw(Game1.comicText, textBox, textIcon, new Color(new Vector4(1, 1, 1, frame*.15f)));
	                }
	            }
	        }
	    }
	
	    /// <summary>
	    /// Maps a character to its comic-atlas cell, or -1 when there is none. Latin letters share
	    /// one cell for both cases (0-25), digits are 26-35, punctuation mostly fills 36-63, and
	    /// accented Latin and Cyrillic use later cells. Unlisted characters, including the space,
	    /// return -1; they draw from source (-64, 0) but still advance.
	    /// </summary>
	    private static int getCTextIndex(char c)
	    {
	        int textIndex;
	        switch (c)
	        {
	            case '@':
	                textIndex = 37;
	                break;
	
	            case 'A':
	            case 'a':
	                textIndex = 0;
	                break;

                case 'B':
	            case 'b':
	                textIndex = 1;
	                break;

                case 'C':
	            case 'c':
	                textIndex = 2;
	                break;

                case 'D':
	            case 'd':
	                textIndex = 3;
	                break;

                case 'E':
	            case 'e':
	                textIndex = 4;
	                break;

                case 'F':
	            case 'f':
	                textIndex = 5;
	                break;

                case 'G':
	            case 'g':
	                textIndex = 6;
	                break;

                case 'H':
	            case 'h':
	                textIndex = 7;
	                break;

                case 'I':
	            case 'i':
	                textIndex = 8;
	                break;

                case 'J':
	            case 'j':
	                textIndex = 9;
	                break;

                case 'K':
	            case 'k':
	                textIndex = 10;
	                break;

                case 'L':
	            case 'l':
	                textIndex = 11;
	                break;

                case 'M':
	            case 'm':
	                textIndex = 12;
	                break;

                case 'N':	
                case 'n':
	                textIndex = 13;
	                break;

                case 'O':
	            case 'o':
	                textIndex = 14;
	                break;

                case 'P':
	            case 'p':
	                textIndex = 15;
	                break;

                case 'Q':
	            case 'q':
	                textIndex = 16;
	                break;

                case 'R':
	            case 'r':
	                textIndex = 17;
	                break;

                case 'S':
	            case 's':
	                textIndex = 18;
	                break;

                case 'T':
	            case 't':
	                textIndex = 19;
	                break;

                case 'U':
	            case 'u':
	                textIndex = 20;
	                break;

                case 'V':
	            case 'v':
	                textIndex = 21;
	                break;

                case 'W':
	            case 'w':
	                textIndex = 22;
	                break;

                case 'X':
	            case 'x':
	                textIndex = 23;
	                break;

                case 'Y':
	            case 'y':
	                textIndex = 24;
	                break;

                case 'Z':
	            case 'z':
	                textIndex = 25;
	                break;

                // Digits fill 26-35 in order, so the '0' + n characters built in DrawScore map to
                // cell 26 + n.
                case '0':
	                textIndex = 26;
	                break;

                case '1':
	                textIndex = 27;
	                break;

                case '2':
	                textIndex = 28;
	                break;

                case '3':
	                textIndex = 29;
	                break;

                case '4':
	                textIndex = 30;
	                break;

                case '5':
	                textIndex = 31;
	                break;

                case '6':
	                textIndex = 32;
	                break;

                case '7':
	                textIndex = 33;
	                break;

                case '8':
	                textIndex = 34;
	                break;

                case '9':
	                textIndex = 35;
	                break;


                case '!':
	                textIndex = 36;
	                break;

                case '#':
	                textIndex = 38;
	                break;

                case '$':
	                textIndex = 39;
	                break;

                case '%':
	                textIndex = 40;
	                break;

                // '/' and '\' share cell 41.
                case '/':
	                textIndex = 41;
	                break;

                case '\\':
	                textIndex = 41;
	                break;

                case '&':
	                textIndex = 63;
	                break;

                case '*':
	                textIndex = 43;
	                break;

                case '(':
	                textIndex = 44;
	                break;

                case ')':
	                textIndex = 45;
	                break;

                case '-':
	                textIndex = 46;
	                break;


                case '+':
	                textIndex = 47;
	                break;

                case '=':
	                textIndex = 48;
	                break;

                // ',' at 49 and '.' at 50 are the separator cells DrawScore uses.
                case ',':
	                textIndex = 49;
	                break;

                case '.':
	                textIndex = 50;
	                break;

                case ';':
	                textIndex = 51;
	                break;

                case ':':
	                textIndex = 52;
	                break;

                case '\"':
	                textIndex = 53;
	                break;

                case '\'':
	                textIndex = 54;
	                break;

                case '?':
	                textIndex = 55;
	                break;

                case '_':
	                textIndex = 56;
	                break;

                case '~':
	                textIndex = 57;
	                break;

                case '}':
	                textIndex = 58;
	                break;

                case '[':
	                textIndex = 59;
	                break;

                case ']':
	                textIndex = 60;
	                break;

                case '|':
	                textIndex = 61;
	                break;

                case '{':
	                textIndex = 62;
	                break;
	
	            // From here several accented letters are listed only in lowercase; an unlisted
	            // uppercase form such as 'Ì' returns -1.
	            case 'Æ':
	            case 'æ':
	                textIndex = 90;
	                break;

                case 'Œ':
	            case 'œ':
	                textIndex = 91;
	                break;

                case '¡':
	                textIndex = 92;
	                break;

                case '«':
	                textIndex = 94;
                    break;

                case '»':
	                textIndex = 95;
	                break;

                case 'º':
	                textIndex = 158;
	                break;

                case 'À':
	            case 'à':
	                textIndex = 160;
	                break;

                case 'Á':
	            case 'á':
	                textIndex = 161;
	                break;

                case 'Ã':
	            case 'ã':
	                textIndex = 162;
	                break;

                case 'Ä':
	            case 'ä':
	                textIndex = 163;
	                break;

                case 'È':
	            case 'è':
	                textIndex = 164;
	                break;

                case 'É':
	            case 'é':
	                textIndex = 165;
	                break;

                case 'Ë':
	            case 'ë':
	                textIndex = 167;
	                break;

	            case 'ì':
	                textIndex = 168;
	                break;

	            case 'í':
	                textIndex = 169;
	                break;

	            case 'ï':
	                textIndex = 171;
	                break;

	            case 'ò':
	                textIndex = 172;
	                break;

	            case 'ó':
	                textIndex = 173;
	                break;

	            case 'õ':
	                textIndex = 174;
	                break;

	            case 'ö':
	                textIndex = 175;
	                break;

	            case 'ù':
	                textIndex = 176;
	                break;

	            case 'ú':
	                textIndex = 177;
	                break;

	            case 'ü':
	                textIndex = 179;
	                break;

	            case 'ý':
	                textIndex = 180;
	                break;

                case 'ÿ':
	                textIndex = 181;
	                break;

	            case 'ç':
	                textIndex = 182;
	                break;

	            case 'ñ':
	                textIndex = 183;
	                break;

	            case 'â':
	                textIndex = 184;
	                break;

	            case 'ê':
	                textIndex = 185;
	                break;

	            case 'î':
	                textIndex = 186;
	                break;

	            case 'ô':
	                textIndex = 187;
	                break;

	            case 'û':
	                textIndex = 188;
	                break;

                case '¿':
	                textIndex = 189;
	                break;

                case 'ß':
	                textIndex = 190;
	                break;

                case 'Ż':
	            case 'ż':
	                textIndex = 191;
	                break;

                case 'Ą':
	            case 'ą':
	                textIndex = 192;
	                break;

                case 'Ę':
	            case 'ę':
	                textIndex = 193;
	                break;

                case 'Ó':
	                textIndex = 194;
	                break;

                case 'Ć':
	            case 'ć':
	                textIndex = 195;
	                break;

                case 'Ł':
	            case 'ł':
	                textIndex = 196;
	                break;

                case 'Ń':
	            case 'ń':
	                textIndex = 197;
	                break;

                case 'Ś':
	            case 'ś':
	                textIndex = 198;
	                break;

                case 'Ź':
	            case 'ź':
	                textIndex = 199;
	                break;

	            // Cyrillic starts at 112, the first cell of the second 512-pixel page. Example:
	            // 'Я' at 157 is page 1 cell 45, source (832, 320).
	            case 'Ё':
	            case 'ё':
	                textIndex = 112;
	                break;
	
	            case 'Ђ':
	            case 'ђ':
	                textIndex = 113;
	                break;
	
	            case 'Ѓ':
	            case 'ѓ':
	                textIndex = 114;
	                break;
	
	            case 'Є':
	            case 'є':
	                textIndex = 115;
	                break;
	
	            case 'Ѕ':
	            case 'ѕ':
	                textIndex = 116;
	                break;
	
	            case 'І':
	            case 'і':
	                textIndex = 117;
	                break;
	
	            case 'Ї':
	            case 'ї':
	                textIndex = 118;
	                break;
	
	            case 'Ј':
	            case 'ј':
	                textIndex = 119;
	                break;
	
	            case 'Љ':
	            case 'љ':
	                textIndex = 120;
	                break;
	
	            case 'Њ':
	            case 'њ':
	                textIndex = 121;
	                break;
	
	            case 'Ћ':
	            case 'ћ':
	                textIndex = 122;
	                break;
	
	            case 'Ќ':
	            case 'ќ':
	                textIndex = 123;
	                break;
	
	            case 'Ў':
	            case 'ў':
	                textIndex = 124;
	                break;
	
	            case 'Џ':
	            case 'џ':
	                textIndex = 125;
	                break;
	
	            case 'А':
	            case 'а':
	                textIndex = 126;
	                break;
	
	            case 'Б':
	            case 'б':
	                textIndex = 127;
	                break;
	
	            case 'В':
	            case 'в':
	                textIndex = 128;
	                break;
	
	            case 'Г':
	            case 'г':
	                textIndex = 129;
	                break;
	
	            case 'Д':
	            case 'д':
	                textIndex = 130;
	                break;
	
	            case 'Е':
	            case 'е':
	                textIndex = 131;
	                break;
	
	            case 'Ж':
	            case 'ж':
	                textIndex = 132;
	                break;
	
	            case 'З':
	            case 'з':
	                textIndex = 133;
	                break;
	
	            case 'И':
	            case 'и':
	                textIndex = 134;
	                break;
	
	            case 'Й':
	            case 'й':
	                textIndex = 135;
	                break;
	
	            case 'К':
	            case 'к':
	                textIndex = 136;
	                break;
	
	            case 'Л':
	            case 'л':
	                textIndex = 137;
	                break;
	
	            case 'М':
	            case 'м':
	                textIndex = 138;
	                break;
	
	            case 'Н':
	            case 'н':
	                textIndex = 139;
	                break;
	
	            case 'О':
	            case 'о':
	                textIndex = 140;
	                break;
	
	            case 'П':
	            case 'п':
	                textIndex = 141;
	                break;
	
	            case 'Р':
	            case 'р':
	                textIndex = 142;
	                break;
	
	            case 'С':
	            case 'с':
	                textIndex = 143;
	                break;
	
	            case 'Т':
	            case 'т':
	                textIndex = 144;
	                break;
	
	            case 'У':
	            case 'у':
	                textIndex = 145;
	                break;
	
	            case 'Ф':
	            case 'ф':
	                textIndex = 146;
	                break;
	
	            case 'Х':
	            case 'х':
	                textIndex = 147;
	                break;
	
	            case 'Ц':
	            case 'ц':
	                textIndex = 148;
	                break;
	
	            case 'Ч':
	            case 'ч':
	                textIndex = 149;
	                break;
	
	            case 'Ш':
	            case 'ш':
	                textIndex = 150;
	                break;
	
	            case 'Щ':
	            case 'щ':
	                textIndex = 151;
	                break;
	
	            case 'Ъ':
	            case 'ъ':
	                textIndex = 152;
	                break;
	
	            case 'Ы':
	            case 'ы':
	                textIndex = 153;
	                break;
	
	            case 'Ь':
	            case 'ь':
	                textIndex = 154;
	                break;
	
	            case 'Э':
	            case 'э':
	                textIndex = 155;
	                break;
	
	            case 'Ю':
	            case 'ю':
	                textIndex = 156;
	                break;
	
	            case 'Я':
	            case 'я':
	                textIndex = 157;
	                break;
	
	            case '…':
	                textIndex = 159;
	                break;
	
	            default:
	                textIndex = -1;
	                break;
	        }
	        return textIndex;
	    }
	
	    /// <summary>
	    /// Index table for DrawLCText. Uppercase A-Z are 0-25 and lowercase a-z are 64-89, so each
	    /// case has its own glyph. Digits and punctuation keep the comic table's cells from 26 on.
	    /// Characters not listed, including accented letters other than ç and ã, return -1.
	    /// </summary>
	    private static int getLCTextIndex(char c)
	    {
	        int textIndex;
	
	        switch (c)
	        {
	            case '«':
	                textIndex = 94;
	                break;
	
	            case '»':
	                textIndex = 95;
	                break;
	
	            case 'ç':
	                textIndex = 94;
	                break;
	
	            case 'ã':
	                textIndex = 95;
	                break;
	
	            case 'A':
	                textIndex = 0;
	                break;
	
	            case 'B':
	                textIndex = 1;
	                break;
	
	            case 'C':
	                textIndex = 2;
	                break;
	
	            case 'D':
	                textIndex = 3;
	                break;
	
	            case 'E':
	                textIndex = 4;
	                break;
	
	            case 'F':
	                textIndex = 5;
	                break;
	
	            case 'G':
	                textIndex = 6;
	                break;
	
	            case 'H':
	                textIndex = 7;
	                break;
	
	            case 'I':
	                textIndex = 8;
	                break;
	
	            case 'J':
	                textIndex = 9;
	                break;
	
	            case 'K':
	                textIndex = 10;
	                break;
	
	            case 'L':
	                textIndex = 11;
	                break;
	
	            case 'M':
	                textIndex = 12;
	                break;
	
	            case 'N':
	                textIndex = 13;
	                break;
	
	            case 'O':
	                textIndex = 14;
	                break;
	
	            case 'P':
	                textIndex = 15;
	                break;
	
	            case 'Q':
	                textIndex = 16;
	                break;
	
	            case 'R':
	                textIndex = 17;
	                break;
	
	            case 'S':
	                textIndex = 18;
	                break;
	
	            case 'T':
	                textIndex = 19;
	                break;
	
	            case 'U':
	                textIndex = 20;
	                break;
	
	            case 'V':
	                textIndex = 21;
	                break;
	
	            case 'W':
	                textIndex = 22;
	                break;
	
	            case 'X':
	                textIndex = 23;
	                break;
	
	            case 'Y':
	                textIndex = 24;
	                break;
	
	            case 'Z':
	                textIndex = 25;
	                break;
	
	            // Lowercase starts at 64, which is row 8 of page 0.
	            case 'a':
	                textIndex = 64;
	                break;
	
	            case 'b':
	                textIndex = 65;
	                break;
	
	            case 'c':
	                textIndex = 66;
	                break;
	
	            case 'd':
	                textIndex = 67;
	                break;
	
	            case 'e':
	                textIndex = 68;
	                break;
	
	            case 'f':
	                textIndex = 69;
	                break;
	
	            case 'g':
	                textIndex = 70;
	                break;
	
	            case 'h':
	                textIndex = 71;
	                break;
	
	            case 'i':
	                textIndex = 72;
	                break;
	
	            case 'j':
	                textIndex = 73;
	                break;
	
	            case 'k':
	                textIndex = 74;
	                break;
	
	            case 'l':
	                textIndex = 75;
	                break;
	
	            case 'm':
	                textIndex = 76;
	                break;
	
	            case 'n':
	                textIndex = 77;
	                break;
	
	            case 'o':
	                textIndex = 78;
	                break;
	
	            case 'p':
	                textIndex = 79;
	                break;
	
	            case 'q':
	                textIndex = 80;
	                break;
	
	            case 'r':
	                textIndex = 81;
	                break;
	
	            case 's':
	                textIndex = 82;
	                break;
	
	            case 't':
	                textIndex = 83;
	                break;
	
	            case 'u':
	                textIndex = 84;
	                break;
	
	            case 'v':
	                textIndex = 85;
	                break;
	
	            case 'w':
	                textIndex = 86;
	                break;
	
	            case 'x':
	                textIndex = 87;
	                break;
	
	            case 'y':
	                textIndex = 88;
	                break;
	
	            case 'z':
	                textIndex = 89;
	                break;
	
	            case '0':
	                textIndex = 26;
	                break;
	
	            case '1':
	                textIndex = 27;
	                break;
	
	            case '2':
	                textIndex = 28;
	                break;
	
	            case '3':
	                textIndex = 29;
	                break;
	
	            case '4':
	                textIndex = 30;
	                break;
	
	            case '5':
	                textIndex = 31;
	                break;
	
	            case '6':
	                textIndex = 32;
	                break;
	
	            case '7':
	                textIndex = 33;
	                break;
	
	            case '8':
	                textIndex = 34;
	                break;
	
	            case '9':
	                textIndex = 35;
	                break;
	
	
	            case '!':
	                textIndex = 36;
	                break;
	
	            case '@':
	                textIndex = 37;
	                break;
	
	            case '#':
	                textIndex = 38;
	                break;
	
	            case '$':
	                textIndex = 39;
	                break;
	
	            case '%':
	                textIndex = 40;
	                break;
	
	            case '/':
	                textIndex = 41;
	                break;
	
	            case '\\':
	                textIndex = 41;
	                break;
	
	            case '&':
	                textIndex = 63;
	                break;
	
	            case '*':
	                textIndex = 43;
	                break;
	
	            case '(':
	                textIndex = 44;
	                break;
	
	            case ')':
	                textIndex = 45;
	                break;
	
	            case '-':
	                textIndex = 46;
	                break;

	
	            case '+':
	                textIndex = 47;
	                break;
	
	            case '=':
	                textIndex = 48;
	                break;
	
	            case ',':
	                textIndex = 49;
	                break;
	
	            case '.':
	                textIndex = 50;
	                break;
	
	            case ';':
	                textIndex = 51;
	                break;
	
	            case ':':
	                textIndex = 52;
	                break;
	
	            case '\"':
	                textIndex = 53;
	                break;
	
	            case '\'':
	                textIndex = 54;
	                break;
	
	            case '?':
	                textIndex = 55;
	                break;
	
	            case '_':
	                textIndex = 56;
	                break;
	
	            case '~':
	                textIndex = 57;
	                break;
	
	            case '}':
	                textIndex = 58;
	                break;
	
	            case '[':
	                textIndex = 59;
	                break;
	
	            case ']':
	                textIndex = 60;
	                break;
	
	            case '|':
	                textIndex = 61;
	                break;
	
	            case '{':
	                textIndex = 62;
	                break;
	
	
	            default:
	                textIndex = -1;
	                break;
	        }
	
	        return textIndex;
	    }
	
	    /// <summary>
	    /// Unscaled advance for the comic font, 17 for anything unlisted. GetStringSpace, the comic
	    /// draw paths and DrawScore all read it, so changing a width moves both measurement and
	    /// layout. Example: "mix" gives 20 + 7 + 17 = 44.
	    /// </summary>
	    private static float getCTextSpace(char c)
	    {
	        float advanceX;
	        switch (c)
	        {
	            case ' ':
	                advanceX = 8;
	                break;
	
	            case 'i':
	                advanceX = 7;
	                break;
	
	            case '\'':
	                advanceX = 3;
	                break;
	
	            case '(':
	                advanceX = 9;
	                break;
	
	            case ',':
	            case '.':
	            case ':':
	                advanceX = 8;
	                break;
	
	            case '!':
	            case '1':
	            case 'I':
	            case '¡':
	            case 'ì':
	            case 'í':
	            case 'î':
	            case 'ï':
	                advanceX = 10;
	                break;
	
	            // 'w' uses JPN_CHAR_BLOCK as a plain 24, so that constant sets this width too.
	            case 'w':
	                advanceX = JPN_CHAR_BLOCK;
	                break;
	
	            case 'm':
	                advanceX = 20;
	                break;
	
	            case 'O':
	            case 'o':
	            case 'Æ':
	            case 'æ':
	            case 'ò':
	            case 'ó':
	            case 'ô':
	            case 'õ':
	            case 'ö':
	            case 'Œ':
	            case 'œ':
	                advanceX = 22;
	                break;
	
	            case 'q':
	                advanceX = 20;
	                break;
	
	            case 'y':
	                advanceX = 12;
	                break;
	
	            case 'u':
	            case 'v':
	                advanceX = 15;
	                break;
	
	            case 'h':
	                advanceX = 18;
	                break;
	
	            case '_':
	                advanceX = 28;
	                break;
	
	            case 'g':
	                advanceX = 20;
	                break;
	
	            case '}':
	                advanceX = 25;
	                break;
	
	            case '~':
	                advanceX = 28;
	                break;
	
	            // Cyrillic widths: wide letters get 22 or 25, the І and Ї forms get 10, and all
	            // others fall to 17.
	            case 'Ђ':
	            case 'ђ':
	                advanceX = 22;
	                break;
	
	            case 'І':
	            case 'і':
	                advanceX = 10;
	                break;
	
	            case 'Ї':
	            case 'ї':
	                advanceX = 10;
	                break;
	
	            case 'Љ':
	            case 'љ':
	                advanceX = 25;
	                break;
	
	            case 'Њ':
	            case 'њ':
	                advanceX = 22;
	                break;
	
	            case 'Ћ':
	            case 'ћ':
	                advanceX = 22;
	                break;
	
	            case 'Д':
	            case 'д':
	                advanceX = 22;
	                break;
	
	            case 'Ж':
	            case 'ж':
	                advanceX = 22;
	                break;
	
	            case 'Л':
	            case 'л':
	                advanceX = 22;
	                break;
	
	            case 'О':
	            case 'о':
	                advanceX = 22;
	                break;
	
	            case 'Ш':
	            case 'ш':
	                advanceX = 22;
	                break;
	
	            case 'Щ':
	            case 'щ':
	                advanceX = 22;
	                break;
	
	            case 'Ю':
	            case 'ю':
	                advanceX = 22;
	                break;

	            default:
	                advanceX = 17;
	                break;
	        }
	
	        return advanceX;
	    }

        /// <summary>
        /// Advance table for DrawLCText, with a default of 17. It adds entries the comic table
        /// lacks, such as 32 for '&lt;' and '&gt;' and 36 for brackets, braces and '|'. It gives
        /// 'i' 10, where the comic table gives 7.
        /// </summary>
        private static float getLCTextSpace(char c)
        {
            float advanceX;
            switch (c)
            {
                case ' ':
                    advanceX = 8;
                    break;

                case 'i':
                    advanceX = 10;
                    break;

                case '\'':
                    advanceX = 3;
                    break;

                case 'I':
                    advanceX = 7;
                    break;

                case ',':
                case '.':
                case ':':
                    advanceX = 8;
                    break;

                case '1':
                case '!':
                    advanceX = 10;
                    break;

                case 'W':
                    advanceX = JPN_CHAR_BLOCK;
                    break;

                case 'M':
                    advanceX = 20;
                    break;

                case 'O':
                    advanceX = 22;
                    break;

                case 'Q':
                    advanceX = 20;
                    break;

                case 'Y':
                    advanceX = 12;
                    break;

                case 'U':
                case 'V':
                    advanceX = 15;
                    break;

                case 'H':
                    advanceX = 18;
                    break;

                case '<':
                case '>':
                    advanceX = 32;
                    break;

                case 'ã':
                case 'ç':
                    advanceX = 16;
                    break;

                case 'r':
                case 's':
                    advanceX = 14;
                    break;

                case 'l':
                    advanceX = 10;
                    break;

                case 'm':
                    advanceX = 20;
                    break;

                case '_':
                    advanceX = 28;
                    break;

                case '~':
                    advanceX = 28;
                    break;

                case '}':
                    advanceX = 25;
                    break;

                case '[':
                case ']':
                case '{':
                case '|':
                    advanceX = 36;
                    break;

                default:
                    advanceX = 17;
                    break;
            }

            return advanceX;
        }
	
	    /// <summary>
	    /// Index table for the spooky atlas, -1 when unlisted. Most letters share a cell for both
	    /// cases, but 'E' uses 47 instead of 4, and 'I' shares 27 with the digit 1. Punctuation
	    /// uses 36-49, different cells from the comic table. Accented letters use 50-92, running
	    /// onto the second 64-cell page.
	    /// </summary>
	    private static int getJTextIndex(char c)
	    {
	        int textIndex;
	
	        switch (c)
	        {
	            case 'A':
	            case 'a':
	                textIndex = 0;
	                break;
	
	            case 'B':
	            case 'b':
	                textIndex = 1;
	                break;
	
	            case 'C':
	            case 'c':
	                textIndex = 2;
	                break;
	
	            case 'D':
	            case 'd':
	                textIndex = 3;
	                break;
	
	            case 'e':
	                textIndex = 4;
	                break;

	            case 'E':
	                textIndex = 47;
	                break;
	
	            case 'F':
	            case 'f':
	                textIndex = 5;
	                break;
	
	            case 'G':
	            case 'g':
	                textIndex = 6;
	                break;
	
	            case 'H':
	            case 'h':
	                textIndex = 7;
	                break;
	
	            case 'i':
	                textIndex = 8;
	                break;

	            case 'I':
	                textIndex = 27;
	                break;
	
	            case 'J':
	            case 'j':
	                textIndex = 9;
	                break;
	
	            case 'K':
	            case 'k':
	                textIndex = 10;
	                break;
	
	            case 'L':
	            case 'l':
	                textIndex = 11;
	                break;
	
	            case 'M':
	            case 'm':
	                textIndex = 12;
	                break;
	
	            case 'N':
	            case 'n':
	                textIndex = 13;
	                break;
	
	            case 'O':
	            case 'o':
	                textIndex = 14;
	                break;
	
	            case 'P':
	            case 'p':
	                textIndex = 15;
	                break;
	
	            case 'Q':
	            case 'q':
	                textIndex = 16;
	                break;
	
	            case 'R':
	            case 'r':
	                textIndex = 17;
	                break;
	
	            case 'S':
	            case 's':
	                textIndex = 18;
	                break;
	
	            case 'T':
	            case 't':
	                textIndex = 19;
	                break;
	
	            case 'U':
	            case 'u':
	                textIndex = 20;
	                break;
	
	            case 'V':
	            case 'v':
	                textIndex = 21;
	                break;
	
	            case 'W':
	            case 'w':
	                textIndex = 22;
	                break;
	
	            case 'X':
	            case 'x':
	                textIndex = 23;
	                break;
	
	            case 'Y':
	            case 'y':
	                textIndex = 24;
	                break;
	
	            case 'Z':
	            case 'z':
	                textIndex = 25;
	                break;
	
	            case '0':
	                textIndex = 26;
	                break;
	
	            case '1':
	                textIndex = 27;
	                break;
	
	            case '2':
	                textIndex = 28;
	                break;
	
	            case '3':
	                textIndex = 29;
	                break;
	
	            case '4':
	                textIndex = 30;
	                break;
	
	            case '5':
	                textIndex = 31;
	                break;
	
	            case '6':
	                textIndex = 32;
	                break;
	
	            case '7':
	                textIndex = 33;
	                break;
	
	            case '8':
	                textIndex = 34;
	                break;
	
	            case '9':
	                textIndex = 35;
	                break;
	
	            case '.':
	                textIndex = 36;
	                break;
	
	            case ',':
	                textIndex = 37;
	                break;
	
	            case '!':
	                textIndex = 38;
	                break;
	
	            case ':':
	                textIndex = 39;
	                break;
	
	            case '-':
	                textIndex = 40;
	                break;
	
	            case '+':
	                textIndex = 41;
	                break;
	
	            case '\'':
	                textIndex = 42;
	                break;
	
	            case '%':
	                textIndex = 43;
	                break;
	
	            case '}':
	                textIndex = 44;
	                break;
	
	            case '(':
	                textIndex = 45;
	                break;
	
	            case ')':
	                textIndex = 46;
	                break;
	
	            case '?':
	                textIndex = 48;
	                break;
	
	            case '&':
	                textIndex = 49;
	                break;
	
	            case 'Æ':
	            case 'æ':
	                textIndex = 92;
	                break;

                case 'Œ':
	            case 'œ':
	                textIndex = 91;
	                break;

                case '¡':
	                textIndex = 90;
	                break;

	            // 'î' at 63 is the last cell of page 0, and 'ï' at 64 is the first of page 1,
	            // source (512, 0).
	            case 'à':
	                textIndex = 50;
	                break;
	
	            case 'á':
	                textIndex = 51;
	                break;
	
	            case 'ã':
	                textIndex = 52;
	                break;

	            case 'â':
	                textIndex = 53;
	                break;

	            case 'ä':
	                textIndex = 54;
	                break;
	
	            case 'è':
	                textIndex = 55;
	                break;
	
	            case 'é':
	                textIndex = 56;
	                break;

                case 'ê':
                    textIndex = 58;
                    break;
                
	            case 'ë':
	                textIndex = 59;
	                break;
	
	            case 'ì':
	                textIndex = 60;
	                break;
	
	            case 'í':
	                textIndex = 61;
	                break;

	            case 'î':
	                textIndex = 63;
	                break;
	
	            case 'ï':
	                textIndex = 64;
	                break;

	            case 'ç':
	                textIndex = 77;
	                break;

	            case 'ñ':
	                textIndex = 78;
	                break;

	            case 'ò':
	                textIndex = 65;
	                break;
	
	            case 'ó':
	                textIndex = 66;
	                break;

	            case 'ô':
	                textIndex = 68;
	                break;
	
	            case 'õ':
	                textIndex = 67;
	                break;
	
	            case 'ö':
	                textIndex = 69;
	                break;
	
	            case 'ù':
	                textIndex = 70;
	                break;
	
	            case 'ú':
	                textIndex = 71;
	                break;
	
	            case 'û':
	                textIndex = 73;
	                break;
	
	            case 'ü':
	                textIndex = 74;
	                break;
	
	            case 'ý':
	                textIndex = 75;
	                break;
	
	            case 'ÿ':
                    textIndex = 76;
	                break;
	
	            case '¿':
	                textIndex = 79;
	                break;

	            case 'ß':
	                textIndex = 80;
	                break;
	
	            case 'Ą':
	            case 'ą':
	                textIndex = 81;
	                break;

	            case 'Ę':
	            case 'ę':
	                textIndex = 82;
	                break;

	            case 'Ó':
	                textIndex = 83;
	                break;

	            case 'Ć':
	            case 'ć':
	                textIndex = 84;
	                break;

	            case 'Ł':
	            case 'ł':
	                textIndex = 85;
	                break;
	
	            case 'Ń':
	            case 'ń':
	                textIndex = 86;
	                break;
	
	            case 'Ś':
	            case 'ś':
	                textIndex = 87;
	                break;
	
	            case 'Ź':
	            case 'ź':
	                textIndex = 88;
	                break;
	
	            case 'Ż':
	            case 'ż':
	                textIndex = 89;
	                break;
	
	            default:
	                textIndex = -1;
	                break;
	        }
	
	        return textIndex;
	    }
	
	    /// <summary>
	    /// Advance table for the J font, with a default of 17. GetJStringSpace and DrawJText both
	    /// use it, for measuring, justification and stepping the pen. Example: "room" gives 14 + 14
	    /// + 14 + 22 = 64.
	    /// </summary>
	    private static float getJTextSpace(char c)
	    {
	        float advanceX;
	        switch (c)
	        {
	            case 'i':
	            case '!':
	            case '(':
	            case ')':
	            case '1':
	                advanceX = 10;
	                break;
	
	            case '\'':
	            case ',':
	            case '.':
	            case ':':
	                advanceX = 8;
	                break;
	
	            case 'o':
	            case '%':
	                advanceX = 14;
	                break;
	
	            case 'm':
	                advanceX = 22;
	                break;
	
	            case 'u':
	                advanceX = 20;
	                break;

	            // '^' and '}' get the widest advance in this table, 32.
	            case '^':
	                advanceX = 32;
	                break;

                case 'r':
	                advanceX = 14;
	                break;

                case '}':
	                advanceX = 32;
	                break;
	
	            default:
	                advanceX = 17;
	                break;
	        }
	
	        return advanceX;
	    }
	}
}
