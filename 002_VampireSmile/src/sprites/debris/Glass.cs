/*
 * A falling glass shard that spins, bounces off map walls and fades. Init randomises life, spin
 * and size. Update applies gravity and moves one axis at a time against map collision, and Draw
 * caps the alpha and now and then adds a glow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using IxdaRo.gameRender;
using IxdaRo.sprites;

namespace IxdaRo.sprites.debris
{
	internal class Glass : SpriteDef
	{
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
		{
			p.loc = loc;
			p.traj = traj;
			p.frame = Rand.GetRandomFloat(1f, 2f);
			p.alpha = true;
			// A shard is not wall-free until it is first found outside solid map. Until then it
			// does not move, although gravity still builds up in traj.
			p.wallFree = false;
			p.rDir = Rand.GetRandomFloat(-2f, 2f);
			p.size = Rand.GetRandomFloat(0.5f, 1.5f);
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan)
		{
			p.frame -= FMan.frameTime;
			p.rotation += p.rDir * FMan.frameTime;
			spriteMan.TrimSprite(p);
			// Gravity adds 800 units per second to the downward speed.
			p.traj.Y += FMan.frameTime * 800f;
			// loc keeps the position from before both axis moves, so a hit on either axis restores
			// it.
			Vector2 loc = p.loc;
			if (!p.wallFree)
			{
				if (!Game1.gameMap.CurMap().TestCol(p.loc))
				{
					p.wallFree = true;
				}
			}
			else
			{
				// X moves first, then Y, each tested on its own. A hit reverses and damps only
				// that axis by 0.9. A Y hit also undoes the X move made earlier in the same step.
				for (int i = 0; i < 2; i++)
				{
					if (i == 0)
					{
						p.loc.X += p.traj.X * FMan.frameTime;
					}
					else
					{
						p.loc.Y += p.traj.Y * FMan.frameTime;
					}
					if (Game1.gameMap.CurMap().TestCol(p.loc))
					{
						p.loc = loc;
						if (i == 0)
						{
							p.traj.X *= -0.9f;
						}
						else
						{
							p.traj.Y *= -0.9f;
						}
					}
				}
			}
			base.Update(p, spriteMan);
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
			Rectangle srcRect = new Rectangle(512, 560, 16, 16);
			float rotation = p.rotation;
			float scale = global::director.ScrollManager.cannedDepth[0] * p.size;
			Vector2 origin = new Vector2(8f, 8f);
			// Alpha stays at 0.4 until the last 0.4 seconds of life, then fades with frame.
			float alpha = p.frame;
			if (alpha > 0.4f)
			{
				alpha = 0.4f;
			}
			sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc, 1f), new Rectangle?(srcRect), new Color(1f, 1f, 1f, alpha), rotation, origin, scale, SpriteEffects.None, 1f);
			// About one draw in a hundred adds a small random glow at the shard.
			if (Rand.CoinToss(0.01f))
			{
				PostGlowMgr.AddGlow(global::director.ScrollManager.GetScreenLoc(p.loc, 1f), 1f, 1f, 1f, Rand.GetRandomFloat(0.5f, 1f), Rand.GetRandomFloat(0.05f, 0.15f), 1f);
			}
		}
	}
}
