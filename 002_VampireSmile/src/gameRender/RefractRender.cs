/*
 * Renders a layered image into Game1.refractTarg by drawing, with additive blending over black,
 * squirt-gun gib sprays, camsplats, refract sprites, swishes, characters whose thermop is above
 * zero, and a tiled water band when the map has water. Every draw sits inside one BeginAdditive
 * and End pair.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace IxdaRo.gameRender
{
    public class RefractRender
    {
        public void Prepare(SpriteBatch sprite, GraphicsDeviceManager dev, int threedee)
        {
            dev.GraphicsDevice.SetRenderTarget(Game1.refractTarg);

            // Clearing to black gives additive draws a zero base, so untouched pixels stay black.
            dev.GraphicsDevice.Clear(Color.Black);
            SpriteTools.BeginAdditive();
            for (int i = 0; i < Game1.character.Length; i++)
            {
                if (Game1.character[i].exists)
                {
                    if (Game1.character[i].charAnim.charTrigs.hasGibSpray && Game1.character[i].charAnim.charTrigs.sprayType == IxdaRo.chars.CharTrigs.SprayType.SquirtGun)
                    {
                        Game1.character[i].charAnim.charTrigs.DrawSquirtGun(sprite, true);
                    }
                }

            }
            Game1.spriteMan.DrawCamsplats(sprite, threedee);
            Game1.spriteMan.DrawRefract(sprite);
            IxdaRo.chars.CharSwishes.Draw(sprite);
            for (int i = 0; i < Game1.character.Length; i++)
            {
                if (Game1.character[i].exists)
                {
                    if (Game1.character[i].charUpdate.thermop > 0)
                    {
                        // Only characters with a positive thermop reach this layer.
                        Game1.character[i].Draw(sprite, false);
                    }
                }
            }

            
            if (Game1.gameMap.water) 
            {
                Vector2 waterLoc = global::director.ScrollManager.GetScreenLoc(new Vector2(0, Game1.gameMap.waterLev), 1);
                // The first water frame copies waterTarg into waterTargTex once; the flag stops
                // later frames from reassigning it.
                if (!Game1.waterReady)
                {
                    Game1.waterTargTex = Game1.waterTarg;
                    Game1.waterReady = true;
                }
                // For a 1280-wide screen, 1280 / 427 = 2, plus 1 gives 3 columns covering 1281
                // pixels.
                int xx = (int)global::director.ScrollManager.screenSize.X / 427 + 1;
                for (int i = 0; i < xx; i++)
                {
                    // Three 150-high rows cover 450 pixels from the water line down, drawn with
                    // only the green channel.
                    for(int j = 0; j < 3; j++)
                        sprite.Draw(Game1.waterTargTex, new Rectangle(i*427,(int)waterLoc.Y+j*150,427,150), new Color(0f,1f,0f,1f));
                }
            }
            SpriteTools.End();
        }
    }
}
