/*
 * A confetti particle that spawns in one of three colours with random spin and depth. Update
 * applies gravity and, once the particle is falling, caps its fall speed and keeps its sideways
 * drift within ±50. Each time frame crosses a tenth, Update may re-randomise the drift and sets
 * frame to -1 on contact with map collision. Draw renders a 1×1 texture as a thin strip whose
 * height follows a wave and whose colour switches between white and its own colour, giving a
 * tumbling look.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo;
using IxdaRo.chars;
using director;
using IxdaRo.director;

namespace IxdaRo.sprites.env
{
    public class Confetti :SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            // Cases 0 to 2 give yellow, red and magenta.
            int type = Rand.GetRandomInt(0,3);
            switch (type)
            {
                case 0:
                    p.r = 1;
                    p.g = 1;
                    p.b = 0;
                    break;
                case 1:
                    p.r = 1;
                    p.g = 0;
                    p.b = 0;
                    break;
                case 2:
                    p.r = 1;
                    p.g = 0;
                    p.b = 1;
                    break;
            }
               p.size = Rand.GetRandomFloat(1.0f, 2.0f);
               p.flags = 0;
               p.frame = Rand.GetRandomFloat(4, 5);
               p.alpha = false;
               p.rDir = Rand.GetRandomFloat(-10, 10);
               p.rotation = Rand.GetRandomFloat(0, 6.28f);
               p.z = Rand.GetRandomFloat(0.9f, 1.3f);

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += p.rDir * FMan.frameTime;
            p.traj.Y += FMan.frameTime * 800;


            // Once falling, a sideways speed beyond ±50 is re-rolled inside that range, and
            // downward speed is capped at 50 so the particle drifts down slowly.
            if (p.traj.Y > 0)
            {
                if (p.traj.X>50)
                {
                    p.traj.X = Rand.GetRandomFloat(-50, 50);
                }
                if (p.traj.X <-50)
                {
                    p.traj.X = Rand.GetRandomFloat(-50, 50);
                }
                if (p.traj.Y > 50)
                {
                    p.traj.Y = 50;
                }
            }
            // Frame is sampled before base.Update, so the checks below run only when frame × 10
            // changes whole number, e.g. 4.05 to 3.98 gives 40 then 39.
            float frame = p.frame;
            base.Update(p, spriteMan);
            if ((int)(frame * 10) != (int)(p.frame * 10))
            {
                // A 10% chance of new drift applies only once frame is below 4.
                if (p.frame<4 && Rand.CoinToss(0.1f))
                {
                    p.traj.X = Rand.GetRandomFloat(-50, 50);
                }
                if (Game1.gameMap.CurMap().TestCol(p.loc))
                {
                    p.frame = -1;
                }
            }
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            Vector2 loc = ScrollManager.GetScreenLoc(p.loc, p.z);
            // Fractional part of frame × 4, so the wave repeats four times per unit of frame.
            float pframe = (p.frame * 4);
            pframe -= (int)pframe;
            float airScale = 1;
            // Gives the strip height: pframe 0.1 gives 0.1, 0.3 gives 0.2, 0.6 gives 0.4 and 0.8
            // gives 0.3.
            if (pframe < 0.5f)
            {
                if (pframe < 0.25f)
                {
                    airScale = (pframe) ;
                }
                else
                {
                    airScale = (0.5f - pframe);
                }
            }
            else
            {
                if (pframe < 0.75f)
                {
                    airScale = (1 - pframe);
                }
                else
                {
                    airScale = (pframe - 0.5f);
                }

            }
            // The first half of each cycle is white and the second half is the particle's colour,
            // both at 0.5 alpha, scaled by 15 × cannedDepth[0] × z.
            sprite.Draw(Game1.nullTex,
                loc,
                new Rectangle(0, 0, 1, 1),
                (pframe < 0.5f ? new Color(1, 1, 1, 0.5f) : new Color(p.r, p.g, p.b, 0.5f)),
                p.rotation,
                new Vector2(0.5f, 0.5f),
                ScrollManager.cannedDepth[0]*15*new Vector2(0.25f, airScale) * p.z,
                SpriteEffects.None,
                1.0f);

        }
    }
}
