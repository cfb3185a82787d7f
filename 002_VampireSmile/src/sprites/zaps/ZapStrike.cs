using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.zaps
{
    /// <summary>
    /// A bolt striking down at loc (CharTrigs trigger 116, beside the cloud zap 79 and the zap ball 80):
    /// HitManager hits the characters within 140 of it and above its foot once ("jhit", 40), then
    /// it only shows until its frame runs out.
    /// </summary>
    public class ZapStrike : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.owner = owner;
            // Alpha in Draw is frame * 3, so this starting value of 0.3 draws at 0.9.
            p.frame = 0.3f;
            // flags holds the frame variant here; Draw turns it into a 128-wide column at x = 512
            // + flags * 128, so 2 gives 768.
            p.flags = Rand.GetRandomInt(0, 4);
            p.alpha = true;
            p.hitter = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            sprite.Draw(spritesTex,
                ScrollManager.GetScreenLoc(p.loc, 1),
                new Rectangle(512 + p.flags * 128, 960, 128, 64),
                new Color(0.6f, 0.8f, 1f, p.frame * 3),
                -1.57f,
                new Vector2(10, 32),
                ScrollManager.cannedDepth[0] * new Vector2(8, 2),
                SpriteEffects.None,
                1f);
        }
    }
}
