/*
 * Defines a grey dust puff that spins and slowly grows. Its texture cell, grey shade, rotation and
 * spin direction are picked at random when it spawns.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.sprites.debris {
	internal class DirtWalkSmoke : SpriteDef {
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
			p.loc = loc;
			p.traj = traj;
			// Draw uses frame only as alpha, capped at 0.3, so a fresh puff (frame 0.4 to 0.8)
			// draws at 0.3 until frame falls below that.
			p.frame = Rand.GetRandomFloat(0.4f, 0.8f);
			p.rotation = Rand.GetRandomFloat(0f, 6.28f);
			p.size = size;
			// flags here selects the texture cell instead of keeping the caller's flags; r becomes
			// the grey shade.
			p.flags = Rand.GetRandomInt(0, 8);
			p.alpha = false;
			p.rDir = Rand.GetRandomFloat(-1f, 1f);
			p.r = Rand.GetRandomFloat(0f, 0.4f);
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan) {
			p.rotation += p.rDir * FMan.frameTime;
			p.size += FMan.frameTime * 0.1f;
			base.Update(p, spriteMan);
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex) {
			// flags below 6 use the row at y 320 with x at 384 plus flags; higher values use the
			// row at y 192 with x at 576 plus flags mod 4, so flags 7 gives x 579.
			Rectangle srcRect = new Rectangle(576 + p.flags % 4, 192, 64, 64);
			if (p.flags < 6) {
				srcRect = new Rectangle(384 + p.flags, 320, 64, 64);
			}
			float alpha = p.frame;
			if (alpha > 0.3f) {
				alpha = 0.3f;
			}
			sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), srcRect, new Color(p.r, p.r, p.r, alpha), p.rotation, new Vector2(32f, 32f), global::director.ScrollManager.cannedDepth[0] * p.size, SpriteEffects.None, 1f);
		}
	}
}
