/*
 * Defines a thrown blade whose movement and life, starting at 0.7, come from the SpriteDef base.
 * About 30 times per unit of frame time, it picks a point up to 10 away from itself. If that point
 * has solid ground 5 below and open space 30 above, it spawns a type 52 sprite there with the
 * blade's traj and plays one of five sounds at random.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.audio;
using IxdaRo.maps;
using IxdaRo.sprites.explosions;
using IxdaRo.sprites.magic;

namespace IxdaRo.sprites.thrown
{
    class BladeFarm : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.frame = 0.7f;
            p.owner = owner;
            // p.flags is always set to 1, while the caller's flags value is still passed to
            // base.Init.
            p.flags = 1;
            base.Init(p, loc, traj, size, flags, owner);
        }
        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            float tFrame = p.frame;
            base.Update(p, spriteMan);
            // The frame saved before base.Update is compared with the new one, so the check runs
            // once per 1/30 step crossed.
            if ((int)(p.frame * 30) != (int)(tFrame * 30))
            {
                Vector2 boltLoc = p.loc + Rand.GetRandomVec2(-10, 10, -10, 10);
                Map cMap = Game1.gameMap.CurMap();
                // The 5-below and 30-above tests together keep the spawned sprite to spots that
                // sit on a floor with room above.
                if (cMap.TestCol(boltLoc + new Vector2(0, 5)) &&
                    !cMap.TestCol(boltLoc + new Vector2(0, -30)))
                {
                    spriteMan.AddSprite(52, boltLoc, p.traj, 0, 0, p.owner);
                    int rInt = Rand.GetRandomInt(0, 5);
                    switch (rInt)
                    {
                        case 0:
                            Sound.PlaySnd(Sound.Category.FX, "sword1"); break;
                        case 1:
                            Sound.PlaySnd(Sound.Category.FX, "sword2"); break;
                        case 2:
                            Sound.PlaySnd(Sound.Category.FX, "sword3"); break;
                        case 3:
                            Sound.PlaySnd(Sound.Category.FX, "swing"); break;
                        case 4:
                            Sound.PlaySnd(Sound.Category.FX, "throw"); break;
                    }
                }
            }
        }
    }
}
