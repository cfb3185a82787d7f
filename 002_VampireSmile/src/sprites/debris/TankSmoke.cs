/*
 * Grey smoke puff with a random life of 1 to 2 time units and a random look. It drifts at its
 * launch velocity, slows once partway through, and fades as its frame counter runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using director;
using IxdaRo.audio;
using IxdaRo.gameRender;
using Microsoft.Xna.Framework.Input;


namespace IxdaRo.sprites.debris
{
  class TankSmoke : SpriteDef
  {


    public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
    {
      p.loc = loc;
      p.traj = traj;
      p.frame = Rand.GetRandomFloat(1, 2);
      p.rotation = Rand.GetRandomFloat(0, 6.28f);
      p.size = size;
      // flags is reused here as a random variant 0–7 that Draw uses to pick the texture cell.
      p.flags = Rand.GetRandomInt(0, 8);
      p.alpha = false;

      base.Init(p, loc, traj, size, flags, owner);
    }

    public override void Update(Sprite p, SpriteManager spriteMan)
    {
      float startFrame = p.frame;
      base.Update(p, spriteMan);

      // This fires only on the update where frame drops past 1, so the speed is halved exactly
      // once.
      if (startFrame > 1 && p.frame <= 1)
      {
        p.traj /= 2;
      }
    }



    public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
    {
			Rectangle source = new Rectangle(704+p.flags % 2,64, 64, 64);
			// Variants 0–5 take cells from a six-wide strip. Variants 6 and 7 fall back to the
			// first rectangle.
			if (p.flags < 6)	source = new Rectangle(384+p.flags,320, 64, 64);
			float alpha = p.frame;
			// Opacity holds at 0.5, then fades linearly over the last half unit of life.
			if (alpha > 0.5f) 
				alpha = 0.5f;

			sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc), source,
				new Color(0.7f, 0.7f, 0.7f, alpha), p.frame * 0.1f, new Vector2(32, 32), (ScrollManager.cannedDepth[0] * p.size), SpriteEffects.None, 1);


    }



  }
}
