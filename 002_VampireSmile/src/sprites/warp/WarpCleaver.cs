using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.warp
{
    /// <summary>
    /// A cleaver thrown off a character whose meta says warpcleavers while it warps (CharUpdate adds
    /// three at a time along the warp's vector, sized 0.1 to 0.6): it spins away and fades.
    /// </summary>
    class WarpCleaver : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.owner = owner;
            p.frame = Rand.GetRandomFloat(0.2f, 0.4f);
            p.rotation = Rand.GetRandomFloat(0, 6.28f);
            p.rDir = Rand.GetRandomFloat(-20, 20);
            p.alpha = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        /// <summary>
        /// This does not call base.Update. Spin, life and movement all advance here by the owner's
        /// adjusted frame time.
        /// </summary>
        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += p.rDir * FMan.AdjustedFrame(p.owner);
            p.frame -= FMan.AdjustedFrame(p.owner);
            p.loc += p.traj * FMan.AdjustedFrame(p.owner);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Alpha is frame × 3, so 0.6–1.2 at the start. The origin is the center of the 64×32
            // cell.
            sprite.Draw(spritesTex,
                ScrollManager.GetScreenLoc(p.loc, 1),
                new Rectangle(640, 96, 64, 32),
                new Color(1f, 1f, 1f, p.frame * 3),
                p.rotation,
                new Vector2(32, 16),
                ScrollManager.cannedDepth[0] * p.size,
                SpriteEffects.None,
                1f);
        }
    }
}
