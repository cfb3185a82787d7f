/*
 * Moves a thrown dagger that hits while it flies with flags 1. On touching map collision it stops
 * hitting, switches to flags 0, and its speed shrinks to a small random bounce. Gravity pulls at
 * 2500 per unit of frame time in flight and half that afterwards, with fall speed capped at 2000.
 */
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.sprites.thrown
{
	class Dagger : SpriteDef
	{
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
		{
			p.loc = loc;
			p.traj = traj;

			p.frame = 2;
			p.owner = owner;
			p.flags = 1;
			p.hitter = true;

			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan)
		{
			if (p.flags == 1 && Game1.gameMap.CurMap().TestCol(p.loc))
			{
				p.flags = 0;
				// Multiplying by these small random factors keeps at most 20% of the horizontal
				// speed and can reverse the vertical speed.
				p.traj.X *= Rand.GetRandomFloat(-0.2f, 0.2f);
				p.traj.Y *= Rand.GetRandomFloat(-0.4f, 0.1f);
				p.hitter = false;
			}

			p.traj.Y += FMan.frameTime * 2500 * (p.flags == 1 ? 1 : 0.5f);
			if (p.traj.Y > 2000)
				p.traj.Y = 2000;

			base.Update(p, spriteMan);
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
			// While hitting, the blade is drawn along its direction of travel. After that, the
			// angle is fixed at frame*8.
			sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(640, 96, 64, 32), new Color(new Vector4(1, 1, 1, 1)), p.hitter ? Trig.GetAngle(new Vector2(), p.traj) : p.frame * 8, new Vector2(32, 16), ScrollManager.cannedDepth[0] * 0.35f, SpriteEffects.None, 1);
		}
	}
}
