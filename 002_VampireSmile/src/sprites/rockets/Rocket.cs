/*
 * Defines a rocket that flies straight along traj and leaves two smoke trails. It explodes when it
 * touches map collision or when its life of 2 runs out. The rotation is taken from traj after each
 * move, so the sprite always points along its flight.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.sprites;
using IxdaRo.sprites.explosions;

namespace IxdaRo.sprites.rockets
{
    class Rocket : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.owner = owner;
            p.hitter = true;
            p.frame = 2;
            base.Init(p, loc, traj, size, flags, owner);
        }
        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // tFrame predicts the frame value after base.Update subtracts frameTime. Comparing
            // integer parts spawns type 16 puffs 60 times per unit and type 18 puffs 30 times per
            // unit, drifting backward at 0.4 and 0.1 of traj.
            float tFrame = p.frame - FMan.frameTime;
            if ((int)(tFrame * 60) != (int)(p.frame * 60))
            {
                spriteMan.AddSprite(16, p.loc, p.traj *- 0.4f, 0.6f, 0, 0);
            }

            if ((int)(tFrame * 30) != (int)(p.frame * 30))
            {
                spriteMan.AddSprite(18, p.loc, p.traj *- 0.1f, 1, 0, 0);
            }

            // Touching collision sets frame to -1, so the explosion check below fires in this same
            // update.
            if (Game1.gameMap.CurMap().TestCol(p.loc))
            {
                p.frame = -1;
            }

            base.Update(p, spriteMan);
            p.rotation = Trig.GetAngle(new Vector2(), p.traj);

            if (p.frame < 0)
            {
                // The explosion is pulled back by a tenth of traj from where the rocket ended up.
                spriteMan.MakeExplosion(p.loc - p.traj * 0.1f, p.owner, 5, true);
            }

        }
        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // The 3.14 added to the rotation turns the 128x64 cell half a turn around its centre.
            sprite.Draw(spritesTex,
                global::director.ScrollManager.GetScreenLoc(p.loc, 1),
                new Rectangle(640, 128, 128, 64),
                new Color(new Vector4(1, 1, 1, 1)),
                3.14f + p.rotation,
                new Vector2(64, 32),
                global::director.ScrollManager.cannedDepth[0] * 0.6f,
                SpriteEffects.None,
                1f);
        }
    }
}
