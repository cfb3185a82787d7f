using System;
using Microsoft.Xna.Framework;

namespace IxdaRo.sprites.explosions
{
    /// <summary>
    /// The arc of a swing that strikes metal: what BloodArc (4) is to flesh, for a robot's spin and
    /// for HitManager's hits with sparks 2 (22), and for the cloud discharge (41). Added with the
    /// trigger's scaling as traj, its rotation as size and its facing as flags; it sweeps the arc
    /// and throws sparks off it.
    /// </summary>
    class SparkArc : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            // size carries the arc's rotation, traj scales a 64-pixel ellipse in x and y, and
            // flags picks the swing side.
            p.rotation = size;
            p.flags = flags;
            p.traj = traj;
            p.frame = 0.12f;
            p.owner = owner;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            float frame = p.frame;
            // There is no base.Update; frame is counted down here by the owner's AdjustedFrame.
            // Sparks come only when frame crosses a 1/60 step.
            p.frame -= FMan.AdjustedFrame(p.owner);
            if ((int)(frame * 60f) == (int)(p.frame * 60f))
                return;

            // sweep goes from 0.08 to 0.2 as frame falls from 0.12 to 0, and flags 0 reverses it.
            // Times 5 * 3.14 this gives 1.26 up to 3.14 radians, plus or minus a quarter turn.
            float sweep = 0.2f - p.frame;
            if (p.flags == 0)
                sweep = 0.2f - sweep;
            sweep = sweep * 5f * 3.14f + ((p.flags == 1) ? 1.57f : -1.57f);

            // This is a point on the ellipse. It is then turned by rotation and set off from loc.
            Vector2 arm = new Vector2((float)Math.Cos(sweep) * 64f * p.traj.X, (float)Math.Sin(sweep) * 64f * p.traj.Y);
            float angle = Trig.GetAngle(Vector2.Zero, arm) + p.rotation;
            float len = arm.Length();
            Vector2 sparkLoc = p.loc + new Vector2((float)Math.Cos(angle) * len, (float)Math.Sin(angle) * len);

            // Sparks move along the tangent (angle + 1.57). For flags 0 they are reversed, so they
            // fly with the swing.
            float speed = Rand.GetRandomFloat(540f, 660f);
            if (p.flags == 0)
                speed = -speed;
            for (int i = 0; i < 2; i++)
                spriteMan.AddSprite((int)SpriteManager.Index.Spark, sparkLoc, new Vector2((float)Math.Cos(angle + 1.57) * p.traj.X * speed, (float)Math.Sin(angle + 1.57) * p.traj.Y * speed) + Rand.GetRandomVec2(-50, 50, -50, 50),
                    Rand.GetRandomFloat(0.5f, 1f), (int)Sprite.Color.White, p.owner);
        }
    }
}
