using System.Collections.Generic;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using IxdaRo.director;
using director;

namespace IxdaRo.credits
{
    public class CreditList
    {
        /// <summary>
        /// Pixels scrolled per unit of frame. With 50 pixels per line, one line passes every 0.625
        /// units.
        /// </summary>
        const float CREDIT_SPEED = 80f;

        /// <summary>
        /// Entries in the order added. Their line numbers increase but skip the blank lines.
        /// </summary>
        private List<Credit> credit;
        /// <summary>
        /// Next line number to assign. After the constructor it equals the total number of lines,
        /// blanks included.
        /// </summary>
        int addLine = 0;

        public CreditList()
        {
            credit = new List<Credit>();

            AddCredit(Credit.CreditType.Text, WelnovoText.isabella1);
            AddCredit(Credit.CreditType.Text, WelnovoText.isabella2);
            AddCredit(Credit.CreditType.Text, WelnovoText.isabella3);

            // Eight blank lines separate the intro from the scroll. The first scrolling line is
            // number 11, which starts at y 720 + 550 = 1270 at frame 0 and reaches the top at
            // frame 1270 / 80 = 15.875.
            AddLine();
            AddLine();
            AddLine();
            AddLine();
            AddLine();
            AddLine();
            AddLine();
            AddLine();

            // Each AddCredit call takes exactly one line. Headings, subheadings and plain text
            // differ only in how Draw styles them.
            AddCredit(Credit.CreditType.Heading, WelnovoText.creditsTitle1);
            AddCredit(Credit.CreditType.Heading, WelnovoText.creditsTitle2);
            // A blank line after each group keeps a 100-pixel gap between groups instead of 50.
            AddLine();

            AddCredit(Credit.CreditType.Text, WelnovoText.credits_by);
            AddLine();

            AddCredit(Credit.CreditType.Text, "alan reed");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_ska);
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_leadDishwasher);
            AddCredit(Credit.CreditType.Text, "alan reed");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_mkting);
            AddCredit(Credit.CreditType.Text, "wes hale");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_art);
            AddCredit(Credit.CreditType.Text, "rita vance");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_contribs);
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "pc version");
            AddCredit(Credit.CreditType.Text, "sam \"portwright\" kane");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_voiceWelnovo);
            AddCredit(Credit.CreditType.Text, "june pratt");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_neuromancer);
            AddCredit(Credit.CreditType.Text, "sound works collective");
            AddCredit(Credit.CreditType.Text, "www.soundworks.example");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_named);
            AddCredit(Credit.CreditType.Text, "leo park (leo-bot)");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_special);
            AddCredit(Credit.CreditType.Text, "trophyguide.example");
            AddCredit(Credit.CreditType.Text, "owen marsh");
            AddCredit(Credit.CreditType.Text, "lantern studio");
            AddCredit(Credit.CreditType.Text, "rené voss");
            AddCredit(Credit.CreditType.Text, "ben carver");
            AddCredit(Credit.CreditType.Text, "lena whitfield");
            AddCredit(Credit.CreditType.Text, "kit barlow");
            AddCredit(Credit.CreditType.Text, "hal dunmore");
            AddCredit(Credit.CreditType.Text, "roy ketter");
            AddCredit(Credit.CreditType.Text, "vince amato");
            AddCredit(Credit.CreditType.Text, "paul hart");
            AddCredit(Credit.CreditType.Text, "ivy hart");
            AddCredit(Credit.CreditType.Text, "ann moss");
            AddCredit(Credit.CreditType.Text, "tom moss");
            AddCredit(Credit.CreditType.Text, "nora reed");
            AddCredit(Credit.CreditType.Text, "mom and dad");
            AddCredit(Credit.CreditType.Text, "neko and gato");
            AddCredit(Credit.CreditType.Text, "the xna community");
            AddCredit(Credit.CreditType.Text, "#xna on efnet");
            AddCredit(Credit.CreditType.Text, "god");
            AddLine();

            AddCredit(Credit.CreditType.Heading, "xbox live arcade team");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "producer");
            AddCredit(Credit.CreditType.Text, "gil norton");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "test lead");
            AddCredit(Credit.CreditType.Text, "carl j. wade");
            AddLine();
            
            AddCredit(Credit.CreditType.SubHeading, "release management");
            AddCredit(Credit.CreditType.Text, "dean corwin");
            AddCredit(Credit.CreditType.Text, "reid talbot (vendor)");
            AddLine();
            
            AddCredit(Credit.CreditType.SubHeading, "product planning & business team");
            AddCredit(Credit.CreditType.Text, "faye holm");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "marketing");
            AddCredit(Credit.CreditType.Text, "mina soh");
            AddCredit(Credit.CreditType.Text, "ross fenner (agency)");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "executive producer");
            AddCredit(Credit.CreditType.Text, "glen ashby");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "director, mgs xbla publishing");
            AddCredit(Credit.CreditType.Text, "walt brenner");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "mgs first party central teams");
            AddCredit(Credit.CreditType.Text, "ned fox, test manager");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "vmc test manager");
            AddCredit(Credit.CreditType.Text, "kyle p. dorsey");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "vmc senior test lead");
            AddCredit(Credit.CreditType.Text, "tess avery");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "vmc mat tester");
            AddCredit(Credit.CreditType.Text, "eli crane");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "vmc test lead");
            AddCredit(Credit.CreditType.Text, "jay mercer");
            AddLine();
            
            AddCredit(Credit.CreditType.SubHeading, "vmc testers");
            AddCredit(Credit.CreditType.Text, "dan h. pike");
            AddCredit(Credit.CreditType.Text, "hugo lind");
            AddCredit(Credit.CreditType.Text, "cora bly");
            AddCredit(Credit.CreditType.Text, "morris tate");
            AddCredit(Credit.CreditType.Text, "neil osborn");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "localization");
            AddCredit(Credit.CreditType.Text, "amira sadi");
            AddCredit(Credit.CreditType.Text, "niamh toole");
            AddCredit(Credit.CreditType.Text, "seth barker");
            AddCredit(Credit.CreditType.Text, "kenji arai");
            AddCredit(Credit.CreditType.Text, "takeshi ono");
            AddCredit(Credit.CreditType.Text, "daisuke endo");
            AddCredit(Credit.CreditType.Text, "ryo fujita");
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, "special thanks");
            AddCredit(Credit.CreditType.Text, "colin sato");
            AddCredit(Credit.CreditType.Text, "victor rojas");
            AddLine();



            // Together with the line above, this leaves two blank lines before the closing entry.
            AddLine();

            AddCredit(Credit.CreditType.SubHeading, WelnovoText.credits_thanks);
            AddLine();

            // Trailing blank lines raise GetLines without drawing anything, so the scroll runs on
            // past the last entry.
            AddLine();
            AddLine();
            AddLine();
            AddLine();
            AddLine();
        }

        /// <summary>
        /// Shorthand for the non-menu draw, which also fades the screen in from black.
        /// </summary>
        public void Draw(SpriteBatch sprite, float frame, float uAlpha)
        {
            Draw(sprite, frame, uAlpha, false);
        }
        /// <summary>
        /// frame is the elapsed value that positions and fades everything. uAlpha scales only the
        /// scrolling lines, not the intro block. menu suppresses the black overlay.
        /// </summary>
        public void Draw(SpriteBatch sprite, float frame, float uAlpha, bool menu)
        {
            // The overlay's alpha is 5 - frame, reaching 0 at frame 5. Example: at frame 4.5 it is
            // half opaque.
            if (frame < 5 && !menu)
            {
                float fAlpha = 5f - frame;
                sprite.Draw(Game1.nullTex,
                    new Rectangle(0,0,
                        (int)ScrollManager.screenSize.X,
                        (int)ScrollManager.screenSize.Y),
                    new Color(0f, 0f, 0f, fAlpha));
            }

            foreach (Credit c in credit)
            {
                //3 Lines on top, fade in, out
                if (c.line < 3)
                {
                    // Alpha rises with frame up to 1, holds, then falls from frame 5 as (7 -
                    // frame) / 2. Example: 0.5 at frame 6 and 0 at frame 7, after which the block
                    // is no longer drawn.
                    if (frame < 7)
                    {
                        float cAlpha = 1;
                        if (frame < 1)
                        {
                            cAlpha = frame;
                        }
                        if (frame > 5)
                        {
                            cAlpha = (7-frame) / 2f;
                        }

                        // Both passes draw at the same position, black first and then white
                        // covering it. Intro lines sit 30 pixels apart, starting 30 pixels above
                        // screen center.
                        for (int p = 0; p < 2; p++)
                        {
                            float shade = (p == 0 ? 0 : 1);
                            Vector2 pos = ScrollManager.screenSize / 2
                                + new Vector2(0, -30)
                                + new Vector2(0, c.line * 30);
                            Text.DrawCText(
                                sprite,
                                pos,
                                c.text,
                                new Color(1f * shade, 1f * shade, 1f * shade, cAlpha),
                                0.9f,
                                1,
                                true);
                        }
                    }

                    // Intro lines never take part in the scroll.
                    continue;
                }

                // Scrolling lines fade in over the first unit of frame, capped at 1.
                float tAlpha = frame;
                if (tAlpha > 1)
                {
                    tAlpha = 1;
                }

                Vector2 y = new Vector2(ScrollManager.screenSize.X / 2, 720)
                  - new Vector2(0, frame * CREDIT_SPEED)
                  + new Vector2(0, c.line * 50);

                // Fades over 50 pixels at each edge of a band 720 pixels tall. Example: y 25
                // halves alpha. Above y 0 the factor turns negative, and the tA check below skips
                // the draw.
                if (y.Y < 50)
                {
                    tAlpha *= y.Y / 50f;
                }
                // At the bottom edge, y 695 leaves (720 - 695) / 50 = 0.5 of the alpha. Below y
                // 720 the factor is negative and the line is skipped.
                if (y.Y > 720-50)
                {
                    tAlpha *= (720-y.Y) / 50f;
                }

                for (int p = 0; p < 2; p++)
                {
                    // Pass 0 is a black shadow at 40% alpha at the line's position. Pass 1 is the
                    // lit text drawn 4 pixels up and left of it.
                    Vector2 z = y - new Vector2(4, 4) * p;

                    float shade = (p == 0 ? 0 : 1);
                    float tA = (p == 0 ? tAlpha * 0.4f : tAlpha);
                    tA *= uAlpha;
                    // Skips fully faded passes, including the negative alphas produced by the edge
                    // fades.
                    if (tA <= 0)
                    {
                        continue;
                    }

                    // Headings use DrawJText at scale 1.2 and subheadings use DrawCText at 1, both
                    // tinted (1, 0.8, 0.7). Plain text is white at 0.9.
                    switch (c.type)
                    {
                        case Credit.CreditType.Heading:
                            Text.DrawJText(
                                sprite,
                                z,
                                c.text,
                                new Color(1f * shade, 0.8f * shade, 0.7f * shade, tA),
                                1.2f,
                                1);
                            break;
                        case Credit.CreditType.SubHeading:
                            Text.DrawCText(
                                sprite,
                                z,
                                c.text,
                                new Color(1f * shade, 0.8f * shade, 0.7f * shade, tA),
                                1f,
                                1);
                            break;
                        case Credit.CreditType.Text:
                            Text.DrawCText(
                                sprite,
                                z,
                                c.text,
                                new Color(1f * shade, 1f * shade, 1f * shade, tA),
                                0.9f,
                                1);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Since every line number is below this count, every line has scrolled past the top once
        /// frame exceeds (720 + 50 × GetLines()) / 80.
        /// </summary>
        public int GetLines()
        {
            return addLine;
        }

        /// <summary>
        /// Stamps the entry with the current counter and then advances it, so consecutive calls get
        /// consecutive lines.
        /// </summary>
        void AddCredit(Credit.CreditType type, string text)
        {
            credit.Add(new Credit(new StringBuilder(text), type, addLine));
            addLine++;
        }

        /// <summary>
        /// Skips count lines at once; a count of 0 changes nothing.
        /// </summary>
        void AddLine(int count)
        {
            addLine += count;
        }

        void AddLine()
        {
            addLine++;
        }
    }
}
