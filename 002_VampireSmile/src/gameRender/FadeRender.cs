/*
 * Draws the background render target through the fx/fade effect as one alpha-blended full-screen
 * quad. The effect's contrast and brightness come from GameRender's fading-background settings on
 * each call.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using IxdaRo.maps;

namespace IxdaRo.gameRender
{
	class FadeRender
	{
		Effect fadeEffect;
		EffectPass pass;
		Texture2D drawTex;
		public bool readyToDraw = false;

		public FadeRender(ContentManager Content)
		{
			fadeEffect = Content.Load<Effect>("fx/fade");
		}

		public void Draw(SpriteBatch sprite, RenderTarget2D backTarg)
		{
			if (!readyToDraw)
			{
				// The first target passed is bound once and reused on later calls while
				// readyToDraw stays true.
				drawTex = backTarg;
				readyToDraw = true;
			}			

			fadeEffect.Parameters["v"].SetValue(GameRender.fadingBackgroundMode == GameRender.FadingBackgroundMode.MidLevelsHeavy ? 0.01f : 0.01f);			
			fadeEffect.Parameters["contrast"].SetValue(GameRender.fadingBackgroundContrast);
			fadeEffect.Parameters["brite"].SetValue(GameRender.fadingBackgroundBrite);

			SpriteTools.BeginAlpha(fadeEffect);
			sprite.Draw(drawTex, new Rectangle(0, 0, (int)global::director.ScrollManager.screenSize.X, (int)global::director.ScrollManager.screenSize.Y), new Color(1f, 0f, 0f, 1f));
			SpriteTools.End();
		}
	}
}
