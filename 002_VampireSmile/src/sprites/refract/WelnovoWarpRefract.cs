/*
 * A faint dark-blue refraction streak placed at loc with a random source row, size and short frame
 * value. Its rotation points along the given traj with slight jitter, while its own motion is a
 * fresh random drift. Update spins it and then runs the base update. Draw fades it as frame drops.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.sprites;
using director;

namespace IxdaRo.sprites.refract
{
    class WelnovoWarpRefract : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
               // Selects the 32-pixel source row used in Draw.
               p.flags = Rand.GetRandomInt(0, 3);
               p.frame = Rand.GetRandomFloat(0.1f, 0.2f);
               p.size = Rand.GetRandomFloat(1.0f, 1.5f);
               p.thresh = false;
               // Rotation is taken from the incoming direction before traj is replaced by a random
               // drift of up to ±50 per axis.
               p.rotation = Trig.GetAngle(new Vector2(), traj) + Rand.GetRandomFloat(-0.2f, 0.2f);
               p.traj = Rand.GetRandomVec2(-50, 50, -50, 50);
               p.rDir = Rand.GetRandomFloat(-1, 1);

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += p.rDir * FMan.frameTime;
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite par, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Alpha is frame × 2 capped at 0.2: frame 0.15 gives 0.3, capped to 0.2, and below
            // frame 0.1 it fades out.
            float alpha = par.frame * 2;
            if (alpha > 0.2f)
                alpha = 0.2f;

            sprite.Draw(spritesTex, 
                ScrollManager.GetScreenLoc(par.loc) * (par.thresh? 0.25f:1),
               new Rectangle(128, 32 * par.flags, 128, 32),
               new Color(0, 0, 0.125f, alpha),
               par.rotation,
               new Vector2(32, 32),
                par.size * ScrollManager.cannedDepth[0] * new Vector2(1, 0.5f),
               SpriteEffects.None,
               1.0f);
        }
    }
}
