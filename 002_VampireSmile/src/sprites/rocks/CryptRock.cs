/*
 * A crypt rock falls, spins and shakes the screen while it lives. It passes through walls until it
 * first reaches open space, then touching a wall removes it. When removed, or when its frame runs
 * out, it throws five crypt rock bits.
 */
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.director;

namespace IxdaRo.sprites.rocks
{
    /// <summary>
    /// A falling crypt rock, added by CryptRockFarm (93). HitManager hits with it as with a moon rock
    /// (91): it goes on a hit or a block; it also goes when it lands, and breaks into crypt rock
    /// bits (95).
    /// </summary>
    public class CryptRock : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.flags = flags;
            p.owner = owner;
            p.frame = 3f;
            // Starts false so that a rock made inside a wall is not removed at once; it turns true
            // on the first frame the rock is clear.
            p.wallFree = false;
            p.r = Rand.GetRandomFloat(0f, 6.28f);
            p.rDir = Rand.GetRandomFloat(-5f, 5f);
            p.hitter = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // Gravity of 500 per second squared.
            p.traj.Y += FMan.frameTime * 500f;
            p.r += p.rDir * FMan.frameTime;
            QuakeManager.SetQuake(0.25f);
            if (!p.wallFree)
            {
                if (!Game1.gameMap.CurMap().TestCol(p.loc))
                    p.wallFree = true;
            }
            else if (Game1.gameMap.CurMap().TestCol(p.loc))
            {
                p.exists = false;
            }
            base.Update(p, spriteMan);
            // Checked after base.Update, so bits come both on a wall landing and when the 3-second
            // frame ends.
            if (!p.exists || p.frame <= 0f)
            {
                for (int i = 0; i < 5; i++)
                {
                    // Bits start a tenth of their speed away: a burst of (600, -300) starts 60
                    // right and 30 up.
                    Vector2 burstTraj = Rand.GetRandomVec2(-600f, 600f, -600f, 600f);
                    spriteMan.AddSprite(95, p.loc + burstTraj * 0.1f, burstTraj, Rand.GetRandomFloat(0.5f, 0.9f), 0, p.owner);
                }
            }
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc, 1f), new Rectangle(640, 32, 64, 64), new Color(0.2f, 0.2f, 0.2f, 1f), p.r, new Vector2(32f, 32f), ScrollManager.cannedDepth[0] * 1.15f, SpriteEffects.None, 1f);
        }
    }
}
