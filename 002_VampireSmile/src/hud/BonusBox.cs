/*
 * Shows one HUD bonus slot: a progress box plus an icon that fades in while prog is positive and
 * fades out otherwise. The slot also glides vertically toward the row position it is given. Draw
 * only records the requested y as goalY and still renders at the current y, so Update must run
 * every frame to ease y toward that goal. A new box starts at 720, so it slides into place from
 * there. The icon is the 64-pixel cell at column idx of the sprite row at 704, drawn at half
 * scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

using IxdaRo.levels;




namespace IxdaRo.hud
{
    //=============================================================================================//
    public class BonusBox
    {
        public HUDBox hudBox;

        public float y;
        public float goalY;
        public float alpha;
        public float prog;
        public int idx;

        public BonusBox(int idx)
        {
            hudBox = new HUDBox(100, 16);
            this.idx = idx;
            y = 720;
            goalY = 720;
        }

        public void Draw(SpriteBatch sprite, float x, float y, float sub, bool flip)
        {
            // The y parameter shadows the field: it only sets the target, and both draws below use
            // the animated this.y.
            goalY = y;

            hudBox.prog = prog;
            hudBox.Draw(sprite, new Vector2(x, this.y), alpha, flip);
            sprite.Draw(Game1.spritesTex, new Vector2(x, this.y - sub), new Rectangle(idx * 64, 704, 64, 64),
                                     new Color(1f, 1f, 1f, alpha), 0, new Vector2(32, 0), 0.5f, SpriteEffects.None, 1.0f);
        }

        public void Update()
        {
            hudBox.Update();

            if (prog > 0)
            {
                if (alpha < 1.0f)
                {
                    // Fading in runs at five times the fade-out rate: a full fade takes about 0.2
                    // s in and 1 s out.
                    alpha += (FMan.frameTime * 5);
                    if (alpha > 1.0f)
                        alpha = 1.0f;
                }
            }
            else
            {
                if (alpha > 0)
                {
                    alpha -= (FMan.frameTime);
                    if (alpha < 0)
                        alpha = 0;
                }
            }

            if (y < goalY)
            {
                // The box moves frameTime*15 of the remaining gap each frame, 0.25 of it at 60
                // fps. The clamp stops an overshoot if that factor goes above 1 on a slow frame.
                y += (goalY - y) * FMan.frameTime * 15;
                if (y > goalY)
                    y = goalY;
            }

            if (y > goalY)
            {
                y += (goalY - y) * FMan.frameTime * 15;
                if (y < goalY)
                    y = goalY;
            }
        }

    }

}
