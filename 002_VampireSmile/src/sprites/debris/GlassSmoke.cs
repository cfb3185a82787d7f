/*
 * Defines a smoke puff that drifts, fades and spins in place, with its look picked by a random
 * variant index. Init randomizes the puff's life value, angle and variant. Update defers entirely
 * to the base sprite logic. Draw derives alpha, spin and scale from the remaining life value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using director;

namespace IxdaRo.sprites.debris
{
    class GlassSmoke : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            // The life value p.frame starts between .4 and .8, and Draw uses it for alpha, spin
            // and scale.
            p.frame = Rand.GetRandomFloat(.4f, .8f);
            p.rotation = Rand.GetRandomFloat(0, 6.28f);
            p.size = size;
            // This overwrites the caller's flags with a random variant index that Draw reads to
            // pick the texture region.
            p.flags = Rand.GetRandomInt(0, 8);
            p.alpha = true;

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {


            // Variants 6 and up use this region, offset by flags % 2; lower variants use the
            // region below, offset by the index itself.
            Rectangle srcRect = new Rectangle(704 + p.flags % 2, 64, 64, 64);

            if (p.flags < 6)
            {
                srcRect = new Rectangle(384 + p.flags, 320, 64, 64);
            }


            // Alpha follows the life value but is capped at .3, so a puff with frame .6 draws at
            // .3 until frame falls below .3.
            float maxAlpha = p.frame;
            if (maxAlpha > .3f)
            {
                maxAlpha = .3f;
            }

            // Spin is frame * -4 plus the start angle, so the puff turns as frame drops. The scale
            // shrinks with life: with frame .6, size 1 and depth 1 it is .5 - .4 = .1.
            sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc), srcRect, new Color(1, 1, 1, maxAlpha), p.frame * -4 + p.rotation, new Vector2(32, 32), ScrollManager.cannedDepth[0] * .5f * p.size - (1f - p.frame), 0, 1);
        }

    }
}
