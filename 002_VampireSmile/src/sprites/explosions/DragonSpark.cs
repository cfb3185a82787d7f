/*
 * Short-lived spark effect drawn once at a random rotation from one of the tile rows at x 896,
 * with alpha taken from the remaining frame value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo.sprites;
using director;

namespace IxdaRo.sprites.explosions
{
	class DragonSpark : SpriteDef
	{
		public override void Init( Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner )
		{
			p.loc				=   loc;
			// The spark's own velocity is zeroed, so Init sets it in place at loc.
			p.traj				=	new Vector2( );

			// Alpha in Draw is frame * 20, so this starting value of 0.05 gives full opacity.
			p.frame				=	0.05f;

			p.rotation			=	Rand.GetRandomFloat( 0.0f, 6.28f );

			p.size				=	size;
			// Picks the 128-pixel tile row in Draw, at y = flags * 128.
			p.flags				=	Rand.GetRandomInt( 0, 3 );

			p.alpha				=	true;

			base.Init( p, loc, traj, size, flags, owner );
		}

		public override void Update( Sprite p , SpriteManager spriteMan)
		{
			base.Update( p, spriteMan );
		}

		public override void Draw( Sprite p, SpriteBatch sprite, Texture2D spritesTex)
		{
			Rectangle	rect		=	new Rectangle( 896, p.flags * 128, 128, 128 );

			// Drawn about its centre (64, 64) at depth 1.0, scaled by the canned depth and size.
			sprite.Draw( spritesTex, ScrollManager.GetScreenLoc( p.loc, 1.0f ), rect, new Color(new Vector4( 1.0f, 1.0f, 1.0f, p.frame * 20.0f )), p.rotation, new Vector2(64,64), ScrollManager.cannedDepth[ 0 ] * p.size, SpriteEffects.None, 1.0f );
		}
	}
}
