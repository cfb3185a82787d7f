#region Using Statements
using System.IO;
using System.Text;

using Microsoft.Xna.Framework.GamerServices;

using IxdaRo.guidestuff;
#endregion

namespace IxdaRo.player
{
#region Game Player

	/// <summary>
	/// One player's progress and scoring: upgrades, loadouts, gold and picks (saved),
	/// and the running level stats (score, kills, combos, damage taken, time).
	/// </summary>
	public class GamePlayer
	{
		/// <summary>
		/// The upgrade slots, in the order of upgrades[].
		/// </summary>
		public enum UpName
		{
			/// <summary>
			/// Order matters: the constructor casts slot indices to these names, and
			/// GamePlayerManager.GetUpgradeDamage reads upgrades[] by raw index (6 Gunarm, 8
			/// Chainsaw, 14 Uzi).
			/// </summary>
			Health,
			Magic,
			Murderblade,
			Kamakazi,
			Cloud,
			Painkiller,
			Gunarm,
			Shottyarm,
			Chainsaw,
			Shiftblade,
			Cleavers,
			Hammer,
			Guillotine,
			Dekkentozter,
			Uzi
		}

		/// <summary>
		/// COMBO_TIME is the gap allowed between hits before the combo is banked. Every timer falls
		/// by FMan.frameTime per Update.
		/// </summary>
		public const float	COMBO_TIME			=	3f;
		public const float	COMBO_CASH_TIME		=	3f;
		public const float	BONUS_TIME			=	20f;
		public const int	HIT_SCORE			=	10;
		public const int	KILL_SCORE			=	100;

		const int			WEAPON_MAX_LEV		=	3;
		const int			STAT_MAX_LEV		=	5;

		public int			ID;
		public bool			active;

		public float		hp;
		public float		mhp;

		// level stats
		public long			score;
		public float		scoreFrame;
		public int			totalKills;
		public int			maxCombos;
		public float		damage;
		public float		time;
		public int			deaths;

		// combo
		public int			comboCount;
		public long			comboScore;
		public float		comboFrame;
		public long			comboCash;
		public float		comboCashFrame;

		// special kill bonus timers
		public float		cleanKillFrame;
		public float		slasherKillFrame;
		public float		smashKillFrame;
		public float		rendKillFrame;
		public float		blastKillFrame;

		// saved progress
		public float		gold;
		public int			picks;
		public int			highestWelnovoPhase;
		public int			highestDishPhase;
		public Upgrade[]	upgrades;
		public Loadout[]	loadOut;
		public Loadout[]	welnovoLoadOut;
		public Loadout[]	dishLoadOut;

		public bool			prettyPrincessUnlock;

		public StringBuilder	gamerTag;
		public StringBuilder	nameStr;

		public GamePlayer( int ID )
		{
			this.ID					=	ID;

			// One Upgrade per UpName value. Health and Magic take STAT_MAX_LEV and every other
			// slot takes WEAPON_MAX_LEV.
			upgrades				=	new Upgrade[ 15 ];
			for( int i = 0; i < upgrades.Length; i++ )
			{
				switch( ( UpName ) i )
				{
				case UpName.Health:
				case UpName.Magic:
					upgrades[ i ]	=	new Upgrade( 1, STAT_MAX_LEV );
					break;
				default:
					upgrades[ i ]	=	new Upgrade( 1, WEAPON_MAX_LEV );
					break;
				}
			}

			loadOut					=	NewLoadouts();
			welnovoLoadOut			=	NewLoadouts();
			dishLoadOut				=	NewLoadouts();

			mhp						=	1f;
		}

		static Loadout[] NewLoadouts()
		{
			Loadout[] l				=	new Loadout[ 2 ];
			for( int i = 0; i < l.Length; i++ )
			{
				l[ i ]				=	new Loadout();
			}
			return	l;
		}

		/// <summary>
		/// Clears the level stats; a new game also clears the deaths, which count over a whole game.
		/// </summary>
		public void Reset( bool newGame )
		{
			score					=	0;
			scoreFrame				=	0f;
			totalKills				=	0;
			maxCombos				=	0;
			damage					=	0f;
			time					=	0f;

			comboCount				=	0;
			comboScore				=	0;
			comboFrame				=	0f;
			comboCash				=	0;
			comboCashFrame			=	0f;

			cleanKillFrame			=	0f;
			slasherKillFrame		=	0f;
			smashKillFrame			=	0f;
			rendKillFrame			=	0f;
			blastKillFrame			=	0f;

			if( newGame )
			{
				deaths				=	0;
			}
		}

