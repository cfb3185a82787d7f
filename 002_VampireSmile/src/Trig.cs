/*
 * Geometry helpers for 2D points: a straight-line distance, and a direction angle in radians
 * normalised to [0, 2π), which Heart uses to steer.
 */
using Microsoft.Xna.Framework;
using System;

namespace IxdaRo
{
    public class Trig
    {

        public static float GetDist(Vector2 v1, Vector2 v2)
        {
            return (v2 - v1).Length();
        }

        /// <summary>
        /// Returns the angle of the vector from v2 back to v1, the same as atan2(v1.Y - v2.Y, v1.X
        /// - v2.X) mapped into [0, 2π). For example, v1 = (0,0) and v2 = (1,1) gives 5π/4.
        /// </summary>
        public static float GetAngle(Vector2 v1, Vector2 v2)
        {
            float pi = 3.1415927f;
            Vector2 vec = new Vector2(v2.X - v1.X, v2.Y - v1.Y);
            // Axis-aligned vectors are handled first because the general case divides by |X|.
            if (vec.X == 0)
            {
                if (vec.Y < 0)
                    return pi * 0.5f;
                if (vec.Y > 0)
                    return pi * 1.5f;
            }
            if (vec.Y == 0)
            {
                if (vec.X < 0)
                    return 0;
                if (vec.X > 0)
                    return pi;
            }

            float angle = (float)Math.Atan(Math.Abs(vec.Y) / Math.Abs(vec.X));
            // These three ORed flips move the first-quadrant atan result into the right quadrant.
            // For vec = (1,1) the steps go π/4 → 3π/4 → 5π/4.
            if (vec.X < 0 || vec.Y > 0)
                angle = pi - angle;
            if (vec.X < 0 || vec.Y < 0)
                angle = pi + angle;
            if (vec.X > 0 || vec.Y < 0)
                angle = pi * 2 - angle;
            if (angle < 0)
                angle += pi * 2;

            return angle;
        }
    }
}
