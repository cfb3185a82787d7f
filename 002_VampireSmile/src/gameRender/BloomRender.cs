/*
 * Draws a bloom pass over the whole screen from a render target using the fx/bloom effect. Each
 * call sets the effect's value, alpha, saturation and water-line parameters, then draws the target
 * additively once. Extra enlarged, shifted copies follow: three fixed ones plus occasional random
 * bursts on the Asylum theme, or jittered ones while the map's crazy transition runs. When
 * MainPlayer.uberDyingFrame exceeds 1, a second, alpha-blended red pass with the effect's r flag
 * set is drawn on top.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using IxdaRo.maps;
using static IxdaRo.maps.Themes;

namespace IxdaRo.gameRender
{
	class BloomRender
	{
		Effect bloomEffect;
		EffectPass pass;
		Texture2D drawTex;
		public bool readyToDraw = false;
		public bool canDrawFeedback = false;

		public float sat = 0.25f;
		public float val;
		public float alpha;

		public BloomRender(ContentManager Content)
		{
			bloomEffect = Content.Load<Effect>("fx/bloom");
		}

		internal void Draw(RenderTarget2D feedbackTarg, SpriteBatch sprite)
		{
			if (!readyToDraw)
			{
				// Only the first target passed is kept; later calls reuse it while readyToDraw
				// stays true.
				drawTex = feedbackTarg;
				readyToDraw = true;
			}
			
			bloomEffect.Parameters["v"].SetValue(val);
			Rectangle rect = new Rectangle(0, 0, (int)global::director.ScrollManager.screenSize.X, (int)global::director.ScrollManager.screenSize.Y);

			bloomEffect.Parameters["a"].SetValue(alpha);
			// The public sat field is overwritten with 0 on every call, so a value set beforehand
			// never reaches the shader.
			sat = 0;
			bloomEffect.Parameters["sat"].SetValue(sat);
			bloomEffect.Parameters["r"].SetValue(false);

			if (Game1.gameMap.water)
			{
				// The water level is turned into a screen point, raised 70 pixels, and passed to
				// the shader as a fraction of screen height.
				Vector2 waterPt = global::director.ScrollManager.GetScreenLoc(new Vector2(0, Game1.gameMap.waterLev), 1);
				waterPt.Y -= 70;
				bloomEffect.Parameters["waterLev"].SetValue(waterPt.Y / global::director.ScrollManager.screenSize.Y);
			}
			else
			{
				bloomEffect.Parameters["waterLev"].SetValue(0f);
			}

				SpriteTools.BeginAdditive(bloomEffect);
				sprite.Draw(drawTex, rect, new Color(1, 0.15f, 0.7f, 0.3f));
				if (Game1.gameMap.theme.theme == ThemeType.Asylum)
				{
					for (int a = 1; a < 4; a++)
					{
						// Copy a is shifted up and left by (32a, 16a) and enlarged by (72a, 32a).
						// For example, a = 2 gives an offset of (-64, -32) and a size 144 by 64
						// larger than the screen.
						sprite.Draw(drawTex, new Rectangle(-32 * a, -16 * a, (int)global::director.ScrollManager.screenSize.X + 72 * a, (int)global::director.ScrollManager.screenSize.Y + 32 * a), new Color(new Vector4(1, 1, 1, 0.3f)));
					}

					if (Rand.CoinToss(0.1f))
					{
						int k = Rand.GetRandomInt(1, 6);
						for (int a = 0; a < k; a++)
						{
							sprite.Draw(drawTex, new Rectangle(-32 * a, -16 * a, (int)global::director.ScrollManager.screenSize.X + 72 * a, (int)global::director.ScrollManager.screenSize.Y + 32 * a), new Color(new Vector4(1, 1, 1, 0.3f)));
						}
					}
				}
				else
				{
					float f = 0;
					// f is the transition strength: 1 minus the in-frame while the transition in
					// runs, replaced by the out-frame when that is positive. For example, an
					// in-frame of 0.25 gives f = 0.75 and an upper argument of (int)4.5 = 4.
					if (Game1.gameMap.CrazyTransitionInFrame > 0 && Game1.gameMap.CrazyTransitionInFrame < 1f)
					{
						f = 1f - Game1.gameMap.CrazyTransitionInFrame;
					}
					if (Game1.gameMap.CrazyTransitionOutFrame > 0)
					{
						f = Game1.gameMap.CrazyTransitionOutFrame;
					}
					
					if (f > 0)
					{
						int k = Rand.GetRandomInt(1, (int)(6f * f));
						for (int a = 0; a < k; a++)
						{
							float R = Rand.GetRandomInt(-10, 10);
							float Y = Rand.GetRandomInt(-10, 10);
							sprite.Draw(drawTex, new Rectangle(-32 * a + (int)R, -16 * a + (int)Y, (int)global::director.ScrollManager.screenSize.X + 72 * a, (int)global::director.ScrollManager.screenSize.Y + 32 * a), new Color(new Vector4(1, 1, 1, 0.3f)));
						}
					}
				}
				SpriteTools.End();

			if (MainPlayer.uberDyingFrame > 1)
			{
				bloomEffect.Parameters["v"].SetValue(0.7f / 100f);
				// This local shadows the alpha field. It ramps from 0 at uberDyingFrame 1 and is
				// capped at 0.9.
				float alpha = MainPlayer.uberDyingFrame - 1;
				if (alpha > 0.9f)
				{
					alpha = 0.9f;
				}
				bloomEffect.Parameters["a"].SetValue(alpha);
				bloomEffect.Parameters["r"].SetValue(true);
				bloomEffect.Parameters["waterLev"].SetValue(0f);

				SpriteTools.BeginAlpha(bloomEffect);
				sprite.Draw(drawTex, new Rectangle(0, 0, (int)global::director.ScrollManager.screenSize.X, (int)global::director.ScrollManager.screenSize.Y), new Color(1f, 0f, 0f, 1f));
				SpriteTools.End();
			}
		}
	}
}
