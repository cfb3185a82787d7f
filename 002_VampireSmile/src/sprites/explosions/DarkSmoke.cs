/*
 * Defines a dark smoke puff whose life and movement are scaled by FMan.AdjustedFrame for its
 * owner. It grows and fades as that life runs down. Draw switches to a small reddish sprite on the
 * DIFFICULTY_PRETTYPRINCESS setting.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using director;

namespace IxdaRo.sprites.explosions
{
    class DarkSmoke : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            // The life value starts between 2 and 2.2. Alpha is frame * .4, so the puff begins
            // near .8 opacity.
            p.frame = Rand.GetRandomFloat(2, 2.2f);
            p.rotation = Rand.GetRandomFloat(0, 6.28f);
            p.size = size;
            p.flags = Rand.GetRandomInt(0, 8);
            // The owner is stored because Update passes it to FMan.AdjustedFrame for every step.
            p.owner = owner;

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // Life and movement both use the owner-adjusted frame step, so they stay in proportion
            // to each other.
            p.frame -= FMan.AdjustedFrame(p.owner);
            p.loc += p.traj * FMan.AdjustedFrame(p.owner);
            // The base Update is not called; all stepping happens here, followed by
            // spriteMan.TrimSprite.
            spriteMan.TrimSprite(p);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            Rectangle srcRect = new Rectangle(704 + p.flags % 2, 64, 64, 64);

            if (p.flags < 6)
            {
                srcRect = new Rectangle(384 + p.flags, 320, 64, 64);
            }

            float col = 0;
            float size = p.size;
            // Only variants 6 and up spin with the remaining life; lower variants keep their fixed
            // start angle.
            float rot = p.flags < 6 ? p.rotation : p.frame * -4 + p.rotation;

            if (IxdaRo.player.GameSettings.difficulty == IxdaRo.player.GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                // On this difficulty the puff uses another region, is tinted red, is drawn at a
                // fifth of its size and does not rotate.
                srcRect = new Rectangle(704 + 128, 64, 64, 64);
                col = 1;
                size /= 5;
                rot = 0;
            }

            // The scale term (1.2 - frame) * .3 adds -.24 at frame 2 and +.3 at frame .2, so the
            // puff swells as it fades.
            sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc), srcRect, new Color(col, 0, 0, p.frame * .4f), rot, new Vector2(32, 32), ScrollManager.cannedDepth[0] * size + ((1.2f - p.frame) * .3f), 0, 1);
        }

    }
}
