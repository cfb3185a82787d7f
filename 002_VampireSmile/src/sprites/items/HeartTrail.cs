/*
 * Defines a magenta heart trail particle. Init stores the position, velocity and size, with frame
 * 0.4 and alpha blending. Draw picks a random cell of a six-cell strip on each draw, so the sprite
 * flickers between images.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo.director;

namespace IxdaRo.sprites.items
{
    public class HeartTrail : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.alpha = true;
            p.frame = (float)0.4;
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // The cell's x is 640 plus the cell number times 32, e.g. cell 2 gives 704. The % 6
            // keeps the cell within the strip.
            int parity = Rand.GetRandomInt(0, 6);

            // At the starting frame of 0.4 this is 2, which Color clamps to 1, so fading starts
            // only once frame drops below 0.2.
            float alpha = p.frame * 5;

            // Draws from Game1.spritesTex rather than the spritesTex argument.
            sprite.Draw(Game1.spritesTex,
                        ScrollManager.GetScreenLoc(p.loc, 1),
                        // sourceRectangle
                        new Rectangle(
                            640 + parity % 6 * 32,
                            608,
                            32, 32),

                            // color
                            new Color((float)1, (float)0.1, (float)1, alpha),
                            (float)0,
                            new Vector2(16, 16),
                            ScrollManager.cannedDepth[0] * p.size,
                            SpriteEffects.None,
                            (float)1);
        }
    }
}
