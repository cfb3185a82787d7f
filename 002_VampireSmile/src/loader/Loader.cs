/*
 * Runs the start-up sequence in three parts: a timed chain of splash screens, a single pass that
 * loads every shared game asset into Game1's static fields, and background loading of map textures
 * on demand. Update advances screen from accumulated frame time, and Draw fades the current screen
 * in and out using the same clock. Load fills Game1 and raises halfLoaded and then complete as it
 * goes; Update turns halfLoaded into okToContinue once the loading screen is showing.
 * LoadMapTextures(Map) flags the texture slots a map's segments need and hands the actual loading
 * to a worker thread, which reports back through loadingStuff. The map-texture state array is
 * created by Load, so map loading must only start after Load has reached that point.
 */
using System;
using System.Text;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Threading;
using System.Diagnostics;
using director;
using IxdaRo.world;
using IxdaRo.chars;
using IxdaRo.menu;
using IxdaRo.sprites;
using IxdaRo.chars.script;
using IxdaRo.maps;
using IxdaRo.guidestuff;
using IxdaRo.audio;
using IxdaRo.hud;
using IxdaRo.storage;
using IxdaRo.player;


namespace IxdaRo.loader
{
	public class Loader
	{
		/// <summary>
		/// Screen identifiers held in screen. Update moves XBLA to IXMELIO, IXMELIO and DBP to
		/// AUTOSAVE, AUTOSAVE to LOADING and LOADING to FINAL, and FINAL stays where it is.
		/// </summary>
		public const int LOAD_XBLA = 0;
		public const int LOAD_IXMELIO = 1;
		public const int LOAD_DBP = 2;
		public const int LOAD_AUTOSAVE = 3;
		public const int LOAD_LOADING = 4;
		public const int LOAD_FINAL = 5;
		/// <summary>
		/// Length in seconds of each timed screen. Draw spends the first and last half second of it
		/// fading, so a screen is fully opaque from 0.5 s to 3.5 s.
		/// </summary>
		const float SCREENLEN = 4.0f;

		/// <summary>
		/// Record tags in the FAT stream. Each record starts with one of these as an Int32, and
		/// FAT_END stops the read loop in Load.
		/// </summary>
		public const int FAT_CHAR = 0;
		public const int FAT_TEXTURE = 1;
		public const int FAT_CHARMETA = 2;
		public const int FAT_END = 3;
		
		/// <summary>
		/// Used both by Load and by the worker thread that LoadMapTextures(Map) starts.
		/// </summary>
		Microsoft.Xna.Framework.Content.ContentManager Content;

		public float screenFrame;			//How "old" the current screen is, in seconds
		/// <summary>
		/// One of the LOAD_ constants; Update and Draw both switch on it.
		/// </summary>
		public int screen;
		/// <summary>
		/// Three lines of text drawn centred below the saving display on the autosave screen.
		/// </summary>
		StringBuilder[] autoSave =	{	new StringBuilder(WelnovoText.autosave1),
										 new StringBuilder( WelnovoText.autosave2),
										  new StringBuilder(WelnovoText.autosave3)};
		/// <summary>
		/// Seconds since construction. Unlike screenFrame it is never reset, and it drives the
		/// rotation of the loading-screen rings.
		/// </summary>
		float uberFrame;
		bool loadStart;
		
		/// <summary>
		/// Set as the last step of Load, after every asset loaded there is in place.
		/// </summary>
		public bool complete;

		/// <summary>
		/// Chooses between reading characters and texture metadata from one binary stream (true)
		/// and from separate per-character files (false).
		/// </summary>
		public bool fat;		//If true, we've loaded the FAT format

		/// <summary>
		/// States for each slot of mapsTexLoaded. Slots only move forward, from NOT_LOADED or
		/// FLAGGED to LOADED, and nothing here resets them.
		/// </summary>
		const int TEX_NOT_LOADED = 0;		//Texture needs to be loaded
		const int TEX_FLAGGED_FOR_LOAD = 1;	//Texture don't need to be loaded yet, but is flagged as needed
		const int TEX_LOADED = 2;			//Texture is already loaded
		/// <summary>
		/// Slot i is loaded from the asset named maps + (i+1), so the 17 slots cover maps1 to
		/// maps17.
		/// </summary>
		const int TOTAL_MAP_TEX = 17;		//Max number of textures the game has to deal with
		/// <summary>
		/// Load state of each map texture slot, created in Load. LoadMapTextures(Map) writes it on
		/// the caller's thread, and the worker thread writes it when loading.
		/// </summary>
		int[] mapsTexLoaded;

		/// <summary>
		/// True while the worker started by LoadMapTextures(Map) is running. Callers poll it to
		/// know when the flagged textures are in Game1.mapsTex.
		/// </summary>
		public bool loadingStuff;
		/// <summary>
		/// Raised in Load once the core managers, worlds, segment definitions and shared textures
		/// exist, before any character data is read.
		/// </summary>
		public bool halfLoaded;
		/// <summary>
		/// Set by Update when the loading screen is showing and halfLoaded is true; nothing here
		/// clears it.
		/// </summary>
		public bool okToContinue;

		/// <summary>
		/// Set by Load after the worlds and the scene managers are created; it is not read in this
		/// class.
		/// </summary>
		public bool musicLoaded;
		
		/// <summary>
		/// Starts on the IXMELIO splash. The XBLA and DBP screens only appear if something else
		/// sets screen to them.
		/// </summary>
		public Loader( ContentManager Content )
		{
			this.Content = Content;
			screen = LOAD_IXMELIO;
		}
		
		/// <summary>
		/// Runs the whole of Load on the calling thread, so the call returns only when complete is
		/// true.
		/// </summary>
		public void SynchronousLoad()
		{
			loadStart = true;
			Load();
		}
		
