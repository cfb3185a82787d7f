using Microsoft.Xna.Framework;
using System;

namespace IxdaRo
{
    public class Rand
    {
        // set in Game1.LoadContent
        public static Random rand;

        /// <summary>
        /// NextDouble is below 1, so fMax itself is never returned. With fMax below fMin the result
        /// falls in (fMax, fMin] instead.
        /// </summary>
        public static float GetRandomFloat(float fMin, float fMax)
        {
            return (float)rand.NextDouble() * (fMax - fMin) + fMin;
        }

        // upper bound exclusive: GetRandomInt(0, array.Length) is an index of the array
        public static int GetRandomInt(int iMin, int iMax)
        {
            // Random.Next throws when its minimum is above its maximum, so a reversed range
            // returns iMin instead. An empty range gives iMin either way.
            if (iMax <= iMin)
                return iMin;
            return rand.Next(iMin, iMax);
        }

        public static Vector2 GetRandomVec2(float xMin, float xMax, float yMin, float yMax)
        {
            return new Vector2(GetRandomFloat(xMin, xMax), GetRandomFloat(yMin, yMax));
        }

        // true with the given chance (0: never, 1: always)
        public static bool CoinToss(float chance)
        {
            return rand.NextDouble() < chance;
        }
    }
}
