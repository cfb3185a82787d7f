using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.thrown
{
    /// <summary>
    /// The helmet grenade (CharTrigs trigger 81, "helmet nade", thrown with the "throw" cue): it
    /// flies and falls, hits through HitManager as the circular saw does (on a hit it drops back and
    /// stops hitting), glances off walls, and explodes when its fuse runs out.
    /// </summary>
    class HelmetNade : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.frame = 1;
            p.owner = owner;
            p.flags = 1;
            p.hitter = true;
            // It spins at 10 radians per second in the direction it was thrown.
            p.rDir = (traj.X < 0) ? -10 : 10;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // Only the first wall contact counts, because flags drops to 0 here. X speed is scaled
            // by −0.2 to 0.2, which may reverse it. Y speed is scaled by −0.4 to 0.1, so at most a
            // 40% rebound. After this it stops hitting.
            if (p.flags == 1 && Game1.gameMap.CurMap().TestCol(p.loc))
            {
                p.flags = 0;
                p.traj.X *= Rand.GetRandomFloat(-0.2f, 0.2f);
                p.traj.Y *= Rand.GetRandomFloat(-0.4f, 0.1f);
                p.hitter = false;
            }

            // Gravity is 2500, halved after the glance. Fall speed is capped at 2000.
            p.traj.Y += FMan.frameTime * 2500 * (p.flags == 1 ? 1 : 0.5f);
            if (p.traj.Y > 2000)
                p.traj.Y = 2000;
            p.rotation += p.rDir * FMan.frameTime;

            base.Update(p, spriteMan);

            if (p.frame < 0)
                spriteMan.MakeExplosion(p.loc - p.traj * 0.01f, p.owner, 2, false);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            sprite.Draw(spritesTex,
                ScrollManager.GetScreenLoc(p.loc),
                new Rectangle(512, 512, 32, 32),
                new Color(1f, 1f, 1f, 1f),
                p.rotation,
                new Vector2(16, 16),
                ScrollManager.cannedDepth[0] * 0.6f,
                SpriteEffects.None,
                1.0f);
        }
    }
}
