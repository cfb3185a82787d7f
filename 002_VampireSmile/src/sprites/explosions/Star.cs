/*
 * Sprite behaviour for a spark that flies out as a stretched, tinted streak and then falls as a
 * flickering speck. Init draws random lifetime, spin, depth and a short streak timer. Update runs
 * the streak phase while that timer lasts, then clamps the motion into a gentle fall, and Draw
 * reads the same fields to choose stretch, fade and an early glow overlay.
 */
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using director;

using IxdaRo.sprites;

namespace IxdaRo.sprites.explosions
{
    public class Star : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            // frame is the remaining life and counts down in Update; r keeps its starting value so
            // Draw can tell how much life has gone.
            p.frame = Rand.GetRandomFloat(0.5f, 1);
            p.owner = owner;
            p.alpha = true;
            p.size = size;
            p.rotation = Rand.GetRandomFloat(0, 6.28f);
            p.rDir = Rand.GetRandomFloat(-0.1f, 0.1f);
            p.b = Rand.GetRandomFloat(0, 1);
            p.r = p.frame;

            // g is the streak timer, about 0.3, after which the fall phase begins.
            p.g = Rand.GetRandomFloat(0.28f, 0.32f);
            p.z = Rand.GetRandomFloat(0.9f, 1.3f);                     

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += p.rDir * FMan.AdjustedFrame(p.owner);

            // While g is still positive, the spark is a streak: b is set from speed, and rotation
            // follows the direction of travel.
            p.g -= FMan.AdjustedFrame(p.owner);
            if (p.g < 0)
            {
                // In the fall phase, horizontal speed beyond ±50 is re-rolled within that range,
                // and vertical speed is clamped to -10..50 before gravity is added, so the fall
                // stays slow.
                if (p.traj.X > 50) p.traj.X = Rand.GetRandomFloat(-50, 50);
                if (p.traj.X < -50) p.traj.X = Rand.GetRandomFloat(-50, 50);
                if (p.traj.Y > 50) p.traj.Y = 50;
                if (p.traj.Y < -10) p.traj.Y = -10;

                p.traj.Y += FMan.frameTime * 800;
            }
            else
            {
                float brit = p.traj.Length() * 0.005f;
                // Streak brightness fades out over the last 0.2 of the timer; at g 0.1 it is
                // halved.
                if (p.g < 0.2f)
                {
                    brit *= p.g * 5;
                }
                p.b = brit;
                p.rotation = Trig.GetAngle(new Vector2(0,0), p.traj);
            }



            // This gravity applies in both phases, on top of the fall-phase term.
            p.traj.Y += FMan.AdjustedFrame(p.owner) * 100;

            p.frame -= FMan.AdjustedFrame(p.owner);
            p.loc += p.traj * FMan.AdjustedFrame(p.owner);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            float alpha = 1.0f;

            if (p.frame > 5f - 0.1f)
            {
                alpha = (5f - p.frame) * 10;
            }
            else if (p.frame < 0.5f)
            {
                alpha = p.frame * 2f;
            }

            int frame = Rand.GetRandomInt(0, 5);

            
            Vector2 mod = new Vector2(1, 1);

            // During the streak phase the sprite is stretched along its length and thinned across
            // it: b 1 gives a scale of (2, 0.5), and the thinning never goes below 0.4.
            if (p.g >= 0)
            {
                mod.X += p.b;
                mod.Y -= p.b/ 2;

                if (mod.Y < 0.4f) mod.Y = 0.4f;
            }


            for (int i = 0; i < 1; i++)
            {
                sprite.Draw(Game1.spritesTex, ScrollManager.GetScreenLoc(p.loc, p.z),
                   new Rectangle(640 + ((frame + i) % 6) * 32, 1088, 32, 32), new Color(1.0f, 0.1f, p.b,
                       Rand.GetRandomFloat(0, alpha)),
                       p.rotation,
                       new Vector2(16, 16),
                       ScrollManager.cannedDepth[0] * p.size * mod, SpriteEffects.None, 1);
            }


            // fuzz starts at 0 and grows three times as fast as life drops, so the glow overlay
            // steps through 64-pixel cells and stops once a third of a unit of life has gone.
            float fuzz = (p.r - p.frame) * 3;
            if (fuzz < 1)
            {
                sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc, p.z),
                  new Rectangle((int)(fuzz * 10) * 64, 1088, 64, 64),
                  new Color(new Vector4(1, p.frame * 2, 1, 1)),
                  p.rotation,
                  new Vector2(32, 32),
                  ScrollManager.cannedDepth[0] * p.size * 0.5f * mod, SpriteEffects.None, 1);
            }
        }
    }
}
