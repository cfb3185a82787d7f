using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.maps.environ;
using ScrollManager = global::director.ScrollManager;

namespace IxdaRo.maps
{
    /// <summary>
    /// What lives behind a map: the ships drifting through the far background, the two bodies that
    /// turn slowly in the orbiting backgrounds (alpha and beta are their angles) and the aquarium's sharks.
    /// GameMap and the menu background update it every frame and draw it inside their open sprite batch.
    /// </summary>
    public class Environ
    {
        const int SHIPS = 6;

        public Ship[] ship;
        public Aquarium aquarium;

        public float alpha;
        public float beta;

        public Environ()
        {
            ship = new Ship[SHIPS];
            for (int i = 0; i < ship.Length; i++)
            {
                ship[i] = new Ship(i);
            }
            aquarium = new Aquarium();
            ResetShips();
        }

        /// <summary>
        /// Scatters the ships over the upper part of the screen as it is now, each at its own depth,
        /// heading left or right. The ships are drawn before the map's farthest layer (depth 4), so
        /// they stand behind it, up to twice as far.
        /// </summary>
        public void ResetShips()
        {
            for (int i = 0; i < ship.Length; i++)
            {
                Ship s = ship[i];
                s.depth = Rand.GetRandomFloat(4f, 8f);
                // The random point is chosen in screen space, in the top 60% of the height, and
                // converted to world space at the ship's own depth, so every ship starts on
                // screen.
                s.loc = ScrollManager.GetRealLoc(Rand.GetRandomVec2(0, ScrollManager.screenSize.X, 0, ScrollManager.screenSize.Y * 0.6f), s.depth);
                s.traj = new Vector2(Rand.GetRandomFloat(50f, 200f) * (Rand.CoinToss(0.5f) ? -1 : 1), 0);
            }
        }

        public void Update(GameMap map)
        {
            // Both angles stay within 0 to 2π. alpha grows by 0.05 per unit of frameTime and wraps
            // down, while beta falls by 0.08 and wraps up, so the two bodies turn opposite ways.
            alpha += FMan.frameTime * 0.05f;
            if (alpha > MathHelper.TwoPi)
                alpha -= MathHelper.TwoPi;

            beta -= FMan.frameTime * 0.08f;
            if (beta < 0)
                beta += MathHelper.TwoPi;

            for (int i = 0; i < ship.Length; i++)
            {
                ship[i].Update(map);
            }

            // GameMap sets active from the theme just before this call, so the sharks move only on
            // aquarium maps.
            if (aquarium.active)
                aquarium.Update();
        }

        public void Draw(SpriteBatch sprite, GameMap map)
        {
            for (int i = 0; i < ship.Length; i++)
            {
                ship[i].Draw(sprite);
            }
        }

        public void DrawAquarium(SpriteBatch sprite)
        {
            if (aquarium.active)
                aquarium.Draw(sprite);
        }
    }
}
