/*
 * Short-lived trail sprite: Init places it at the given spot with a random rotation from 0 to 6.28
 * radians, Update defers to the base, and Draw renders a 256x128 sheet region pivoted at (128,
 * -32), scaled by cannedDepth[0] * 0.45, with p.frame as alpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using director;

namespace IxdaRo.sprites.thrown
{
	internal class ScytheTrail : SpriteDef
	{
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
		{
			p.loc = loc;
			p.traj = traj;
			// frame doubles as the draw alpha, so the trail starts at half opacity.
			p.frame = 0.5f;
			p.owner = owner;
			p.r = Rand.GetRandomFloat(0f, 6.28f);
			p.flags = 1;
			p.alpha = true;
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan)
		{
			base.Update(p, spriteMan);
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
			sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc, 1f), new Rectangle?(new Rectangle(576, 702, 256, 128)), new Color(new Vector4(1f, 1f, 1f, p.frame)), p.r, new Vector2(128f, -32f), ScrollManager.cannedDepth[0] * 0.45f, SpriteEffects.None, 1f);
		}
	}
}
