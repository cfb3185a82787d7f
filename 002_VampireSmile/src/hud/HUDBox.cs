/*
 * Draws a horizontal meter in which prog is the live fill and trailProg follows it at
 * FMan.frameTime per Update, so a change shows as a lagging second bar. Update must run every
 * frame for the trail to move. Draw paints both fills in half-alpha red under a frame sprite. When
 * flipped, the meter is anchored at its right edge and fills leftward.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.hud
{
    public class HUDBox
    {

        /// <summary>
        /// The fill fraction scales both the destination width and the 256-pixel source strip, so
        /// it is meant to stay between 0 and 1.
        /// </summary>
        public float prog;
        float trailProg;
        public int width, height;
        public HUDBox( int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void Update()
        {
            // The trail moves toward prog by one frameTime step and is clamped so it never
            // overshoots. For example, with prog 0.5, trail 0.8 and frameTime 0.016, the trail
            // becomes 0.784.
            if (trailProg < prog)
            {
                trailProg += FMan.frameTime;
                if (trailProg > prog)
                {
                    trailProg = prog;
                }
            }
            if (trailProg > prog)
            {
                trailProg -= FMan.frameTime;
                if (trailProg < prog)
                {
                    trailProg = prog;
                }
            }
        }
        public void Draw(SpriteBatch sprite, Vector2 loc, float alpha, bool flip)
        {
            Rectangle dest = new Rectangle((int)loc.X, (int)loc.Y, width, height);
            //offset for right flip
          
            if (flip) {
                // With flip set, loc is the right edge. The fill grows from dest.Right, and its
                // source is the right end of the strip ending at x 896 (640+256).
                dest.X -= width;
                sprite.Draw(Game1.spritesTex,
                new Rectangle(dest.Right-(int)(dest.Width * prog), dest.Y, (int)(dest.Width * prog), dest.Height),
                new Rectangle(896 - (int)(256 * prog), 384, (int)(256 * prog), 65),
                new Color(1, 0, 0, alpha*0.5f), 0, new Vector2(0, 0), SpriteEffects.None, 1f);
                sprite.Draw(Game1.spritesTex,
                new Rectangle(dest.Right - (int)(dest.Width * trailProg), dest.Y, (int)(dest.Width * trailProg), dest.Height),
                new Rectangle(896 - (int)(256 * trailProg), 384, (int)(256 * trailProg), 65),
                new Color(1, 0, 0, alpha * 0.5f), 0, new Vector2(0, 0), SpriteEffects.None, 1f);
            }
            else {
                sprite.Draw(Game1.spritesTex,
                new Rectangle(dest.X, dest.Y, (int)(dest.Width * prog), dest.Height),
                new Rectangle(640, 384, (int)(256 * prog), 65),
                new Color(1, 0, 0, alpha * 0.5f), 0, new Vector2(0, 0), SpriteEffects.None, 1f);
                sprite.Draw(Game1.spritesTex,
                new Rectangle(dest.X, dest.Y, (int)(dest.Width * trailProg), dest.Height),
                new Rectangle(640, 384, (int)(256 * trailProg), 65),
                new Color(1, 0, 0, alpha*0.5f), 0, new Vector2(0, 0), SpriteEffects.None, 1f);
            }

            // The frame is drawn last so it sits over both fills.
            sprite.Draw(Game1.spritesTex,
                dest,
                new Rectangle(384, 384, 256, 65),
                new Color(1, 1, 1, alpha), 0, new Vector2(0, 0), SpriteEffects.None, 1f);
        }
    }
}