		public void Update()
		{
			// looked up again after each GamePlayerManager.ResetGamertags (every new level)
			if( gamerTag == null && ID < 2 )
			{
				// Only players 0 and 1 get a tag: from the network session when hosting or joined,
				// otherwise from the signed-in gamer for Game1.mainPlayer[ID].
				if( Game1.netSession.IsHost() || Game1.netSession.IsClient() )
				{
					if( Game1.netSession.gamerTag[ ID ] != null )
						gamerTag	=	new StringBuilder( Game1.netSession.gamerTag[ ID ].ToString() );
				}
				else
				{
					SignedInGamer gamer	=	GuideStuff.GetSignedInGamerAtIndex( Game1.mainPlayer[ ID ] );
					if( gamer != null )
						gamerTag	=	new StringBuilder( gamer.Gamertag );
				}
			}

			// The gamertag lookup above runs even for inactive players. The timers below stop
			// while inactive.
			if( !active )
				return;

			if( comboFrame > 0f )
			{
				comboFrame			-=	FMan.frameTime;
				if( comboFrame <= 0f )
				{
					comboFrame		=	0f;
					CashInCombo();
				}
			}

			Tick( ref comboCashFrame );
			Tick( ref scoreFrame );
			Tick( ref cleanKillFrame );
			Tick( ref slasherKillFrame );
			Tick( ref smashKillFrame );
			Tick( ref rendKillFrame );
			Tick( ref blastKillFrame );
		}

		/// <summary>
		/// Counts down toward zero and clamps there. A timer already at zero or below is left as it
		/// is.
		/// </summary>
		static void Tick( ref float frame )
		{
			if( frame > 0f )
			{
				frame				-=	FMan.frameTime;
				if( frame < 0f )
					frame			=	0f;
			}
		}

		/// <summary>
		/// A hit landed by this player: the combo grows and its timer starts over.
		/// </summary>
		public void DoHit( float damage )
		{
			DoHit( damage, false );
		}

		/// <summary>
		/// A hit landed by this player; a finishing move counts double.
		/// </summary>
		public void DoHit( float damage, bool finisher )
		{
			comboCount++;
			comboFrame				=	COMBO_TIME;

			// Damage is truncated toward zero: 25.7 damage gives 10 + 25 = 35 points, or 70 as a
			// finisher.
			long points				=	HIT_SCORE + ( long ) damage;
			if( finisher )
				points				*=	2;
			comboScore				+=	points;

			if( comboCount > maxCombos )
				maxCombos			=	comboCount;
		}

		/// <summary>
		/// Banks the running combo into the score: its points times its hits.
		/// </summary>
		public void CashInCombo()
		{
			// With no hits or no points nothing is banked, but the combo is still cleared below.
			if( comboCount > 0 && comboScore > 0 )
			{
				// Points are multiplied by the hit count: three hits of 35 give 105 × 3 = 315.
				comboCash			=	comboScore * comboCount;
				AddScore( comboCash );
				comboCashFrame		=	COMBO_CASH_TIME;
			}

			comboCount				=	0;
			comboScore				=	0;
			comboFrame				=	0f;
		}

		/// <summary>
		/// Ends a running combo now (nothing left to hit), banking it.
		/// </summary>
		public void PushCombo()
		{
			if( comboFrame > 0f )
			{
				CashInCombo();
			}
		}

		/// <summary>
		/// An enemy this player hit last has died.
		/// </summary>
		public void DoKill()
		{
			totalKills++;
			AddScore( KILL_SCORE );
		}

		public void DoCleanKill()
		{
			cleanKillFrame			=	BONUS_TIME;
		}

		public void DoSlasherKill()
		{
			slasherKillFrame		=	BONUS_TIME;
		}

		public void DoSmashKill()
		{
			smashKillFrame			=	BONUS_TIME;
		}

		public void DoRendKill()
		{
			rendKillFrame			=	BONUS_TIME;
		}

		public void DoBlastKill()
		{
			blastKillFrame			=	BONUS_TIME;
		}

		/// <summary>
		/// The player died: the running combo is lost and the penalty comes off the score.
		/// </summary>
		public void AddDeath( int penalty )
		{
			deaths++;

			comboCount				=	0;
			comboScore				=	0;
			comboFrame				=	0f;

			// A penalty never takes the score below zero.
			score					-=	penalty;
			if( score < 0 )
				score				=	0;
		}

		void AddScore( long points )
		{
			score					+=	points;
			// scoreFrame restarts at 1 on every gain and then runs down through Tick.
			scoreFrame				=	1f;
		}

		public bool UpgradeLev( UpName upName )
		{
			return	upgrades[ ( int ) upName ].AddLev();
		}

		public void ResetLoadout()
		{
			for( int i = 0; i < loadOut.Length; i++ )
			{
				for( int j = 0; j < loadOut[ i ].weapon.Length; j++ )
				{
					// Only the live loadOut is cleared. The saved welnovo and dish loadouts keep
					// their weapons.
					loadOut[ i ].weapon[ j ]	=	InvCatalog.InvItemName.None;
				}
			}
		}

