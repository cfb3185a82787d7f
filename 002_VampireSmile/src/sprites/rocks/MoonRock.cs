/*
 * Defines a falling, spinning rock sprite. It shakes the screen while it flies, can leave the wall
 * it spawns in, is removed at the next wall it touches, and bursts into debris sprites when it
 * ends.
 */
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.director;
using IxdaRo.player;

namespace IxdaRo.sprites.rocks
{
    public class MoonRock : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.flags = flags;
            p.owner = owner;
            p.frame = 3f;
            p.wallFree = false;
            // r holds the spin angle used by Draw, not a color. rDir is its spin rate per second,
            // between -5 and 5.
            p.r = Rand.GetRandomFloat(0f, 6.28f);
            p.rDir = Rand.GetRandomFloat(-5f, 5f);
            p.hitter = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            Vector2 traj = p.traj;
            // Gravity of 500 per second squared pulls the velocity toward larger Y.
            traj.Y += FMan.frameTime * 500f;
            p.traj = traj;
            p.r += p.rDir * FMan.frameTime;
            QuakeManager.SetQuake(0.25f);
            // Collision is ignored until the rock's location first tests clear, so a rock spawned
            // inside a wall passes out of it. After that, any collision removes the rock.
            if (!p.wallFree)
            {
                if (!Game1.gameMap.CurMap().TestCol(p.loc))
                {
                    p.wallFree = true;
                }
            }
            else if (Game1.gameMap.CurMap().TestCol(p.loc))
            {
                p.exists = false;
            }
            base.Update(p, spriteMan);
            // Whether it was removed by a wall or its frame ran out, the rock spawns 3 sprites of
            // type 18 and 5 of type 92. Each of the type 92 sprites is offset a tenth along its
            // burst velocity.
            if (!p.exists || p.frame <= 0f)
            {
                for (int i = 0; i < 3; i++)
                {
                    spriteMan.AddSprite(18, p.loc, Rand.GetRandomVec2(-200f, 200f, -200f, 200f), Rand.GetRandomFloat(2f, 3f), 0, p.owner);
                }
                for (int j = 0; j < 5; j++)
                {
                    Vector2 burstTraj = Rand.GetRandomVec2(-600f, 600f, -600f, 600f);
                    spriteMan.AddSprite(92, p.loc + burstTraj * 0.1f, burstTraj, Rand.GetRandomFloat(0.5f, 0.9f), 0, p.owner);
                }
            }
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            Vector2 screenLoc = ScrollManager.GetScreenLoc(p.loc, 1f);
            sprite.Draw(spritesTex, screenLoc, new Rectangle?(new Rectangle(640, 32, 64, 64)), new Color(0.6f, 0.6f, 0.6f, 1f), p.r, new Vector2(32f, 32f), ScrollManager.cannedDepth[0] * 1.15f, SpriteEffects.None, 1f);
        }
    }
}
