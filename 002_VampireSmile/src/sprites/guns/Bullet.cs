/*
 * Defines a hit-dealing bullet sprite that points along its trajectory. When it enters map
 * collision it ends itself by setting its life to -1 and throws sparks back from its previous
 * position. Draw jitters its origin and size every frame, so the streak flickers.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using director;
using IxdaRo.sprites;

namespace IxdaRo.sprites.guns
{
    class Bullet : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.owner = owner;
            // Marks the sprite as able to hit, with ownership carried in p.owner.
            p.hitter = true;
            p.alpha = true;
            // The short life value of .3 is left to the base Update.
            p.frame = .3f;

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            if (Game1.gameMap.CurMap().TestCol(p.loc) == true)
            {
                // Setting frame to -1 ends the bullet once it touches a wall.
                p.frame = -1;

                // The sparks start one step back along the trajectory, so they appear outside the
                // wall rather than inside it.
                Vector2 oldLoc = p.loc - (p.traj * FMan.frameTime);

                for (int i = 0; i < 10; i++)
                {
                    // Each of the 10 sparks takes a fifth of the reversed velocity plus a random
                    // spread of up to 400 on each axis.
                    spriteMan.AddSprite((int)SpriteManager.Index.Spark, oldLoc, -p.traj * .2f + Rand.GetRandomVec2(-400, 400, -400, 400));
                }

            }

            // The angle is recomputed every step so the streak follows the velocity.
            p.rotation = Trig.GetAngle(new Vector2(0, 0), p.traj);

            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // The random origin and the random .1–.8 scale are taken on every draw, and the Y
            // scale is half the X scale, so the streak flickers and stays thin.
            sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(448, 32, 128, 32), new Color(new Vector4(1, .6f, 1, 1)), p.rotation, new Vector2(64, 16) * Rand.GetRandomFloat(.5f, 1), new Vector2(1, .5f) * Rand.GetRandomFloat(.1f, .8f) * ScrollManager.cannedDepth[0], 0, 1);
        }

    }
}
