/*
 * Moves one node of a rope toward its neighbours with spring-like pulls, so the rope stays near
 * its link length without being rigid. The node before it (i) pulls hard and the node after it (j)
 * pulls more softly, and gravity is added. An optional sign in lim keeps the node on one side of i
 * horizontally. Speeds are capped, and sideways drift dies out once no link is stretched. A node
 * with no previous node is left untouched, so it acts as the fixed end.
 */
using Microsoft.Xna.Framework;

namespace IxdaRo.physics
{
    public class RopeNode
    {
        public Vector2 loc;
        public Vector2 traj;

        /// <summary>
        /// Changes only traj, apart from the hard snap and the lim clamp, which move loc directly.
        /// </summary>
        public void Update(RopeNode i, RopeNode j, Rope parent, float lim)
        {
            // Stays true only if neither link is stretched past parent.dist; it decides whether
            // sideways damping runs.
            bool slack = true;
            if (i != null)
            {
                Vector2 vDist = (i.loc - this.loc);
                Vector2 vSkaedDist = vDist;
                vSkaedDist.Normalize();
                float dist = vDist.Length();
                if (dist > parent.dist)
                {
                    // The pull grows with the stretch: with parent.dist 10 and dist 16, the excess
                    // 6 times 60 adds 360 per second toward i.
                    Vector2 vAdd = (dist - parent.dist) * vSkaedDist * 60f;
                    this.traj += vAdd * FMan.frameTime;
                    slack = false;
                    // Past three link lengths the node is snapped back onto that limit, and the
                    // jump is also fed into traj, so the node keeps moving that way.
                    if (dist > parent.dist * 3)
                    {
                        Vector2 vNext = this.loc;
                        this.loc = i.loc - vSkaedDist * parent.dist * 3f;
                        this.traj += (this.loc - vNext) * FMan.frameTime;
                    }
                }
                // Gravity applies only to nodes that have a previous node.
                this.traj.Y += 700f * FMan.frameTime;
            }
            if (i != null)
            {
                if (j != null)
                {
                    Vector2 vDist = (j.loc - this.loc);
                    Vector2 vSkaedDist = vDist;
                    vSkaedDist.Normalize();
                    float dist = vDist.Length();
                    if (dist > parent.dist)
                    {
                        // Uses a third of the pull toward i, so the chain hangs from its start
                        // rather than being dragged evenly both ways.
                        Vector2 vAdd = (dist - parent.dist) * vSkaedDist * 20f;
                        this.traj += vAdd * FMan.frameTime;
                        slack = false;
                    }
                }
                // A negative lim keeps the node from passing left of i, and a positive lim keeps
                // it from passing right of i. The sideways speed is reflected so the node bounces
                // off that line.
                if (lim < 0 && this.loc.X < i.loc.X)
                {
                    this.loc.X = i.loc.X;
                    if (this.traj.X < 0)
                        this.traj.X = -this.traj.X;
                }
                if (lim > 0 && this.loc.X > i.loc.X)
                {
                    this.loc.X = i.loc.X;
                    if (this.traj.X > 0)
                        this.traj.X = -this.traj.X;
                }
            }
            // Caps each speed axis on its own, so a diagonal speed can exceed 1200 in length.
            const float lmAgNum = 1200f;
            if (this.traj.X > lmAgNum)
                this.traj.X = lmAgNum;
            if (this.traj.X < -lmAgNum)
                this.traj.X = -lmAgNum;
            if (this.traj.Y > lmAgNum)
                this.traj.Y = lmAgNum;
            if (this.traj.Y < -lmAgNum)
                this.traj.Y = -lmAgNum;
            // Sideways speed falls by 50 per second toward zero, clamped so it never changes sign.
            if (slack)
            {
                if (this.traj.X > 0)
                {
                    this.traj.X -= FMan.frameTime * 50f;
                    if (this.traj.X < 0)
                        this.traj.X = 0;
                }
                if (this.traj.X < 0)
                {
                    this.traj.X += FMan.frameTime * 50f;
                    if (this.traj.X > 0)
                        this.traj.X = 0;
                }
            }
        }
        /// <summary>
        /// Differs from Update in how it handles bad values and the snap. NaN values are reset
        /// first. At the three-length snap, an eighth of the pull is moved from this node onto i.
        /// Gravity is stronger, and sideways damping runs every frame whether the link is slack or
        /// not.
        /// </summary>
        public void OldUpdate(RopeNode i, RopeNode j, Rope parent, float lim)
        {
            if (i != null)
            {
                if (float.IsNaN(this.loc.X))
                    this.loc = i.loc;
                if (float.IsNaN(this.traj.X) || float.IsInfinity(this.traj.X))
                    this.traj = new Vector2();
                // Accelleration and Targetting
                Vector2 vDist = (i.loc - this.loc);
                Vector2 vSkaedDist = vDist;
                vSkaedDist.Normalize();
                float dist = vDist.Length();
                if (dist > parent.dist)
                {
                    Vector2 vAdd =  (dist - parent.dist) * vSkaedDist * FMan.frameTime * 61f;
                    this.traj += vAdd;
                    if (dist > parent.dist * 3)
                    {
                        vSkaedDist = -vSkaedDist;
                        this.loc = i.loc + vSkaedDist * parent.dist * 3f;
                        this.traj -= vAdd * 0.125f;
                        i.traj += vAdd * 0.125f;
                    }
                }
                if (lim < 0 && this.loc.X < i.loc.X)
                {
                    this.loc.X = i.loc.X;
                    if (this.traj.X < 0)
                        this.traj.X = -this.traj.X;
                }
                if (lim > 0 && this.loc.X > i.loc.X)
                {
                    this.loc.X = i.loc.X;
                    if (this.traj.X > 0)
                        this.traj.X = -this.traj.X;
                }
                this.traj.Y += FMan.frameTime * 900f;
                if (this.traj.X > 0)
                {
                    this.traj.X -= FMan.frameTime * 50f;
                    if (this.traj.X < 0)
                        this.traj.X = 0;
                }
                if (this.traj.X < 0)
                {
                    this.traj.X += FMan.frameTime * 50f;
                    if (this.traj.X > 0)
                        this.traj.X = 0;
                }
            }
        }
    }
}
