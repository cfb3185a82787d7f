/*
 * Confirmation menu level asking whether to end the current game. Choosing ok closes it and, based
 * on the network role, either sends everyone back to the host lobby or resets to the main menu;
 * choosing cancel, or backing out, reactivates the pause menu level that opened it. Menu items are
 * matched by their string keys in Click.
 */
#region Using Statements
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo.storage;
using director;
using Microsoft.Xna.Framework.Net;
#endregion

namespace IxdaRo.menu.levels
{
#region Confirm Nightmare

	public class EndGameYouSure : MenuLevel
	{
		/// <summary>
		/// Keys compared against the selected item's str in Click; they must stay distinct.
		/// </summary>
		const string				QUIT							=	"ok";
		const string				CANCEL							=	"cancel";

		public EndGameYouSure()
		{
			this.heading						=	new StringBuilder( WelnovoText.endCurrentGame );

			this.message						=	new StringBuilder[ 2 ];
			this.message[ 0 ]					=	new StringBuilder( WelnovoText.youWillLose1 );
			this.message[ 1 ]					=	new StringBuilder( WelnovoText.youWillLose2 );

			this.item						=	new MenuItem[ 2 ];
			this.item[ 0 ]						=	new MenuItem( QUIT, WelnovoText.ok );
			this.item[ 1 ]						=	new MenuItem( CANCEL, WelnovoText.cancel );

			this.mapScrollGoal					=	new Vector2( 900, 374 );
			this.orig							=	new Vector2( 400, 200 );
			this.glowGoal						=	new Vector2( 0.7f, 0.6f );
		}

		public override void DrawHeading( SpriteBatch sprite )
		{
			// Two copies of the heading slide into place as alpha rises: at alpha 0 the light one
			// is offset by (20, 1) and the dark one by (-20, -1), and both reach their base
			// positions at alpha 1.
			Text.DrawJText( sprite, new Vector2( 50, 300 ) + ( 1.0f - alpha ) * new Vector2( 20, 1 ), heading, new Color( 1, 1, 1, alpha * 0.35f ), 5.0f, 0 );
			Text.DrawJText( sprite, new Vector2( 1200, 400 ) + ( 1.0f - alpha ) * new Vector2( -20, -1 ), heading, new Color( 0, 0, 0, alpha * 0.95f ), 5.0f, 2 );

			base.DrawHeading(sprite);
		}

		public override void Click()
		{
			switch( this.item[ this.selected ].str )
			{
			case QUIT:
				{
					this.active											=	false;

					// A client leaves by disposing its session; the later host check decides the
					// menu transition.
					if (Game1.netSession.IsClient())
					{
						Game1.netSession.Dispose();
					}

					// The host returns both players to the lobby and sends the lobby message over
					// its session; everyone else resets to the main menu.
					if( Game1.netSession.IsHost() )
					{
						Game1.menuMgr.transFrame	=	1.0f;
						Game1.menuMgr.transMode		=	MenuManager.TransitionMode.Out;
						Game1.menuMgr.transGoal		=	MenuManager.TransitionGoal.HostLobby;

						Game1.netSession.netGame.SendBackToLobby( Game1.netSession.session );
					}
					else
					{
						Game1.menuMgr.transFrame	=	1.0f;
						Game1.menuMgr.transMode		=	MenuManager.TransitionMode.Out;
						Game1.menuMgr.transGoal		=	IxdaRo.menu.MenuManager.TransitionGoal.ResetMenu;
					}
				}
				break;

			case CANCEL:
				{
					this.active										=	false;

					// Returns to the level that opened this one: index 40 when the pause came from
					// the remote player, otherwise index 4.
					if( Game1.menuMgr.remotePause )
					{
						Game1.menuMgr.levels[ 40 ].active			=	true;
					}
					else
					{
						Game1.menuMgr.levels[ 4 ].active			=	true;
					}
				}
				break;
				
			}

			base.Click();
		}

		/// <summary>
		/// Backing out behaves like choosing cancel.
		/// </summary>
		public override void Cancel()
		{
			active											=	false;

			if( Game1.menuMgr.remotePause )
			{
				Game1.menuMgr.levels[ 40 ].active			=	true;
			}
			else
			{
				Game1.menuMgr.levels[ 4 ].active			=	true;
			}

			base.Cancel();
		}
	}

#endregion

}
