/*
 * Defines a blood squirt sprite. It moves along its velocity, points along it and fades as frame
 * runs down, using the owner's adjusted frame time. A coin toss makes it either red or
 * subtractive, and the PRETTYPRINCESS difficulty draws a separate image with a white tint.
 */
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.player;

namespace IxdaRo.sprites.gore
{
    public class Squirt : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.frame = Rand.GetRandomFloat(0.05f, 0.15f);
            p.size = size;
            if (GameSettings.difficulty == GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                flags = 1;
            }
            // A true thresh keeps the squirt normal, tinted 0.8,0,0 in Draw. A false thresh marks
            // it subtractive, drawn with 0.5,1,1.
            p.thresh = Rand.CoinToss(0.5f);
            p.owner = owner;
            // flags picks the strip row: Draw reads the source at y = flags * 32.
            p.flags = Rand.GetRandomInt(0, 3);
            if (!p.thresh)
            {
                p.subtractive = true;
            }
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            spriteMan.TrimSprite(p);
            p.rotation = Trig.GetAngle(Vector2.Zero, p.traj);
            // Frame falls by the owner's adjusted frame step. Since alpha is frame*6, it starts at
            // 0.3 to 0.9 and reaches 0 when frame does.
            p.frame -= FMan.AdjustedFrame(p.owner);
            p.loc += p.traj * FMan.AdjustedFrame(p.owner);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            Vector2 screenLoc = ScrollManager.GetScreenLoc(p.loc, 1f);
            if (GameSettings.difficulty == GameSettings.DIFFICULTY_PRETTYPRINCESS)
            {
                sprite.Draw(spritesTex, screenLoc, new Rectangle?(new Rectangle(1024, 960, 64, 32)), new Color(1f, 1f, 1f, p.frame * 6f), p.rotation, new Vector2(32f, 16f), p.size * ScrollManager.cannedDepth[0] * 0.55f, SpriteEffects.None, 1f);
                return;
            }
            sprite.Draw(spritesTex, screenLoc, new Rectangle?(new Rectangle(128, p.flags * 32, 128, 32)), (!p.subtractive) ? new Color(p.thresh ? 0.8f : gameRender.GameRender.bloodR, p.thresh ? 0f : gameRender.GameRender.bloodG, p.thresh ? 0f : gameRender.GameRender.bloodB, p.frame * 6f) : new Color(0.5f, 1f, 1f, p.frame * 6f), p.rotation, new Vector2(96f, 16f), p.size * ScrollManager.cannedDepth[0] * 0.55f, SpriteEffects.None, 1f);
        }
    }
}
