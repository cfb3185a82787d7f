/*
 * Holds the four per-player GamePlayer records and keeps them in step with the current game mode
 * and characters. Update sets which players are active for the track and copies health from
 * Game1.character each frame. The remaining methods look up upgrade levels, turn them into damage
 * multipliers, copy one player's state across several parallel managers, and clear gamertags.
 */
#region Using Statements
using IxdaRo.sprites;
using IxdaRo.hud;
using IxdaRo.storage;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using director;
#endregion

namespace IxdaRo.player
{
#region Player Manager

	public class GamePlayerManager
	{
		public GamePlayer[]			gamePlayer;

		public GamePlayerManager()
		{
			// Four slots; only player 0 starts active until Update recomputes the active count.
			gamePlayer				=	new GamePlayer[ 4 ];

			for( int i = 0; i < this.gamePlayer.Length; i++ )
			{
				gamePlayer[ i ]		=	new GamePlayer( i );
			}
			
			gamePlayer[ 0 ].active	=	true;
		}

		public GamePlayer GamePlayer( int ID )
		{
			return gamePlayer[ ID ];
		}

		/// <summary>
		/// Copies one player into another across five parallel per-player stores; the bead store
		/// has two entries, so src and dest must be 0 or 1.
		/// </summary>
		public void CopyPlayer( int src, int dest )
		{
			this.gamePlayer[ dest ].Copy( this.gamePlayer[ src ] );
			
			Game1.beadMgr.beads[ dest ].Copy( Game1.beadMgr.beads[ src ] );
			Game1.storageMgr.playerData[ dest ].CopyData( Game1.storageMgr.playerData[src] );
			Game1.achievementMgr.playerAchievements[ dest ].Copy( Game1.achievementMgr.playerAchievements[ src ] );
			Game1.hud.invMgr.inv[ dest ].Copy( Game1.hud.invMgr.inv[ src ] );
		}

		public void Update()
		{
			// Active count by track: 2 for co-op campaign, the arcade's own player count for
			// arcade, and 1 otherwise.
			int				players		=	1;
			switch( Game1.levelMgr.currentTrack )
			{
			case levels.LevelManager.COOP_CAMPAIGN:			players		=	2;								break;
			case levels.LevelManager.ARCADE:			players		=	Game1.arcade.players;			break;
			}

			for( int i = 0; i < this.gamePlayer.Length; i++ )
			{
				if( i < players )
				{
					gamePlayer[ i ].active	=	true;
				}
				else
				{
					gamePlayer[ i ].active	=	false;
				}

				// Game1.character must have an entry for each of the four slots, since health is
				// copied even for inactive players.
				gamePlayer[ i ].hp		=	Game1.character[ i ].charUpdate.hp;
				gamePlayer[ i ].mhp		=	Game1.character[ i ].charUpdate.mhp;
				
				gamePlayer[ i ].Update( );
			}
		}

		internal int GetUpgrade( int ID, GamePlayer.UpName upName )
		{
			// Only outside arcade mode and for player 0 or 1; the level is shifted down by 2, e.g.
			// level 3 gives 1, and every other case gives -1.
			if( Game1.arcade.arcadeMode == arcade.Arcade.ArcadeMode.Off && ID > -1 && ID < 2 )
				return		gamePlayer[ ID ].upgrades[ ( int ) upName ].lev - 2;

			return	-1;
		}

		/// <summary>
		/// Returns 0.9 + level * 0.1, so the default level 1 gives 1.0 and level 3 gives 1.2;
		/// arcade mode always returns 1.0.
		/// </summary>
		internal float GetUpgradeDamage( sprites.Sprite sprite )
		{
			if( Game1.arcade.arcadeMode != arcade.Arcade.ArcadeMode.Off )
				return	1.0f;
			
			float		upgradeDmg		=	1.0f;
			int			upgradeLev		=	1;

			if( Game1.character[ sprite.owner ].GetMeta().isWelnovo )
			{
				switch( sprite.type )
				{
				// Type 11, and type 12 with flags 9, 68 or 20, use fixed upgrade slots 6 and 8 and
				// jump past the weapon lookup.
				case 11:		upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 6 ].lev;												goto	jmp;
				case 12:
					{
						if( sprite.flags == 9 || sprite.flags == 68 || sprite.flags == 20 )
						{
							upgradeLev	=	gamePlayer[ sprite.owner ].upgrades[ 8 ].lev;

							goto	jmp;
						}
					}
					break;
				}

				InvCatalog.InvItemName	weapon;
				// The weapon comes from the owner's current loadout and weapon index; a weapon not
				// listed keeps level 1.
				weapon	=	gamePlayer[ sprite.owner ].welnovoLoadOut[ Game1.character[ sprite.owner ].loadOut ].weapon[ Game1.character[ sprite.owner ].weapIdx ];

				switch( weapon )
				{
				case	InvCatalog.InvItemName.Conviction:			upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 2 ].lev;		break;
				case	InvCatalog.InvItemName.CloudSword:			upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 4 ].lev;		break;
				case	InvCatalog.InvItemName.Kamakazi:			upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 3 ].lev;		break;
				case	InvCatalog.InvItemName.Painkiller:			upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 5 ].lev;		break;
				}
			}
			else
			{
				switch( sprite.type )
				{
				// Characters other than Welnovo use slot 14 for type 11 and weapon-based slots 9
				// to 13 for everything else.
				case 11:
					upgradeLev	=	gamePlayer[ sprite.owner ].upgrades[ 14 ].lev;
					break;
					
				default:
					InvCatalog.InvItemName	weapon;
					weapon	=	gamePlayer[ sprite.owner ].dishLoadOut[ Game1.character[ sprite.owner ].loadOut ].weapon[ Game1.character[ sprite.owner ].weapIdx ];

					switch( weapon )
					{
					case	InvCatalog.InvItemName.ShiftBlade:			upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 9 ].lev;		break;
					case	InvCatalog.InvItemName.MeatCleavers:		upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 10].lev;		break;
					case	InvCatalog.InvItemName.ViolenceHammer:		upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 11 ].lev;		break;
					case	InvCatalog.InvItemName.TheGuillotine:		upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 12 ].lev;		break;
					case	InvCatalog.InvItemName.Dekkentozter:		upgradeLev		=	gamePlayer[ sprite.owner ].upgrades[ 13 ].lev;		break;
					}
					break;
				}
			}
jmp:
			upgradeDmg		=	0.9f + upgradeLev * 0.1f;

			return	upgradeDmg;
		}

		internal void ResetGamertags()
		{
			for( int i = 0; i < this.gamePlayer.Length; i++ )
			{
				this.gamePlayer[ i ].gamerTag	=	null;
			}
		}
	}

#endregion

}
