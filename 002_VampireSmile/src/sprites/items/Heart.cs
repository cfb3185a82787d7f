/*
 * Healing heart that homes in on its owner's character. It turns toward a point 50 units above the
 * character's loc and flies at a fixed speed of 220. Once it is grown and past its first half unit
 * of life, touching that point heals 5 hp up to mhp, plays a sound and ends the heart. It leaves
 * small type-72 sprites as a trail and in a burst on pickup.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using director;
using IxdaRo.audio;
using IxdaRo.gameRender;
using Microsoft.Xna.Framework.Input;


namespace IxdaRo.sprites.items
{
  public class Heart : SpriteDef
  {
    public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
    {
      p.loc = loc;
			p.traj = traj;
      p.frame = 5f;
			p.owner = owner;
			p.alpha = true;
			
			// A zero trajectory would reach GetAngle's undefined 0/0 case, so a tiny X is used.
			// Only the local copy changes; p.traj was already stored.
			if (traj.X == 0 && traj.Y == 0)  traj.X = 0.1f;

			// GetAngle points from the target back to the origin, so adding π makes the heading
			// face along traj.
			p.rotation = 3.14f + Trig.GetAngle(Vector2.Zero, traj);
      p.size = size;

      base.Init(p, loc, traj, size, flags, owner);
    }



  

		public override void Update(Sprite p, SpriteManager spriteMan)
		{
			float startFrame=p.frame;

			// A small heart grows by the frame time until it reaches size 1.
			if (p.size < 1)
				p.size += FMan.frameTime;

			int owner = p.owner;

			float wantedRot = 3.14f + Trig.GetAngle(p.loc, Game1.character[owner].charUpdate.loc - new Vector2(0, 50));

			while (wantedRot > 6.28f) wantedRot -= 6.28f;
			// The angle difference is wrapped into [0, 2π) so the heart turns the shorter way at 4
			// radians per time unit. For example, wanted 0.5 and rotation 6.0 give diff 0.78, so
			// it turns upward through the wrap.
			float diff = wantedRot - p.rotation;
			while (diff > 6.28f) diff -= 6.28f;
			while (diff < 0) diff += 6.28f;
			if (diff > 3.14f)
				p.rotation -= FMan.frameTime * 4;
			else
				p.rotation += FMan.frameTime * 4;

			while (p.rotation > 6.28f) p.rotation -= 6.28f;
			while (p.rotation < 0) p.rotation += 6.28f;
			p.traj = new Vector2((float)Math.Cos(p.rotation), (float)Math.Sin(p.rotation)) * 220;

			// The size above 0.9 and frame below 4.5 checks stop pickup during the first 0.5 of
			// life. A squared distance under 3000 means within about 54.8 units.
			if (p.size > 0.9f)
				if (p.frame < 4.5f)
					if ((p.loc - (Game1.character[owner].charUpdate.loc + new Vector2(0, -50))).LengthSquared() < 3000)
					{
						// Setting frame to -1 uses up the remaining life.
						p.frame = -1;
						Game1.character[owner].charUpdate.hp += 5;
						if (Game1.character[owner].charUpdate.hp > Game1.character[owner].charUpdate.mhp)
							Game1.character[owner].charUpdate.hp = Game1.character[owner].charUpdate.mhp;
						IxdaRo.audio.Sound.PlaySnd(Sound.Category.FX, "pickup");
						for (int i = 0; i < 4; i++)
							spriteMan.AddSprite(72, p.loc, Rand.GetRandomVec2(-40, 40, -40, 40), 1f, 0, 0);
					}

			
			base.Update(p, spriteMan);

			// A trail sprite is added each time frame crosses a 1/20 boundary, scaled by the
			// current size.
			if ((int)(startFrame * 20) != (int)(p.frame * 20))
				spriteMan.AddSprite(72, p.loc, Rand.GetRandomVec2(-2, 2, -10, -2), Rand.GetRandomFloat(0.1f, 0.2f) * p.size, 0, 0);
		}

		public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
			float alpha = 1;
			// Opacity fades in over the first 0.1 of life (frame 5 to 4.9) and out over the last
			// 0.5.
			if (p.frame > 4.9f)
				alpha = (5 - p.frame) * 10;
			else if (p.frame < 0.5f)
				alpha = p.frame * 2;

			
			// Three adjacent cells of a six-cell strip are drawn from a new random start each
			// frame. The third is 1.7 times larger.
			int r=Rand.GetRandomInt(0,6);
			for (int i = 0; i<3; i++)
			sprite.Draw(Game1.spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(640+((r+i) % 6) * 32,608, 32, 32),
			  new Color(1, 0.1f, 0.3f, alpha), 0, new Vector2(16, 16), ScrollManager.cannedDepth[0] * 0.45f * p.size * (i==2?1.7f:1), SpriteEffects.None, 1);
		}


	}
}
