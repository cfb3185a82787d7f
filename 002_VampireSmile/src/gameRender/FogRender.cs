/*
 * Draws a parallax fog layer near the bottom of the screen, made of drifting sprite patches.
 * FogRender owns the patches and forwards Update, Draw and Reset to the first 32 of them. Each
 * FogLet drifts on its own, moves against the camera scroll, and wraps around a 256-unit field
 * with a 100-unit margin. It is drawn only when the map's bottom edge is close to the view, fading
 * in as that edge comes up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.gameRender
{
    class FogRender
    {
        FogLet[] fog;
        public FogRender()
        {
            fog = new FogLet[8 * 4 * 4];
            for (int i = 0; i < fog.Length; ++i)
            {
                fog[i] = new FogLet();
            }
        }

        public void Draw(SpriteBatch sprite)
        {
            for (int i = 0; i < 32; ++i)
            {
                // The ID cycles from 0 to 7, and FogLet then uses ID % 4, so the patches take
                // turns among four fog frames.
                fog[i].Draw(sprite, i % 8);
            }
        }

        public void Update(Vector2 offset)
        {
            for (int i = 0; i < 32; ++i)
            {
                fog[i].Update(offset);
            }
        }

        internal void Reset()
        {
            for (int i = 0; i < 32; ++i)
            {
                fog[i].Reset();
            }
        }

        public static int TOP = 400; 
    }


    public class FogLet
    {
        public const float OUT = 100;
        public const float WIDTH = 256;
        Vector2 loc;
        Vector2 traj;
        float rSpeed;
        float r;

        public void Update(Vector2 scrollDif)
        {
            loc += traj * FMan.frameTime * 0.1f;
            // Horizontal parallax grows with depth: y 0 gives 0.5 of the scroll, and y 256 gives
            // about 1.08.
            loc.X -= scrollDif.X * (0.2f + loc.Y / 1100) * 2.5f;
            loc.Y -= scrollDif.Y * 0.75f * 2.5f;
            r += rSpeed * FMan.frameTime * 0.2f;

            // The X and Y wrap checks keep loc between -100 and 356 on each axis.
            if (loc.X < -OUT)
                loc.X = WIDTH + OUT;

            if (loc.Y < -OUT)
                loc.Y = WIDTH + OUT;

            if (loc.X > WIDTH + OUT)
                loc.X = -OUT;

            if (loc.Y > WIDTH + OUT)
                loc.Y = -OUT;
        }



        public FogLet()
        {
            Reset();
        }

        public void Reset()
        {
            loc = Rand.GetRandomVec2(0, WIDTH, 0, WIDTH);
            // A drift vector from -100 to 100 per axis, scaled by 0.1 in Update, so a patch moves
            // at most 10 units per second on each axis.
            traj = Rand.GetRandomVec2(-OUT, OUT, -OUT, OUT);
            rSpeed = Rand.GetRandomFloat(-1, 1);

        }

        public void Draw(SpriteBatch sprite, int ID)
        {
            float SHADOW_LEVEL = 1.5f;
            switch (Game1.gameMap.theme.theme)
            {
                case maps.Themes.ThemeType.Moon:
                    SHADOW_LEVEL = 0.6f;
                    break;
                case maps.Themes.ThemeType.Cache:
                    SHADOW_LEVEL = 1;
                    break;

            }
            // Patches lower in the field get darker and more visible: y 200 at the default level
            // gives 0.3.
            float opac = 0.001f * SHADOW_LEVEL * loc.Y;
            // Distance from the view's top to the map's bottom edge, using 64 pixels per row,
            // reduced by the margin.
            float mapty = Game1.gameMap.CurMap().ySize * 64f - global::director.ScrollManager.scroll.Y;
            mapty -= OUT;
            float top = 400;
            if (mapty < top)
            {
                if (mapty < 0)
                    mapty = 0;
                // Fade factor: a distance of 0 or less gives full strength, 200 gives 0.5, and 400
                // or more skips drawing.
                mapty = (top - mapty) / top;
                opac *= mapty;
                // Field positions map to screen space through the 1280x720 ratio (X times 4, Y
                // times 1.5) and sit 220 pixels above the screen bottom. The source frame is one
                // 64x64 cell starting at x 576, drawn around its centre and stretched 8 by 3.
                sprite.Draw(Game1.spritesTex,
                    loc * 
                        new Vector2(4 * (global::director.ScrollManager.screenSize.X / 1280f),
                        1.5f *
                        (global::director.ScrollManager.screenSize.Y / 720f))
                    + new Vector2(0, global::director.ScrollManager.screenSize.Y - 220),
                    new Rectangle(576 + (ID % 4 * 64), 192, 64, 64), 
                    new Color(opac, opac, opac, 1f),
                0, new Vector2(32, 32),
                new Vector2(8 ,3) * (global::director.ScrollManager.screenSize.X / 1280f),
                SpriteEffects.None, 1);
            }
        }
    }

}
