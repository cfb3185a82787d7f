/*
 * Global screen-effect levels (shake, brightness, contrast, burst) that gameplay code raises
 * through the Set methods and that Update lowers again each frame. Each setter keeps the larger of
 * the current and new level and caps it at 1, so overlapping triggers don't stack past full
 * strength. Update counts the levels down, and while a quirk is running it rebuilds burst and its
 * position every call. Drawing code reads the results through Bright, Contrast and QuakeVec.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.audio;
using director;

namespace IxdaRo.director
{
    public class QuakeManager
    {
        public static float quake = 0; // 0..1
        public static float bright = 0; // 0..1
        public static float contrast = 0; // 0..1
        public static float worldStatic = 0; // 0..1
        public static bool flashBack = false;
        static float flashFrame = 0; // 0..1

        public static float burst = 0; // 0..1
        public static Vector2 burstVec = new Vector2();

        public static float quirkFrame = 0;
        public static float quirkMax = 0;
        /// <summary>
        /// Starts the quirk at full length; quirkMax keeps that starting value so Update can track
        /// how far the quirk has run.
        /// </summary>
        public static void SetQuirk(float val)
        {
            quirkFrame = val;
            quirkMax = val;
            Sound.PlaySnd(Sound.Category.FX, "fizz");
        }


        public static void SetBurst(float val, Vector2 vec)
        {
            burst = val;
            burstVec = vec;
            // Converts the pixel position into a fraction of the screen, so the centre of a
            // 1280x720 screen becomes (0.5, 0.5).
            burstVec.X /= ScrollManager.screenSize.X;
            burstVec.Y /= ScrollManager.screenSize.Y;
        }
        public static void SetContrast(float val)
        {
            // Callers pass tenths, so SetContrast(5) raises contrast to 0.5.
            val /= 10;
            if (val > contrast)
            {
                contrast = val;
            }
            if (contrast > 1)
            {
                contrast = 1;
            }
        }

        public static void SetQuake(float val)
        {
            if (val > quake)
            {
                quake = val;
            }
            if (quake > 1)
            {
                quake = 1;
            }
            // The rumble uses the raw value even when the level is not raised or is capped, and a
            // second controller rumbles only in two-player games.
            Game1.rumbleManager.SetRumble(0, val);
            if (Game1.GetPlayers() == 2)
            {
                Game1.rumbleManager.SetRumble(1, val);
            }
        }
        public static void SetBright(float val)
        {
            if (val > bright)
            {
                bright = val;
            }
            if (bright > 1)
            {
                bright = 1;
            }
        }
        public static void Update()
        {
            // The counters can drop a little below zero, which is why the accessors clamp at 0.
            if (flashFrame > 0)
            {
                flashFrame -= FMan.realTime;
            }
            if (worldStatic > 0)
            {
                worldStatic -= FMan.frameTime;
            }
            if (quake > 0)
            {
                quake -= FMan.frameTime;
            }
            if (bright > 0)
            {
                bright -= FMan.frameTime;
            }
            if (contrast > 0)
            {
                contrast -= FMan.frameTime;
            }

            if (burst > 0)
            {
                burst -= FMan.realTime;
            }
            if (quirkFrame > 0)
            {
                float old = quirkFrame;
                // The fraction falls from 1 to 0, so the sine rises and then falls; with quirkMax
                // 1, burst peaks near 3 when half the quirk has run.
                float quirkPct = quirkFrame / quirkMax;
                quirkPct *= 3.14f; // PI
                burst = (float)Math.Sin(quirkPct) * quirkMax * 3;

                quirkFrame -= FMan.realTime / 16f;

                // A random point up to 700 by 500 pixels from the screen centre, stored as a
                // screen fraction like SetBurst stores it.
                burstVec = Rand.GetRandomVec2(-700, 700, -500, 500) + (ScrollManager.screenSize / 2);
                burstVec /= ScrollManager.screenSize;

                bright = burst * 0.2f;

                if (quirkFrame > 0.03f)
                {
                    // Plays a fizz each time quirkFrame crosses a multiple of 1/30.
                    if ((int)(old * 30) != (int)(quirkFrame * 30))
                    {
                        Sound.PlaySnd(Sound.Category.FX, "fizz");
                    }
                }
            }
        }
        public static float Bright()
        {
            if (bright > 0)
            {
                return bright;
            }
            return 0;
        }

        public static float Contrast()
        {
            if (contrast > 0)
            {
                return contrast;
            }
            return 0;
        }
        public static Vector2 QuakeVec()
        {
            if (quake > 0)
            {
                // Random offset up to 150 pixels per axis at full quake.
                return Rand.GetRandomVec2(-1, 1, -1, 1) * quake * 150;
            }
            return new Vector2();
        }
        internal static void SetFlashBack()
        {
            // A new flashback can start only after the previous one's timer has run out; this
            // class never clears flashBack.
            if (flashFrame <= 0)
            {
                flashBack = true;
                flashFrame = 1f;
            }
        }
    }
}
