using Microsoft.Xna.Framework;

namespace IxdaRo.sprites.explosions
{
    /// <summary>
    /// An explosion's blast: MakeExplosion with splash (size 150) and a character's "incubate"
    /// trigger (size 100). HitManager hits every character within size of loc once ("jhit", 40)
    /// and then takes the blast away; what is seen of it is the explosion that adds it.
    /// </summary>
    class Blast : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            // flags, owner and size are kept for HitManager's hit. size is the reach around loc.
            p.flags = flags;
            p.owner = owner;
            p.frame = 1f;
            // hitter marks the sprite for HitManager. frame 1 is its lifetime if it is not taken
            // away first.
            p.hitter = true;
            base.Init(p, loc, traj, size, flags, owner);
        }
    }
}
