/*
 * Short skull trail particle that lives 0.25 units and moves by the base Update. It fades while
 * squashing horizontally and stretching vertically. It is drawn as red and green tinted layers
 * plus a larger pink layer, with a glow added each draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using director;
using IxdaRo.audio;
using IxdaRo.gameRender;
using Microsoft.Xna.Framework.Input;


namespace IxdaRo.sprites.items
{
  public class SkullTrail : SpriteDef
  {
    public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
    {
			p.alpha = true;
      p.frame = 0.25f;
      p.loc = loc;
      p.traj = traj;
      p.size = size;
      base.Init(p, loc, traj, size, flags, owner);
    }



    public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
    {
      // A random column 0–3 each draw makes the skull flicker between cells.
      int r = Rand.GetRandomInt(0, 4);
			// As frame runs from 0.25 to 0, opacity and horizontal scale fall from 1 to 0.
			// Vertical scale rises from 1 to 6.
			float alpha = p.frame * 4f;
			float gr = p.frame * 4f;
			float bl = 1+(0.25f-p.frame)*20;
			for (int i=0; i<2; i++)
				sprite.Draw(Game1.spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(896+r*32,832+i*32, 32, 32), 
        i==0?new Color(1, 0.1f, 0.2f, alpha):new Color(0.1f, 1, 0.3f, alpha), 0, new Vector2(16, 16), ScrollManager.cannedDepth[0] * p.size * new Vector2(gr,bl), SpriteEffects.None, 1);

			sprite.Draw(Game1.spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(896+r*32,864, 32, 32), 
			new Color(1, 0.5f, 0.5f, alpha), 0, new Vector2(16, 16), ScrollManager.cannedDepth[0] * p.size * 1.3f * new Vector2(gr,bl), SpriteEffects.None, 1);

      // Glow strength follows the fading opacity, up to 0.1.
      PostGlowMgr.AddGlow(ScrollManager.GetScreenLoc(p.loc, 1), 1,1,0.5f,1, alpha *0.1f ,0);

    }


  }
}
