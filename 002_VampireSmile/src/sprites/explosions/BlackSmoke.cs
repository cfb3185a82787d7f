/*
 * A drifting puff of dark smoke. Its clock follows FMan.AdjustedFrame for its owner, so smoke
 * slows or speeds with that owner's time. Draw picks an image from a random variant, fades it with
 * life and grows it as life runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.gameRender;
using IxdaRo.sprites;

namespace IxdaRo.sprites.explosions
{
	internal class BlackSmoke : SpriteDef
	{
		public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
		{
			p.loc = loc;
			p.traj = traj;
			p.frame = Rand.GetRandomFloat(1f, 1.2f);
			p.rotation = Rand.GetRandomFloat(0f, 6.28f);
			p.size = size;
			// flags is overwritten with a random variant. Draw uses it to choose the image and
			// whether the puff spins.
			p.flags = Rand.GetRandomInt(0, 8);
			p.owner = owner;
			base.Init(p, loc, traj, size, flags, owner);
		}

		public override void Update(Sprite p, SpriteManager spriteMan)
		{
			p.frame -= FMan.AdjustedFrame(p.owner);
			p.loc += p.traj * FMan.AdjustedFrame(p.owner);
			spriteMan.TrimSprite(p);
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
			// Variants below 6 use the row at y 320, offset by the variant. Other variants use the
			// rect at x 704 and spin with frame.
			Rectangle srcRect = new Rectangle(704 + p.flags % 2, 64, 64, 64);
			if (p.flags < 6)
			{
				srcRect = new Rectangle(384 + p.flags, 320, 64, 64);
			}
			float red = 0f;
			float size = p.size;
			float rotation = ((p.flags >= 6) ? (p.frame * -4f + p.rotation) : p.rotation);
			// On the DIFFICULTY_PRETTYPRINCESS setting, every variant is replaced by one red,
			// unrotated image at a fifth of the size.
			if (player.GameSettings.difficulty == player.GameSettings.DIFFICULTY_PRETTYPRINCESS)
			{
				srcRect = new Rectangle(832, 64, 64, 64);
				red = 1f;
				size /= 5f;
				rotation = 0f;
			}
			// Alpha is frame * 0.4. Scale grows by (1.2 - frame) * 0.3, so frame 0.2 adds 0.3 on
			// top of the depth-scaled size.
			sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc, 1f), (Rectangle?)srcRect, new Color(red, 0f, 0f, p.frame * 0.4f), rotation, new Vector2(32f, 32f), global::director.ScrollManager.cannedDepth[0] * size + (1.2f - p.frame) * 0.3f, SpriteEffects.None, 1f);
		}
	}
}
