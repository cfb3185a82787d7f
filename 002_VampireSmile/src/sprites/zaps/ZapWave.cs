/*
 * Draws an electric wave that travels opposite to the given traj. It is tilted about 0.5 off the
 * -1.57 base angle toward the throw side, with jitter, and gets a random frame strip (flags 0–3)
 * and a random green tint g.
 */
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.sprites.zaps
{
	public class ZapWave : SpriteDef
	{
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
		{
			p.loc = loc;

			p.traj = -traj;

			p.owner = owner;
			p.alpha = true;
			p.frame = 0.25f;

			if (traj.X < 0)
				p.rotation = -0.5f;
			else
				p.rotation = 0.5f;

			p.rotation -= 1.57f;
			p.rotation += Rand.GetRandomFloat(-0.15f, 0.15f);

			p.flags = Rand.GetRandomInt(0, 4);

			p.g = Rand.GetRandomFloat(0.5f, 1.0f);

			base.Init(p, loc, traj, size, flags, owner);
		}

		/// <summary>
		/// frame is saved before base.Update. Only flags 0 then replaces it with the saved value
		/// minus frameTime*0.25, so other flags keep whatever the base update left.
		/// </summary>
		public override void Update(Sprite p, SpriteManager spriteMan)
		{
			float opacity = p.frame;

			base.Update(p, spriteMan);

			if (p.flags == 0)
				p.frame = opacity - FMan.frameTime * 0.25f;
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
			// The stretch grows as frame falls: at frame 0.2, shd = 2 and str = 1.6. shd is capped
			// at 15, and the wave's alpha is frame*3.
			float shd = (0.25f - p.frame)*40;
			if (shd > 15) shd = 15;

			float str = (1 - p.frame)*2;

			sprite.Draw(Game1.spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(p.flags * 128 + 512, 960, 128, 64), new Color(0.6f, p.g, 1, p.frame * 3), p.rotation, new Vector2(10, 32), ScrollManager.cannedDepth[0] * new Vector2(shd, str), SpriteEffects.None, 1);
			sprite.Draw(Game1.spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(320, 0, 128, 128), new Color(0.6f, p.g, 1, p.frame * 1), 0, new Vector2(10, 32), ScrollManager.cannedDepth[0] * new Vector2(2, 0.5f), SpriteEffects.None, 1);

			base.Draw(p, sprite, spritesTex);
		}
	}
}
