/*
 * Defines a zap ball. Init flattens the trajectory to horizontal, sets frame to 3 and marks the
 * ball as a hitter. Update emits particles and shakes the screen while the ball lives, and Draw
 * puts a dark shadow under the base drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo;
using IxdaRo.audio;
using IxdaRo.director;

namespace IxdaRo.sprites.zaps
{
    public class ZapBall : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.traj.Y = 0;
            p.owner = owner;
            p.alpha = false;
            p.frame = (float)3;
            p.hitter = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            float prevFrame = p.frame;

            base.Update(p, spriteMan);

            // Emission is tied to frame crossing a step of 1/60, not to each update. For example,
            // frame moving from 2.99 to 2.97 takes frame*60 from 179 to 178 and emits, while a
            // change within one step emits nothing.
            if ((int)(p.frame * 60) != (int)(prevFrame * 60))
            {
                // Each step adds three type 81 sprites at 15 percent of the ball's velocity, with
                // random sizes from 0.7 to 1.5, plus one type 69 refraction sprite.
                for (int i = 0; i < 3; i++)
                {
                    spriteMan.AddSprite(81, p.loc, p.traj * 0.15f, Rand.GetRandomFloat(0.7f, 1.5f), 0, 0);
                }

                spriteMan.AddRefractSprite(69, p.loc, p.traj, (float)4, 0, 0);
            }

            // Screen shake is requested on every update while frame is above 0.5.
            if (p.frame > 0.5f)
            {
                QuakeManager.SetQuake(0.2f);
            }
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {

            // The shadow is drawn first so that base.Draw renders over it. Its alpha, frame*2,
            // stays clamped at 1 until frame falls below 0.5.
            sprite.Draw(Game1.spritesTex,
            ScrollManager.GetScreenLoc(p.loc, 1),
            new Rectangle(320, 0, 128, 128),
            new Color((float)0, (float)0, (float)0, p.frame * 2),
            (float)0,
            new Vector2(64, 64),
            ScrollManager.cannedDepth[0] * (float)1.5,
            SpriteEffects.None,
            (float)1
            );

            base.Draw(p, sprite, spritesTex);
        }
    }

}
