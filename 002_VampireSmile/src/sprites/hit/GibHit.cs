/*
 * A hit sprite set up entirely from Init's arguments: the absolute values of traj become its
 * scaling, the sign of traj.X gives its facing, size becomes its rotation, and hitter is set.
 * Update is overridden with an empty body, so the base update step never runs for it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo;
using IxdaRo.chars;
using director;
using IxdaRo.director;

namespace IxdaRo.sprites.hit
{
    class GibHit : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.scaling = traj;
            if (p.scaling.X < 0)
                p.scaling.X = -p.scaling.X;

            if (p.scaling.Y < 0)
                p.scaling.Y = -p.scaling.Y;

            p.flags = flags;
            p.face = (traj.X > 0 ? 1 : 0);
            p.owner = owner;
            p.frame = 1;
            p.hitter = true;
            p.rotation = size;
            // Stores a unit direction: X is 1 when traj.Y is negative and -1 otherwise.
            p.traj = new Vector2(traj.Y < 0? 1:-1, 0);

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
        }
    }
}