		/// <summary>
		/// Called once per frame. FMan.frameTime is added to both clocks, so screen lengths are
		/// measured in seconds whatever the frame rate.
		/// </summary>
		public void Update()
		{
			screenFrame += FMan.frameTime;
			uberFrame += FMan.frameTime;
			
			// Holding screenFrame at 1.0 keeps it below SCREENLEN. The timer alone therefore never
			// moves the loading screen on, and Draw never starts its fade-out.
			if ( screen == LOAD_LOADING && screenFrame > 1.0f )
			{
				screenFrame = 1.0f;			//Don't let the loading screen go away yet. It will go away when music AND level are loaded.
			}
			// The saving display is updated under a lock on the menu manager, the same object Draw
			// locks while drawing it, so the two never overlap if they run on different threads.
			if ( screen == LOAD_AUTOSAVE && Game1.menuMgr != null )
			{
				lock ( Game1.menuMgr )
				{
					Game1.menuMgr.UpdateSaving();
				}
			}
			// Once a screen has run its 4 seconds, the switch picks the next one and screenFrame
			// restarts at zero; at 60 fps, for example, the IXMELIO screen lasts 240 frames.
			if ( screenFrame > SCREENLEN )
			{
				switch ( screen )
				{
				case LOAD_XBLA :
					screen = LOAD_IXMELIO;
					break;
				case LOAD_DBP :
					// Without a menu manager the DBP screen is kept. screenFrame is reset to zero
					// below in either case, so it replays its fade cycle until Load has created
					// one.
					if ( Game1.menuMgr == null )
					{
						screenFrame = SCREENLEN;
					}
					else
					{
						screen = LOAD_AUTOSAVE;
					}
					break;
				// Leaving the autosave screen stops the saving display and runs the demo check
				// before the loading screen appears.
				case LOAD_AUTOSAVE :
					screen = LOAD_LOADING;
					Game1.menuMgr.KillSaving();
					GuideStuff.CheckDemo();
					break;
				case LOAD_IXMELIO :
					screen = LOAD_AUTOSAVE;
					break;
				case LOAD_LOADING :
					screen = LOAD_FINAL;
					break;
				case LOAD_FINAL :
					break;
				}
				// Reset for every case, including FINAL, so FINAL keeps cycling its timer without
				// ever changing screen.
				screenFrame = 0;
			}
			// okToContinue becomes true as soon as the loading screen is showing and Load has
			// reached halfLoaded, whichever of the two happens last.
			if ( screen == LOAD_LOADING && halfLoaded )
				okToContinue = true;
		}
		
		/// <summary>
		/// Draws the current screen in one sprite batch, started by SpriteTools.BeginAlpha and
		/// ended at the bottom. The autosave case ends and restarts that batch around the menu
		/// manager's own drawing.
		/// </summary>
		public void Draw()
		{
		float alpha = 1.0f;
		Texture2D tex = null;
		
			// Fade: over the first half second alpha climbs from 0 to 1 (0.25 s gives 0.5), and
			// over the last half second it falls back (3.75 s gives 0.5); otherwise it stays at 1.
			if ( screenFrame < 0.5f )
				alpha = screenFrame * 2.0f;
			if ( screenFrame > SCREENLEN - 0.5f )
				alpha = ( SCREENLEN - screenFrame ) * 2.0f;
			SpriteTools.BeginAlpha();
			switch ( screen )
			{
			case LOAD_IXMELIO :
				tex = Game1.skaTex;
				break;
			case LOAD_XBLA :
				tex = Game1.xblaTex;
				break;
			case LOAD_DBP :
				tex = Game1.releaseTex;
				break;
			case LOAD_AUTOSAVE :
				// The batch is ended before DrawSaving, which receives the sprite batch itself,
				// and is begun again afterwards for the text lines.
				SpriteTools.sprite.End();
				if ( Game1.menuMgr != null )
				{
					lock ( Game1.menuMgr )
					{
						// The last argument counts down as the screen ages; over a 4-second screen
						// it runs from 10 to 6.
						Game1.menuMgr.DrawSaving( SpriteTools.sprite, true, alpha, 10.0f - screenFrame );
					}
				}
				SpriteTools.BeginAlpha();
				
			    for ( int i = 0; i < autoSave.Length; ++i )
				{
					// Lines sit below the screen centre at 60, 100 and 130 pixels: 30 pixels
					// apart, plus an extra 10 after the first line.
					Text.DrawCText( SpriteTools.sprite,
									ScrollManager.screenSize / 2.0f + new Vector2( 0, 30.0f * 2 + i * 30.0f + ( i > 0 ? 10.0f : 0.0f)),
									autoSave[i],
									new Color( 1.0f, 1.0f, 1.0f, alpha ), 1.0f, 1, true );
			    }
				break;
			// The loading case also sets tex, so the loading image is drawn at the end on top of
			// the rings.
			case LOAD_LOADING :
				tex = Game1.loadingTex;
				// A black rectangle over the whole screen, faded with alpha, forms the background
				// behind the spinning rings.
				SpriteTools.sprite.Draw( Game1.nullTex, new Rectangle( 0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y ), new Color( 0.0f, 0.0f, 0.0f, alpha ) );
				// Six layers of the magic texture. l picks the scale (1.6 or 3.5) and m picks one
				// of three 320-pixel cells, spun about its centre at (m+1)*0.25 radians per
				// second. Direction follows the parity of m+l*3: for example, l=0, m=0 spins
				// backwards and l=1, m=0 (3) spins forwards.
				for ( int l = 0; l < 2; ++l )
				{
					for ( int m = 0; m < 3; ++m )
					{
						SpriteTools.sprite.Draw( Game1.magicTex, ScrollManager.screenSize / 2.0f, new Rectangle( m * 320, 0, 320, 320 ), new Color( 1.0f, 1.0f, 1.0f, alpha * 0.85f ), ( m + 1 ) * uberFrame * ( ( ( m + l * 3 ) & 1 ) == 0 ? -1 : 1 ) * 0.25f, new Vector2( 160.0f, 160.0f ), ( l == 0 ? 0.32f : 0.7f ) * 5.0f, SpriteEffects.None, 1.0f );
					}
				}
				break;
			}
			// Splash and loading images are drawn centred on the screen at scale 1 with the fade
			// alpha; the autosave case sets no texture.
			if ( tex != null )
				SpriteTools.sprite.Draw( tex, ScrollManager.screenSize / 2.0f, new Rectangle( 0, 0, tex.Width, tex.Height ), new Color( 1.0f, 1.0f, 1.0f, alpha ), 0, new Vector2( tex.Width, tex.Height ) / 2.0f, 1.0f, SpriteEffects.None, 1.0f );
			SpriteTools.sprite.End();
		}
		/// <summary>
		/// Has an empty body, so the progress messages passed to it in Load produce no output.
		/// </summary>
		public void DebugPrint( string s )
		{
		}

