/*
 * Faint blue refraction ripple that spins at a random rate, drifts, and grows as its 0.4 units of
 * life run down. Its opacity, at most 0.02, falls to zero as it expires.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using director;
using IxdaRo.audio;
using IxdaRo.gameRender;
using Microsoft.Xna.Framework.Input;
using IxdaRo.chars;

namespace IxdaRo.sprites.refract
{
  public class Zap : SpriteDef
  {
    public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
    {
      p.loc = loc;
      p.traj = traj;
      p.size = size;
      p.rotation = Rand.GetRandomFloat(0, 6.28f);
      // Spin rate is a random value from -5 to 5 radians per time unit, applied in Update.
      p.rDir = Rand.GetRandomFloat(-5, 5);
      p.frame = 0.4f;

      // flags picks one of four 64-pixel cells for Draw.
      p.flags = Rand.GetRandomInt(0, 4);
      base.Init(p, loc, traj, size, flags, owner);
    }


    public override void Update(Sprite p, SpriteManager spriteMan)
    {
      p.rotation += p.rDir * FMan.frameTime;

      base.Update(p, spriteMan);
    }


    public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
    {
      float alpha = p.frame * 0.05f;
      // Scale runs from 1.2 to 1.6 times size as frame falls from 0.4 to 0.
      sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc, 1), new Rectangle(576 + p.flags * 64, 192, 64, 64), 
          new Color(0, 0, 1, alpha), p.rotation, new Vector2(32,32), (1.6f - p.frame) * (p.size) * ScrollManager.cannedDepth[0], SpriteEffects.None, 1);

    }

  }
}
