/*
 * Defines a tumbling feather sprite. Init gives it a random starting angle and spin rate, and
 * Update turns it by that rate each frame before the shared base update. Draw renders it black,
 * with opacity tied to frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo.director;

namespace IxdaRo.sprites.env
{
    public class Feather : SpriteDef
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

            p.frame = (float)0.5;
            p.alpha = false;
            // The spin rate is between -10 and 10 per unit of frameTime, and the starting angle is
            // anywhere in a full turn of 6.28.
            p.rDir = Rand.GetRandomFloat(-10, 10);
            p.rotation = Rand.GetRandomFloat(0, (float)6.28); // random angle.

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {

            p.rotation += p.rDir * FMan.frameTime;

            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            Vector2 screenLoc = ScrollManager.GetScreenLoc(p.loc, 1);

            // Color clamps its float channels to 0..1, so alpha frame*5 stays full until frame
            // drops below 0.2. At frame 0.1, alpha is 0.5.
            sprite.Draw(spritesTex, screenLoc, new Rectangle(256, 64, 64, 32),
                        // color
                        new Color(0.0f, 0.0f, 0.0f, (p.frame * 5)),
                        // rotation
                        p.rotation,
                        // origin
                        new Vector2(32, 16), (ScrollManager.cannedDepth[0] * (float)0.2), SpriteEffects.None, (float)1);
        }
    }

}
