/*
 * Animates a background field of 128 flame sprites. Final builds them and forwards Update and Draw
 * to each one. Each Flame drifts by its own velocity, spins at its own rate, and respawns left of
 * the screen once it passes the right edge. Draw fades flames near both ends of a 400 to 1280
 * vertical band, dims them during the map's crazy transition in, and offsets them by the vertical
 * scroll.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.director;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.maps.environ
{
    public class Final
    {
        public Flame[] flame;

        public Final()
        {
            flame = new Flame[128];
            for (int a = 0; a < flame.Length; a++)
            {
                flame[a] = new Flame(a);
            }
        }
        
        public void Update()
        {
            for (int a = 0; a < flame.Length; a++)
            {
                flame[a].Update();
            }
        }

        public void Draw(SpriteBatch sprite)
        {
            for (int a = 0; a < flame.Length; a++)
            {
                flame[a].Draw(sprite);
            }
        }
    }

    public class Flame
    {
        public Vector2 loc;
        public Vector2 traj;
        public int ID;

        float r;
        float rDir;

        public Flame(int ID)
        {
            loc = Rand.GetRandomVec2(0, global::director.ScrollManager.screenSize.X, global::director.ScrollManager.screenSize.Y * 0.69f, global::director.ScrollManager.screenSize.X);
            traj = Rand.GetRandomVec2(500, 1000, -500, 0);
            rDir = Rand.GetRandomFloat(-2, 2);

            this.ID = ID;
        }

        internal void Update()
        {
            loc += traj * FMan.frameTime;
                      
            r += rDir * FMan.frameTime;

            // Keeps the angle within [0, 6.28), about one turn in radians.
            while (r > 6.28f)
            {
                r -= 6.28f;
            }

            while (r < 0)
            {
                r += 6.28f;
            }

            if (loc.X > global::director.ScrollManager.screenSize.X + 100)
            {
                loc.X = Rand.GetRandomFloat(-200, -100);
                loc.Y = Rand.GetRandomFloat(global::director.ScrollManager.screenSize.Y * 0.69f, global::director.ScrollManager.screenSize.X);
                traj = Rand.GetRandomVec2(500, 1000, -500, 0);
                rDir = Rand.GetRandomFloat(-2, 2);

            }

            // A flame rising above 400 wraps to 1280, the bottom of the band, where Draw's alpha
            // is 0.
            if (loc.Y < 400)
            {
                loc.Y = 1280;
            }
        }

        internal void Draw(SpriteBatch sprite)
        {
            float alpha = 1;
            // Alpha ramps over the 200 units at each end of the band. For example, Y 500 gives
            // 0.5, and Y 1180 also gives 0.5.
            if (loc.Y < 600)
            {
                alpha = (loc.Y - 400) / 200f;
            }
            if(loc.Y > 1080)
            {
                alpha = (1280 - loc.Y) / 200f;
            }

            // For example, an in-frame of 1.5 halves the alpha.
            if (Game1.gameMap.CrazyTransitionInFrame > 0)
            {
                alpha *= (3f - Game1.gameMap.CrazyTransitionInFrame) / 3f;
            }

            float extraScale = 1f / 4f;
            extraScale = 1;
            // ID % 6 picks one of six 64-pixel cells starting at x 384. The scale is 5 times
            // screen width over 1280, so a 1920-wide screen gives 7.5.
            sprite.Draw(Game1.spritesTex, new Vector2(loc.X, 600 + loc.Y - global::director.ScrollManager.scroll.Y) * extraScale, new Rectangle((ID % 6) * 64 + 384, 320, 64, 64), new Color(0.6f * alpha, 0.1f * alpha, 0.1f * alpha, 1), r, new Vector2(32, 32), 5 * extraScale * (global::director.ScrollManager.screenSize.X / 1280f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);
        }
    }
}