		/// <summary>
		/// Creates every manager and loads every shared asset into Game1, in an order where later
		/// steps read what earlier ones set. menuMgr must exist before Update can leave the DBP
		/// screen, the segment definitions before map textures are flagged, and the metadata arrays
		/// before the Texture2D arrays sized from them.
		/// </summary>
		private void Load()
		{
		DateTime t;
		
			Game1.locs = new localization.LocString();
			
			debug.DebugManager.Init();

			Game1.spawnMgr = new SpawnManager();
			Game1.beadMgr = new player.beads.BeadMgr();
			hud.HUDStrings.Init();
			DebugPrint( "Hud strings inited" );
			
			Game1.font = Content.Load<SpriteFont>( "Arial" );
			hud.Printf.Init();
			Game1.spritesTex = Content.Load<Texture2D>( "gfx/sprites" );
			Game1.comicText = Content.Load<Texture2D>( "gfx/ctext" );
			Game1.comicTextBlur = Content.Load<Texture2D>( "gfx/ctext_blur" );

			Game1.signedInGamerMgr = new SignedInGamerMgr();
			Game1.petPlayerMgr = new pet.PetPlayerMgr();
			Game1.leaderBoard = new leaderboards.LeaderBoard();
			Game1.killManager = new director.KillManager();
			Game1.levelMgr = new levels.LevelManager();
			Game1.movesListCatalog = new menu.levels.moveslist.MovesListCatalog();

			Game1.camMgr = new director.CamManager();
			audio.Sound.Init();
			Game1.practice = new hud.practice.Practice();
			MainPlayer.InitPlayer();
			
			Game1.gamePlayerMgr = new player.GamePlayerManager();
			Game1.hud = new hud.HUD();
			Game1.storageMgr = new StorageMgr();
			Game1.achievementMgr = new achievements.AchievementMgr();
			Game1.soloMgr = new solo.SoloMgr();
			Game1.credits = new credits.Credits();
			Game1.player = new MainPlayer();
			Game1.invCatalog = new InvCatalog();
			Game1.presenceMgr = new Welnovo_XBLA.presence.PresenceMgr();

			Game1.netSession = new IxdaRo.netplay.NetSession();

			// Sixty-four definition slots. The loaders below fill slots 0 to 36 by fixed index,
			// and unlisted slots stay null.
			Game1.charDef = new chars.CharDef[64];
			
			ScriptCommandParser.Init();

			Game1.rumbleManager = new director.RumbleManager();

			DebugPrint( "Rumble!" );

			
			Game1.arcade = new arcade.Arcade();
			Game1.menuMgr = new MenuManager( Content );
			DebugPrint( "menu manager loaded" );

			// The UI language picks the text set. French gets its own; Portuguese, Italian,
			// Spanish and German share LANGUAGE_PIGS; English or any other language leaves
			// Text.language unchanged.
			switch(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "en":
				break;
				
				case "fr":
					Text.language = Text.LANGUAGE_FRANCE;
				break;
				
				case "pt":
				case "it":
				case "es":
				case "de":
					Text.language = Text.LANGUAGE_PIGS;
				break;
			}
			DebugPrint( "Font loaded" );

			
			CharSwishes.Init();

			t = DateTime.UtcNow;
			
			// Fixed counts of character part textures. Each size is also the number of assets
			// loaded for that part further down, for example 38 legs textures named legs0 to
			// legs37.
			Game1.headTexMeta  = new xCharEdit.CharTexture[59];
			Game1.torsoTexMeta = new xCharEdit.CharTexture[48];
			Game1.legsTexMeta  = new xCharEdit.CharTexture[38];
			Game1.weaponTexMeta= new xCharEdit.CharTexture[20];

			chars.charMeta.CharMetaCommands.Init();
			// 128 metadata slots, of which the loaders below fill 0 to 99 by fixed index.
			Game1.charMeta = new chars.CharMeta[128];
			BottomRightMessage.Init();

			DebugPrint( "stuff2 inited" );
			 // fat ends up false, so the per-file branch further down is the one that runs.
			 fat = true;
			fat = false;
			TimeSpan time = DateTime.UtcNow - t;

			// WorldManager.Init runs before the five LoadWorld calls.
			world.WorldManager.Init();

			world.WorldManager.LoadWorld( "asylum" );
			world.WorldManager.LoadWorld( "prison" );
			world.WorldManager.LoadWorld( "escape" );
			world.WorldManager.LoadWorld( "main" );
			world.WorldManager.LoadWorld("dish");

			t = DateTime.UtcNow;
			time = DateTime.UtcNow - t;
			
			ScrollManager.zoom = 1.0f;
			ScrollManager.scroll = new Vector2( 0.0f, 0.0f );
			Game1.spriteMan = new SpriteManager();
			gameRender.PostGlowMgr.Init();
			Game1.transMgr = new maps.TransitionManager();
			Game1.gameMap = new IxdaRo.maps.GameMap();

			musicLoaded = true;
			Game1.neighborMgr = new NeighborManager();
			DebugPrint( "stuff3 inited" );
			
			// Segment definitions must be read before LoadMapTextures(Map), which looks up each
			// segment's texture index and flags in them.
			Game1.segDefMgr = new yMapEdit.segdef.SegDefManager();
 			Game1.segDefMgr.Read("maps/data/segdef.zdx");
			
			DebugPrint( "segments loaded" );



			// These assignments need Game1.sceneMgr to exist already, because Load does not create
			// it.
			Game1.sceneMgr.comicEffect = Content.Load<Effect>("fx/comic");
			Game1.sceneMgr.creepEffect = Content.Load<Effect>("fx/creep");
			Game1.sceneMgr.creepTVEffect = Content.Load<Effect>("fx/creeptv");

			// Map texture slots start at TEX_NOT_LOADED (0), with the textures themselves null,
			// and LoadMapTextures fills them per map. The part texture arrays take their sizes
			// from the metadata arrays, so their indices line up.
			mapsTexLoaded = new int[TOTAL_MAP_TEX];
			Game1.mapsTex  = new Texture2D[TOTAL_MAP_TEX];
			Game1.legsTex  = new Texture2D[Game1.legsTexMeta.Length];
			Game1.torsoTex = new Texture2D[Game1.torsoTexMeta.Length];
			Game1.headTex  = new Texture2D[Game1.headTexMeta.Length];
			Game1.weaponTex= new Texture2D[Game1.weaponTexMeta.Length];
			Game1.bubbleTex = Content.Load<Texture2D>( "gfx/bubbles" );

			Game1.worldMapTex = Content.Load<Texture2D>( "gfx/worldmap/worldmap" );
			Game1.worldSpritesTex = Content.Load<Texture2D>( "gfx/worldmap/worldsprites" );

			t = DateTime.UtcNow;
			time = DateTime.UtcNow - t;
			
			Game1.eightBitGame = new IxdaRo.eightbit.EightBitGame();

			// 32 character slots, each constructed with its own index.
			Game1.character = new Character[32];
			for ( int i = 0; i < Game1.character.Length; ++i )
				Game1.character[i] = new Character( i );

			Game1.portraitsTex = Content.Load<Texture2D>( "gfx/portraits" );
			Game1.blockText = Content.Load<Texture2D>( "gfx/blocktext" );
			Game1.spookyText = Content.Load<Texture2D>( "gfx/jtext" );

			// From here Update can release the loading screen through okToContinue, although the
			// character data and most textures are still to come.
			halfLoaded = true;

			DebugPrint( "Half loaded" );

			if ( fat )
			{
				BinaryReader bin;
				bool ex = false;
				string s;
				
				// The stream is a sequence of records: an Int32 tag, then, for data records, a
				// name read with BinaryReader.ReadString, then a body. That body is read from the
				// same reader by the CharDef, CharMeta or CharTexture constructor.
				bin = new BinaryReader( File.Open( "chars/fat/fat.dw2", FileMode.Open, FileAccess.Read ) );
				while ( !ex )
				{
					switch ( bin.ReadInt32() )
					{
						case FAT_CHAR:
							s = bin.ReadString();
							// Each name maps to a fixed charDef slot matching the per-file branch
							// below; for example, tank goes to slot 2 in both. A name not listed
							// prints an error and is not stored.
							switch ( s )
							{
								case "bigengie" : Game1.charDef[28]= new CharDef( bin ); break;
								case "blade" :    Game1.charDef[ 4]= new CharDef( bin ); break;
								case "box" :      Game1.charDef[17]= new CharDef( bin ); break;
								case "cretin" :   Game1.charDef[10]= new CharDef( bin ); break;
								case "crow" :     Game1.charDef[ 9]= new CharDef( bin ); break;
								case "dish" :     Game1.charDef[ 3]= new CharDef( bin ); break;
								case "dragon" :   Game1.charDef[20]= new CharDef( bin ); break;
								case "engineer" : Game1.charDef[26]= new CharDef( bin ); break;
								case "force" :    Game1.charDef[16]= new CharDef( bin ); break;
								case "goreface" : Game1.charDef[13]= new CharDef( bin ); break;
								case "gown" :     Game1.charDef[ 6]= new CharDef( bin ); break;
								case "hockey" :   Game1.charDef[19]= new CharDef( bin ); break;
								case "horse" :    Game1.charDef[29]= new CharDef( bin ); break;
								case "swat" :     Game1.charDef[ 1]= new CharDef( bin ); break;
								case "invalid" :  Game1.charDef[21]= new CharDef( bin ); break;
								case "lich" :     Game1.charDef[11]= new CharDef( bin ); break;
								case "midengie" : Game1.charDef[30]= new CharDef( bin ); break;
								case "murderfly": Game1.charDef[18]= new CharDef( bin ); break;
								case "neko" :     Game1.charDef[ 5]= new CharDef( bin ); break;
								case "pod" :      Game1.charDef[ 8]= new CharDef( bin ); break;
								case "prison" :   Game1.charDef[ 7]= new CharDef( bin ); break;
								case "puppet" :   Game1.charDef[27]= new CharDef( bin ); break;
								case "samurai" :  Game1.charDef[23]= new CharDef( bin ); break;
								case "shark" :    Game1.charDef[24]= new CharDef( bin ); break;
								case "shop" :     Game1.charDef[22]= new CharDef( bin ); break;
								case "skeletank" :Game1.charDef[15]= new CharDef( bin ); break;
								case "slava" :    Game1.charDef[14]= new CharDef( bin ); break;
								case "squid" :    Game1.charDef[25]= new CharDef( bin ); break;
								case "swordsman": Game1.charDef[31]= new CharDef( bin ); break;
								case "tank" :     Game1.charDef[ 2]= new CharDef( bin ); break;
								case "warden" :   Game1.charDef[12]= new CharDef( bin ); break;
								case "welnovo":	  Game1.charDef[ 0]= new CharDef( bin ); break;
								case "chef":	  Game1.charDef[32]= new CharDef( bin ); break;
								case "raven":     Game1.charDef[33]= new CharDef( bin ); break;
								case "transmara": Game1.charDef[34]= new CharDef( bin ); break;
								case "hypno":     Game1.charDef[35]= new CharDef( bin ); break;
								case "assassin":  Game1.charDef[36]= new CharDef( bin ); break;
								default : Printf.WriteLine("Fatal load error: " + s + " not found.");  break;
							}
							break;
						case FAT_CHARMETA :
							s = bin.ReadString();
							// Uses the same fixed name-to-slot mapping as the CharMeta list in the
							// per-file branch, so adding a character means changing both lists.
							switch ( s )
							{
								case "inmate"       : Game1.charMeta[99]= new CharMeta( bin ); break;
								case "maraf"        : Game1.charMeta[79]= new CharMeta( bin ); break;
								case "mara"         : Game1.charMeta[37]= new CharMeta( bin ); break;
								case "marac"        : Game1.charMeta[39]= new CharMeta( bin ); break;
								case "marak"        : Game1.charMeta[38]= new CharMeta( bin ); break;
								case "maras"        : Game1.charMeta[76]= new CharMeta( bin ); break;
								case "apple2"       : Game1.charMeta[40]= new CharMeta( bin ); break;
								case "bigengie" 	: Game1.charMeta[71]= new CharMeta( bin ); break;
								case "blade"        : Game1.charMeta[ 6]= new CharMeta( bin ); break;
								case "box"          : Game1.charMeta[48]= new CharMeta( bin ); break;
								case "banker"       : Game1.charMeta[45]= new CharMeta( bin ); break;
								case "chaironly"    : Game1.charMeta[12]= new CharMeta( bin ); break;
								case "corpse"       : Game1.charMeta[66]= new CharMeta( bin ); break;
								case "cretin"       : Game1.charMeta[19]= new CharMeta( bin ); break;
								case "crow"         : Game1.charMeta[18]= new CharMeta( bin ); break;
								case "dish"         : Game1.charMeta[ 5]= new CharMeta( bin ); break;
								case "dishc"        : Game1.charMeta[16]= new CharMeta( bin ); break;
								case "dishh"        : Game1.charMeta[15]= new CharMeta( bin ); break;
								case "dishs"        : Game1.charMeta[24]= new CharMeta( bin ); break;
								case "disht"        : Game1.charMeta[26]= new CharMeta( bin ); break;
								case "dragon"       : Game1.charMeta[59]= new CharMeta( bin ); break;
								case "dragonclaw"   : Game1.charMeta[60]= new CharMeta( bin ); break;
								case "engie2"		: Game1.charMeta[73]= new CharMeta( bin ); break;
								case "engineer"     : Game1.charMeta[68]= new CharMeta( bin ); break;
								case "force"        : Game1.charMeta[47]= new CharMeta( bin ); break;
								case "freak"        : Game1.charMeta[54]= new CharMeta( bin ); break;
								case "general"      : Game1.charMeta[52]= new CharMeta( bin ); break;
								case "ghost"        : Game1.charMeta[56]= new CharMeta( bin ); break;
								case "ghoul"        : Game1.charMeta[77]= new CharMeta( bin ); break;
								case "goon"         : Game1.charMeta[53]= new CharMeta( bin ); break;
								case "goonpuppet"	: Game1.charMeta[69]= new CharMeta( bin ); break;
								case "goreface"     : Game1.charMeta[23]= new CharMeta( bin ); break;
								case "gown_arm"     : Game1.charMeta[22]= new CharMeta( bin ); break;
								case "gown_chair"   : Game1.charMeta[ 9]= new CharMeta( bin ); break;
								case "gown_crawl"   : Game1.charMeta[ 8]= new CharMeta( bin ); break;
								case "gown_walk"    : Game1.charMeta[10]= new CharMeta( bin ); break;
								case "guard"        : Game1.charMeta[ 1]= new CharMeta( bin ); break;
								case "hackbot"		: Game1.charMeta[82]= new CharMeta( bin ); break;
								case "hargreavesc"  : Game1.charMeta[34]= new CharMeta( bin ); break;
								case "hargreavesh"  : Game1.charMeta[33]= new CharMeta( bin ); break;
								case "hargreaves"   : Game1.charMeta[32]= new CharMeta( bin ); break;
								case "hargreavess"  : Game1.charMeta[35]= new CharMeta( bin ); break;
								case "hargreavest"  : Game1.charMeta[36]= new CharMeta( bin ); break;
								case "hockey"       : Game1.charMeta[55]= new CharMeta( bin ); break;
								case "horse"		: Game1.charMeta[72]= new CharMeta( bin ); break;
								case "invalid"      : Game1.charMeta[62]= new CharMeta( bin ); break;
								case "judge"		: Game1.charMeta[67]= new CharMeta( bin ); break;
								case "lich"         : Game1.charMeta[21]= new CharMeta( bin ); break;
								case "loicc"        : Game1.charMeta[29]= new CharMeta( bin ); break;
								case "loich"        : Game1.charMeta[28]= new CharMeta( bin ); break;
								case "loic"         : Game1.charMeta[27]= new CharMeta( bin ); break;
								case "loics"        : Game1.charMeta[30]= new CharMeta( bin ); break;
								case "loict"        : Game1.charMeta[31]= new CharMeta( bin ); break;
								case "midengie"		: Game1.charMeta[74]= new CharMeta( bin ); break;
								case "mook"         : Game1.charMeta[57]= new CharMeta( bin ); break;
								case "murderbug"	: Game1.charMeta[75]= new CharMeta( bin ); break;
								case "murderfly"    : Game1.charMeta[49]= new CharMeta( bin ); break;
								case "neko"         : Game1.charMeta[ 7]= new CharMeta( bin ); break;
								case "ninja"        : Game1.charMeta[14]= new CharMeta( bin ); break;
								case "pod"          : Game1.charMeta[13]= new CharMeta( bin ); break;
								case "podbot"		: Game1.charMeta[41]= new CharMeta( bin ); break;
								case "prison"       : Game1.charMeta[11]= new CharMeta( bin ); break;
								case "pumpkin"      : Game1.charMeta[43]= new CharMeta( bin ); break;
								case "pyro"         : Game1.charMeta[51]= new CharMeta( bin ); break;
								case "sackboy"      : Game1.charMeta[61]= new CharMeta( bin ); break;
								case "samurai"      : Game1.charMeta[64]= new CharMeta( bin ); break;
								case "shark"        : Game1.charMeta[58]= new CharMeta( bin ); break;
								case "shop"         : Game1.charMeta[63]= new CharMeta( bin ); break;
								case "predator"		: Game1.charMeta[97]= new CharMeta( bin ); break;
								case "raptor"		: Game1.charMeta[98]= new CharMeta( bin ); break;
								case "skeletank"    : Game1.charMeta[44]= new CharMeta( bin ); break;
								case "slava"        : Game1.charMeta[42]= new CharMeta( bin ); break;
								case "squid"        : Game1.charMeta[65]= new CharMeta( bin ); break;
								case "swat"         : Game1.charMeta[ 3]= new CharMeta( bin ); break;
								case "swatpuppet"	: Game1.charMeta[70]= new CharMeta( bin ); break;
								case "swordsman"	: Game1.charMeta[80]= new CharMeta( bin ); break;
								case "tank"         : Game1.charMeta[ 4]= new CharMeta( bin ); break;
								case "thug"         : Game1.charMeta[81]= new CharMeta( bin ); break;
								case "warclone"     : Game1.charMeta[50]= new CharMeta( bin ); break;
								case "warden"       : Game1.charMeta[20]= new CharMeta( bin ); break;
								case "zom"          : Game1.charMeta[17]= new CharMeta( bin ); break;
								case "welnovo": 	     Game1.charMeta[ 0]= new CharMeta( bin ); break;
								case "yukif":		 Game1.charMeta[78]= new CharMeta( bin ); break;
								case "yukic": 	     Game1.charMeta[25]= new CharMeta( bin ); break;
								case "yukik": 	     Game1.charMeta[ 2]= new CharMeta( bin ); break;
								case "yukis": 	     Game1.charMeta[46]= new CharMeta( bin ); break;
								case "chef":	     Game1.charMeta[83]= new CharMeta( bin ); break;
								case "knifeonly":	 Game1.charMeta[84]= new CharMeta( bin ); break;
								case "gown_knife":	 Game1.charMeta[86]= new CharMeta( bin ); break;
								case "gown_hobble":	 Game1.charMeta[85]= new CharMeta( bin ); break;
								case "uslava":	     Game1.charMeta[87]= new CharMeta( bin ); break;
								case "raven":	     Game1.charMeta[88]= new CharMeta( bin ); break;
								case "transmara":	 Game1.charMeta[89]= new CharMeta( bin ); break;
								case "hypno":		 Game1.charMeta[90]= new CharMeta( bin ); break;
								case "yukinpc":		 Game1.charMeta[91]= new CharMeta( bin ); break;
								case "dish_hatless": Game1.charMeta[92]= new CharMeta( bin ); break;
								case "dishc_hatless":Game1.charMeta[93]= new CharMeta( bin ); break;
								case "assassin":	 Game1.charMeta[94]= new CharMeta( bin ); break;
								case "guitar":		 Game1.charMeta[95]= new CharMeta( bin ); break;
								case "violin":		 Game1.charMeta[96]= new CharMeta( bin ); break;
								default : Printf.WriteLine("Fatal load error: " + s + " not found."); break;
							}
							break;
						case FAT_TEXTURE :
							s = bin.ReadString();
							// The first four characters pick the part array, and the digits after
							// the full prefix give the slot; for example, torso12 drops "torso" to
							// give torsoTexMeta[12]. A name shorter than four characters makes
							// Substring throw.
							if ( s.Substring( 0, 4 ) == "weap" )
								Game1.weaponTexMeta[System.Convert.ToInt32( s.Substring( "weapon".Length ) )] = new xCharEdit.CharTexture( bin );
							else if ( s.Substring( 0, 4 ) == "tors" )
								Game1.torsoTexMeta[System.Convert.ToInt32( s.Substring( "torso".Length ) )] = new xCharEdit.CharTexture( bin );
							else if ( s.Substring( 0, 4 ) == "legs" )
								Game1.legsTexMeta[System.Convert.ToInt32( s.Substring( "legs".Length ) )] = new xCharEdit.CharTexture( bin );
							else if ( s.Substring( 0, 4 ) == "head" )
								Game1.headTexMeta[System.Convert.ToInt32( s.Substring( "head".Length ) )] = new xCharEdit.CharTexture( bin );
							else
								Printf.WriteLine("Fatal load error: " + s);
							break;
						// Only this tag ends the loop, and the reader is closed right after it.
						case FAT_END:
							ex = true;
							break;
					}
				}
				bin.Close();
			}
			else
			{
				// Each CharDef reads its own .zsx file, and the slot numbers match the FAT mapping
				// above.
				Game1.charDef[ 0] = new CharDef( "chars/data/welnovo.zsx" );
				Game1.charDef[ 1] = new CharDef( "chars/data/swat.zsx" );
				Game1.charDef[ 2] = new CharDef( "chars/data/tank.zsx" );
				Game1.charDef[ 3] = new CharDef( "chars/data/dish.zsx" );
				Game1.charDef[ 4] = new CharDef( "chars/data/blade.zsx" );
				Game1.charDef[ 5] = new CharDef( "chars/data/neko.zsx" );
				Game1.charDef[ 6] = new CharDef( "chars/data/gown.zsx" );
				Game1.charDef[ 7] = new CharDef( "chars/data/prison.zsx" );
				Game1.charDef[ 8] = new CharDef( "chars/data/pod.zsx" );
				Game1.charDef[ 9] = new CharDef( "chars/data/crow.zsx" );
				Game1.charDef[10] = new CharDef( "chars/data/cretin.zsx" );
				Game1.charDef[11] = new CharDef( "chars/data/lich.zsx" );
				Game1.charDef[12] = new CharDef( "chars/data/warden.zsx" );
				Game1.charDef[13] = new CharDef( "chars/data/goreface.zsx" );
				Game1.charDef[14] = new CharDef( "chars/data/slava.zsx" );
				Game1.charDef[15] = new CharDef( "chars/data/skeletank.zsx" );
				Game1.charDef[16] = new CharDef( "chars/data/force.zsx" );
				Game1.charDef[17] = new CharDef( "chars/data/box.zsx" );
				Game1.charDef[18] = new CharDef( "chars/data/murderfly.zsx" );
				Game1.charDef[19] = new CharDef( "chars/data/hockey.zsx" );
				Game1.charDef[20] = new CharDef( "chars/data/dragon.zsx" );
				Game1.charDef[21] = new CharDef( "chars/data/invalid.zsx" );
				Game1.charDef[22] = new CharDef( "chars/data/shop.zsx" );
				Game1.charDef[23] = new CharDef( "chars/data/samurai.zsx" );
				Game1.charDef[24] = new CharDef( "chars/data/shark.zsx" );
				Game1.charDef[25] = new CharDef( "chars/data/squid.zsx" );
				Game1.charDef[26] = new CharDef( "chars/data/engineer.zsx" );
				Game1.charDef[27] = new CharDef( "chars/data/puppet.zsx" );
				Game1.charDef[28] = new CharDef( "chars/data/bigengie.zsx" );
				Game1.charDef[29] = new CharDef( "chars/data/horse.zsx" );
				Game1.charDef[30] = new CharDef( "chars/data/midengie.zsx" );
				Game1.charDef[31] = new CharDef( "chars/data/swordsman.zsx" );
				Game1.charDef[32] = new CharDef( "chars/data/chef.zsx" );
				Game1.charDef[33] = new CharDef( "chars/data/raven.zsx" );
				Game1.charDef[34] = new CharDef( "chars/data/transmara.zsx" );
				Game1.charDef[35] = new CharDef( "chars/data/hypno.zsx" );
				Game1.charDef[36] = new CharDef( "chars/data/assassin.zsx" );

				DebugPrint( "defs read" );
				// Each CharMeta is built from the bare name. The order of these lines does not
				// matter, because every slot is given explicitly.
				Game1.charMeta[78]= new CharMeta( "yukif" );
				Game1.charMeta[ 0]= new CharMeta( "welnovo" );
				Game1.charMeta[ 2]= new CharMeta( "yukik" );
				Game1.charMeta[25]= new CharMeta( "yukic" );
				Game1.charMeta[46]= new CharMeta( "yukis" );
				Game1.charMeta[ 1]= new CharMeta( "guard" );
				Game1.charMeta[ 3]= new CharMeta( "swat" );
				Game1.charMeta[ 4]= new CharMeta( "tank" );
				Game1.charMeta[ 6]= new CharMeta( "blade" );
				Game1.charMeta[ 7]= new CharMeta( "neko" );
				Game1.charMeta[ 8]= new CharMeta( "gown_crawl" );
				Game1.charMeta[ 9]= new CharMeta( "gown_chair" );
				Game1.charMeta[10]= new CharMeta( "gown_walk" );
				Game1.charMeta[11]= new CharMeta( "prison" );
				Game1.charMeta[12]= new CharMeta( "chaironly" );
				Game1.charMeta[13]= new CharMeta( "pod" );
				Game1.charMeta[41]= new CharMeta( "podbot" );
				Game1.charMeta[14]= new CharMeta( "ninja" );
				Game1.charMeta[17]= new CharMeta( "zom" );
				Game1.charMeta[18]= new CharMeta( "crow" );
				Game1.charMeta[19]= new CharMeta( "cretin" );
				Game1.charMeta[20]= new CharMeta( "warden" );
				Game1.charMeta[21]= new CharMeta( "lich" );
				Game1.charMeta[22]= new CharMeta( "gown_arm" );
				Game1.charMeta[23]= new CharMeta( "goreface" );
				Game1.charMeta[ 5]= new CharMeta( "dish" );
				Game1.charMeta[15]= new CharMeta( "dishh" );
				Game1.charMeta[16]= new CharMeta( "dishc" );
				Game1.charMeta[24]= new CharMeta( "dishs" );
				Game1.charMeta[26]= new CharMeta( "disht" );
				Game1.charMeta[79]= new CharMeta( "maraf" );
				Game1.charMeta[37]= new CharMeta( "mara" );
				Game1.charMeta[38]= new CharMeta( "marak" );
				Game1.charMeta[39]= new CharMeta( "marac" );
				Game1.charMeta[76]= new CharMeta( "maras" );
				Game1.charMeta[27]= new CharMeta( "loic" );
				Game1.charMeta[28]= new CharMeta( "loich" );
				Game1.charMeta[29]= new CharMeta( "loicc" );
				Game1.charMeta[30]= new CharMeta( "loics" );
				Game1.charMeta[31]= new CharMeta( "loict" );
				Game1.charMeta[32]= new CharMeta( "hargreaves" );
				Game1.charMeta[33]= new CharMeta( "hargreavesh" );
				Game1.charMeta[34]= new CharMeta( "hargreavesc" );
				Game1.charMeta[35]= new CharMeta( "hargreavess" );
				Game1.charMeta[36]= new CharMeta( "hargreavest" );
				Game1.charMeta[40]= new CharMeta( "apple2" );
				Game1.charMeta[42]= new CharMeta( "slava" );
				Game1.charMeta[43]= new CharMeta( "pumpkin" );
				Game1.charMeta[44]= new CharMeta( "skeletank" );
				Game1.charMeta[45]= new CharMeta( "banker" );
				Game1.charMeta[47]= new CharMeta( "force" );
				Game1.charMeta[48]= new CharMeta( "box" );
				Game1.charMeta[49]= new CharMeta( "murderfly" );
				Game1.charMeta[75]= new CharMeta( "murderbug" );
				Game1.charMeta[50]= new CharMeta( "warclone" );
				Game1.charMeta[51]= new CharMeta( "pyro" );
				Game1.charMeta[52]= new CharMeta( "general" );
				Game1.charMeta[53]= new CharMeta( "goon" );
				Game1.charMeta[54]= new CharMeta( "freak" );
				Game1.charMeta[55]= new CharMeta( "hockey" );
				Game1.charMeta[56]= new CharMeta( "ghost" );
				Game1.charMeta[57]= new CharMeta( "mook" );
				Game1.charMeta[58]= new CharMeta( "shark" );
				Game1.charMeta[59]= new CharMeta( "dragon" );
				Game1.charMeta[60]= new CharMeta( "dragonclaw" );
				Game1.charMeta[61]= new CharMeta( "sackboy" );
				Game1.charMeta[62]= new CharMeta( "invalid" );
				Game1.charMeta[63]= new CharMeta( "shop" );
				Game1.charMeta[64]= new CharMeta( "samurai" );
				Game1.charMeta[65]= new CharMeta( "squid" );
				Game1.charMeta[66]= new CharMeta( "corpse" );
				Game1.charMeta[67]= new CharMeta( "judge" );
				Game1.charMeta[68]= new CharMeta( "engineer" );
				Game1.charMeta[69]= new CharMeta( "goonpuppet" );
				Game1.charMeta[70]= new CharMeta( "swatpuppet" );
				Game1.charMeta[71]= new CharMeta( "bigengie" );
				Game1.charMeta[72]= new CharMeta( "horse" );
				Game1.charMeta[73]= new CharMeta( "engie2" );
				Game1.charMeta[74]= new CharMeta( "midengie" );
				Game1.charMeta[77]= new CharMeta( "ghoul" );
				Game1.charMeta[80]= new CharMeta( "swordsman" );
				Game1.charMeta[81]= new CharMeta( "thug" );
				Game1.charMeta[82]= new CharMeta( "hackbot" );
				Game1.charMeta[83]= new CharMeta( "chef" );
				Game1.charMeta[84]= new CharMeta( "knifeonly" );
				Game1.charMeta[85]= new CharMeta( "gown_hobble" );
				Game1.charMeta[86]= new CharMeta( "gown_knife" );
				Game1.charMeta[87]= new CharMeta( "uslava" );
				Game1.charMeta[88]= new CharMeta( "raven" );
				Game1.charMeta[89]= new CharMeta( "transmara" );
				Game1.charMeta[90]= new CharMeta( "hypno" );
				Game1.charMeta[91]= new CharMeta( "yukinpc" );
				Game1.charMeta[92]= new CharMeta( "dish_hatless" );
				Game1.charMeta[93]= new CharMeta( "dishc_hatless" );
				Game1.charMeta[94]= new CharMeta( "assassin" );
				Game1.charMeta[96]= new CharMeta( "violin" );
				Game1.charMeta[95]= new CharMeta( "guitar" );
				Game1.charMeta[97]= new CharMeta( "predator" );
				Game1.charMeta[98]= new CharMeta( "raptor" );				
				Game1.charMeta[99]= new CharMeta( "inmate" );
			}

			// Every part slot gets a texture loaded from gfx/chars/ plus the part name and index.
			// Without FAT, the matching metadata is built here as well, from the same name and
			// index.
			for ( int i = 0; i < Game1.legsTexMeta.Length; i++ )
			{
				if ( !fat )
					 Game1.legsTexMeta[i] = new xCharEdit.CharTexture( "legs", i, Content, true );
				Game1.legsTex[i] = Content.Load<Texture2D>( "gfx/chars/legs" + i );
			}
			for ( int i = 0; i < Game1.torsoTexMeta.Length; i++ ) 
			{
				if ( !fat )
					Game1.torsoTexMeta[i] = new xCharEdit.CharTexture( "torso", i, Content, true );
			  	Game1.torsoTex[i] = Content.Load<Texture2D>( "gfx/chars/torso" + i );
			}
			for ( int i = 0; i < Game1.headTexMeta.Length; i++ )
			{
				if ( !fat ) 
					Game1.headTexMeta[i] = new xCharEdit.CharTexture( "head", i, Content, true );
				Game1.headTex[i] = Content.Load<Texture2D>( "gfx/chars/head" + i );
			}
			for ( int i = 0; i < Game1.weaponTexMeta.Length; i++ )
			{
				if ( !fat ) 
					Game1.weaponTexMeta[i] = new xCharEdit.CharTexture( "weapon", i, Content, true );
			  	Game1.weaponTex[i] = Content.Load<Texture2D>( "gfx/chars/weapon" + i );
			}

			DebugPrint( "character textures loaded" );
			Game1.eightBitTex = Content.Load<Texture2D>( "gfx/8bit" );
			Game1.eightBitGame.eightBitEffect = Content.Load<Effect>( "fx/eightbit" );
			Game1.colTex = Content.Load<Texture2D>( "gfx/col" );
			Game1.charBloodStains  = new CharBloodStains();
			Game1.charBloodStains.Init( Content );

			Game1.controllerTex = Content.Load<Texture2D>( "gfx/controller" );
			Game1.hGradTex = Content.Load<Texture2D>( "gfx/hgrad" );
			Game1.vGradTex = Content.Load<Texture2D>( "gfx/vgrad" );
			Game1.hatchText = Content.Load<Texture2D>( "gfx/hatch" );
			Game1.environText = Content.Load<Texture2D>( "gfx/environ" );
			// Four background textures, bg0 to bg3, in fixed slots.
			Game1.bgTex = new Texture2D[4];
			Game1.bgTex[0] = Content.Load<Texture2D>( "gfx/maps/bg0" );
			Game1.bgTex[1] = Content.Load<Texture2D>( "gfx/maps/bg1" );
			Game1.bgTex[2] = Content.Load<Texture2D>( "gfx/maps/bg2" );
			Game1.bgTex[3] = Content.Load<Texture2D>( "gfx/maps/bg3" );

			// Four upgrade textures, upgrade0 to upgrade3, in fixed slots.
			Game1.upgradeTex = new Texture2D[4];
			Game1.upgradeTex[0] = Content.Load<Texture2D>( "gfx/chars/upgrade0" );
			Game1.upgradeTex[1] = Content.Load<Texture2D>( "gfx/chars/upgrade1" );
			Game1.upgradeTex[2] = Content.Load<Texture2D>( "gfx/chars/upgrade2" );
			Game1.upgradeTex[3] = Content.Load<Texture2D>( "gfx/chars/upgrade3" );
			DebugPrint( "upgrade textures loaded" );
			Game1.waterTex = Content.Load<Texture2D>( "gfx/water" );

			Game1.itemsTex = Content.Load<Texture2D>( "gfx/items" );
			Game1.buyTex = Content.Load<Texture2D>( "gfx/buy" );
			DebugPrint( "portraits loaded" );

			// Set last, so when complete is true every asset in this method is already in Game1.
			complete = true;
		}
		//Somewhat silly designed to take a map as a parameter, check what textures it needs, queue them up to load if needed, and return
		//true if there is stuff to load.
		public bool LoadMapTextures( Map map )
		{
		int i, j;
		bool load;
		
			// Walks the first five layers of the map. Each non-null segment with an idx of 0 or
			// more flags its definition's texture slot unless that slot is already loaded, and
			// some flag values pull in extra shared slots. Returns true if any slot was flagged,
			// including one still flagged by an earlier call.
			load = false;
			for ( i = 0; i < 5; ++i )
			{
			Layer layer;
				layer = map.layer[i];
				for ( j = 0; j < layer.segment.Length; ++j )
				{
				Segment seg;
					seg = layer.segment[j];
					if ( seg != null && seg.idx > -1 )
					{
					int index;

						// texIdx is used directly as a slot in mapsTexLoaded, so it has to lie
						// between 0 and 16.
						index = Game1.segDefMgr.segDef[seg.idx].texIdx;
						if ( mapsTexLoaded[index] != TEX_LOADED )
						{
							mapsTexLoaded[index] = TEX_FLAGGED_FOR_LOAD;
							load = true;
						}
					
						// Flags 25 to 34 need slots 8, 10 and 12, flag 22 needs slot 7, and flags
						// 61 and 62 need slot 16. Flags 23, 24 and any other value need nothing
						// beyond the segment's own texture.
						switch ( Game1.segDefMgr.segDef[seg.idx].flags )
						{
						case 23 :  // Is schtuff1
							break;
						case 24 :  // Is schtuff2
							break;
						case 25:  // is schtuff3 - 10 
						case 26:
						case 27:
						case 28:
						case 29:
						case 30:
						case 31:
						case 32:
						case 33:
						case 34:
							if ( mapsTexLoaded[ 8] != TEX_LOADED )
							{
								mapsTexLoaded[ 8] = TEX_FLAGGED_FOR_LOAD;
								load = true;
							}
							if ( mapsTexLoaded[10] != TEX_LOADED )
							{
								mapsTexLoaded[10] = TEX_FLAGGED_FOR_LOAD;
								load = true;
							}
							if ( mapsTexLoaded[12] != TEX_LOADED )
							{
								mapsTexLoaded[12] = TEX_FLAGGED_FOR_LOAD;
								load = true;
							}
							break;
						case 22 : // Is schwarg
							if ( mapsTexLoaded[7] != TEX_LOADED )
							{
								mapsTexLoaded[7] = TEX_FLAGGED_FOR_LOAD;
								load = true;
							}
							break;
						case 61:
						case 62:
							if ( mapsTexLoaded[16] != TEX_LOADED )
							{
								mapsTexLoaded[16] = TEX_FLAGGED_FOR_LOAD;
								load = true;
							}
							break;
						}
					}
				}
			}

			// Loading runs on a new thread so the caller returns at once. loadingStuff is set
			// before the thread starts, so a caller polling it right after the return never sees
			// false too early.
			if ( load )
			{
			Thread t;
				
				loadingStuff = true;
				t = new Thread( this.LoadMapTextures );
				t.Start();
			}
			return load;
		}
		/// <summary>
		/// Worker body: loads every slot that is flagged when the loop reaches it, from
		/// gfx/maps/hires/maps(i+1); for example, slot 7 comes from maps8.
		/// </summary>
		void LoadMapTextures()
		{
			for ( int i = 0; i < mapsTexLoaded.Length; ++i )
			{
			int state = mapsTexLoaded[i];
				if ( state == TEX_FLAGGED_FOR_LOAD )
				{
					// A failed load prints the stack trace and the slot is still marked LOADED.
					// Game1.mapsTex then keeps its previous value (null if never loaded), and no
					// later call flags that slot again.
					try
					{
						Game1.mapsTex[i] = Content.Load<Texture2D>( "gfx/maps/hires/maps" + ( i + 1 ).ToString() );
					}
					catch (Exception e)
					{
						hud.Printf.WriteLine(e.StackTrace);
					}
					mapsTexLoaded[i] = TEX_LOADED;
				}
			}
			// Cleared only after the whole array has been walked, so seeing false means every
			// flagged slot has been tried.
			loadingStuff = false;
		}
	}
}
