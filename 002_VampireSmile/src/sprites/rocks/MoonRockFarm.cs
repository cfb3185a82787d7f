/*
 * Defines an emitter sprite that, as its frame changes, repeatedly shakes the screen, plays a bass
 * sound and drops a type 91 sprite from above the visible screen.
 */
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.audio;
using IxdaRo.director;
using IxdaRo.player;

namespace IxdaRo.sprites.rocks
{
    public class MoonRockFarm : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.size = size;
            p.flags = flags;
            p.owner = owner;
            p.frame = 1f;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            float frame = p.frame;
            base.Update(p, spriteMan);
            // Fires whenever frame crosses a multiple of 0.2. Going from 0.81 to 0.79 changes
            // (int)(frame*5) from 4 to 3.
            if ((int)(p.frame * 5f) != (int)(frame * 5f))
            {
                QuakeManager.SetQuake(0.2f);
                Sound.PlaySnd(Sound.Category.FX, "bass");
                Vector2 topLeft = ScrollManager.GetRealLoc(Vector2.Zero, 1f);
                Vector2 topRight = ScrollManager.GetRealLoc(new Vector2(ScrollManager.screenSize.X, 0f), 1f);
                // Spawn X spans the screen width and Y sits 100 above the top edge. The velocity
                // is -100 to 100 across and 200 to 300 toward larger Y.
                spriteMan.AddSprite(91, Rand.GetRandomVec2(topLeft.X, topRight.X, topLeft.Y - 100f, topRight.Y - 100f), Rand.GetRandomVec2(-100f, 100f, 200f, 300f), 1f, 0, p.owner);
            }
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            base.Draw(p, sprite, spritesTex);
        }
    }
}
