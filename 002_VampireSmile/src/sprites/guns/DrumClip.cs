/*
 * Defines an ejected drum magazine that tumbles under gravity and bounces off the map. It plays a
 * "drum" sound on its first bounce only. Until it has left solid ground it moves without
 * collision. After that it moves one axis at a time with separate bounce rules. The base Update is
 * not called, so all motion and countdown happen here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using director;
using IxdaRo.sprites;
using IxdaRo.audio;

namespace IxdaRo.sprites.guns
{
    class DrumClip : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;

            // The velocity gets up to 40 units of random jitter per axis, but the starting angle
            // uses the unjittered trajectory.
            p.traj = traj + Rand.GetRandomVec2(-40, 40, -40, 40);
            p.frame = Rand.GetRandomFloat(1, 3);
            p.rotation = Trig.GetAngle(new Vector2(0, 0), traj);
            p.rDir = Rand.GetRandomFloat(-10, 10);
            // Owner is forced to 1 and used as a one-shot flag: the first bounce plays the sound
            // and sets it to -1.
            p.owner = 1;

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += FMan.frameTime * p.rDir;
            // Gravity adds 1600 units per second to the vertical speed. Movement below uses twice
            // the frame time.
            p.traj.Y += FMan.frameTime * 1600;
            p.frame -= FMan.frameTime * 2;

            Vector2 oldLoc = p.loc;

            // A clip spawned inside a wall moves freely until its position tests clear; that step
            // sets wallFree and returns without any bounce.
            if (p.wallFree == false)
            {
                p.loc += p.traj * FMan.frameTime * 2;
                if (Game1.gameMap.CurMap().TestCol(p.loc) == false)
                {
                    p.wallFree = true;
                    return;
                }
            }
            else
            {
                p.loc.X += p.traj.X * FMan.frameTime * 2;

                if (Game1.gameMap.CurMap().TestCol(p.loc) == true)
                {
                    // On a side hit, X is restored and the horizontal speed flips at half
                    // strength.
                    p.loc.X = oldLoc.X;
                    p.traj.X *= -.5f;
                    if (p.owner > 0)
                    {
                        Sound.PlaySnd(Sound.Category.FX, "drum");
                        p.owner = -1;
                    }
                }

                // Y is moved only after X has been resolved, so a wall hit and a floor hit are
                // told apart.
                p.loc.Y += p.traj.Y * FMan.frameTime * 2;

                if (Game1.gameMap.CurMap().TestCol(p.loc) == true)
                {
                    p.loc.Y = oldLoc.Y;
                    // A floor or ceiling hit keeps 20% of the horizontal speed and flips the
                    // vertical speed at 40%.
                    p.traj.X *= .2f;
                    p.traj.Y *= -.4f;

                    if (p.owner > 0)
                    {
                        Sound.PlaySnd(Sound.Category.FX, "drum");
                        p.owner = -1;
                    }
                }
            }
        }


        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // The animation cell comes from the life value: frame 1.3 gives 26 % 8 = 2, so the
            // region starts at x 576.
            int frame = (int)(p.frame * 20) % 8;
            // Alpha is frame * 9, so the clip stays fully opaque until its life drops near .11.
            sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(512 + frame * 32, 512, 32, 32), new Color(1, 1, 1, p.frame * 9), p.rotation, new Vector2(16, 16), ScrollManager.cannedDepth[0] * .4f, 0, 1);

        }


    }
}
