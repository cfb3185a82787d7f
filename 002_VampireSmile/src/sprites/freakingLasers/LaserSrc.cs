/*
 * Defines a laser source glow sprite. It keeps the given position, trajectory, owner and size, and
 * draws a 64x64 red-orange quad centred on its origin. Its alpha equals frame and its scale is
 * size times cannedDepth[0].
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo;
using IxdaRo.menu;

namespace IxdaRo.sprites.freakingLasers
{
	class LaserSrc : SpriteDef
	{
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
		{
			p.loc = loc;
			p.traj = traj;
			p.owner = owner;
			p.alpha = true;
			p.frame = (float)0.3;
			p.size = size;
			base.Init (p, loc, traj, size, flags, owner);
		}

		/// <summary>
		/// Adds nothing over the base update; all per-frame behaviour comes from SpriteDef.
		/// </summary>
		public override void Update(Sprite p, SpriteManager spriteMan)
		{
			base.Update(p, spriteMan);
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
			sprite.Draw(spritesTex,
									ScrollManager.GetScreenLoc(p.loc, 1),
				// sourceRectangle
								new Rectangle(
									256 + 0,
									  0,
									   64, 64),

								// color
								new Color(new Vector4(1,0.2f,0.1f,1 * p.frame * 1)),
								0,
								new Vector2(32, 32),
								p.size * ScrollManager.cannedDepth[0],
								SpriteEffects.None,
								(float)1
								);
		}

	}

}
