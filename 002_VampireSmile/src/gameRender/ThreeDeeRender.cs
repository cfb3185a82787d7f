/*
 * Combines two render targets through the fx/threedee effect: targ2 is bound to texture slot 1 for
 * the shader while targ1 is drawn additively over the full screen.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using IxdaRo.maps;
using IxdaRo.director;

namespace IxdaRo.gameRender
{
    class ThreeDeeRender
    {
        Effect threeDeeEffect;
        EffectPass pass;

        public ThreeDeeRender(ContentManager Content)
        {
            threeDeeEffect = Content.Load<Effect>("fx/threedee");
        }

        internal void Draw(GraphicsDeviceManager dev, RenderTarget2D targ1, RenderTarget2D targ2, SpriteBatch sprite)
        {
            dev.GraphicsDevice.Textures[1] = targ2;

            SpriteTools.BeginAdditive(threeDeeEffect);
            sprite.Draw(targ1, new Rectangle(0, 0, (int)global::director.ScrollManager.screenSize.X, (int)global::director.ScrollManager.screenSize.Y), Color.White);
            SpriteTools.End();

            // Unbinding the slot keeps targ2 from staying attached to the device after this pass.
            dev.GraphicsDevice.Textures[1] = null;
        }
    }
}
