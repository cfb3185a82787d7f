/*
 * Multiplayer lobby menu level listing two player slots, a blank spacer and a back entry. Update
 * leaves the lobby for level 35 as soon as the network session reports no state. Selecting a
 * player slot opens that gamer's card, mapping the slot to the remote or local gamer depending on
 * whether this machine is client or host; back and cancel both open the quit confirmation.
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
#region Lobby

	public class Lobby : MenuLevel
	{
		const string				BACK							=	"_back";

		public Lobby()
		{
			this.heading						=	new StringBuilder( WelnovoText.xboxLiveMultiplayer );
			this.lobby							=	true;
			
			// Items 0 and 1 are player slots with placeholder text, item 2 is a spacer with a null
			// key, and item 3 is back.
			this.item							=	new MenuItem[ 4 ];
			this.item[ 0 ]						=	new MenuItem( "", "..." );
			this.item[ 1 ]						=	new MenuItem( "", "..." );
			
			this.item[ 2 ]						=	new MenuItem( null, "" );
			this.item[ 3 ]						=	new MenuItem( Lobby.BACK, WelnovoText.back );

			this.sceneLoc							=	SceneLoc.Moon;
			this.mapScrollGoal						=	new Vector2( 957, 931 );
			this.orig								=	new Vector2( 640, 140 );
			this.glowGoal							=	new Vector2( 0.7f, 0.6f);
			this.sceneLoc							=	SceneLoc.Moon;
		}

		public override void Update()
		{
			// Only while this level is active; when the session state falls to None the lobby
			// hands off to level 35.
			if( this.active == true && Game1.netSession.state == IxdaRo.netplay.NetSession.State.None )
			{
				this.active								=	false;
				Game1.menuMgr.levels[ 35 ].active	=	true;
			}
			base.Update();
		}

		public override void Click()
		{
			switch( this.item[ this.selected ].str )
			{
			case BACK:
				{
					Game1.menuMgr.NetGameQuitYouSure( MenuManager.LevelTitle.Lobby );
				}
				break;

			// Any selection other than back, including the spacer, falls through here.
			default:
				try
				{
					Gamer													gamer							=	null;

					// Slot 0 lists the host: on a client it is the remote gamer, on the host it is
					// the local one; slot 1 is the reverse.
					if( Game1.netSession.IsClient() == true )
					{
						if( this.selected == 0 )
							gamer											=	Game1.netSession.session.RemoteGamers[ 0 ];
						else
							gamer											=	Game1.netSession.session.LocalGamers[ 0 ];
					}

					if( Game1.netSession.IsHost() == true )
					{
						if( this.selected == 1 )
							gamer											=	Game1.netSession.session.RemoteGamers[ 0 ];
						else
							gamer											=	Game1.netSession.session.LocalGamers[ 0 ];
					}

					if( gamer != null )
					{
						// The card is shown for the controller that owns the menu; any failure,
						// such as no remote gamer having joined, is swallowed.
						Guide.ShowGamerCard( (PlayerIndex)Game1.mainPlayer[ Game1.menuMgr.GetOwner() ], gamer );
					}
				}catch{}

				break;
			}
			base.Click();
		}

		/// <summary>
		/// Backing out asks for confirmation the same way as the back item.
		/// </summary>
		public override void Cancel()
		{
			Game1.menuMgr.NetGameQuitYouSure( MenuManager.LevelTitle.Lobby );
			base.Cancel();
		}
	}

#endregion

}
