using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;

namespace IxdaRo.sprites.explosions
{
    /// <summary>
    /// A flame (SpriteManager.Index.Fire): a puff of fire flying along its traj that burns out fast.
    /// MakeMuzzleFlash strings ten of them along a barrel, smaller and slower toward its end;
    /// a map's gas can throws them about; the flame wave (83) leaves them along its sweep.
    /// </summary>
    class Fire : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.owner = owner;
            // frame of 0.1 to 0.2 is a short life. Draw's alpha of frame * 5 starts at 0.5 to 1
            // and fades to 0.
            p.frame = Rand.GetRandomFloat(0.1f, 0.2f);
            p.rotation = Rand.GetRandomFloat(0, 6.28f);
            p.rDir = Rand.GetRandomFloat(-10, 10);
            // Picks the 128-pixel row in the column at x 896 that Draw uses.
            p.flags = Rand.GetRandomInt(0, 3);
            p.alpha = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            p.rotation += p.rDir * FMan.frameTime;
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            sprite.Draw(spritesTex,
                ScrollManager.GetScreenLoc(p.loc, 1),
                new Rectangle(896, p.flags * 128, 128, 128),
                new Color(1f, 0.6f, 0.2f, p.frame * 5),
                p.rotation,
                new Vector2(64, 64),
                ScrollManager.cannedDepth[0] * p.size,
                SpriteEffects.None,
                1f);
        }
    }
}
