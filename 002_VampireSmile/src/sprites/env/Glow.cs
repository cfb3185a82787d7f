using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.env
{
    /// <summary>
    /// A mote of light in the air of a map with glows on (the church, a script's "glows") or blown
    /// across the prison yard (PrisonOut): GameMap adds them about the screen with a drift as traj.
    /// It fades in, floats along and fades out.
    /// </summary>
    public class Glow : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.frame = Rand.GetRandomFloat(2f, 3f);
            // r keeps the starting frame, so r - frame is how far frame has moved since Init.
            p.r = p.frame;
            p.alpha = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Alpha rises with the time gone, is held to the frame left, and never exceeds 1.
            // Starting at 2.5, at frame 1.8 alpha is 0.7; at frame 0.4 it is 0.4.
            float alpha = p.r - p.frame;
            if (alpha > p.frame)
                alpha = p.frame;
            if (alpha > 1f)
                alpha = 1f;

            sprite.Draw(spritesTex,
                ScrollManager.GetScreenLoc(p.loc, 1),
                new Rectangle(768, 256, 128, 128),
                new Color(1f, 0.9f, 0.6f, alpha),
                0f,
                new Vector2(64, 64),
                ScrollManager.cannedDepth[0] * p.size,
                SpriteEffects.None,
                1f);
        }
    }
}
