using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.thrown
{
    /// <summary>
    /// A blade rising out of the ground where BladeFarm (51) passes over it, going its way.
    /// HitManager hits with it as with the circular saw: on a hit it drops back and stops hitting.
    /// </summary>
    class GroundBlade : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.frame = 0.3f;
            p.owner = owner;
            p.flags = 1;
            p.hitter = true;
            // The blade tilts to −2.1 when moving left and −1.0 otherwise.
            p.rotation = (traj.X < 0) ? -2.1f : -1.0f;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // Init sets flags to 1, so gravity of 2500 applies only after something clears it.
            if (p.flags == 0)
                p.traj.Y += FMan.frameTime * 2500;

            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Alpha is frame × 5, so from 1.5 it starts fading under frame 0.2. The origin (8,16)
            // pivots near the left end of the 64×32 cell.
            sprite.Draw(spritesTex,
                ScrollManager.GetScreenLoc(p.loc),
                new Rectangle(640, 96, 64, 32),
                new Color(1f, 1f, 1f, p.frame * 5),
                p.rotation,
                new Vector2(8, 16),
                ScrollManager.cannedDepth[0] * 0.5f,
                SpriteEffects.None,
                1.0f);
        }
    }
}
