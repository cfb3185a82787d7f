/*
 * Stores one glow's position, colour, size and brightness through Init. On each Draw it adjusts
 * these from global state: map theme, lift progress, prison alert, zoom, difficulty and red-light
 * level. The result is drawn as a 128-pixel sprite from the sprite sheet, centred on its location
 * and rotated according to its X position. exists stays false until Init runs.
 */
using IxdaRo.maps;
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ThemeType = IxdaRo.maps.Themes.ThemeType;

namespace IxdaRo.gameRender
{
    /// <summary>
    /// Draws a glow sprite whose tint, size and brightness depend on the current map theme and state.
    /// </summary>
    public class PostGlow
    {
        float r;
        float g;
        float b;
        float mag;
        float brite;
        Vector2 loc;
        float bursts;

        public PostGlow()
        {
            this.exists = false;
        }
        public bool exists;

        public void Init(Vector2 loc, float r, float g, float b, float mag, float brite, float bursts)
        {
            this.loc = loc;
            this.r = r;
            this.g = g;
            this.b = b;
            this.mag = mag;
            this.brite = brite;
            this.bursts = bursts;
            this.exists = true;
        }

        public void Draw(SpriteBatch spriteBatch, Texture2D spritesTex)
        {
            float mag = this.mag;

            float brite = this.brite;


            if (Game1.gameMap.theme.theme == ThemeType.Lift) //fade out when the lift gets going
            {
                // Trace: with the lift off or liftFrame at 5 or below, lbrite stays 1, and after
                // the +1 size and brightness are doubled. Past liftFrame 30, lbrite is 0 and
                // becomes 1, which leaves them unchanged.
                float lbrite = 1;

                if (Game1.gameMap.liftOn && Game1.gameMap.liftFrame > 5)
                {
                    if (Game1.gameMap.liftFrame > 30)
                    {
                        lbrite = 0;
                    }
                    else
                    {
                        lbrite *= (30 - Game1.gameMap.liftFrame) / 25;
                    }	
                }
                lbrite = lbrite + 1;

                mag *= lbrite;
                brite *= lbrite;

            }

            if (Game1.gameMap.theme.theme == ThemeType.Prison && Game1.gameMap.alert)
            {
                mag *= 1.5f;
                brite *= 2.0f;
            }

            // The Aquarium, Dark and Elite themes tint the glow by scaling single colour channels;
            // for example, Dark keeps red and cuts green and blue to a quarter.
            if (Game1.gameMap.theme.theme == ThemeType.Aquarium)
            {
                this.g *= 1.2f;
                this.b *= 1.5f;
            }

            if (Game1.gameMap.theme.theme == ThemeType.Dark)
            {
                this.g *= 0.25f;
                this.b *= 0.25f;
            }


            if (Game1.gameMap.theme.theme == ThemeType.EliteLobby || Game1.gameMap.theme.theme == ThemeType.Elite)
            {
                this.r *= 0.5f;
                this.g *= 0.75f;
            }


            if (ScrollManager.zoom < 1.8f)
            {
                // Below zoom 1.8, size follows the first cannedDepth entry relative to 1.5: a
                // depth of 1.5 leaves it unchanged, and 0.75 halves it.
                float mut = ScrollManager.cannedDepth[0] / 1.5f;
                mag *= mut;
            }

            if (player.GameSettings.difficulty == player.GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                this.r *= 0.1f;
                this.g *= 0.1f;
                brite *= 1.5f;
            }

            if (Game1.gameMap.redLightval > 0)
            {
                if (Game1.gameMap.beadTheme != GameMap.BeadTheme.Contrast)
                {
                    // Each unit of red light moves 0.25 from green and blue into red. At
                    // redLightval 2, r gains 0.5 and g and b each lose 0.5. The Contrast bead
                    // theme gets no tint.
                    this.r += Game1.gameMap.redLightval*0.25f;
                    this.g -= Game1.gameMap.redLightval*0.25f;
                    this.b -= Game1.gameMap.redLightval*0.25f;
                }
               
            }


            // Nothing is drawn unless the final size is positive.
            if (mag > 0)
            {
                // Uses the 128x128 tile at (320, 704), with origin (64, 64) to centre it on loc,
                // rotation loc.X/550 radians, scale mag*2 and layer depth 1.
                spriteBatch.Draw(spritesTex, loc, new Rectangle(320, 704, 128, 128), new Color(new Vector4(this.r, this.g, this.b, brite)), loc.X * 1f/550, new Vector2(64, 64), mag * 2, SpriteEffects.None, 1);
            }


        }
    }
}
