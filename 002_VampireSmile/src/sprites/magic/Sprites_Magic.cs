/*
 * Draws two magic effect sprites whose tint depends on the owner's meta. When the owner isDish,
 * Init sets wallFree, and Draw uses that flag to pick a green-led colour instead of a red-led one.
 * Magicglow is a faint rotating glow with a random frame column and blue level. MagicSlash is a
 * long streak in a random direction that grows as frame falls and adds one post-glow mid-life.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.sprites.magic
{
    public class Magicglow : SpriteDef
    {

        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.frame = Rand.GetRandomFloat(0.9f, 1.0f);
            p.traj = traj;
            p.size = size;
            p.loc = loc;
            // Here flags picks the source column, in steps of 64 pixels, rather than holding
            // behaviour bits.
            p.flags = Rand.GetRandomInt(0, 5);
            p.b = Rand.GetRandomFloat(0f, 1f);
            p.alpha = true;
            p.owner = owner;

            if (Game1.character[p.owner].GetMeta().isDish)
            {
                p.wallFree = true;
            }
            else
            {
                p.wallFree = false;
            }

            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {

            base.Update(p, spriteMan);

        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {

            float alpha = 1f;

            // Alpha rises as frame*5 below 0.2, holds at 1 up to 0.8 and falls as (1-frame)*5
            // above that, then is quartered; frame 0.9 gives 0.5*0.25 = 0.125.
            if (p.frame < .2f)
            {
                alpha = (p.frame) * 5f;
            }
            else if (p.frame < .8f)
            {
                alpha = 1f;
            }
            else
            {
                alpha = (1f - p.frame) * 5f;
            }
            alpha *= 0.25f;

            sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(36 * 16 + p.flags * 64, 12 * 16, 64, 64), (p.wallFree) ? new Color(0, 1f, p.b, alpha) : new Color(1f, 0, p.b, alpha), 0 - p.frame, new Vector2(32, 32), p.size * global::director.ScrollManager.cannedDepth[0], SpriteEffects.None, 1f);

            base.Draw(p, sprite, spritesTex);
        }

    }

    public class MagicSlash : SpriteDef
    {

        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.rotation = Rand.GetRandomFloat(0f, 6.28f);
            // The direction comes from a random angle at speed 5500, and the start point is pulled
            // back by 5% of that vector, which is 275 units against the direction of travel.
            p.traj = new Vector2((float)Math.Cos(p.rotation), (float)Math.Sin(p.rotation)) * 5500f;
            p.loc -= p.traj * 0.05f;
            p.owner = owner;

            p.frame = 0.1f;
            p.alpha = true;
            if (Game1.character[p.owner].GetMeta().isDish)
            {
                p.wallFree = true;
            }
            else
            {
                p.wallFree = false;
            }
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {

            base.Update(p, spriteMan);

        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Scale is (0.15-frame)*5 of the canned depth, giving 0.25 at frame 0.1 and 0.5 at
            // 0.05; alpha is frame*10, full at 0.1.
            sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(28 * 16, 0 * 16, 16 * 16, 16 * 2), (p.wallFree) ? new Color(0.2f, 1f, p.r, p.frame * 10f) : new Color(1f, 0.2f, p.r, p.frame * 10f), p.rotation, new Vector2(128, 16), global::director.ScrollManager.cannedDepth[0] * (.15f - p.frame) * 5f, SpriteEffects.None, 1f);
            // The glow is added only while frame lies strictly between 0.04 and 0.06, with the red
            // and green weights swapped by the same wallFree flag.
            if(p.frame < 0.06f && p.frame > 0.04f)
                gameRender.PostGlowMgr.AddGlow(global::director.ScrollManager.GetScreenLoc(p.loc), (p.wallFree) ? .1f : 1, (p.wallFree) ? 1 : .1f, 0.2f, 1, 1, 1);
            base.Draw(p, sprite, spritesTex);
        }
    }
}
