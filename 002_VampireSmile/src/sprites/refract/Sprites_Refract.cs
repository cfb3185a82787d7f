/*
 * Draws two blue-tinted sprites whose alpha comes from frame. ShockWave is a flattened ring that
 * widens as frame falls. Cloud is a spinning puff that uses one of several 64-pixel frames chosen
 * by flags.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.sprites.refract
{
    public class ShockWave : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.rotation = Rand.GetRandomFloat(0f, 6.28f);
            p.frame = 0.1f;
            p.flags = Rand.GetRandomInt(0, 4);
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += p.rDir * FMan.frameTime;
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {

            // Scale is (0.11-frame)*size, squashed to 70% height, so with size 10 it grows from
            // 0.1 at frame 0.1 to 1.1 at frame 0; alpha frame*size*0.05 starts at 0.05.
            sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(48 * 16, 128, 64, 64), new Color(0, 0, 1f, p.frame * p.size * .05f), 0f, new Vector2(32f, 32f), (.11f - p.frame) * p.size * global::director.ScrollManager.cannedDepth[0] * new Vector2(1, 0.7f), SpriteEffects.None, 1f);

        }
    }


    public class Cloud : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.rotation = Rand.GetRandomFloat(0f, 6.28f);
            // The spin rate is random, up to 5 radians per second either way, and Update adds it
            // scaled by frameTime.
            p.rDir = Rand.GetRandomFloat(-5f, 5f);
            p.frame = 0.1f;
            p.flags = Rand.GetRandomInt(0, 4);
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += p.rDir * FMan.frameTime;
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {

            // The source x starts at 256 and steps 64 per flags value; alpha is frame*0.3.
            sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(16 * 16 + p.flags * 64, 128, 64, 64), new Color(0, 0, 1f, p.frame * .3f), p.rotation, new Vector2(32f, 32f), p.size * global::director.ScrollManager.cannedDepth[0], SpriteEffects.None, 1f);

        }
    }
}
