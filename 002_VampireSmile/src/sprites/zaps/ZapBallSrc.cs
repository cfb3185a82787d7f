/*
 * Defines a spinning zap sprite. Init sets frame to 0.1 and picks a random spin rate, cell row and
 * green tint. Update turns it by rDir radians per second before the base update, and Draw fades
 * it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using director;

namespace IxdaRo.sprites.zaps
{
    public class ZapBallSrc : SpriteDef
    {
        public override void Init( Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner )
        {
            p.frame = 1.0f / 10.0f;
            p.loc = loc;
            p.traj = traj;
            p.rotation = Rand.GetRandomFloat( 0.0f, 6.28f );
            p.flags = Rand.GetRandomInt( 0, 3 );
            p.rDir = Rand.GetRandomFloat( -4.0f, 4.0f );
            p.g = Rand.GetRandomFloat( 0.5f, 1.0f );
            p.alpha = true;
            p.size = size;
            base.Init( p, loc, traj, size, flags, owner );
        }

        public override void Update( Sprite p, SpriteManager spriteMan )
        {
            p.rotation += p.rDir * FMan.frameTime;
            base.Update( p, spriteMan );
        }
        
        public override void Draw( Sprite p, SpriteBatch sprite, Texture2D spritesTex )
        {
            // At frame 0.1 the drawn alpha is 0; at 0.09 this factor reaches 1 and the drawn alpha
            // is 0.09 * 8 = 0.72.
            float alpha = ( ( 1.0f / 10.0f ) - p.frame ) * 100.0f;
            if( alpha > 1 )
                alpha = 1;
            // Draws from Game1.spritesTex rather than the spritesTex argument.
            sprite.Draw( Game1.spritesTex, ScrollManager.GetScreenLoc( p.loc, 1.0f ), new Rectangle( 896, p.flags * 128, 128, 128 ), new Color( 0.5f, p.g, 1.0f, p.frame * 8.0f * alpha ), p.rotation, new Vector2( 64, 16 ), ScrollManager.cannedDepth[0] * p.size, SpriteEffects.None, 1 );
            base.Draw( p, sprite, spritesTex );
        }
    }
}
