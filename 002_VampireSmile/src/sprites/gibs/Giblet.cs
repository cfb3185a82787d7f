/*
 * Tracks one moving point with a life value. Frame starts at -1 until Snap sets the position,
 * velocity and frame 0.8. Each Update then lowers frame, moves the point and adds gravity to its
 * velocity.
 */
using Microsoft.Xna.Framework;

namespace IxdaRo.sprites.gibs
{
    public class Giblet
    {
        public Vector2 loc;
        public Vector2 traj;
        public float frame = -1;
        public float rotation;

        public void Snap(Vector2 loc, Vector2 traj)
        {
            this.loc = loc;
            this.traj = traj;
            frame = 0.8f;
            rotation = -1;
        }

        internal void Update(float y, int owner, Vector2 next)
        {
            Update(y, owner, 1, next);
        }

        internal void Update(float y, int owner, float frameFac, Vector2 next)
        {
            frame -= FMan.AdjustedFrame(owner) * frameFac;
            // Above frame 0.4 the point moves at 1.4 times its velocity, and below it at 0.2
            // times. With frameFac 1, the fast phase lasts 0.4 of adjusted frame time.
            if (frame > 0.4f)
            {
                loc += traj * FMan.AdjustedFrame(owner) * 1.4f;
            }
            else
            {
                loc += traj * FMan.AdjustedFrame(owner) * 0.2f;
            }
            traj.Y += FMan.AdjustedFrame(owner) * y;

            // An X value in next of -1000 or less skips aiming, so the previous rotation is kept.
            if (next.X > -1000)
            {
                rotation = Trig.GetAngle(loc, next);
            }
        }
    }
}
