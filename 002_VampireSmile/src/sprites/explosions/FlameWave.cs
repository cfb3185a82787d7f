using Microsoft.Xna.Framework;

namespace IxdaRo.sprites.explosions
{
    /// <summary>
    /// A wall of flame swept along its traj (CharTrigs trigger 115, with the "flame" cue):
    /// HitManager hits every character in its slanted column, from 50 below loc to 500 above,
    /// leaning 0.12 of the height the way it goes, for as long as it lasts. It leaves fire (10)
    /// up that column as it goes.
    /// </summary>
    class FlameWave : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.owner = owner;
            // frame 0.5 is the wave's lifetime. HitManager hits with it for as long as it lasts.
            p.frame = 0.5f;
            p.hitter = true;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            float frame = p.frame;
            base.Update(p, spriteMan);

            // This fires only when frame crosses a 1/30 step, adding three flames each time.
            if ((int)(frame * 30) != (int)(p.frame * 30))
            {
                for (int i = 0; i < 3; i++)
                {
                    // height runs from 50 below loc to 500 above. The slant leans with travel,
                    // e.g. height 400 going left puts the flame 48 left, before the ±80 jitter.
                    float height = Rand.GetRandomFloat(-50, 500);
                    float slant = height * ((p.traj.X < 0) ? -0.12f : 0.12f);
                    // -height puts the flame above loc. Each flame rises at 200.
                    spriteMan.AddSprite((int)SpriteManager.Index.Fire, p.loc + new Vector2(slant + Rand.GetRandomFloat(-80, 80), -height),
                        new Vector2(0, -200), Rand.GetRandomFloat(0.5f, 1f), 0, p.owner);
                }
            }
        }
    }
}
