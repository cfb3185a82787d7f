/*
 * Defines the spark sprite: Init fills the shared Sprite record, Update adds a downward pull to
 * its trajectory each frame, and Draw stretches a strip of the sprite sheet along the direction of
 * travel, with its alpha taken from frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.explosions
{
    /// <summary>
    /// A spark (SpriteManager.Index.Spark): a short bright streak flying along its traj and falling,
    /// white or blue as flags says (Sprite.Color). Size 0 is the smallest spark.
    /// </summary>
    class Spark : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.flags = flags;
            p.owner = owner;
            // Draw uses frame times 3 as alpha, so this random start gives an alpha of 0.6 to 1.2.
            p.frame = Rand.GetRandomFloat(0.2f, 0.4f);
            p.alpha = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.traj.Y += FMan.frameTime * 800;
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            Color col = new Color(new Vector4(1, 1, 1, p.frame * 3));
            if (p.flags == (int)Sprite.Color.Blue)
                col = new Color(new Vector4(0.4f, 0.6f, 1, p.frame * 3));

            // Size 0 scales the 128x32 strip by 0.25 and 0.075, to 32x2.4, before the depth factor
            // is applied.
            sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc, 1), new Rectangle(448, 32, 128, 32), col,
                Trig.GetAngle(Vector2.Zero, p.traj), new Vector2(64, 16),
                new Vector2(0.5f, 0.15f) * (0.5f + p.size * 0.25f) * ScrollManager.cannedDepth[0], SpriteEffects.None, 1);
        }
    }
}
