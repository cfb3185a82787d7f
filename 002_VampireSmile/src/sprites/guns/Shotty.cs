/*
 * Runs a shot sprite. Init marks it as a hitting, alpha-blended projectile for its owner. Update
 * bursts it into sparks when its location hits map collision and faces it along its trajectory.
 * Draw renders it only on some calls, with randomized origin and scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.sprites.guns
{
    class Shotty : SpriteDef
    {
        public override void Init(Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner)
        {
            p.loc = loc;
            p.traj = traj;
            p.owner = owner;
            p.hitter = true;
            p.alpha = true;

            p.frame = 0.3f;
            base.Init(p, loc, traj, size, flags, owner);
        }

        public override void Update(Sprite p, SpriteManager spriteMan)
        {
            if (Game1.gameMap.CurMap().TestCol(p.loc))
            {
                p.frame = -1;
                // Steps back one frame of travel so sparks spawn before the wall; e.g. traj
                // (1000,0) at frameTime 0.016 moves back 16 units.
                Vector2 spawnLoc = p.loc - p.traj * FMan.frameTime;
                for (int i = 0; i < 10; i++ )
                {
                    // Each of the 10 sparks gets a fifth of the shot's reversed velocity plus up
                    // to ±400 random per axis.
                    spriteMan.AddSprite((int)SpriteManager.Index.Spark, spawnLoc, -(p.traj * 0.2f) + Rand.GetRandomVec2(-400,400,-400,400), 0, (int)Sprite.Color.White, 0);
                }
            }
            p.rotation = Trig.GetAngle(new Vector2(), p.traj);
            base.Update(p, spriteMan);
        }

        public override void Draw(Sprite p, SpriteBatch sprite, Texture2D spritesTex)
        {
            // Only drawn when the toss passes, so the shot flickers rather than showing every
            // frame.
            if (Rand.CoinToss(0.125f))
            {
                sprite.Draw(spritesTex, global::director.ScrollManager.GetScreenLoc(p.loc), new Rectangle(448, 32, 128, 32), new Color(new Vector4(1, 0.6f, 1, 1)), p.rotation, new Vector2(64, 16) * Rand.GetRandomFloat(0.5f, 1), new Vector2(1, 0.5f) * Rand.GetRandomFloat(0.1f, 0.8f) * global::director.ScrollManager.cannedDepth[0], SpriteEffects.None, 1);
            }
        }    
    }
}
