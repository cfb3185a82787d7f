using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.gameRender.bloom
{
    /// <summary>
    /// The bloom pass at the end of GameRender.DrawAll: the bright parts of the finished map frame
    /// are taken into a half size target, blurred across and down, and laid back over the frame
    /// as it is drawn to its destination (the screen, the aux target for the burst pass, or an eye's 3D target).
    /// How strong and how wide the bloom is comes from the theme's settings in GameRender.bloomRender,
    /// the red of dying from GameRender.redVal.
    /// </summary>
    public class BloomComponent
    {
        GraphicsDevice device;
        SpriteBatch spriteBatch;

        Effect extractEffect;
        Effect blurEffect;
        Effect combineEffect;

        RenderTarget2D[] bloomTarg;

        /// <summary>
        /// How bright a pixel must be to bloom (0..1).
        /// </summary>
        public float threshold = 0.25f;

        public BloomComponent(GraphicsDevice device, ContentManager Content)
        {
            this.device = device;
            spriteBatch = new SpriteBatch(device);

            extractEffect = Content.Load<Effect>("fx/bloomextract");
            blurEffect = Content.Load<Effect>("fx/bloomblur");
            combineEffect = Content.Load<Effect>("fx/bloomcombine");

            CreateTargs(device);
        }

        /// <summary>
        /// (Re)creates the half size targets for the screen size; Game1.CreateTargs calls it when the size changes.
        /// </summary>
        public void CreateTargs(GraphicsDevice device)
        {
            this.device = device;

            // Old targets are disposed before they are replaced; on the first call there are none.
            if (bloomTarg != null)
            {
                for (int i = 0; i < bloomTarg.Length; i++)
                    bloomTarg[i].Dispose();
            }

            // Half the screen in each axis, e.g. 1280 by 720 gives 640 by 360.
            int w = (int)ScrollManager.screenSize.X / 2;
            int h = (int)ScrollManager.screenSize.Y / 2;

            bloomTarg = new RenderTarget2D[2];
            for (int i = 0; i < bloomTarg.Length; i++)
                bloomTarg[i] = new RenderTarget2D(device, w, h);
        }

        /// <summary>
        /// Draws the map frame in source with its bloom into dest (null is the screen), and leaves dest set.
        /// </summary>
        public void Draw(RenderTarget2D dest, RenderTarget2D source)
        {
            Rectangle half = new Rectangle(0, 0, bloomTarg[0].Width, bloomTarg[0].Height);
            float spread = GameRender.bloomRender.val;

            // bright parts, at half size
            device.SetRenderTarget(bloomTarg[0]);
            extractEffect.Parameters["threshold"].SetValue(threshold);
            Pass(extractEffect, source, half);

            // blur across
            device.SetRenderTarget(bloomTarg[1]);
            // Two targets take turns because a pass cannot read the target it is writing to.
            blurEffect.Parameters["offset"].SetValue(new Vector2(spread, 0));
            Pass(blurEffect, bloomTarg[0], half);

            // blur down, the same distance in pixels
            device.SetRenderTarget(bloomTarg[0]);
            // At 1280 by 720 with spread 0.01, the down offset is 0.0178, and both offsets come to
            // about 6.4 pixels in the 640 by 360 target.
            blurEffect.Parameters["offset"].SetValue(new Vector2(0, spread * ScrollManager.screenSize.X / ScrollManager.screenSize.Y));
            Pass(blurEffect, bloomTarg[1], half);

            // the frame with its bloom (texture 1) laid over it
            device.SetRenderTarget(dest);
            combineEffect.Parameters["bloomIntensity"].SetValue(GameRender.bloomRender.alpha);
            combineEffect.Parameters["bloomSat"].SetValue(GameRender.bloomRender.sat);
            combineEffect.Parameters["red"].SetValue(GameRender.redVal);

            // Set after dest is bound, since bloomTarg[0] cannot be sampled while it is the render
            // target.
            device.Textures[1] = bloomTarg[0];
            device.SamplerStates[1] = SamplerState.LinearClamp;
            Pass(combineEffect, source, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y));
            // Unbound so that bloomTarg[0] is no longer a texture when the next Draw sets it as
            // the render target.
            device.Textures[1] = null;
        }

        private void Pass(Effect effect, Texture2D tex, Rectangle rect)
        {
            // Immediate mode applies the effect with the parameters just set, and Opaque makes
            // each pass replace the target's contents.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque, SamplerState.LinearClamp,
                DepthStencilState.None, RasterizerState.CullNone, effect);
            spriteBatch.Draw(tex, rect, Color.White);
            spriteBatch.End();
        }
    }
}
