/*
 * A thrown saw that flies under heavy gravity while it can hit. On its first contact with map
 * collision it stops hitting and shakes the screen. It also loses most of its speed, usually with
 * an upward bounce, and falls under half gravity. Draw layers a spinning blade over a larger part
 * that turns the opposite way and flips with travel direction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo;
using IxdaRo.chars;
using director;
using IxdaRo.director;

namespace IxdaRo.sprites.thrown
{
    class CircularSaw :SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
               p.traj = traj;
               p.frame = 2;
               p.owner = owner;
               p.flags = 1;
               p.hitter = true;

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // flags 1 marks the saw as still flying; the collision test runs only then, so the
            // impact happens once.
            if (p.flags == 1)
            {
                if (Game1.gameMap.CurMap().TestCol(p.loc))
                {
                    p.flags = 0;

                    // X speed keeps at most 20% in a random direction; Y is scaled by -0.4 to 0.1,
                    // so a downward throw mostly bounces up.
                    p.traj.X *= Rand.GetRandomFloat(-0.2f, 0.2f);
                    p.traj.Y *= Rand.GetRandomFloat(-0.4f, 0.1f);
                    QuakeManager.SetQuake(0.2f);
                    p.hitter = false;
                }
            }

            // Gravity is 2500 × frameTime while flying and half that after impact, with fall speed
            // capped at 2000.
            p.traj.Y += FMan.frameTime * 2500 * (p.flags == 1 ? 1 : 0.5f);
            if (p.traj.Y > 2000)
                p.traj.Y = 2000;
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // The blade spins at 40 × frame radians, its direction set by the sign of traj.X.
            sprite.Draw(spritesTex, 
                ScrollManager.GetScreenLoc(p.loc),
               new Rectangle(832, 448, 64, 64),
               new Color(1f, 1f, 1f, 1f),
               p.frame * (p.traj.X < 0?-1:1) * 40,
               new Vector2(32, 32),
               ScrollManager.cannedDepth[0]*0.35f,
               SpriteEffects.None,
               1.0f);

            // The second layer turns at 10 × frame the other way and is mirrored when moving
            // right.
            sprite.Draw(spritesTex, 
                ScrollManager.GetScreenLoc(p.loc), 
               new Rectangle(896, 448, 128, 64),
               new Color(1f, 1f, 1f, 1f),
               p.frame * (p.traj.X<0?1:-1) * 10,
               new Vector2(64, 53),
               ScrollManager.cannedDepth[0]*0.35f,
               p.traj.X>0? SpriteEffects.FlipHorizontally:SpriteEffects.None,
               1.0f);
        }
    }
}
