/*
 * Draws the boss title card over the scene. Initialize loads the effect once, and it must run
 * before Draw, which dereferences toastEffect. Each Draw call feeds the shader a flickering burn
 * value and a brightness taken from the boss toast's frame. It then draws the first 3D render
 * target full-screen through that shader, slowly rotated and zoomed. The title and subtitle go on
 * top, followed by 32 rounds of faint dark specks and vertical scratches. Draw opens and closes
 * its own batches around each stage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.gameRender
{
    public class ToastRender
    {
        public static Effect toastEffect;
        public static EffectPass pass;
        public static void Initialize(ContentManager Content)
        {
            toastEffect = Content.Load<Effect>("fx/toast");
        }
        public static void Draw(SpriteBatch sprite)
        {
            // A fresh random burn value on every call makes the shader flicker from frame to
            // frame.
            toastEffect.Parameters["burn"].SetValue(Rand.GetRandomFloat(1.7f, 1.9f));
            float briteness = 0;

            // Brightness starts at 2 and falls to 0 over frame 0 to 1, with a base of 0.1 added.
            // Past frame 4 it gains random noise up to (frame-4)*0.25, and past 4.75 a steep ramp:
            // at frame 5 it is 0.1 + up to 0.25 + 1.25.
            float gframe = Game1.camMgr.bossToast.frame;
            if (Game1.camMgr.bossToast.frame < 1)
            {
                briteness = (1-Game1.camMgr.bossToast.frame ) *2;
            }
            briteness += 0.1f;
            if (gframe > 4)
            {
                briteness += Rand.GetRandomFloat(0, (gframe - 4) * 0.25f);
            }
            if (gframe > 4.75f)
            {
                briteness += (gframe - 4.75f) * 5;
            }

            toastEffect.Parameters["brite"].SetValue(briteness);

            SpriteTools.BeginOpaque(toastEffect);


            float shakeHor = 0;
            // There is a 1% chance per call of a jolt. The same offset lifts both the image and
            // the title text, so they jump together.
            if (Rand.CoinToss(0.01f))
            {
                shakeHor = Rand.GetRandomInt(0, 20);
            }
            float shinyness = Rand.GetRandomFloat(0.9f, 1);
            // The origin is the screen centre, so rotation ((frame-0.1)*0.02) and zoom (1.1 +
            // frame*0.05) both grow about the middle as frame advances.
            sprite.Draw((Texture2D)Game1.threeDeeTarg[0],
                ScrollManager.screenSize / 2 + new Vector2(0, -shakeHor),
                new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
                new Color(1 * shinyness, 0.99f * shinyness, 0.9f * shinyness, 1),
                (Game1.camMgr.bossToast.frame - 0.1f) * 0.02f,
                ScrollManager.screenSize / 2,
                1.1f + Game1.camMgr.bossToast.frame * 0.05f, SpriteEffects.None, 1);

            SpriteTools.End();

            Text.DrawBlockyTwoLines(sprite, new Vector2(ScrollManager.screenSize.X - 880, ScrollManager.screenSize.Y - 400 - shakeHor),
                700,
                Game1.camMgr.bossToast.title,
                Game1.camMgr.bossToast.subtitle,
                1);
            SpriteTools.BeginAlpha();
            // Each of the 32 passes draws a random grain cell (one of the 64-pixel cells from x
            // 384) anywhere on screen. It also draws a 128x32 strip turned a quarter turn and
            // stretched 8x, which becomes a tall scratch at a random x on the vertical centre
            // line.
            for (int i = 0; i < 32; i++)
            {
                sprite.Draw(Game1.spritesTex,

                    Rand.GetRandomVec2(0, ScrollManager.screenSize.X, 0, ScrollManager.screenSize.Y),
                    new Rectangle(384 + Rand.GetRandomInt(0, 6) * 64, 320, 64, 64), new Color(0, 0, 0, Rand.GetRandomFloat(0,0.15f)),
                    Rand.GetRandomFloat(0, 6.28f),
                    new Vector2(32, 32),
                    Rand.GetRandomFloat(0, 1), SpriteEffects.None, 1f);
                sprite.Draw(Game1.spritesTex,
                    Rand.GetRandomVec2(0, ScrollManager.screenSize.X, ScrollManager.screenSize.Y / 2, ScrollManager.screenSize.Y / 2),
                    new Rectangle(128, Rand.GetRandomInt(0, 3) * 32, 128, 32), new Color(0, 0, 0, Rand.GetRandomFloat(0, 0.45f)),
                    6.28f/4,
                    new Vector2(62, 16),
                    new Vector2(8, 0.2f), SpriteEffects.None, 1f);
            }

            sprite.End();
            
        }
    }
}
