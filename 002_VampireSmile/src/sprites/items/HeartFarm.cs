/*
 * Defines an invisible emitter whose Draw renders nothing. While frame is at or below 5, each
 * Update adds a type 71 sprite with a small random velocity and lowers size by 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.items
{
	public class HeartFarm : SpriteDef
	{
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
		{
			p.loc = loc;
			p.traj = new Vector2();

			p.owner = owner;
			p.frame = 5;
			p.size = size;

			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan)
		{
			base.Update(p, spriteMan);

			if (p.frame > 5)
			{
				return;
			}

			// Each run raises frame by 0.01 to 0.1. Once frame is above 5 at the check above, the
			// rest of Update is skipped.
			p.frame += Rand.GetRandomFloat((float)0.01, (float).1);

			p.size -= 1;
			// Frame is set to -1 once size reaches 0.
			if (p.size <= 0)
			{
				p.frame = -1;
			}

			spriteMan.AddSprite(71, p.loc, Rand.GetRandomVec2(-1, 1, -1, 1), 0, 0, p.owner);
		}
		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
		}
	}
}
