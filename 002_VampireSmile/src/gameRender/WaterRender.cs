/*
 * Animates and draws the water overlay: three scrolling layers of one water texture plus 32
 * additive glints. Update advances both each frame and passes the camera's scroll difference to
 * MoveWater, which shifts the layers with or against the scroll. Draw and DrawGlowlets then render
 * the current state, each in its own sprite batch. Layer offsets live in delta and gamma and are
 * kept between 0 and 1. Glint positions stay inside a band that extends 100 pixels beyond each
 * side of the screen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.gameRender
   {
   /// <summary>
   /// A drifting glint drawn over the water.
   /// </summary>
   class GlowLet
      {
      public Vector2 loc;
      public float frame;

      public GlowLet()
         {
         // Each glint starts at a random position with a random phase from 0 to 6.28, so the 32
         // glints do not pulse together.
         loc = Rand.GetRandomVec2(-100, global::director.ScrollManager.screenSize.X + 100, 0, 300);
         frame = Rand.GetRandomFloat(0, 6.28f);
         }
      }

   /// <summary>
   /// Calculations for showing the water hazard.
   /// </summary>
   public class WaterRender
      {
      GlowLet[] glowlet;

      /// <summary>
      /// Initialize water drawer.
      /// </summary>
      public WaterRender()
         {
         glowlet = new GlowLet[32];
         for (int i = 0; i < glowlet.Length; i++)
            {
            glowlet[i] = new GlowLet();
            }
         }

      /// <summary>
      /// Horizontal (delta) and vertical (gamma) texture offsets for the three layers, as fractions
      /// of a 128-pixel tile.
      /// </summary>
      float[] delta = new float[3];
      float[] gamma = new float[3];

      /// <summary>
      /// Update water and glowlets.
      /// </summary>
      /// <param name="scrollDif">Adjustment to water position from scrolling camera.</param>
      public void Update(Vector2 scrollDif)
         {
         MoveWater(scrollDif);

         for (int i = 0; i < delta.Length; i++)
            {
            // Each layer scrolls at its own rate. delta moves 0.30, 0.33 and 0.36 per second for
            // layers 0 to 2, and gamma moves 0.39, 0.36 and 0.33, so the overlapping layers never
            // line up. A single subtraction wraps the value as long as one frame adds less than 1.
            delta[i] += FMan.frameTime * ((i / 10f) + 1) * .3f;
            gamma[i] += FMan.frameTime * (((3 - i) / 10f) + 1) * .3f;

            if (delta[i] > 1) delta[i] -= 1;
            if (gamma[i] > 1) gamma[i] -= 1;
            }

         for (int i = 0; i < glowlet.Length; i++)
            {
            glowlet[i].frame += FMan.frameTime * 2;
            if (glowlet[i].frame > 6.28f) glowlet[i].frame -= 6.28f;

            // Even glints drift right and odd ones drift left at 15 pixels per second. The wraps
            // below shift a glint by screen width plus 200, which keeps it between -100 and screen
            // width plus 100.
            if (i % 2 == 0)
               glowlet[i].loc.X += FMan.frameTime * 15;
            else
               glowlet[i].loc.X -= FMan.frameTime * 15;

            while (glowlet[i].loc.X < -100) glowlet[i].loc.X += global::director.ScrollManager.screenSize.X + 200;
            while (glowlet[i].loc.X > global::director.ScrollManager.screenSize.X + 100) glowlet[i].loc.X -= global::director.ScrollManager.screenSize.X + 200;
            }
         }

      /// <summary>
      /// Move water rendering layers.
      /// </summary>
      /// <param name="mov">How much to move them.</param>
      public void MoveWater(Vector2 mov)
         {
         // Scroll distance is scaled to texture fractions: a 100-pixel horizontal scroll becomes
         // -0.5. Each layer then moves in its own direction on each axis. The while loops wrap a
         // step of any size back into 0 to 1.
         mov.X = (mov.X / -200f);
         mov.Y = (mov.Y / 400f);

         delta[0] -= mov.X;
         gamma[0] -= mov.Y;

         delta[1] -= mov.X;
         gamma[1] += mov.Y;

         delta[2] += mov.X;
         gamma[2] -= mov.Y;

         for (int i = 0; i < delta.Length; i++)
            {
            while (delta[i] < 0) delta[i]++;
            while (gamma[i] < 0) gamma[i]++;

            while (delta[i] > 1) delta[i]--;
            while (gamma[i] > 1) gamma[i]--;
            }
         }

      /// <summary>
      /// Draw the water.
      /// </summary>
      /// <param name="sprite">The sprite system to draw with.</param>
      public void Draw(SpriteBatch sprite)
         {
         SpriteTools.BeginAlpha();
         for (int i = 0; i < delta.Length; i++)
            {
            // Each layer copies a 128-pixel square, starting at its offset, into a 256-pixel
            // square at the screen's top-left. Layer 0 is unflipped, layer 1 is flipped
            // horizontally and layer 2 vertically.
            sprite.Draw(Game1.waterTex, new Rectangle(0, 0, 256, 256), new Rectangle((int)(delta[i] * 128), (int)(gamma[i] * 128), 128, 128), Color.White, 0, new Vector2(), i == 1 ? SpriteEffects.FlipHorizontally : (i == 0 ? SpriteEffects.None : SpriteEffects.FlipVertically), 1);
            }
         sprite.End();
         }

      /// <summary>
      /// Draw the glowlets.
      /// </summary>
      /// <param name="sprite">The sprite system to draw with.</param>
      public void DrawGlowlets(SpriteBatch sprite)
         {
         SpriteTools.BeginAdditive();

         for (int i = 0; i < glowlet.Length; i++)
            {
            // Glints are placed relative to the water level. An infinite or NaN X from the
            // conversion is reset to 0 before wrapping, because the while loops below would never
            // finish on an infinite value.
            Vector2 loc = global::director.ScrollManager.GetScreenLoc(new Vector2(0, Game1.gameMap.waterLev) + glowlet[i].loc, -1);
            if (float.IsPositiveInfinity(loc.X) || float.IsNegativeInfinity(loc.X) || float.IsNaN(loc.X)) loc.X = 0;
            while (loc.X > global::director.ScrollManager.screenSize.X + 200) loc.X -= global::director.ScrollManager.screenSize.X + 200;
            while (loc.X < -200) loc.X += global::director.ScrollManager.screenSize.X + 200;

            float i2 = 1;
            if (glowlet[i].loc.X < 0) i2 = glowlet[i].loc.X / -100f;
            if (glowlet[i].loc.X > global::director.ScrollManager.screenSize.X) i2 = (glowlet[i].loc.X - global::director.ScrollManager.screenSize.X) / 100f;

            // Alpha pulses between 0.10 and 0.20 with the glint's phase and is then scaled by i2.
            // The sprite is rotated 3.3 radians about (32, 16) and scaled by the depth factor
            // times (4, 2).
            sprite.Draw(Game1.spritesTex, loc, new Rectangle(896, 704, 64, 128), new Color(1f, 1f, 1f, i2 * (((float)Math.Sin(glowlet[i].frame) * 0.05f) + 0.15f)), 3.3f, new Vector2(32, 16), global::director.ScrollManager.cannedDepth[2] * new Vector2(4, 2), SpriteEffects.None, 1);
            }

         sprite.End();
         }
      }
   }
