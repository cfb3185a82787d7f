using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using IxdaRo.maps;
using director;

namespace IxdaRo.gameRender
{
    /// <summary>
    /// Composites the back layers that GameRender drew into the bg refraction target (walls in green,
    /// the refracting scanline segments in red, the clear in blue) over the background.
    /// </summary>
    class BGRefractCompositor
    {
        Effect bgRefractEffect;

        public BGRefractCompositor(ContentManager Content)
        {
            bgRefractEffect = Content.Load<Effect>("fx/bgrefract");
        }

        internal void Draw(RenderTarget2D bgRefractTarg, SpriteBatch sprite)
        {
            // The tint comes from layer 1 of the current map. Only its r, g and b reach the
            // shader, and alpha is dropped.
            Vector4 layerColor =
                Game1.gameMap.CurMap().layer[1].color.ToVector4();

            bgRefractEffect.Parameters["r"].SetValue(layerColor.X);
            bgRefractEffect.Parameters["g"].SetValue(layerColor.Y);
            bgRefractEffect.Parameters["b"].SetValue(layerColor.Z);
            // tvFrame is the shader's animation time.
            bgRefractEffect.Parameters["frame"].SetValue(Game1.gameMap.tvFrame);

            // Begin and End must enclose the draw so that it uses the effect.
            SpriteTools.BeginAlpha(bgRefractEffect);
            // The target is stretched to the full screen, whatever its own size.
            sprite.Draw(bgRefractTarg,
                new Rectangle(
                    0,
                    0,
                    (int)ScrollManager.screenSize.X,
                    (int)ScrollManager.screenSize.Y),
                Color.White);

            SpriteTools.End();
        }
    }
}
