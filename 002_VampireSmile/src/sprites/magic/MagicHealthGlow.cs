/*
 * Defines a short spinning glow around a character, stretched twice as wide as it is tall. It is
 * green when the owner's meta has isDish set and red otherwise. Init records that choice in
 * wallFree, which Draw reads for the tint.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using director;
using IxdaRo.sprites;

namespace IxdaRo.sprites.magic
{
    public class MagicHealthGlow : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            // The life value starts between .2 and .3. Draw's alpha envelope is keyed to this
            // value.
            p.frame = Rand.GetRandomFloat(.2f, .3f);
            p.traj = traj;
            p.size = size;
            p.loc = loc;
            p.flags = Rand.GetRandomInt(0, 5);
            // A random blue channel from 0 to 1 is kept in p.b and mixed into either tint.
            p.b = Rand.GetRandomFloat(0, 1);
            p.alpha = true;
            p.owner = owner;
            p.rDir = Rand.GetRandomFloat(-11, 11);
            p.rotation = Rand.GetRandomFloat(0, 6.28f);

            // The wallFree field is used here only to remember the owner's isDish flag for
            // coloring.
            if (Game1.character[p.owner].GetMeta().isDish == true)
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
            // The spin rate rDir, between -11 and 11 radians per second, is applied before the
            // base Update.
            p.rotation += p.rDir * FMan.frameTime;


            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            float alpha = 1;

            // Alpha ramps up below .2, holds at 1 up to .8 and ramps down after that. For example,
            // frame .1 gives .5 and frame .25 gives 1.
            if (p.frame < .2f)
            {
                alpha = p.frame * 5;
            }
            else if (p.frame < .8f)
            {
                alpha = 1;
            }
            else
            {
                alpha = (1 - p.frame) * 5;
            }

            // The result is quartered, so the glow reaches at most .25 opacity.
            alpha *= .25f;

            sprite.Draw(spritesTex, ScrollManager.GetScreenLoc(p.loc), new Rectangle(576 + p.flags * 64, 192, 64, 64), p.wallFree == true ? new Color(0, 1, p.b, alpha) : new Color(1, 0, p.b, alpha), p.rotation, new Vector2(32, 32), p.size * ScrollManager.cannedDepth[0] * new Vector2(2, 1), 0, 1);

            // The base Draw runs after this draw.
            base.Draw(p, sprite, spritesTex);
        }

    }
}
