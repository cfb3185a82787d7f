/*
 * Defines a warp-in particle that homes on its owner character. Update does not call base.Update;
 * it advances frame and position itself using the owner's adjusted frame time. The pull grows as
 * frame falls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using director;

namespace IxdaRo.sprites.warp
{
    class DishWarpIn : SpriteDef
    {
        public override void Init( Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner )
        {
            p.loc = loc;
            p.traj = traj;
            p.flags = Rand.GetRandomInt( 0, 5 );
            p.frame = Rand.GetRandomFloat( 0.125f, 0.25f );
            p.size = Rand.GetRandomFloat( 0.5f, 0.8f );
            // thresh is always false here, so Draw doubles alpha and uses a zero blue channel.
            p.thresh = false;
            p.owner = owner;
            base.Init( p, loc, traj, size, flags, owner );
        }

        public override void Update( Sprite par, SpriteManager spriteMan )
        {
            Vector2 goalLoc = Game1.character[par.owner].charUpdate.loc;
            Vector2 off = goalLoc - par.loc;
            off += Game1.character[par.owner].charUpdate.warpVec * 600;
            // The aim point is 40 units above the character. Frame 0.2 gives a factor of 6, so a
            // 100-unit gap means speed 600, and frame 0.1 gives a factor of 18.
            par.traj = ( goalLoc + new Vector2( 0, -40 ) - par.loc ) * ( ( 0.25f - par.frame ) * 120 );

            par.frame -= FMan.AdjustedFrame( par.owner );
            par.loc += par.traj * FMan.AdjustedFrame( par.owner );
        }

        public override void Draw( Sprite par, SpriteBatch sprite, Texture2D spritesTex )
        {
            // Alpha is zero or negative until frame drops below 0.125, and it fades out again
            // below 0.04.
            float alpha = ( 0.125f - par.frame ) * 4;
            if( alpha > 0.3f )
                alpha = 0.3f;
            if( !par.thresh )
                alpha *= 2;
            if( par.frame < 0.04f )
                alpha *= par.frame * 25;
            sprite.Draw( spritesTex, ScrollManager.GetScreenLoc( par.loc, 1.0f ), new Rectangle( 576 + 64 * par.flags, 192, 64, 64 ), new Color( new Vector4( 0.0f, 0.0f, par.thresh ? 1 : 0, alpha ) ), par.frame, new Vector2( 32, 32 ), par.size * ScrollManager.cannedDepth[0], SpriteEffects.None, 1 );
        }
    }
}
