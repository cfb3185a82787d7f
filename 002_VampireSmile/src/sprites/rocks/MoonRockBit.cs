/*
 * Defines a rock fragment that tumbles and falls. Init picks a random lifetime from 0.2 to 0.5, a
 * starting angle and a spin. Update adds the spin and a downward acceleration of 1600 per unit of
 * frameTime before the base update. Draw renders a grey 64x64 piece.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo.director;

namespace IxdaRo.sprites.rocks
{
    public class MoonRockBit : SpriteDef
    {

        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;

            p.size = size;
            p.flags = flags;
            p.owner = owner;
            p.frame = Rand.GetRandomFloat(0.2f, 0.5f);
            p.wallFree = false;

            // This sprite stores its angle in r and draws with it as the rotation, so r is not a
            // colour channel here.
            p.r = Rand.GetRandomFloat(0, 6.28f);
            p.rDir = Rand.GetRandomFloat(-5, 5);

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.r += p.rDir * FMan.frameTime;
            p.traj.Y += FMan.frameTime * 1600;
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Alpha is frame*3 clamped to 1. A bit starting at 0.5 draws opaque until frame falls
            // below about 0.33, while one starting at 0.2 begins at 0.6.
            sprite.Draw(spritesTex,
                        ScrollManager.GetScreenLoc(p.loc, 1),
                        // sourceRectangle
                        new Rectangle(
                            640,
                            32,
                            64, 64),

                        // color
                        new Color(0.6f, 0.6f, 0.6f, p.frame * 3),
                        p.r,
                        new Vector2(32, 32),
                        ScrollManager.cannedDepth[0] * p.size,
                        SpriteEffects.None,
                        (float)1
                        );
        }
    }
}
