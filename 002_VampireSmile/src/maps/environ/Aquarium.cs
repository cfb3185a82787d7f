/*
 * Holds four sharks, updating each one every frame and drawing them all between a single
 * SpriteTools.BeginAlpha and End pair.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.maps.environ
{
 public class Aquarium
 {
  public Shark[] shark = new Shark[4];
  public bool active = false;

  public Aquarium()
  {
   for (int s = 0; s < shark.Length; s++) {
    shark[s] = new Shark();
   }
  }

  public void Update()
  {
   for (int s = 0; s < shark.Length; s++) {
    shark[s].Update();
   }
  }

  public void Draw(SpriteBatch sprite)
  {
   SpriteTools.BeginAlpha();
 
    for (var s = 0; s < shark.Length; s++) {
     shark[s].Draw(sprite);
    }

   SpriteTools.End();
  }
 }
}
