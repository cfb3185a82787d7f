/*
 * Spawns spent casing particles that leave with a jittered trajectory and random spin. Each one
 * falls under gravity and fades as frame drops. It bounces off map walls with damping and plays a
 * sound on its first bounce.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.sprites.guns
{
    class Brass : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            // Each axis gets up to 40 units of random jitter.
            p.traj = traj + Rand.GetRandomVec2(-40f, 40f, -40f, 40f);
            p.frame = Rand.GetRandomFloat(1f, 3f);

            p.rotation = Trig.GetAngle(Vector2.Zero, traj) + 1.57f;

            p.rDir = Rand.GetRandomFloat(-10f, 10f);
            // Update treats a positive owner as "bounce sound not yet played"; the first collision
            // plays the sound and sets owner to -1.
            p.owner = 1;

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += FMan.frameTime * p.rDir;

            p.traj.Y += FMan.frameTime * 1600;

            p.frame -= FMan.frameTime * 2f;

            Vector2 priorLoc = p.loc;

            // While still inside a wall, the casing moves with no collision response until it
            // reaches open space, then returns for that frame. After that, X and Y move and are
            // tested separately, so a hit reverts and damps only the axis that collided.
            if (!p.wallFree)
            {
                p.loc += p.traj * FMan.frameTime * 2f;
                if (!Game1.gameMap.CurMap().TestCol(p.loc))
                {
                    p.wallFree = true;
                    return;
                }
            }
            else
            {
                p.loc.X += p.traj.X * FMan.frameTime * 2f;

                if (Game1.gameMap.CurMap().TestCol(p.loc))
                {
                    p.loc.X = priorLoc.X;
                    p.traj.X *= -0.5f;
                    if (p.owner > 0)
                    {
                        audio.Sound.PlaySnd(audio.Sound.Category.FX, "brass");
                        p.owner = -1;
                    }
                    p.rDir = Rand.GetRandomFloat(-10f, 10f);
                }


                p.loc.Y += p.traj.Y * FMan.frameTime * 2f;

                if (Game1.gameMap.CurMap().TestCol(p.loc))
                {
                    p.loc.Y = priorLoc.Y;
                    // A floor or ceiling hit also cuts horizontal speed to 20% and bounces Y back
                    // at 40%.
                    p.traj.X *= 0.2f;
                    p.traj.Y *= -0.4f;
                    if (p.owner > 0)
                    {
                        audio.Sound.PlaySnd(audio.Sound.Category.FX, "brass");
                        p.owner = -1;
                    }
                    p.rDir = Rand.GetRandomFloat(-10f, 10f);
                }
            }
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Alpha is frame times 9, so the casing stays fully opaque until frame drops below
            // about 0.11 and then fades out.
            sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(36 * 16, 28 * 16, 16, 16), new Color(1f, 1f, 1f, p.frame * 9f), p.rotation, new Vector2(8, 8), global::director.ScrollManager.cannedDepth[0] * .4f, SpriteEffects.None, 1f);
        }


    }
}
