/*
 * Runs an eight-bit mini-game that is drawn at low resolution into an off-screen target and then
 * stretched to the screen through an effect with static, glow and scan overlays. Init picks the
 * map and resets the timers and the 40-monster pool. Update then runs every frame. On map 2 it
 * drives a console manager. On other maps it spawns and moves characters and waits until the pool
 * and every monster slot are empty. In either case the finish condition must hold for over a
 * second before EndThing disables the mode and moves the main game's invalid phase on. Draw and
 * DrawStaticOverlay read timers that Update advances.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.audio;
using IxdaRo.maps;
using director;
namespace IxdaRo.eightbit
{
	public class EightBitGame
	{
		/// <summary>
		/// Thirty-two slots. Update clamps slots 0 and 1 to X 10..216, and it spawns monsters into
		/// slots 2 to 15 only. Every slot is updated and drawn while its exists flag is set.
		/// </summary>
		EightBitChar[] eightBitchar;
		public int map;
		public static bool enabled;
		public Effect eightBitEffect;
		EffectPass pass;
		/// <summary>
		/// Advances four units per second and wraps within 0..10. It sets the height of the
		/// sweeping band, 72 * screenFrame pixels, and its fade, (10 - screenFrame) / 10. For
		/// example, 5 gives a band 360 px tall at half strength.
		/// </summary>
		public float screenFrame;
		/// <summary>
		/// Countdown that replays one of three static sounds each time it runs out. It is reset to
		/// half a second.
		/// </summary>
		public float staticFrame;
		EightBitConsoleMgr eightBitConsoleMgr;
		/// <summary>
		/// Starts at 0.1 in Init. Draw turns it into a white flash with alpha inFrame * 10, so the
		/// flash goes from fully opaque to clear in a tenth of a second.
		/// </summary>
		public float inFrame;
		/// <summary>
		/// Pool of monsters still to spawn. Monsters that leave by the far edge are put back, so
		/// walking off screen never brings the round closer to its end.
		/// </summary>
		public int monsters;
		/// <summary>
		/// Time for which the finish condition has held. Map 2 resets it whenever the console level
		/// is not "end". EndThing fires once it passes 1 second.
		/// </summary>
		float outFrame;
		/// <summary>
		/// Roll-in timer, set to 2 and drained at 2 per second, so it lasts about one second. While
		/// it is positive, Update returns before any character moves.
		/// </summary>
		float uberInFrame;
		public EightBitGame ()
		{
			eightBitchar = new EightBitChar [ 32 ];
			for ( int i = 0; i < eightBitchar . Length; i ++ ) {
				eightBitchar [ i ] = new EightBitChar ( i );
			}
			eightBitConsoleMgr = new EightBitConsoleMgr ();
		}

		public void Update ()
		{
			Music . track = Music . MUSIC_NEURO;
			if ( inFrame > 0 ) {
				inFrame -= FMan . frameTime;
			}
			staticFrame -= FMan . frameTime;
			// Chained coin tosses choose between static1, static2 and static3.
			if ( staticFrame <= 0 ) {
				Game1 . eightBitGame . staticFrame = 0.5f;
				if ( Rand . CoinToss ( 0.3f ) ) {
					Sound . PlaySnd ( Sound . Category . FX, "static1" );
				}
				else if ( Rand . CoinToss ( 0.5f ) ) {
					Sound . PlaySnd ( Sound . Category . FX, "static2" );
				}
				else {
					Sound . PlaySnd ( Sound . Category . FX, "static3" );
				}
			}
			screenFrame += FMan . frameTime * 4;
			if ( screenFrame > 10 ) {
				screenFrame -= 10;
			}
			if ( map == 2 ) {
				eightBitConsoleMgr . Update ();
				if ( eightBitConsoleMgr . curLev == "end" ) {
					outFrame += FMan . frameTime;
					if ( outFrame > 1.0f ) {
						EndThing ();
					}
				}
				else {
					outFrame = 0.0f;
				}
			}
			else {
				if ( uberInFrame > 0 ) {
					uberInFrame -= FMan . frameTime * 2;
					return;
				}
				for ( int i = 0; i < eightBitchar . Length; i ++ ) {
					if ( eightBitchar [ i ] . exists )
						eightBitchar [ i ] . Update ( eightBitchar );
				}
				int cnt = 0;
				// Keeps the two player slots on the 256-wide playfield.
				for ( int i = 0; i < 2; i ++ ) {
					if ( eightBitchar [ i ] . exists ) {
						if ( eightBitchar [ i ] . loc . X < 10 ) {
							eightBitchar [ i ] . loc . X = 10;
						}
						if ( eightBitchar [ i ] . loc . X > 216 ) {
							eightBitchar [ i ] . loc . X = 216;
						}
					}
				}
				for ( int i = 2; i < 16; i ++ ) {
					if ( eightBitchar [ i ] . exists == false ) {
						// Spawns off screen on the left at X -500..0 with face 1, or on the right
						// at X 256..756 with face 0. The second argument, map + 2, chooses the
						// monster kind for this map.
						if ( monsters > 0 ) {
							if ( Rand . CoinToss ( 0.5f ) ) {
								eightBitchar [ i ] . Init ( new Vector2 ( Rand . GetRandomFloat ( -500, 00 ), 00 ), map + 2, 1 );
							}
							else {
								eightBitchar [ i ] . Init ( new Vector2 ( Rand . GetRandomFloat ( 256, 756 ), 0 ), map + 2, 0 );
							}
							monsters --;
						}
					}
					else {
						// Counts slots that were live when checked, including ones despawned just
						// below in the same pass. The round ends only when this count and the pool
						// are both zero.
						cnt ++;
						// A monster leaves by the edge opposite the side it came from: face 0 past
						// X -20, face 1 past X 276. Its slot is freed and it goes back into the
						// pool.
						if ( eightBitchar [ i ] . loc . X < -20 && eightBitchar [ i ] . face == 0 ) {
							eightBitchar [ i ] . exists = false;
							monsters ++;
						}
						if ( eightBitchar [ i ] . loc . X > 276 && eightBitchar [ i ] . face == 1 ) {
							eightBitchar [ i ] . exists = false;
							monsters ++;
						}
					}
				}
				if ( cnt <= 0 && monsters <= 0 ) {
					outFrame += FMan . frameTime;
					if ( outFrame > 1.0f ) {
						EndThing ();
					}
				}
			}

		}

		public void EndThing ()
		{
			Sound . PlaySnd ( Sound . Category . FX, "staticin" );
			enabled = false;
			// Each character flagged invalid is set as the grabber of character 0, which switches
			// to the "igrabbed" animation. The last character found wins grabbedByChar.
			for ( int i = 0; i < Game1 . character . Length; i ++ ) {
				if ( Game1 . character [ i ] . GetMeta () . isInvalid ) {
					Game1 . character [ 0 ] . charAnim . SetAnim ( "igrabbed", Game1 . character [ 0 ] . charUpdate, true );
					Game1 . character [ 0 ] . charUpdate . charGrab . grabbedByChar = i;
					Game1 . character [ i ] . charUpdate . charGrab . grabbing = true;
					Game1 . character [ i ] . charUpdate . lastSpecial = Game1 . character [ 0 ] . charUpdate . lastSpecial = 1;
				}
			}
			// Reads the phase before the second switch below advances it. Cem and any other phase
			// not listed take the default here.
			switch ( Game1 . gameMap . invalidPhase ) {
				case ( GameMap.InvalidPhase.Intro ) :
				case ( GameMap.InvalidPhase.Blackout ) :
					Game1 . gameMap . psychoTVFrame = 5.9f;
					Sound . PlaySnd ( Sound . Category . FX, "freak" );
					break;
				case ( GameMap.InvalidPhase.Text ) :
					Game1 . gameMap . psychoTVFrame = 1.9f;
					Sound . PlaySnd ( Sound . Category . FX, "freakend" );
					break;
				default:
					Game1 . gameMap . psychoTVFrame = 2.9f;
					Sound . PlaySnd ( Sound . Category . FX, "freakshort" );
					break;
			}
			director . QuakeManager . SetBright ( 0.5f );
			// Advances the phase: Intro or Blackout go to Cem, Cem goes to Text, and Text stays at
			// Dishes once it gets there. Phases not listed stay unchanged.
			switch ( Game1 . gameMap . invalidPhase ) {
				case ( GameMap.InvalidPhase.Intro ) :
				case ( GameMap.InvalidPhase.Blackout ) :
					Game1 . gameMap . invalidPhase = GameMap.InvalidPhase.Cem;
					break;
				case ( GameMap.InvalidPhase.Cem ) :
					Game1 . gameMap . invalidPhase = GameMap.InvalidPhase.Text;
					break;
				case ( GameMap.InvalidPhase.Text ) :
				case ( GameMap.InvalidPhase.Dishes ) :
					Game1 . gameMap . invalidPhase = GameMap.InvalidPhase.Dishes;
					break;
			}
		}

		public void Init ( int map )
		{
			this . map = map;
			staticFrame = 0.5f;
			outFrame = 0.0f;
			Sound . PlaySnd ( Sound . Category . FX, "static1" );
			Sound . PlaySnd ( Sound . Category . FX, "staticzap" );
			Sound . PlaySnd ( Sound . Category . FX, "staticin" );
			monsters = 40;
			// Map 2 only sets the console level. It neither clears the character slots nor starts
			// the roll-in.
			if ( map == 2 ) {
				eightBitConsoleMgr . SetLevel ( "viking" );
			}
			else {
				for ( int i = 0; i < eightBitchar . Length; i ++ ) {
					eightBitchar [ i ] . exists = false;
				}
				// The player starts mid-screen at X 108. The second argument is 0 when character
				// 0's meta is a dish and 1 otherwise.
				eightBitchar [ 0 ] . Init ( new Vector2 ( 108, 00 ), Game1 . character [ 0 ] . GetMeta () . isDish ? 0 : 1, 0 );
				uberInFrame = 2;
			}
			inFrame = 0.1f;
		}

		/// <summary>
		/// Draws 31 randomly placed, rotated and scaled grey noise sprites into mainTarg over the
		/// 256x144 area. The target is left bound to mainTarg. Closing with sprite.End relies on
		/// BeginAlpha having begun this same batch.
		/// </summary>
		public void DrawStatic ( SpriteBatch sprite, GraphicsDevice graphics, RenderTarget2D mainTarg )
		{
			graphics . SetRenderTarget ( mainTarg );
			graphics . Clear ( Color . Black );
			SpriteTools . BeginAlpha ();
			for ( int i = 0; i < 31; i ++ ) {
				float brightness = Rand . GetRandomFloat ( 0.0f, 1.0f );
				sprite . Draw ( Game1 . spritesTex, Rand . GetRandomVec2 ( 0, 256, 0, 144 ), new Rectangle ( 768, 256, 128, 128 ), new Color ( brightness, brightness, brightness, 0.6f ), Rand . GetRandomFloat ( 0f, 6.28f ), new Vector2 ( 64, 64 ), Rand . GetRandomFloat ( 2.0f, 3.0f ), SpriteEffects . None, 1.0f );
			}
			sprite . End ();
		}


		public void DrawStaticOverlay ( SpriteBatch sprite, RenderTarget2D mainTarg, float a )
		{
			// While a boss toast shows, strength above 0.5 is cut to a flickering 0.4..0.5.
			if ( Game1 . camMgr . bossToast . frame > 0.0f && a > 0.5f ) {
				a = 0.5f - Rand . GetRandomFloat ( 0f, 0.1f );
			}
			eightBitEffect . Parameters [ "a" ] . SetValue ( a );
			SpriteTools . BeginAlpha ( eightBitEffect );
			// Draws into whatever target is bound when it is called, unlike Draw, which chooses
			// its own.
			sprite . Draw ( mainTarg, new Rectangle ( 0, 0, ( int ) ScrollManager . screenSize . X, ( int ) ScrollManager . screenSize . Y ), new Color ( 1.0f, 1.0f, 1.0f, 1.0f ) );
			SpriteTools . End ();
			SpriteTools . BeginAdditive ();
			// The two glows scale with screen width relative to 1280. At 1920 wide the centre glow
			// is scaled 19.5 by 18.
			sprite . Draw ( Game1 . spritesTex, ScrollManager . screenSize / 2, new Rectangle ( 320, 000, 128, 128 ), new Color ( 1.0f, 1.0f, 1.0f, Rand . GetRandomFloat ( 0.16f, 0.17f ) ), 0.0f, new Vector2 ( 64, 64 ), new Vector2 ( 13, 12 ) * ( ScrollManager . screenSize . X / 1280 ), SpriteEffects . None, 1.0f );
			sprite . Draw ( Game1 . spritesTex, new Vector2 ( ScrollManager . screenSize . X * 0.75f, ScrollManager . screenSize . Y * 0.22f ), new Rectangle ( 320, 000, 128, 128 ), new Color ( 1.0f, 1.0f, 1.0f, Rand . GetRandomFloat ( 0.03f, 0.04f ) ), 0.0f, new Vector2 ( 64, 64 ), new Vector2 ( 5, 4 ) * ( ScrollManager . screenSize . X / 1280 ), SpriteEffects . None, 1.0f );
			sprite . Draw ( Game1 . nullTex, new Rectangle ( 0, 0, ( int ) ScrollManager . screenSize . X, ( int ) ( 72 * screenFrame ) ), new Color ( 1.0f, 1.0f, 1.0f, ( ( 10 - screenFrame ) / 10 ) * Rand . GetRandomFloat ( 0.03f, 0.04f ) ) );
			SpriteTools . End ();
		}

		public void Draw ( SpriteBatch sprite, Texture2D eightBitTex, GraphicsDevice graphics, RenderTarget2D mainTarg )
		{
			Draw ( sprite, eightBitTex, graphics, mainTarg, -1 );
		}

		/// <summary>
		/// Renders the game into mainTarg, then composites it with the effect. A threedee of -1
		/// sends the result to the back buffer, and 0 or 1 sends it to the matching threeDeeTarg.
		/// </summary>
		public void Draw ( SpriteBatch sprite, Texture2D eightBitTex, GraphicsDevice graphics, RenderTarget2D mainTarg, int threedee )
		{
			graphics . SetRenderTarget ( mainTarg );
			graphics . Clear ( Color . Black );
			SpriteTools . BeginAlpha ();
			if ( map == 2 ) {
				if ( !Text . IsAsian () ) {
					eightBitConsoleMgr . Draw ( sprite, eightBitTex );
				}
			}
			else {
				// Stretches a 216x144 strip of the sheet for this map (X offset map * 256, Y 96)
				// over the 256x144 playfield.
				sprite . Draw ( eightBitTex, new Rectangle ( 0, 0, 256, 144 ), new Rectangle ( map * 256, 96, 216, 144 ), Color . White );
				for ( int i = 0; i < eightBitchar . Length; i ++ ) {
					if ( eightBitchar [ i ] . exists ) {
						eightBitchar [ i ] . Draw ( sprite, eightBitTex );
					}
				}
			}
			sprite . End ();
			switch ( threedee ) {
				case -1:
					graphics . SetRenderTarget ( null );
					break;
				case 0:
				case 1:
					graphics . SetRenderTarget ( Game1 . threeDeeTarg [ threedee ] );
					break;
			}

			eightBitEffect . Parameters [ "a" ] . SetValue ( 1.0f );
			SpriteTools . BeginAlpha ( eightBitEffect );
			if ( uberInFrame > 0 ) {
				// Squares a scaled timer to get a vertical offset that moves fast at first and
				// slows down. For example, uberInFrame 1.5 gives 150² = 22500, and 22500 % 720 =
				// 180 on a 720-high screen. Two copies drawn at d and at d minus the screen height
				// wrap the image seamlessly.
				float y = uberInFrame;
				y *= 100;
				y *= y;
				int d = ( ( int ) y % ( int ) ScrollManager . screenSize . Y );
				sprite . Draw ( mainTarg, new Rectangle ( 0, d, ( int ) ScrollManager . screenSize . X, ( int ) ScrollManager . screenSize . Y ), new Rectangle ( 0, 0, 1280, 720 ), new Color ( 1.0f, 1.0f, 1.0f, 1.0f ) );
				sprite . Draw ( mainTarg, new Rectangle ( 0, d - ( int ) ScrollManager . screenSize . Y, ( int ) ScrollManager . screenSize . X, ( int ) ScrollManager . screenSize . Y ), new Rectangle ( 0, 0, 1280, 720 ), new Color ( 1.0f, 1.0f, 1.0f, 1.0f ) );
			}
			else {
				sprite . Draw ( mainTarg, new Rectangle ( 0, 0, ( int ) ScrollManager . screenSize . X, ( int ) ScrollManager . screenSize . Y ), new Rectangle ( 0, 0, 1280, 720 ), new Color ( 1.0f, 1.0f, 1.0f, 1.0f ) );
			}
			SpriteTools . End ();
			// With Asian text the console skips the low-resolution target and is drawn straight
			// into the final target after the upscale.
			if ( map == 2 && Text . IsAsian () ) {
				SpriteTools . BeginAlpha ();
				eightBitConsoleMgr . Draw ( sprite, eightBitTex );
				SpriteTools . End ();
			}
			SpriteTools . BeginAdditive ();
			sprite . Draw ( Game1 . spritesTex, ScrollManager . screenSize / 2, new Rectangle ( 320, 000, 128, 128 ), new Color ( 1.0f, 1.0f, 1.0f, Rand . GetRandomFloat ( 0.16f, 0.17f ) ), 0.0f, new Vector2 ( 64, 64 ), new Vector2 ( 13, 12 ) * ( ScrollManager . screenSize . X / 1280 ), SpriteEffects . None, 1.0f );
			sprite . Draw ( Game1 . spritesTex, new Vector2 ( ScrollManager . screenSize . X * 0.75f, ScrollManager . screenSize . Y * 0.22f ), new Rectangle ( 320, 000, 128, 128 ), new Color ( 1.0f, 1.0f, 1.0f, Rand . GetRandomFloat ( 0.03f, 0.04f ) ), 0.0f, new Vector2 ( 64, 64 ), new Vector2 ( 5, 4 ) * ( ScrollManager . screenSize . X / 1280 ), SpriteEffects . None, 1.0f );
			sprite . Draw ( Game1 . nullTex, new Rectangle ( 0, 0, ( int ) ScrollManager . screenSize . X, ( int ) ( 72 * screenFrame ) ), new Color ( 1.0f, 1.0f, 1.0f, ( ( 10 - screenFrame ) / 10 ) * Rand . GetRandomFloat ( 0.03f, 0.04f ) ) );
			if ( inFrame > 0 ) {
				sprite . Draw ( Game1 . nullTex, new Rectangle ( 0, 0, ( int ) ScrollManager . screenSize . X, ( int ) ScrollManager . screenSize . Y ), new Rectangle ( 0, 0, 1, 1 ), new Color ( 1.0f, 1.0f, 1.0f, inFrame * 10 ) );
			}
			sprite . End ();
		}
	}
}
