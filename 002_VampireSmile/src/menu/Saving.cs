/*
 * Shows a timed on-screen icon. Init sets a three-second countdown, Update runs it down in real
 * time, and Active is true while time is left, so callers draw only while Active holds. Kill ends
 * it at once by setting the timer below zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using IxdaRo.sprites;

namespace IxdaRo.menu
{
	public class Saving
	{
		private float frame;

		public bool Active()
		{
			return frame > 0f;
		}

		public void Update()
		{
			frame -= FMan.realTime;
		}

		public void Draw(SpriteBatch sprite, int threedee, bool center, float alpha, float _frame)
		{
			float fade = 1f;
			// Fades in over the first tenth of a second and out over the last half second. Frame
			// 2.95 gives (3 - 2.95) * 10 = 0.5, and frame 0.25 gives 0.5.
			if (frame > 2.9f)
			{
				fade = (3f - frame) * 10f;
			}
			if (frame < 0.5f)
			{
				fade = frame * 2f;
			}
			// A non-negative alpha or _frame argument overrides the timer-based values. A negative
			// one leaves them alone.
			if (alpha >= 0f)
			{
				fade = alpha;
			}
			if (_frame >= 0f)
			{
				// The fade has already been worked out at this point, so a forced _frame changes
				// only the rotation below and later calls.
				frame = _frame;
			}
			Vector2 parallax = default(Vector2);
			// threedee 0 moves the icon one pixel right and 1 moves it one pixel left. Any other
			// value leaves it in place.
			switch (threedee)
			{
			case 0:
				parallax.X += 1f;
				break;
			case 1:
				parallax.X -= 1f;
				break;
			}
			Vector2 margin = new Vector2(120f, 120f);
			// Default anchor is 120 pixels in from the top-right corner of the screen.
			Vector2 pos = new Vector2(global::director.ScrollManager.screenSize.X, 0f) + new Vector2(0f - margin.X, margin.Y);
			if (center)
			{
				pos = global::director.ScrollManager.screenSize / 2f;
			}
			// The outer sprite turns with the remaining time at double size, while the inner
			// sprite stays still.
			sprite.Draw(Game1.spritesTex, pos + parallax, new Rectangle?(new Rectangle(832, 192, 64, 64)), new Color(1f, 1f, 1f, fade), 0f - frame, new Vector2(32f, 32f), 2f, SpriteEffects.None, 1f);
			sprite.Draw(Game1.spritesTex, pos + parallax, new Rectangle?(new Rectangle(1088, 928, 64, 64)), new Color(1f, 1f, 1f, fade), 0f, new Vector2(32f, 32f), 1f, SpriteEffects.None, 1f);
		}

		internal void Init()
		{
			frame = 3f;
		}

		internal void Kill()
		{
			frame = -1f;
		}
	}
}
