/*
 * Blood mist puff that moves and ages on its owner's adjusted time step. While alive, it stains
 * either of the first two characters when it drifts over them. How it is drawn depends on
 * settings: a small white sprite on one difficulty, otherwise a blood-tinted cloud that is fainter
 * when the map's goryoAlpha is positive. The scale grows as frame falls, so the puff spreads as it
 * fades.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using director;
using IxdaRo.audio;
using IxdaRo.gameRender;
using Microsoft.Xna.Framework.Input;


namespace IxdaRo.sprites.gore
{
  class Mist : SpriteDef
  {
    public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
    {
      p.loc = loc;
      p.traj = traj;
      p.frame = 1.1f;
      p.rotation = Rand.GetRandomFloat(0, 6.28f);
      p.size = size;
      p.r = Rand.GetRandomFloat(-1, 1);
      p.owner = owner;
      // The random z in 0.9–1.3 is passed to GetScreenLoc in Draw, so puffs project at slightly
      // different depths.
      p.z = Rand.GetRandomFloat(0.9f, 1.3f);

      p.subtractive = false;

      base.Init(p, loc, traj, size, flags, owner);
    }

    


    public override void Update(Sprite p, SpriteManager spriteMan)
    {
      // Both life and motion use FMan.AdjustedFrame for the owner instead of the shared frame
      // time, so the base Update is not called.
      p.frame -= FMan.AdjustedFrame(p.owner);
      p.loc += p.traj * FMan.AdjustedFrame(p.owner);

      // Only character slots 0 and 1 are tested.
      for (int i = 0; i < 2; i++)
        if (Game1.character[i].exists)
        {
          Vector2 cLoc = Game1.character[i].charUpdate.loc;
          // The hit box spans 50 units either side of the character and from its loc up to 100
          // units above it (Y decreasing upward).
          if (p.loc.X > cLoc.X - 50 && p.loc.X < cLoc.X + 50 && p.loc.Y > cLoc.Y - 100 && p.loc.Y < cLoc.Y)
            Game1.character[i].charUpdate.StainBody(0);

        }
    }



    public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
    {
      

      float alpha = 1;
      // Frame starts at 1.1 and only decreases, so the first branch applies only if frame is set
      // above 1.1. Between 1.0 and 1.1 opacity stays at 1, and below 1.0 it follows frame.
      if (p.frame > 1.1f)
        alpha = (1.2f - p.frame) * 10;
      else if (p.frame < 1.0f)
        alpha = p.frame;
      // This difficulty swaps in a different 64×32 cell, white at 0.175 opacity and growing four
      // times faster. Otherwise blood colour is used, at 0.275 when goryoAlpha is positive and
      // 0.75 when it is not.
      if (player.GameSettings.difficulty==player.GameSettings.DIFFICULTY_PRETTYPRINCESS)
        sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc,p.z), new Rectangle(1024,960 , 64,32),
          new Color(1, 1, 1, alpha*0.175f), p.rotation, new Vector2(32,16), (ScrollManager.cannedDepth[0] * p.size + (1.2f - p.frame) * 4f), SpriteEffects.None, 1);
      else
        if (Game1.gameMap.goryoAlpha>0)
          sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc,p.z), new Rectangle(768,256 , 128,128),
            new Color(GameRender.bloodR,GameRender.bloodG, GameRender.bloodB, alpha*0.275f), p.rotation, new Vector2(64,64), (ScrollManager.cannedDepth[0] * p.size + (1.2f - p.frame) * 2f), SpriteEffects.None, 1);
        else
          sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc,p.z), new Rectangle(768,256 , 128,128),
            new Color(GameRender.bloodR,GameRender.bloodG, GameRender.bloodB, alpha*0.75f), p.rotation, new Vector2(64,64), (ScrollManager.cannedDepth[0] * p.size + (1.2f - p.frame) * 2f), SpriteEffects.None, 1);

    }


  }
}
