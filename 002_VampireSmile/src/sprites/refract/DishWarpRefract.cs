/*
 * Defines a short-lived refraction streak sprite. Init randomizes its frame, size, sprite cell and
 * a quarter-scale thresh mode. Update caps its speed and reduces its Y velocity each frame, and
 * Draw stretches a dark blue cell along the initial travel direction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using director;

namespace IxdaRo.sprites.refract
{
    class DishWarpRefract : SpriteDef
    {
        public override void Init( Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner )
        {
            p.loc = loc;
            p.traj = traj;
            p.flags = Rand.GetRandomInt( 0, 5 );
            p.frame = Rand.GetRandomFloat( 0.1f, 0.2f );
            p.size = Rand.GetRandomFloat( 0.5f, 1.0f );
            p.thresh = Rand.CoinToss( 0.05f );
            p.rotation = Trig.GetAngle( new Vector2(), traj );
            base.Init( p, loc, traj, size, flags, owner );
        }

        public override void Update( Sprite p, SpriteManager spriteMan )
        {

            // Frame starts at 0.1..0.2, so the 300 cap applies from the first update and the 100
            // cap applies whenever frame is under 0.15.
            if( p.frame < 0.3f && p.traj.Length() > 300 )
            {
                p.traj.Normalize();
                p.traj *= 300;
            }

            if( p.frame < 0.15f && p.traj.Length() > 100 )
            {
                p.traj.Normalize();
                p.traj *= 100;
            }

            p.traj.Y -= FMan.frameTime * 110;
            base.Update( p, spriteMan );
        }

        public override void Draw( Sprite par, SpriteBatch sprite, Texture2D spritesTex )
        {
            // E.g. frame 0.15, thresh false and flags 4 give alpha 0.15 * 1.5 * 2 = 0.45.
            float alpha = par.frame;
            if( alpha > 0.2f )
                alpha = 0.2f;
            if( !par.thresh )
                alpha *= 1.5f;
            if( par.flags == 4 )
                alpha *= 2;
            float wid = 3.0f;
            // Width grows with frame below 0.5: frame 0.15 gives 1.25.
            if( par.frame < 0.5f )
                wid = 0.5f + par.frame * 5;
            // When thresh is set, both the screen position and the scale are multiplied by 0.25.
            sprite.Draw( spritesTex, ScrollManager.GetScreenLoc( par.loc, 1.0f ) * ( par.thresh ? 0.25f : 1 ), new Rectangle( 576 + 64 * par.flags, 192, 64, 64 ), new Color( new Vector4( 0.0f, 0.0f, 0.05f, alpha ) ), par.rotation, new Vector2( 32, 32 ), new Vector2( wid, 0.5f ) * par.size * ScrollManager.cannedDepth[0] * ( par.thresh ? 0.25f : 1 ), SpriteEffects.None, 1 );
        }
    }
}
