using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.sprites
{
  public class SpriteDef
  {
    /// <summary>
    /// Subclasses set their own fields first, then call this, so every sprite starts existing and
    /// not subtractive.
    /// </summary>
    public virtual void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
    {
      p.exists = true;
      p.subtractive = false;
    }


    /// <summary>
    /// code for each frame that the particle is alive
    /// </summary>
    /// <param name="p"></param>
    public virtual void Update(Sprite p, SpriteManager spriteMan)
    {
      // frame counts down by elapsed time, so subclasses use it as remaining life and fade against
      // it.
      p.frame -= FMan.frameTime;
      p.loc += p.traj * FMan.frameTime;
    }

    /// <summary>
    /// code for drawing each frame that the particle is alive
    /// </summary>
    /// <param name="p"></param>
    /// <param name="sprite"></param>
    /// <param name="spritesTex"></param>
    public virtual void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
    {
    }

    public virtual Vector2 GetLoc(Sprite p)
    {
      return p.loc;
    }

    public virtual Vector2 GetTraj(Sprite p)
    {
      return p.traj;
    }
  }

  
}
