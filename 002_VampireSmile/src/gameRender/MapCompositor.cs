/*
 * Draws the rendered map target across the full screen through the fx/map effect, passing it the
 * haze color and amount and three channel values.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using IxdaRo.director;
using IxdaRo.maps;
using director;

namespace IxdaRo.gameRender
{
    class MapCompositor 
    {
        Effect mapEffect;
        EffectPass pass;
        public bool readyToDraw = false;

        Texture2D drawTex;
        public float hazeVal;

        public MapCompositor(ContentManager Content)
        {
            mapEffect = Content.Load<Effect>("fx/map");
        }

        internal void Draw(RenderTarget2D mapTarg, SpriteBatch sprite)
        {
            if(!readyToDraw)
            {
                // Until readyToDraw is set, each call captures the given target. After that, the
                // last captured texture keeps being drawn.
                drawTex = (Texture2D)mapTarg;
            }

            // The haze color comes from layer 2 of the current map.
            Vector4 hazeColor =
                Game1.gameMap.CurMap().layer[2].color.ToVector4();

            mapEffect.Parameters["r"].SetValue(hazeColor.X);
            mapEffect.Parameters["g"].SetValue(hazeColor.Y);
            mapEffect.Parameters["b"].SetValue(hazeColor.Z);
            mapEffect.Parameters["haze"].SetValue(hazeVal);

            // bR starts at 0.4 and rises 0.1 per unit of killVal, capped at 1, so killVal 3 gives
            // 0.7. The Contrast theme forces 0, and CurrentBlood 1 forces 1, checked last so it
            // wins.
            float bVal = 0.4f;
            if (Game1.killManager.killVal > 0f)
            {
                bVal += Game1.killManager.killVal * 0.1f; 
                if (bVal > 1f)
                {
                    bVal = 1f;
                }
            }
            if (Game1.gameMap.beadTheme == GameMap.BeadTheme.Contrast)
            {
                bVal = 0f;
            }
			if (melvelinPort.CurrentBlood == 1) {
				bVal = 1f;
			}

            mapEffect.Parameters["bR"].SetValue(bVal);
            mapEffect.Parameters["bG"].SetValue(1f);
            mapEffect.Parameters["bB"].SetValue(1f);

            SpriteTools.BeginAlpha(mapEffect);
            sprite.Draw(drawTex,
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
