/*
 * Shows a blood splat whose frame counts down from 10. exists is cleared when frame reaches 0.
 * Init randomizes the look, and SetFromInstance restores a splat from the
 * GoreInstance.WallBloodInstance fields that GetInstance copies out.
 */
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo;
using IxdaRo.debug;
using IxdaRo.sprites.goreInstance;

namespace IxdaRo.sprites.wallblood
{
	public class WallBlood
	{
		public Vector2	loc;

		public float	r, size;
		public int		idx;

		public int		dripIdx;
		
		public float	frame;

		public int		dripTest;

		public bool		exists;

		public void Init(Vector2 loc)
		{
			exists = true;

			this.loc = loc;
			r = Rand.GetRandomFloat(0, 6.28f);
			size = Rand.GetRandomFloat(0.8f, 1.2f);
			idx = Rand.GetRandomInt(0, 6);
			dripIdx = Rand.GetRandomInt(0, 4);
			dripTest = 0;

			frame = 10;
		}

		public void SetFromInstance(Vector2 loc, float r, float size, int idx, int dripIdx, int dripTest, float frame)
		{
			exists = true;

			this.loc = loc;
			this.r = r;
			this.size = size;
			this.idx = idx;
			this.dripIdx = dripIdx;
			this.dripTest = dripTest;
			this.frame = frame;
		}

		public void Update()
		{
			if (frame > 0)
				frame -= FMan.frameTime;

			// The countdown stops at zero or below, and the splat is then flagged as gone.
			if (frame <= 0)
				exists = false;
		}

		/// <summary>
		/// dripTest picks the style: 0 draws nothing, 1 draws an unrotated splat stretched wide,
		/// above 1 draws a rotated splat, and 3 also adds a drip. Opacity follows frame over the
		/// last unit of life.
		/// </summary>
		public void Draw(SpriteBatch sprite, Texture2D spritesTex)
		{
			float opacity = 1;
			if (frame < 1)
				opacity = frame;

			float fSz = size;
			// The splat scales up during its first 0.1 of life. At frame 9.95, fSz = 0.05*size*10
			// = 0.5*size, and it reaches full size at 9.9.
			if (frame > 9.9f)
			{
				fSz = (10-frame)*size*10;
			}

			Vector2 drawLoc = ScrollManager.GetScreenLoc(loc);

			if (dripTest == 1)
				sprite.Draw(spritesTex, drawLoc, new Rectangle(384 + idx * 64, 256, 64, 64), new Color(new Vector4(0.6f, 0, 0, opacity)), 0, new Vector2(32, 32), new Vector2(fSz * 1.2f, fSz * 0.9f) * ScrollManager.cannedDepth[0], SpriteEffects.None, 1);
			else if (dripTest > 1)
			{
				sprite.Draw(spritesTex, drawLoc, new Rectangle(384 + idx * 64, 256, 64, 64), new Color(new Vector4(0.6f, 0, 0, opacity)), r, new Vector2(32, 32), fSz * ScrollManager.cannedDepth[0], SpriteEffects.None, 1);

				if (dripTest == 3 && frame < 9.95f)
				{
					float height;
					float hSz;

					drawLoc = ScrollManager.GetScreenLoc(loc - new Vector2(0, 16));

					// The drip grows after frame 9.95. At frame 9.45, height is 0.25 and hSz is
					// 1.5 clamped to 1. Height reaches its cap of 3 at frame 3.95.
					height = (9.95f - frame) * 0.5f;
					hSz = (9.95f - frame) * 3;

					if (hSz > 1)
						hSz = 1;
					if (height > 3)
						height = 3;

					// idx%4 picks one of four 32-pixel drip frames.
					sprite.Draw(spritesTex, drawLoc, new Rectangle(448 + ((idx)%4)*32, 192, 32, 32), new Color(new Vector4(0.6f, 0, 0, opacity * hSz)), 0, new Vector2(16, 3), new Vector2(size * 1.5f, size * 0.5f + height) * ScrollManager.cannedDepth[0], SpriteEffects.None, 1);
				}
			}
		}

		internal GoreInstance.WallBloodInstance GetInstance()
		{
			GoreInstance.WallBloodInstance instance;

			instance.dripIdx = this.dripIdx;
			instance.dripTest = this.dripTest;
			instance.frame = this.frame;
			instance.idx = this.idx;
			instance.loc = this.loc;
			instance.r = this.r;
			instance.size = this.size;

			return instance;
		}
	}
}
