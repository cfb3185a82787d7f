using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.warp
{
    /// <summary>
    /// The burst where Welnovo's warp breaks (CharUpdate adds twenty at once, with the warp's
    /// vector as traj): drawn in the thresh pass, which leaves it out of its blood points.
    /// </summary>
    class WelnovoWarpBurst : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            // The warp vector is scaled by 200–800 and scattered by up to 300 on each axis.
            p.traj = traj * Rand.GetRandomFloat(200, 800) + Rand.GetRandomVec2(-300, 300, -300, 300);
            p.owner = owner;
            p.flags = Rand.GetRandomInt(0, 5);
            p.frame = Rand.GetRandomFloat(0.125f, 0.25f);
            p.size = Rand.GetRandomFloat(0.5f, 0.8f);
            p.thresh = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        /// <summary>
        /// This does not call base.Update. Life and movement advance by the owner's adjusted frame
        /// time.
        /// </summary>
        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.frame -= FMan.AdjustedFrame(p.owner);
            p.loc += p.traj * FMan.AdjustedFrame(p.owner);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Alpha is frame × 4, so 0.5–1 at the start. The rotation equals frame, so the sprite
            // barely turns as it fades.
            sprite.Draw(spritesTex,
                ScrollManager.GetScreenLoc(p.loc, 1),
                new Rectangle(576 + 64 * p.flags, 192, 64, 64),
                new Color(new Vector4(0, 0, 1, p.frame * 4)),
                p.frame,
                new Vector2(32, 32),
                p.size * ScrollManager.cannedDepth[0],
                SpriteEffects.None,
                1f);
        }
    }
}
