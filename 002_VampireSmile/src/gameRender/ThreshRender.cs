/*
 * Builds a screen-space box from the points passed to AddPoint, then Draw clips that box to the
 * screen and draws only that region of a render target through a threshold pixel shader. Before
 * drawing, Draw sets the shared GameRender blood colour from the difficulty, the kill value, lich
 * mode and the bead theme, and passes it to the shader. The canDraw flag links the two methods:
 * AddPoint starts a new box when it is false, and Draw clears it so the next frame's points build
 * a fresh box. The target is stored on the first Draw while readyToDraw is false and is reused
 * after that.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using IxdaRo;

namespace IxdaRo.gameRender
{
    class ThreshRender
    {
        /// <summary>
        /// Both effects are loaded in the constructor; the rainbow one is used only on the pretty
        /// princess difficulty.
        /// </summary>
        Effect threshEffect;
        Effect rainbowThreshEffect;
        EffectPass pass;
        /// <summary>
        /// tL and bR are the top-left and bottom-right corners of the box, and Draw uses them as
        /// its source rectangle.
        /// </summary>
        public Vector2 tL = new Vector2();
        public Vector2 bR = new Vector2();
        public bool canDraw;

        Texture2D drawTex;

        public bool readyToDraw;

        /// <summary>
        /// Widens the box so it covers the point plus a margin of four times wid. For example, the
        /// point (100,50) with wid 2 on a fresh box gives tL (92,42) and bR (108,58).
        /// </summary>
        public void AddPoint(Vector2 point, float wid)
        {
            wid *= 4;
            // The first point after a Draw seeds the box instead of growing the one from the
            // previous frame.
            if (!canDraw)
            {
                tL.X = point.X - wid;
                tL.Y = point.Y - wid;
                bR.X = point.X + wid;
                bR.Y = point.Y + wid;

                canDraw = true;
            }
            else
            {
                // Each edge only moves outward, so the box always holds every point added since
                // the last Draw.
                if (point.X - wid < tL.X)
                    tL.X = point.X - wid;
                if (point.Y - wid < tL.Y)
                    tL.Y = point.Y - wid;
                if (point.X + wid > bR.X)
                    bR.X = point.X + wid;
                if (point.Y + wid > bR.Y)
                    bR.Y = point.Y + wid;
            }
        }

        public ThreshRender(ContentManager Content)
        {
            threshEffect = Content.Load<Effect>("fx/thresh");
            rainbowThreshEffect = Content.Load<Effect>("fx/rainbowthresh");
        }

        internal void Draw(RenderTarget2D threshTarg, SpriteBatch sprite)
        {
            float increase = 0;

            // Clearing the flag here does not affect this call, which still uses the current box;
            // it only makes the next AddPoint start over.
            canDraw = false;

            if (!readyToDraw)
            {
                drawTex = threshTarg;

                readyToDraw = true;
            }

            // These clamps keep the source rectangle inside the screen size, so its width and
            // height cannot reach past the target.
            if (tL.X < 0)
                tL.X = 0;
            if (tL.Y < 0)
                tL.Y = 0;

            if (bR.X > global::director.ScrollManager.screenSize.X)
                bR.X = global::director.ScrollManager.screenSize.X;
            if (bR.Y > global::director.ScrollManager.screenSize.Y)
                bR.Y = global::director.ScrollManager.screenSize.Y;

            if (IxdaRo.player.GameSettings.difficulty == IxdaRo.player.GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                GameRender.bloodR = 1;
                GameRender.bloodG = 0.5f;
                GameRender.bloodB = 0.7f;
            }
            else
            {
                GameRender.bloodR = 0.4f;
                GameRender.bloodG = 0;
                GameRender.bloodB = 0;

                if (Game1.killManager.killVal > 0)
                {
                    // A killVal of 3 adds 0.3 to both increase and bloodR, giving 0.7 red.
                    increase += Game1.killManager.killVal * 0.1f;
                    GameRender.bloodR += Game1.killManager.killVal * 0.1f;
                }

                // Lich mode turns every channel black, but the Contrast check after it can still
                // set red back to 1.
                if (Game1.gameMap.lichFreakoutMode)
                {
                    GameRender.bloodG = GameRender.bloodB = GameRender.bloodR = 0;
                }

                if (Game1.gameMap.beadTheme == IxdaRo.maps.GameMap.BeadTheme.Contrast)
                {
                    GameRender.bloodR = 1;
                    increase += 0.5f;
                }
            }

            if (IxdaRo.player.GameSettings.difficulty == IxdaRo.player.GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                SpriteTools.BeginAlpha(rainbowThreshEffect);
                // This path draws at tL*4 with scale 4, so a region starting at (10,20) lands at
                // (40,80) at four times the size. The other path draws at a 1:1 scale.
                sprite.Draw(drawTex, tL * 4, new Rectangle((int)tL.X, (int)tL.Y, (int)(bR.X - tL.X), (int)(bR.Y - tL.Y)), Color.White, 0, new Vector2(), 4, SpriteEffects.None, 1);
                SpriteTools.End();
            }
            else
            {
                // The red value is halved here before it reaches the shader, while green and blue
                // are passed unchanged.
                threshEffect.Parameters["bloodr"].SetValue(GameRender.bloodR * 0.5f);
                threshEffect.Parameters["bloodbump"].SetValue(increase);
                threshEffect.Parameters["bloodg"].SetValue(GameRender.bloodG);
                threshEffect.Parameters["bloodb"].SetValue(GameRender.bloodB);
                threshEffect.Parameters["whiter"].SetValue(1f);
                threshEffect.Parameters["whiteg"].SetValue(0.9f);
                threshEffect.Parameters["whiteb"].SetValue(1f);

                SpriteTools.BeginAlpha(threshEffect);
                sprite.Draw(drawTex, new Vector2((int)tL.X, (int)tL.Y), new Rectangle((int)tL.X, (int)tL.Y, (int)(bR.X - tL.X), (int)(bR.Y - tL.Y)), Color.White, 0, new Vector2(), 1, SpriteEffects.None, 1);
                SpriteTools.End();
            }
        }
    }
}
