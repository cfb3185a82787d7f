/*
 * Falling ice shard that gains downward speed under gravity, dies quickly once it touches map
 * collision, and is drawn as a faint sprite that grows larger as it ages.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using director;
using IxdaRo.audio;
using IxdaRo.gameRender;
using IxdaRo.maps;
using Microsoft.Xna.Framework.Input;


namespace IxdaRo.sprites.env
{
  class Ice : SpriteDef
  {
		
    public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
    {
      p.loc = loc;
      p.traj = traj;
      // A start of 1.1 gives 0.1 units at full opacity before the fade begins at 1.0.
      p.frame = 1.1f;
      p.rotation = Rand.GetRandomFloat(0, 6.28f);
      p.size = size;
      p.r = Rand.GetRandomFloat(-1, 1);

      base.Init(p, loc, traj, size, flags, owner);
    }


    public override void Update(Sprite p, SpriteManager spriteMan)
    {
      base.Update(p, spriteMan);
      // Gravity adds 400 per time unit to the downward velocity.
      p.traj.Y += FMan.frameTime * 400;
			Map map = Game1.gameMap.CurMap();
			// Inside solid map cells, life drains 20 times faster, so a shard at frame 1.0 is gone
			// in about 0.05 units.
			if (map.TestCol(p.loc))
				p.frame -= FMan.frameTime * 20;
			
    }



    public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
    {
      float alpha = 1;
      // Below 1.0 the opacity equals frame. For example, frame 0.5 gives alpha 0.5, drawn at 0.125
      // after the 0.25 factor, with the scale grown by 0.7.
      if (p.frame > 1.1f)
        alpha = (1.2f - p.frame) * 10;
      else if (p.frame < 1.0f)
        alpha = p.frame;

      sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(768,256 , 128,128),
        new Color(1, 1, 1, alpha*0.25f), p.rotation, new Vector2(64,64), (ScrollManager.cannedDepth[0] * p.size + (1.2f - p.frame) * 1f), SpriteEffects.None, 1);

    }


  }
}
