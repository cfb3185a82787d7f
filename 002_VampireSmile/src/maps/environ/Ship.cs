/*
 * Drifts one background ship across a parallax layer and draws it. Update moves loc by traj each
 * frame and wraps it horizontally across the span visible at its depth, plus a 100 margin on each
 * side. Draw picks one of four 128x64 sprite cells from idx, shades the ship by depth and by the
 * map's red light, and mirrors it while it moves right.
 */
using Microsoft.Xna.Framework;
using director;
using IxdaRo.gameRender;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.maps.environ
{
    public class Ship
    {
        public Vector2 loc, traj;
        public float depth;

        //drawing
        private int idx;

        public Ship(int idx)
        {
            this.idx = idx;
        }

        internal void Update(GameMap map)
        {
            loc += traj * FMan.frameTime;

            float borderX = 100;

            float wrapMin = ScrollManager.GetRealLoc(new Vector2(0, 0), depth).X - borderX;
            float wrapMax = ScrollManager.GetRealLoc(new Vector2(ScrollManager.screenSize.X, 0), depth).X + borderX;
            float range = wrapMax - wrapMin;

            // Shifting by the full range carries a ship that leaves one edge over to the other.
            // Only one shift happens per update, so a ship far outside the span takes several
            // frames to come back.
            if (loc.X < wrapMin)
            {
                loc.X += range;
            }

            if (loc.X > wrapMax)
            {
                loc.X -= range;
            }
        }

        internal void Draw(SpriteBatch sprite)
        {
            // Deeper layers are brighter: depth 0.2 or less gives 0, depth 0.3 gives 0.7, and
            // about 0.343 or more is clamped to 1.
            float brite = (depth - 0.2f) * 7.0f;
            if (brite < 0)
            {
                brite = 0;
            }
            if (brite > 1)
            {
                brite = 1;
            }
            
            //Draw is relatively simple
            float fadingBackGround = (GameRender.fadingBackgroundMode == GameRender.FadingBackgroundMode.None) ? 1.0f : 0.25f;

            if (Game1.gameMap.redLightval > 0)
            {
                brite -= Game1.gameMap.redLightval; //dark-ify
            }

            Rectangle shipRect = new Rectangle((idx % 4) * 128, 0, 128, 64); //default ship offset
            int effIdx = (idx % 4);
            // effIdx values 0 to 3 pick the cells (0,192), (128,192), (0,256) and (128,256) of
            // environText.
            shipRect = new Rectangle((effIdx % 2) * 128, 192 + (effIdx / 2) * 64, 128, 64); //ship offset

            sprite.Draw(Game1.environText,
            ScrollManager.GetScreenLoc(loc, depth) * fadingBackGround, shipRect, new Color(brite, brite, brite, 1.0f), 0,
            new Vector2(shipRect.Width / 2.0f, shipRect.Height / 2.0f), depth * ScrollManager.GetSize(depth) * 0.1f * fadingBackGround,
            (traj.X > 0) ? Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally : Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
            1.0f);
        }
    }
}
