/*
 * Defines one falling drop of gore. Init decides its look, Update applies gravity and moves and
 * ages it on the owner's adjusted frame time, and Draw points it along its velocity. Passing flags
 * 1 (forced on PRETTYPRINCESS) makes a thresh drop drawn in (0.8, 0, 0). Any other value makes a
 * subtractive drop. After that choice, p.flags is overwritten with a random texture column.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.sprites;
using IxdaRo.gameRender;

namespace IxdaRo.sprites.gore
{
    public class Drop : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.frame = Rand.GetRandomFloat(0.45f, 0.5f);
            p.size = size;
            if (player.GameSettings.difficulty == player.GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                flags = 1;
            }
            // The thresh check uses the flags argument, so it must run before p.flags is replaced
            // below.
            p.thresh = (flags == 1);
            p.owner = owner;
            // This random index selects a 32-pixel column in the texture row at y 128.
            p.flags = Rand.GetRandomInt(0, 4);
            if (!p.thresh)
            {
                p.subtractive = true;
            }
            base.Init(p, loc, traj, size, flags, owner);
        }
        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            // Gravity adds 500 per unit of plain frameTime, but movement and ageing use
            // FMan.AdjustedFrame for the owner.
            p.traj.Y += FMan.frameTime * 500;
            p.frame -= FMan.AdjustedFrame(p.owner);
            p.loc += p.traj * FMan.AdjustedFrame(p.owner);
            spriteMan.TrimSprite(p);
        }
        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // The rotation is recomputed from traj at every draw, so the drop turns as gravity
            // bends its path.
            p.rotation = Trig.GetAngle(new Vector2(), p.traj);
            Vector2 reLoc = global::director.ScrollManager.GetScreenLoc(p.loc, 1f);

            // frame starts at 0.45 to 0.5, so a subtractive drop's alpha (frame*6) stays saturated
            // until frame drops below 1/6, and a thresh drop's alpha (frame*4) until frame drops
            // below 0.25.
            sprite.Draw(spritesTex,
                        reLoc,
                        new Rectangle(p.flags * 32, 128, 32, 32),
                        p.subtractive ? new Color(0.5f, 1, 1, p.frame * 6) :
                            new Color(p.thresh ? 0.8f : GameRender.bloodR, (p.thresh ? 0 : GameRender.bloodG), (p.thresh ? 0 : GameRender.bloodB), p.frame * 4),
                        p.rotation,
                        new Vector2(16, 16),
                        p.size * global::director.ScrollManager.cannedDepth[0] * 0.55f,
                        SpriteEffects.None,
                        1f);
        }
    }
}
