/*
 * Plays a trailer video as an upsell screen inside a loaded "tv" scene and overlays purchase
 * information and button hints, then returns to the menu or starts a quit transition. Play starts
 * the video, loads the scene and switches GameState to Upsell. Update advances the frame clock,
 * reads input and counts down the fade-out. Draw renders the video into videoTarg, tints scene 0
 * for the fade, draws the scene and then the buy overlay. The shared field transOutFrame drives
 * the exit: Play sets it to -1 (no fade yet), any exit choice sets it to 1, and when it reaches 0
 * EndIt hands control back to the menu.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using director;
using IxdaRo.guidestuff;
using IxdaRo.hud;

using IxdaRo.storage;

#endregion

namespace IxdaRo.menu
{
#region Upsell

	public class Upsell
	{
		/// <summary>
		/// Phase values for the video; the methods in this class read and write only the player
		/// state, never this field.
		/// </summary>
		public enum VideoPhase
		{
			NotYetStarted				=	0,
			Playing						=	1,
			Done						=	2,
		}

		/// <summary>
		/// Fade-out counter: negative means no exit has begun, 1 starts the fade, and a value at or
		/// below 0 after counting down ends the screen.
		/// </summary>
		private float				transOutFrame;

		/// <summary>
		/// Render target the 320x240 video frame is drawn into before the tv scene is drawn.
		/// </summary>
		public	RenderTarget2D		videoTarg;
		/// <summary>
		/// When true, leaving the screen triggers the menu's Quit transition instead of a plain
		/// return to the menu.
		/// </summary>
		public	bool				quitOnExit;

		Video						video;
		VideoPlayer					player;
		Texture2D					videoTexture;

		public bool					isInited;
		public VideoPhase			videoPhase		=	VideoPhase.NotYetStarted;

		/// <summary>
		/// Time on this screen, accumulated from FMan.realTime; it gates input and drives the
		/// fade-in and overlay alpha.
		/// </summary>
		private float				frame;

		/// <summary>
		/// Paused counts as playing, so only a stopped player reports false.
		/// </summary>
		public bool IsPlaying()
		{
			return ( player.State == MediaState.Playing || player.State == MediaState.Paused );
		}

		public void Stop()
		{
			if( player.State == MediaState.Playing || player.State == MediaState.Paused )
			{
				player.Stop( );
			}
		}

		/// <summary>
		/// Full-screen 1280x720 draw of the current video frame, skipped once the player has
		/// stopped.
		/// </summary>
		public void Draw(SpriteBatch sprite)
		{
			if( isInited == true )
			{
				if( player.State != MediaState.Stopped )
				{
					SpriteTools.BeginAlpha( );

					sprite.Draw( player.GetTexture( ), new Rectangle( 0, 0, 1280, 720 ), Color.White );

					sprite.End( );
				}
			}
		}

		/// <summary>
		/// The trailer is loaded once here and isInited is set, so Draw(SpriteBatch) can run only
		/// after construction.
		/// </summary>
		public Upsell( ContentManager Content )
		{
			video			=	Content.Load<Video>( "vids/trailer240" );
			player			=	new VideoPlayer( );
			
			this.isInited	=	true;
		}

		public void Play( )
		{
			this.Play( false );
		}

		/// <summary>
		/// The scene is loaded and the fade state reset only on entry from another state, so
		/// calling Play again while already in Upsell restarts the video and frame clock but leaves
		/// transOutFrame and the scene alone.
		/// </summary>
		public void Play( bool quitOnExit )
		{
			this.quitOnExit		=	quitOnExit;

			player.Play(video);

			this.frame			=	0;

			if( GameState.state != GameState.State.Upsell )
			{
				Game1.sceneMgr.Read( "scene/data/tv.zcx", true );

				GameState.state				=	GameState.State.Upsell;
				Game1.sceneMgr.curScene		=	0;
				// Scene time restarts at 0 because Update ends the screen automatically once it
				// passes 59.
				Game1.sceneMgr.video.time	=	0;


				this.transOutFrame			=	-1;
			}
		}

		public void Update( )
		{
			Game1.sceneMgr.Update( );
			Game1.menuMgr.buy.Update( );

			frame		+=	FMan.realTime;

			// While a fade-out runs, no input is read; the counter drops by half of frameTime per
			// update, so it takes 2 units of accumulated frameTime to go from 1 to 0.
			if( this.transOutFrame > 0 )
			{
				transOutFrame		-=	FMan.frameTime * 0.5f;

				if( this.transOutFrame <= 0 )
				{
					this.EndIt();

					return;
				}
			}
			else
			{
				// Auto-exit: when the scene's own clock passes 59 the fade-out starts, keeping the
				// current quitOnExit.
				if( Game1.sceneMgr.video.time > 59  && this.transOutFrame <= 0 )
				{
					this.transOutFrame		=	1;
				}

				// Input is ignored for the first 10 units of frame, and a network client never
				// acts here.
				if( this.frame > 10 )
				{
					if( Game1.netSession.IsClient() )
						return;

					int			playr		=	Game1.mainPlayer[ 0 ];

					// Accept starts the fade with quitOnExit unchanged, so if it is true EndIt
					// starts the Quit transition.
					if( melvelinPort.GetInputDigital( playr, melvelinPort.InputAction.JumpAccept ) )
					{
						transOutFrame	=	1.0f;
					}

					// Attack opens the purchase guide and clears quitOnExit, so after buying the
					// screen returns to the menu instead of quitting.
					if( melvelinPort.GetInputDigital( playr, melvelinPort.InputAction.Attack ) )
					{
						transOutFrame	=	1.0f;

						GuideStuff.ShowUpsell( playr );

						quitOnExit		=	false;
					}

					// This choice exists only when quitOnExit is set; clearing it makes the exit a
					// return to the game rather than a quit.
					if( quitOnExit && melvelinPort.GetInputDigital( playr, melvelinPort.InputAction.StrongSaw ) )
					{
						transOutFrame	=	1.0f;

						quitOnExit		=	false;
					}
				}
			}
		}

		/// <summary>
		/// Stops the video, returns to the menu state and, only when quitOnExit is still true,
		/// starts the menu's Quit transition at full strength.
		/// </summary>
		public void EndIt()
		{
			Stop();

			GameState.state				=	GameState.State.Menu;
			Game1.menuMgr.MenuReset();
			if( quitOnExit )
			{
				Game1.menuMgr.transGoal			=	MenuManager.TransitionGoal.Quit;
				Game1.menuMgr.transFrame		=	1.0f;
				Game1.menuMgr.transMode			=	MenuManager.TransitionMode.Out;
			}
		}

		public void Draw( GraphicsDeviceManager g, SpriteBatch sprite, int threedee )
		{
			// The video frame goes into videoTarg at 320x240 so the scene can show it as part of
			// the tv.
			g.GraphicsDevice.SetRenderTarget( this.videoTarg );

			SpriteTools.BeginAlpha( );

			sprite.Draw( player.GetTexture( ), new Rectangle( 0, 0, 320, 240 ), Color.White );

			sprite.End( );
			
			if( this.transOutFrame < 0 )
			{
				float			bri		=	frame;
				if( bri > 1 )
				{
					bri					=	1;
				}

				// Any exception here, such as a scene list without entry 0, is swallowed and the
				// tint is skipped for this frame.
				try
				{
					Game1.sceneMgr.video.scenes[ 0 ].r			=
					Game1.sceneMgr.video.scenes[ 0 ].g			=
					Game1.sceneMgr.video.scenes[ 0 ].b			=	bri;
				}catch{}
			}
			else
			{
				try
				{
					Game1.sceneMgr.video.scenes[ 0 ].r			=
					Game1.sceneMgr.video.scenes[ 0 ].g			=
					Game1.sceneMgr.video.scenes[ 0 ].b			=	this.transOutFrame;
				}catch{}
			}

			
			// This tint overwrites the one set above: brightness is frame * 0.5 capped at 1, so at
			// frame 1 the scene is drawn at 0.5; during fade-out it follows transOutFrame from 1
			// down to 0.
			if( this.transOutFrame < 0 )
			{
				float			bri		=	frame * 0.5f;
				if( bri > 1 )
				{
					bri					=	1;
				}

				try
				{
					Game1.sceneMgr.video.scenes[ 0 ].r			=
					Game1.sceneMgr.video.scenes[ 0 ].g			=
					Game1.sceneMgr.video.scenes[ 0 ].b			=	bri;
				}catch{}
			}
			else
			{
				try
				{
					Game1.sceneMgr.video.scenes[ 0 ].r			=
					Game1.sceneMgr.video.scenes[ 0 ].g			=
					Game1.sceneMgr.video.scenes[ 0 ].b			=	this.transOutFrame;
				}catch{}
			}

			Game1.sceneMgr.Draw( g, sprite, threedee, false );

			SpriteTools.BeginAlpha( );

			// Overlay alpha by frame: 0 before 3, ramps 0 to 1 over 3 to 4, holds 1 until 57, then
			// falls at half rate, e.g. frame 58 gives (59 - 58) * 0.5 = 0.5, and is 0 from 59 on.
			float		masterAlpha		=	0.0f;

			if( this.frame < 3 )
			{
				masterAlpha			=	0;
			}
			else if( this.frame < 4 )
			{
				masterAlpha			=	this.frame - 3;
			}
			else if( this.frame < 57 )
			{
				masterAlpha			=	1;
			}
			else if( this.frame < 59 )
			{
				masterAlpha			=	( 59 - this.frame ) * 0.5f;
			}
			else
			{
				masterAlpha			=	0;
			}

			Game1.menuMgr.buy.Draw( sprite, masterAlpha);

			// Hints appear only once input is accepted and before any fade-out; with quitOnExit
			// the A and Y hints offer leaving or returning to the game.
			if( frame > 10 && transOutFrame < 0 )
			{
				if( quitOnExit == false )
				{
					BottomRightMessage.DrawButton( sprite, BottomRightMessage.Button.A, BottomRightMessage.Msg.Continue, 0						);
				}
				else
				{
					BottomRightMessage.DrawButton( sprite, BottomRightMessage.Button.A, BottomRightMessage.Msg.ReturnToGameLibrary, 0		);
					BottomRightMessage.DrawButton( sprite, BottomRightMessage.Button.Y, BottomRightMessage.Msg.ReturnToGame, 2				);
				}

				BottomRightMessage.DrawButton( sprite, BottomRightMessage.Button.X, BottomRightMessage.Msg.Buy, 1						);
			}

			sprite.End( );
		}

		public void Draw( GraphicsDeviceManager dev, SpriteBatch sprite )
		{
			this.Draw( dev, sprite, -1 );
		}
	}

#endregion

}
