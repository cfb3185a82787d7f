using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.warp
{
    /// <summary>
    /// A streak of a warping character, drawn along the way it is thrown: CharUpdate adds them
    /// while Welnovo warps (14, and 78 beside each WelnovoWarpRefract) and while the others warp
    /// (33, beside each DishWarpRefract), each with the warp's vector as traj.
    /// </summary>
    class WarpStreak : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.owner = owner;
            p.flags = Rand.GetRandomInt(0, 3);
            p.frame = Rand.GetRandomFloat(0.1f, 0.2f);
            p.size = Rand.GetRandomFloat(0.5f, 1.0f);
            // The 128×32 streak is laid along traj.
            p.rotation = Trig.GetAngle(new Vector2(), traj);
            p.alpha = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // This does not call base.Update. Life and movement advance by the owner's adjusted
            // frame time.
            p.frame -= FMan.AdjustedFrame(p.owner);
            p.loc += p.traj * FMan.AdjustedFrame(p.owner);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Alpha is frame × 2, capped at 0.3. With a life of 0.1–0.2 the cap matters only above
            // frame 0.15.
            float alpha = p.frame * 2;
            if (alpha > 0.3f)
                alpha = 0.3f;

            sprite.Draw(spritesTex,
                ScrollManager.GetScreenLoc(p.loc, 1),
                new Rectangle(128, 32 * p.flags, 128, 32),
                new Color(0.6f, 0.8f, 1f, alpha),
                p.rotation,
                new Vector2(64, 16),
                p.size * ScrollManager.cannedDepth[0] * new Vector2(1, 0.5f),
                SpriteEffects.None,
                1f);
        }
    }
}
