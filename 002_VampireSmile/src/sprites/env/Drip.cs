/*
 * Defines a white, alpha-blended drip sprite. Init forces flags to 0 and frame to 0.3 whatever was
 * passed in. Draw renders a streak rotated 90 degrees, with opacity and scale re-randomized on
 * every draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo.director;

namespace IxdaRo.sprites.env
{
    public class Drip : SpriteDef
    {

        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;

            p.r = 1;
            p.g = 1;
            p.b = 1;

            p.size = size;
            p.flags = 0;

            p.frame = (float)0.3;

            p.alpha = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            Vector2 screenLoc = ScrollManager.GetScreenLoc(p.loc, 1);

            // Alpha is the product of two random numbers, so it ranges from 0 to 0.5 and flickers
            // each frame. Scale is a random 0 to 0.2 of cannedDepth[0].
            sprite.Draw(spritesTex, screenLoc, new Rectangle(448, 32, 128, 32),
            new Color(1, 1, 1, Rand.GetRandomFloat(0, 1) * Rand.GetRandomFloat(0, (float)0.5)),
            1.57f, /// rotate 90 degrees clockwise
            new Vector2(64, 16), (ScrollManager.cannedDepth[0] * Rand.GetRandomFloat(0, (float)0.2)), SpriteEffects.None, 1);
        }
    }

}
