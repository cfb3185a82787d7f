/*
 * Drifting ash particle: Init gives it a random tile, spin and depth, Update jitters and clamps
 * its velocity and wraps it around the visible area at its depth, and Draw renders it as a dark
 * flake whose width flutters with frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo.sprites;
using director;

namespace IxdaRo.sprites.env
{
	public class Ash : SpriteDef
	{
		public override void Init( Sprite p, Vector2 loc, Vector2 traj, float size, int flags, int owner )
		{
			p.loc				=   loc;
			p.traj				=	traj;

			p.r					=	Rand.GetRandomFloat( 0.0f, 1.0f );
			p.g					=	1.0f;
			p.b					=	1.0f;

			p.size				=	size;
			// Selects the tile column in Draw, at x = 384 + flags * 64.
			p.flags				=	Rand.GetRandomInt( 0, 6 );
			p.frame				=	3.14f;

			p.alpha				=	false;

			p.rotation			=	Rand.GetRandomFloat( 0.0f, 6.28f );
			p.rDir				=	Rand.GetRandomFloat( -2.0f, 2.0f );
			
			// Depth between 1 and 3, used for scrolling, screen wrapping and scale.
			p.z					=	Rand.GetRandomFloat( 1.0f, 3.0f );

			base.Init( p, loc, traj, size, flags, owner );
		}

		public override void Update( Sprite p , SpriteManager spriteMan)
		{
			float	prev		=	p.frame;
			// Nudges velocity only when frame crosses a 1/20 boundary between this value and one
			// frameTime less, so the jitter comes in steps rather than every update.
			if( (int)( prev * 20 ) != (int)( ( prev - FMan.frameTime ) * 20 ) )
			{
				p.traj			+=	Rand.GetRandomVec2( -15, 15, -15, 15 );
			}

			p.rotation			+=	p.rDir * FMan.frameTime;

			// Velocity is kept within ±20 horizontally and between -20 and 60 vertically, so the
			// ash can fall three times faster than it rises.
			float				goal		=	20.0f;

			if( p.traj.X < -goal )
			{
				p.traj.X		=	-goal;
			}
			if( p.traj.X > goal )
			{
				p.traj.X		=	goal;
			}
			if( p.traj.Y < -goal )
			{
				p.traj.Y		=	-goal;
			}

			if( p.traj.Y > goal * 3 )
			{
				p.traj.Y		=	goal * 3;
			}

			// Screen corners converted to world space at this particle's depth; leaving one edge
			// puts it on the opposite edge.
			Vector2				min			=	ScrollManager.GetRealLoc( new Vector2(), p.z );
			Vector2				max			=	ScrollManager.GetRealLoc( ScrollManager.screenSize, p.z );

			if( p.loc.X < min.X )
			{
				p.loc.X		=	max.X;
			}

			if( p.loc.Y < min.Y )
			{
				p.loc.Y		=	max.Y;
			}

			if( p.loc.X > max.X )
			{
				p.loc.X		=	min.X;
			}
			if( p.loc.Y > max.Y )
			{
				p.loc.Y		=	min.Y;
			}

			base.Update( p, spriteMan );
		}

		public override void Draw( Sprite p, SpriteBatch sprite, Texture2D spritesTex )
		{
			Vector2 loc			=	ScrollManager.GetScreenLoc( p.loc, p.z );
			Rectangle rect		=	new Rectangle( 384 + p.flags * 64, 320, 64, 64 );

			float rotation		=	p.rotation;
			float size			=	p.size;
			// Flutter folds frame around 0.5 and doubles it, e.g. frame 0.25 gives 0.5, and scales
			// only the width.
			float flutter		=	p.frame > 0.5f ? 1.0f - p.frame : p.frame;
			flutter				*=	2.0f;

			// The scale includes z * 0.2, so a particle at depth 3 draws three times larger than
			// one at depth 1.
			sprite.Draw( spritesTex, loc, rect, new Color(0,0,0,(float)(Math.Sin(p.frame) * 2) ), rotation, new Vector2(32,32), ScrollManager.cannedDepth[ 0 ] * size * new Vector2(flutter, 1) * p.z * 0.2f, SpriteEffects.None, 1.0f );
		}
	}
}
