using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.gameRender
{
	/// <summary>
	/// A small glow on a character (its glowing eyes), drawn by PostGlowMgr in the additive glow pass.
	/// </summary>
	public class CharGlow
	{
		Vector2 loc;
		float r;
		float g;
		float b;
		float size;

		public void Init(Vector2 loc, float r, float g, float b, float size)
		{
			this.loc = loc;
			this.r = r;
			this.g = g;
			this.b = b;
			this.size = size;
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			// A zero or negative size draws nothing.
			if (size <= 0)
			{
				return;
			}

			// The 128-pixel sprite is centred on loc by its (64, 64) origin. Its scale is doubled
			// and multiplied by the first canned depth, so size 1 at depth 1 spans 256 pixels.
			spriteBatch.Draw(Game1.spritesTex, loc, new Rectangle(320, 704, 128, 128), new Color(new Vector4(r, g, b, 1)), 0, new Vector2(64, 64), size * 2 * ScrollManager.cannedDepth[0], SpriteEffects.None, 1);
		}
	}
}
