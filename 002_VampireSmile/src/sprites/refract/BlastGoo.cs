/*
 * Defines a spinning blue refraction blob. Init gives it a random angle, a spin between -60 and 60
 * per unit of frameTime, frame 0.2, and random flags that replace the flags passed in. Update
 * spins the blob before the base update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo.director;

namespace IxdaRo.sprites.refract
{
    public class BlastGoo : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.rotation = Rand.GetRandomFloat(0, 6.28f);
            p.rDir = Rand.GetRandomFloat(-60, 60);
            p.frame = (float)0.2;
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
            // Scale grows as frame falls. The factor (0.25 - frame) is 0.05 at the starting frame
            // of 0.2 and 0.25 at frame 0, and is multiplied by size and cannedDepth[0]. Alpha is
            // frame * 0.1, at most 0.02.
            sprite.Draw(spritesTex,
                ScrollManager.GetScreenLoc(p.loc, 1),
                // sourceRectangle
                new Rectangle(
                        768,
                        256,
                        128, 128),

                // color
                new Color(0f, 0f, 0.5f, p.frame * 0.1f),
                p.rotation,
                new Vector2(64, 64),
                ((float)0.25f - p.frame) * p.size * ScrollManager.cannedDepth[0],
                SpriteEffects.None,
                (float)1
                );
        }
    }
}
