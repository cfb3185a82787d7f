/*
 * Holds the bead sets for the two character slots and derives the map's bead theme from them.
 * UpdateMapTheme resets the theme and then lets each existing character's beads set it.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

using IxdaRo.hud;
using IxdaRo.maps;
using IxdaRo.player.beads;

using director;
#endregion

namespace IxdaRo.player.beads
{
#region Bead Manager

	public class BeadMgr
	{
		public Beads[]				beads;

		public BeadMgr()
		{
			// One bead set per character slot 0 and 1; CopyPlayer and UpdateMapTheme rely on this
			// count.
			this.beads				=	new Beads[ 2 ];

			for( int i = 0; i < this.beads.Length; i++ )
			{
				this.beads[ i ]		=	new player.beads.Beads();
			}
		}

		public void UpdateMapTheme()
		{
			Game1.gameMap.beadTheme			=	GameMap.BeadTheme.None;

			// Later checks win: ThreeDee overrides Contrast for the same player, and player 1
			// overrides player 0, so player 0 with ThreeDee and player 1 with Contrast gives
			// Contrast.
			for( int i = 0; i < 2; i++ )
			{
				if( Game1.character[ i ].exists == false )
					continue;

				if( this.beads[ i ].HasBead( InvCatalog.InvItemName.ContrastBead ) )
				{
					Game1.gameMap.beadTheme	=	GameMap.BeadTheme.Contrast;
				}

				if( this.beads[ i ].HasBead( InvCatalog.InvItemName.ThreeDeeBead ) )
				{
					Game1.gameMap.beadTheme	=	GameMap.BeadTheme.ThreeDee;
				}
			}
		}
	}

#endregion

}
