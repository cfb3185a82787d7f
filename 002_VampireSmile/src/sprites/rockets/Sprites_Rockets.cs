/*
 * Runs a homing rocket that, while frame is above 1, steers toward the nearest enemy at a fixed
 * turn rate and speed 400, dropping trail sprites. Once frame reaches 1 it stops dealing hits,
 * tumbles and falls under gravity. A wall hit sets frame to -1, and any update that ends with
 * frame below zero spawns an explosion.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.sprites.rockets
{
    class Homer : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.owner = owner;
            p.hitter = true;
            // Frame above 1 is the powered homing phase; from 1 down the rocket falls.
            p.frame = 3f;

            p.rotation = 3.14f + Trig.GetAngle(Vector2.Zero, p.traj);

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // Comparing integer parts of scaled frame values emits a trail sprite each time frame
            // crosses a 1/60 step (type 16, powered only) or a 1/30 step (type 18). For example,
            // frame 2.51 with frameTime 0.016 gives 150 against 149 at scale 60, so one sprite is
            // added.
            float lastFrame = p.frame - FMan.frameTime;

            if (p.frame > 1f && (int)(lastFrame * 60f) != (int)(p.frame * 60f))
            {
                spriteMan.AddSprite(16, p.loc, p.traj * -0.4f + Rand.GetRandomVec2(-10f, 10f, -10f, 10f), .4f, 0, 0);
            }

            if ((int)(lastFrame * 30f) != (int)(p.frame * 30f))
            {
                spriteMan.AddSprite(18, p.loc, p.traj * -0.1f, .4f, 0, 0);
            }

            if (Game1.gameMap.CurMap().TestCol(p.loc))
            {
                // A negative frame skips homing below and is what the explosion check after
                // base.Update looks for.
                p.frame = -1f;
            }

            if (p.frame > 1f)
            {
                float lastAngle = p.rotation;
                p.rotation = 3.14f + Trig.GetAngle(Vector2.Zero, p.traj);
                // rDir records the turn speed in radians per second, so the falling phase keeps
                // spinning at that rate.
                p.rDir = (p.rotation - lastAngle) / FMan.frameTime;
                
                //Search For Targets
                float minDist = 0;
                int target = -1;

                for (int i = 0; i < Game1.character.Length; i++)
                {
                    // Candidates are existing characters on a team other than the owner's that are
                    // neither neko nor crow; the first candidate seeds minDist and the closest one
                    // wins.
                    if (Game1.character[i].exists && Game1.character[i].team != Game1.character[p.owner].team && !Game1.character[i].GetMeta().isNeko && !Game1.character[i].GetMeta().isCrow)
                    {
                        Vector2 toChar = Game1.character[i].charUpdate.loc - p.loc;
                        float dist = toChar.Length();

                        if (target == -1)
                        {
                            minDist = dist;
                            target = i;
                        }
                        else if (dist < minDist)
                        {
                            target = i;
                            minDist = dist;
                        }
                    }
                }
                

                

                if (target > -1)
                {
                    // Aims at a point 50 units lower in Y than the target's loc, using the same
                    // 3.14 offset as rotation.
                    float desiredRot = 3.14f + Trig.GetAngle(p.loc, Game1.character[target].charUpdate.loc - new Vector2(0, 50));

                    while (desiredRot > 6.28f)
                    {
                        desiredRot -= 6.28f;
                    }

                    // Wrapping the difference into 0..6.28 lets the half-turn test choose the
                    // shorter way. For example, rotation 6.0 and desired 0.5 give -5.5, which
                    // wraps to 0.78, so the rocket turns upward at 4 rad/s and its rotation wraps
                    // past 6.28 to near 0.
                    float desiredDif = desiredRot - p.rotation;

                    while (desiredDif > 6.28f)
                    {
                        desiredDif -= 6.28f;
                    }
                    while (desiredDif < 0)
                    {
                        desiredDif += 6.28f;
                    }

                    if (desiredDif > 3.14f)
                    {
                        p.rotation -= FMan.frameTime * 4f;
                    }
                    else
                    {
                        p.rotation += FMan.frameTime * 4f;
                    }

                    while (p.rotation > 6.28f)
                    {
                        p.rotation -= 6.28f;
                    }

                    while (p.rotation < 0)
                    {
                        p.rotation += 6.28f;
                    }

                   // Speed is reset to 400 along the new rotation on every homing step.
                   p.traj = new Vector2((float)Math.Cos(p.rotation), (float)Math.Sin(p.rotation)) * 400f;
                }
            }
            else
            {
                p.hitter = false;

                // A near-zero spin is replaced by a new random value in the same ±0.3 range, and
                // gravity adds 1200 per second to Y.
                if (p.rDir > -0.3f && p.rDir < 0.3f)
                {
                    p.rDir = Rand.GetRandomFloat(-0.3f, 0.3f);
                }
                p.traj.Y +=  FMan.frameTime * 1200f;

                p.rotation += p.rDir * FMan.frameTime;
            }
            base.Update(p, spriteMan);
            if (p.frame < 0)
            {
                // The explosion is placed a tenth of the trajectory behind the current loc, at
                // size 2, and is owned by the rocket's owner.
                spriteMan.MakeExplosion(p.loc - p.traj * .1f, p.owner, 2f, false);
            }
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(0 + 16*40, 0 + 8*16, 16*8, 4*16), new Color(new Vector4(1f, 1f, 1f, 1f)), p.rotation, new Vector2(64, 32), global::director.ScrollManager.cannedDepth[0]*.35f, SpriteEffects.None, 1f);
        }


    }
}
