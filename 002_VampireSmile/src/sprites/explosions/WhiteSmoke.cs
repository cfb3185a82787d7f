/*
 * Defines a short puff of smoke. Init gives it a random life of 0.4 to 0.8, a random starting
 * angle and a small random flags value. Update leaves everything to the SpriteDef base, and Draw
 * fades, spins and shrinks the puff as frame runs down.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.player;

namespace IxdaRo.sprites.explosions
{
    class WhiteSmoke : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.frame = Rand.GetRandomFloat(0.4f, 0.8f);
            p.rotation = Rand.GetRandomFloat(0, 6.28f);
            p.size = size;
            // flags is added to the source rectangle's X below, shifting the texture cell by that
            // many pixels.
            p.flags = Rand.GetRandomInt(0, 2);
            base.Init(p, loc, traj, size, flags, owner);
        }
        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            base.Update(p, spriteMan);
        }
        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            Rectangle rec = new Rectangle(704+p.flags, 64, 64, 64);
            float gore = 1f;
            // On PRETTYPRINCESS difficulty a different cell is drawn, and halving green and blue
            // tints the smoke to (1, 0.5, 0.5).
            if (player.GameSettings.difficulty == player.GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                rec = new Rectangle(832, 64, 64, 64);
                gore = 0.5f;
            }

            // Alpha is 2*frame, so the puff is fully opaque until frame drops to 0.5. The scale
            // falls by (1 - frame): with size 1 and cannedDepth 1, a frame of 0.8 gives 0.5 - 0.2
            // = 0.3.
            sprite.Draw(spritesTex,
                     global::director.ScrollManager.GetScreenLoc(p.loc, 1f),
                     rec,
                     new Color(new Vector4(1, gore, gore, 2 * p.frame)),
                    p.frame * -4 + p.rotation,
                    new Vector2(32, 32),
                    (global::director.ScrollManager.cannedDepth[0] * 0.5f) * p.size - (1 - p.frame),
                    SpriteEffects.None,
                    1f);
        }
    }
}
