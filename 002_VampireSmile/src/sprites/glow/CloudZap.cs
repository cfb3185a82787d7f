/*
 * Defines a bluish lightning flash. Each draw picks a random texture cell in the column at x 896,
 * a random rotation and a random glow size, so it flickers from frame to frame. The glow strength
 * follows frame, which starts at 0.2.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.gameRender;

namespace IxdaRo.sprites.glow {
	internal class CloudZap : SpriteDef {
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
			p.loc = loc;
			p.traj = traj;
			p.size = size;
			p.frame = 0.2f;
			p.alpha = true;
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex) {
			sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(896, Rand.GetRandomInt(0, 3) * 128, 128, 128), new Color(0.5f, 0.5f, 1f, 1f), Rand.GetRandomFloat(0f, 6.28f), new Vector2(64f, 64f), p.size, SpriteEffects.None, 1f);
			PostGlowMgr.AddGlow(global::director.ScrollManager.GetScreenLoc(p.loc), 0.5f, 0.5f, 1f, p.size * Rand.GetRandomFloat(0.1f, 2f), p.frame * 0.4f, 1f);
		}
	}
}
