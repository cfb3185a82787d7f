/*
 * A dark refraction blob for a warp-out effect, starting with the given traj, a random source tile
 * and a short random frame value. Update lowers the speed cap in two steps as frame drops below
 * 0.4 and then 0.3, and keeps pushing the blob upward. Draw rotates it with frame and fades it.
 * About 5% of blobs are flagged thresh and drawn fainter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.warp
{
    class DishWarpOutRefract : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
               p.traj = traj;
               p.flags = Rand.GetRandomInt(0, 5);
               p.frame = Rand.GetRandomFloat(0.25f, 0.5f);
               p.size = Rand.GetRandomFloat(0.95f, 1.0f);
               p.thresh = Rand.CoinToss(0.05f);

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // Below frame 0.4 speed is cut to 300 if higher (90000 is 300 squared); below 0.3 it
            // is cut to 100 (10000 is 100 squared).
            if (p.frame < 0.4f)
            {
                if (p.traj.LengthSquared() > 90000)
                {
                    p.traj.Normalize();
                    p.traj *= 300;
                }
            }
            if (p.frame < 0.3f)
            {
                if (p.traj.LengthSquared() > 10000)
                {
                    p.traj.Normalize();
                    p.traj *= 100;
                }
            }
            // A steady upward push of 110 × frameTime is added each update.
            p.traj.Y -= FMan.frameTime * 110;
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite par, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Alpha follows frame capped at 0.3, then is raised by 1.5 for non-thresh blobs, so
            // their maximum is 0.45.
            float alpha = par.frame;
            if (alpha > 0.3f)
                alpha = 0.3f;

            if (!par.thresh)
                alpha *= 1.5f;

            // The source tile column is 576 + 64 × flags, and rotation is frame × 2.
            sprite.Draw(spritesTex, 
                ScrollManager.GetScreenLoc(par.loc) * 1,
               new Rectangle(576 + 64 * par.flags, 192, 64, 64),
               new Color(0, 0, 0.05f, alpha),
               par.frame * 2,
               new Vector2(32, 32),
                par.size * ScrollManager.cannedDepth[0] * 1,
               SpriteEffects.None,
               1.0f);

        }
    }
}