		/// <summary>
		/// Puts a weapon in a loadout slot and keeps it in the saved loadout of its wielder
		/// (dish weapons in dishLoadOut, the others in welnovoLoadOut). charID is the character
		/// whose slot it is; if that slot is the one in hand, the player's HUD shows the switch.
		/// </summary>
		public void SetLoadout( int set, int slot, InvCatalog.InvItemName weapon, int charID )
		{
			loadOut[ set ].weapon[ slot ]				=	weapon;

			// None is not a dish weapon, so clearing a slot changes only the welnovoLoadOut copy.
			if( IsDishWeapon( weapon ) )
				dishLoadOut[ set ].weapon[ slot ]		=	weapon;
			else
				welnovoLoadOut[ set ].weapon[ slot ]	=	weapon;

			// charID is range-checked against playerHUD before Game1.character is indexed with it.
			if( charID > -1 && charID < Game1.hud.playerHUD.Length &&
				Game1.character[ charID ].exists &&
				Game1.character[ charID ].loadOut == set && Game1.character[ charID ].weapIdx == slot )
			{
				Game1.hud.playerHUD[ charID ].SwitchWeaps();
			}
		}

		static bool IsDishWeapon( InvCatalog.InvItemName weapon )
		{
			switch( weapon )
			{
			case InvCatalog.InvItemName.ShiftBlade:
			case InvCatalog.InvItemName.MeatCleavers:
			case InvCatalog.InvItemName.ViolenceHammer:
			case InvCatalog.InvItemName.TheGuillotine:
			case InvCatalog.InvItemName.Dekkentozter:
				return	true;
			}
			return	false;
		}

		/// <summary>
		/// Copies the saved progress of another player (used when a network partner takes a slot).
		/// </summary>
		public void Copy( GamePlayer src )
		{
			// Only lev values are copied, so each player keeps its own Upgrade objects. Level
			// stats, hp and gamerTag are not copied.
			for( int i = 0; i < upgrades.Length; i++ )
			{
				upgrades[ i ].lev	=	src.upgrades[ i ].lev;
			}

			// Copying element by element keeps each player's Loadout arrays separate.
			CopyLoadouts( loadOut, src.loadOut );
			CopyLoadouts( welnovoLoadOut, src.welnovoLoadOut );
			CopyLoadouts( dishLoadOut, src.dishLoadOut );

			gold					=	src.gold;
			picks					=	src.picks;
			highestWelnovoPhase		=	src.highestWelnovoPhase;
			highestDishPhase		=	src.highestDishPhase;
			prettyPrincessUnlock	=	src.prettyPrincessUnlock;
		}

		static void CopyLoadouts( Loadout[] dest, Loadout[] src )
		{
			for( int i = 0; i < dest.Length; i++ )
			{
				for( int j = 0; j < dest[ i ].weapon.Length; j++ )
				{
					dest[ i ].weapon[ j ]	=	src[ i ].weapon[ j ];
				}
			}
		}

		/// <summary>
		/// Save layout: upgrade count, each lev, highestWelnovoPhase, highestDishPhase, gold as a
		/// float, picks, then every welnovo and dish weapon name. Read must follow this order.
		/// loadOut and prettyPrincessUnlock are not saved.
		/// </summary>
		public void Write( BinaryWriter writer, int ID )
		{
			writer.Write( upgrades.Length );
			for( int i = 0; i < upgrades.Length; i++ )
			{
				writer.Write( upgrades[ i ].lev );
			}

			writer.Write( highestWelnovoPhase );
			writer.Write( highestDishPhase );
			writer.Write( gold );
			writer.Write( picks );

			WriteLoadouts( writer, welnovoLoadOut );
			WriteLoadouts( writer, dishLoadOut );
		}

		public void Read( BinaryReader reader, int ID )
		{
			int count				=	reader.ReadInt32();
			for( int i = 0; i < count; i++ )
			{
				int lev				=	reader.ReadInt32();
				// Levels beyond this slot count are read and dropped. Slots missing from the save
				// keep their current lev.
				if( i < upgrades.Length )
					upgrades[ i ].lev	=	lev;
			}

			highestWelnovoPhase		=	reader.ReadInt32();
			highestDishPhase		=	reader.ReadInt32();
			gold					=	reader.ReadSingle();
			picks					=	reader.ReadInt32();

			// Loadouts carry no count, so the number of sets and slots must match the ones
			// written.
			ReadLoadouts( reader, welnovoLoadOut );
			ReadLoadouts( reader, dishLoadOut );
		}

		// weapons are kept by their catalog name, as the inventory tabs keep theirs
		static void WriteLoadouts( BinaryWriter writer, Loadout[] l )
		{
			for( int i = 0; i < l.Length; i++ )
			{
				for( int j = 0; j < l[ i ].weapon.Length; j++ )
				{
					// Every stored weapon, None included, needs a catalog entry, or the Dictionary
					// lookup throws KeyNotFoundException.
					writer.Write( Game1.invCatalog.catalog[ ( int ) l[ i ].weapon[ j ] ].friendlyName );
				}
			}
		}

		static void ReadLoadouts( BinaryReader reader, Loadout[] l )
		{
			for( int i = 0; i < l.Length; i++ )
			{
				for( int j = 0; j < l[ i ].weapon.Length; j++ )
				{
					// A name missing from the catalog comes back as MoonFish.
					l[ i ].weapon[ j ]	=	Game1.invCatalog.GetNameFromName( reader.ReadString() );
				}
			}
		}
	}

#endregion

}
