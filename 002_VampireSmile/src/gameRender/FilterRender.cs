/*
 * Composites the finished scene onto the screen through one of two full-screen shader effects,
 * chosen by newVersion. Callers set the colour values through SetFilter or the public fields, then
 * call Draw once per frame with the main and refraction render targets. Draw copies the fields and
 * several global game states (quake brightness and contrast, haze, blood, water level) into the
 * effect parameters, then draws the main target as a single screen-sized sprite. The refraction
 * target stays bound to texture slot 1 only while Draw runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.gameRender
   {
   class FilterRender
      {
      Effect filterEffect;
      Effect oldFilterEffect;
      public Boolean newVersion;

      EffectPass pass;

      /// <summary>
      /// Six colour values passed unchanged to both effects as tR, tG, tB and bR, bG, bB. SetFilter
      /// writes all six at once, and the next Draw reads them.
      /// </summary>
      public float tR;
      public float tG;
      public float tB;

      public float bR;
      public float bG;
      public float bB;

      /// <summary>
      /// Read only by the old effect path.
      /// </summary>
      public float gray;

      /// <summary>
      /// Starts at 0.3. The new effect receives twice this value and the old effect four times.
      /// </summary>
      public float burn;
      public float brite;

      public float charBrite;

      Texture2D drawTex;

      public bool readyToDraw;

      public FilterRender(ContentManager Content)
         {
         // Both effects are loaded up front, so toggling newVersion later never needs a content
         // load.
         filterEffect = Content.Load<Effect>("fx/filter");
         oldFilterEffect = Content.Load<Effect>("fx/oldfilter");
         newVersion = true;

         burn = 0.3f;
         charBrite = 1;
         }

      public void SetFilter(float tR, float tG, float tB, float bR, float bG, float bB)
         {
         this.tR = tR;
         this.tG = tG;
         this.tB = tB;

         this.bR = bR;
         this.bG = bG;
         this.bB = bB;
         }

      /// <summary>
      /// Draw the filtered scene to the screen.
      /// </summary>
      /// <param name="dev">The graphics device manager.</param>
      /// <param name="refractTarg">The refraction render target.</param>
      /// <param name="mainTarg">The main render target.</param>
      /// <param name="sprite">The sprite system to draw with.</param>
      internal void Draw(GraphicsDeviceManager dev, RenderTarget2D refractTarg, RenderTarget2D mainTarg, SpriteBatch sprite)
         {
         readyToDraw = false;

         if (!readyToDraw)
            {
            readyToDraw = true;
            drawTex = mainTarg;
            }

         // Slot 1 is where the effects can sample the refraction target. SpriteBatch fills slot 0
         // with drawTex.
         dev.GraphicsDevice.Textures[1] = refractTarg;

         if (Game1.soloMgr.active)
            brite += Game1.soloMgr.brite;

         if (newVersion)
            {
            #region Render to screen (new version)
            filterEffect.Parameters["tR"].SetValue(tR);
            filterEffect.Parameters["tG"].SetValue(tG);
            filterEffect.Parameters["tB"].SetValue(tB);

            filterEffect.Parameters["bR"].SetValue(bR);
            filterEffect.Parameters["bG"].SetValue(bG);
            filterEffect.Parameters["bB"].SetValue(bB);

            if (director.QuakeManager.quirkFrame > 0)
               {
               float pos = director.QuakeManager.quirkFrame / director.QuakeManager.quirkMax * 3.14f;

               // While a quirk frame is running, burn is raised by the sine of the quirk progress,
               // multiplied by quirkMax and by a random factor between 5 and 7.
               burn += (float)Math.Sin(pos) * director.QuakeManager.quirkMax * Rand.GetRandomFloat(5, 7);
               }

            filterEffect.Parameters["burn"].SetValue(burn * 2);
            // Brightness adds the quake manager's value, the brite field, and an extra 0.2 when
            // the map has haze.
            filterEffect.Parameters["brite"].SetValue(director.QuakeManager.Bright() + brite + (Game1.gameMap.haze ? (0.2F) : (0)) );

            // Blood is sent as 0.2 when CurrentBlood is zero and as 0.5 otherwise.
            if (melvelinPort.CurrentBlood == 0)
               {
               filterEffect.Parameters["blood"].SetValue(0.2F);
               }
            else
               {
               filterEffect.Parameters["blood"].SetValue(0.5F);
               }

            filterEffect.Parameters["contrast"].SetValue(director.QuakeManager.Contrast());

            if (Game1.gameMap.water)
               {
               // The water level is converted to screen space, clamped to at least 360 pixels
               // down, then divided by screen height so the shader gets a fraction. On a
               // 720-pixel-high screen, a water line at y 200 is clamped to 360 and sent as 0.5.
               // Maps without water send 0.
               Vector2 water = global::director.ScrollManager.GetScreenLoc(new Vector2(0, Game1.gameMap.waterLev), 1);
               if (water.Y < 360) water.Y = 360;
               filterEffect.Parameters["waterLev"].SetValue(water.Y / global::director.ScrollManager.screenSize.Y);
               }
            else
               filterEffect.Parameters["waterLev"].SetValue(0f);

            SpriteTools.BeginOpaque(filterEffect);
            // Stretches drawTex over the whole screen, so the effect runs for every screen pixel.
            sprite.Draw(drawTex, new Rectangle(0, 0, (int)global::director.ScrollManager.screenSize.X, (int)global::director.ScrollManager.screenSize.Y), Color.White);
            SpriteTools.End();
            #endregion
            }
         else
            {
            #region Render to screen (old version)
            oldFilterEffect.Parameters["tR"].SetValue(tR);
            oldFilterEffect.Parameters["tG"].SetValue(tG);
            oldFilterEffect.Parameters["tB"].SetValue(tB);

            oldFilterEffect.Parameters["bR"].SetValue(bR);
            oldFilterEffect.Parameters["bG"].SetValue(bG);
            oldFilterEffect.Parameters["bB"].SetValue(bB);

            // The old effect gets burn times four, no haze or blood term, and the gray field as
            // well.
            oldFilterEffect.Parameters["burn"].SetValue(burn * 4);
            oldFilterEffect.Parameters["brite"].SetValue(director.QuakeManager.Bright() + brite);
            oldFilterEffect.Parameters["gray"].SetValue(gray);

            oldFilterEffect.Parameters["contrast"].SetValue(director.QuakeManager.Contrast());

            if (Game1.gameMap.water)
               {
               Vector2 water = global::director.ScrollManager.GetScreenLoc(new Vector2(0, Game1.gameMap.waterLev), 1);
               if (water.Y < 360) water.Y = 360;
               oldFilterEffect.Parameters["waterLev"].SetValue(water.Y / global::director.ScrollManager.screenSize.Y);
               }
            else
               oldFilterEffect.Parameters["waterLev"].SetValue(0f);

            SpriteTools.BeginOpaque(oldFilterEffect);
            sprite.Draw(drawTex, new Rectangle(0, 0, (int)global::director.ScrollManager.screenSize.X, (int)global::director.ScrollManager.screenSize.Y), Color.White);
            SpriteTools.End();
            #endregion
            }
         // Unbinds the refraction target so it is not left attached as a texture when it is next
         // used as a render target.
         dev.GraphicsDevice.Textures[1] = null;
         }
      }
   }
