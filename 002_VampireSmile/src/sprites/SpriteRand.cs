using System;
using Microsoft.Xna.Framework;

namespace IxdaRo.sprites
{
    /// <summary>
    /// The sprite manager's own random numbers, kept apart from Rand's sequence.
    /// </summary>
    public class SpriteRand
    {
        Random random;

        public SpriteRand() {
            random = new Random();
        }

        /// <summary>
        /// A float from min up to max.
        /// </summary>
        public float GetRandomFloat(float min, float max) {
            // NextDouble is in [0, 1), so the result runs from min up to but short of max; min 2,
            // max 4 and a draw of 0.5 give 3.
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// A vector with X from xMin up to xMax and Y from yMin up to yMax.
        /// </summary>
        public Vector2 GetRandomVec2(float xMin, float xMax, float yMin, float yMax) {
            return new Vector2(GetRandomFloat(xMin, xMax), GetRandomFloat(yMin, yMax));
        }
    }
}
