/*
 * Defines an ejected shell casing that runs its own physics instead of calling the base update.
 * Init jitters the launch velocity and picks a lifetime and spin. Update applies gravity and
 * bounces off map collision one axis at a time. Draw fades the shell as frame runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo.audio;
using IxdaRo.director;

namespace IxdaRo.sprites.guns
{
    class Shell : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            // Each velocity axis gets a random offset between -40 and 40. Rotation is set
            // perpendicular to the unjittered traj by adding 1.57.
            p.traj = (traj + Rand.GetRandomVec2(-40, 40, -40, 40));
            p.frame = Rand.GetRandomFloat(1, 3);
            p.rotation = Trig.GetAngle(new Vector2(), traj) + 1.57f;
            p.rDir = Rand.GetRandomFloat(-10, 10);
            p.owner = 0;
            base.Init(p, loc, traj, size, flags, owner);

        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += FMan.frameTime * p.rDir;
            p.traj.Y += FMan.frameTime * 1600;
            p.frame -= FMan.frameTime * 2;
            Vector2 prevLoc = p.loc;

            // Until the shell first reaches a point outside a wall, it moves freely through walls,
            // so a shell spawned inside geometry does not stick. The first free position sets
            // wallFree and ends this update.
            if (!p.wallFree)
            {
                p.loc += p.traj * FMan.frameTime * 2;
                if (!Game1.gameMap.CurMap().TestCol(p.loc))
                {
                    p.wallFree = true;
                    return;
                }
            }
            else
            {
                // From then on, X and Y move separately, so a hit on one axis reverts only that
                // axis. An X hit reverses X at half speed.
                p.loc.X += p.traj.X * FMan.frameTime * 2;
                if (Game1.gameMap.CurMap().TestCol(p.loc))
                {
                    p.loc.X = prevLoc.X;
                    p.traj.X *= -0.5f;
                    // The sound plays only while owner is positive, and owner then becomes -1, so
                    // it plays at most once per shell.
                    if (p.owner > 0)
                    {
                        Sound.PlaySnd(Sound.Category.FX, "shell");
                        p.owner = -1;
                    }
                    p.rDir = Rand.GetRandomFloat(-10, 10);
                }

                p.loc.Y += p.traj.Y * FMan.frameTime * 2;
                if (Game1.gameMap.CurMap().TestCol(p.loc))
                {
                    p.loc.Y = prevLoc.Y;
                    // A vertical hit keeps 20 percent of the X speed and bounces Y back at 0.4 of
                    // its speed.
                    p.traj.X *= 0.2f;
                    p.traj.Y *= -0.4f;
                    if (p.owner > 0)
                    {
                        Sound.PlaySnd(Sound.Category.FX, "shell");
                        p.owner = -1;
                    }
                    p.rDir = Rand.GetRandomFloat(-10, 10);
                }
            }
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {

            // Alpha frame*9 is clamped to 1, so the shell stays opaque until frame falls below
            // about 0.11.
            sprite.Draw(spritesTex,
            ScrollManager.GetScreenLoc(p.loc, 1),
            new Rectangle(592, 448, 16, 16),
            new Color((float)1, (float)1, (float)1, p.frame * 9),
            p.rotation,
            new Vector2(8, 8),
            ScrollManager.cannedDepth[0] * (float)0.4,
            SpriteEffects.None,
            (float)1
            );
        }
    }
}
