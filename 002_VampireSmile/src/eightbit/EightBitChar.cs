/*
 * Simulates one figure of the TV minigame each frame. Update counts down its timers, takes input
 * for a player or walks a monster in its facing direction, then applies gravity and the floor, and
 * Draw picks a cell from that state. Players kill monsters with edge-triggered attacks, and
 * monsters hurt players by touching them, both acting on the shared array whose slots 0 and 1 are
 * the players.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.audio;
using IxdaRo.chars;
namespace IxdaRo.eightbit
{
	/// <summary>
	/// A character of the 8-bit game on the haunted TV (256x144 pixels): the player
	/// (slots 0 and 1, type 0 dishwasher or 1 welnovo, steered by the game character's keys)
	/// or a monster (type 2 or 3, by map) walking across the screen toward its face.
	/// Face 1 looks right, face 0 left. Frames are 16x24 cells of the 8-bit texture, one
	/// row per type: stand, walk, walk, jump, attack, hurt.
	/// </summary>
	public class EightBitChar
	{
		/// <summary>
		/// FLOOR_Y is where the feet rest, since Draw anchors the sprite at its bottom centre.
		/// Speeds are in pixels per second and times in seconds.
		/// </summary>
		const float FLOOR_Y = 128;
		const float GRAVITY = 600;
		const float JUMP_SPEED = 220;
		const float WALK_SPEED = 70;
		const float MONSTER_SPEED = 30;
		const float ATTACK_TIME = 0.25f;
		const float ATTACK_REACH = 20;
		const float HURT_TIME = 1.0f;
		const float DYING_TIME = 0.4f;
		const float KNOCKBACK = 90;

		const int CELL_W = 16;
		const int CELL_H = 24;

		const int FRAME_STAND = 0;
		const int FRAME_WALK = 1;
		const int FRAME_JUMP = 3;
		const int FRAME_ATTACK = 4;
		const int FRAME_HURT = 5;

		public int ID;
		public bool exists;
		public Vector2 loc;
		public Vector2 traj;
		public int face;
		public int type;

		float animFrame;
		float attackFrame;
		float hurtFrame;
		float dyingFrame;
		bool grounded;
		bool pKeyJump;
		bool pKeyAttack;

		public EightBitChar ( int ID )
		{
			this . ID = ID;
		}

		public void Init ( Vector2 loc, int type, int face )
		{
			this . exists = true;
			this . loc = loc;
			this . traj = Vector2 . Zero;
			this . type = type;
			this . face = face;
			animFrame = 0;
			attackFrame = 0;
			hurtFrame = 0;
			dyingFrame = 0;
			grounded = false;
			// The previous-key flags start pressed, so a button already held when the character
			// appears does not jump or attack until it is released and pressed again.
			pKeyJump = true;
			pKeyAttack = true;
		}

		bool IsPlayer ()
		{
			return ID < 2;
		}

		public void Update ( EightBitChar [ ] c )
		{
			float ft = FMan . frameTime;

			// While dying, the character neither moves nor acts; when the 0.4 seconds run out, it
			// stops existing.
			if ( dyingFrame > 0 ) {
				dyingFrame -= ft;
				if ( dyingFrame <= 0 ) {
					exists = false;
				}
				return;
			}

			if ( attackFrame > 0 ) {
				attackFrame -= ft;
			}
			if ( hurtFrame > 0 ) {
				hurtFrame -= ft;
			}

			if ( IsPlayer () ) {
				UpdatePlayer ( c );
			}
			else {
				// Monsters never stop or turn: type 3 walks at 45 pixels per second and any other
				// type at 30.
				traj . X = ( face == 1 ? 1 : -1 ) * MONSTER_SPEED * ( type == 3 ? 1.5f : 1.0f );
			}

			traj . Y += GRAVITY * ft;
			loc += traj * ft;
			grounded = false;
			if ( loc . Y >= FLOOR_Y ) {
				loc . Y = FLOOR_Y;
				traj . Y = 0;
				grounded = true;
			}

			// Walking on the ground runs animFrame through 0 to 2 at 8 per second, so Draw
			// alternates cells 1 and 2 every eighth of a second.
			if ( traj . X != 0 && grounded ) {
				animFrame += ft * 8;
				if ( animFrame >= 2 ) {
					animFrame -= 2;
				}
			}
			else {
				animFrame = 0;
			}

			if ( !IsPlayer () ) {
				for ( int i = 0; i < 2; i ++ ) {
					if ( c [ i ] . exists && c [ i ] . hurtFrame <= 0 && Touches ( c [ i ] ) ) {
						// A player who is not already hurt is knocked away from the monster, so a
						// monster on the left pushes them right.
						c [ i ] . Hurt ( loc . X < c [ i ] . loc . X ? 1 : 0 );
					}
				}
			}
		}

		void UpdatePlayer ( EightBitChar [ ] c )
		{
			Character me = Game1 . character [ ID ];
			me . charKeys . Update ( me . ai, Game1 . character, me );
			CharKeys keys = me . charKeys;

			// For the first 0.3 seconds of the one-second hurt time, input is ignored and the
			// knockback speed carries on.
			if ( hurtFrame > HURT_TIME - 0.3f ) {
				// knocked back, no control
			}
			else if ( keys . keyLeft ) {
				traj . X = -WALK_SPEED;
				face = 0;
			}
			else if ( keys . keyRight ) {
				traj . X = WALK_SPEED;
				face = 1;
			}
			else {
				traj . X = 0;
			}

			if ( keys . keyJump && !pKeyJump && grounded ) {
				traj . Y = -JUMP_SPEED;
				Sound . PlaySnd ( Sound . Category . FX, "throw" );
			}

			if ( keys . keyAttack && !pKeyAttack && attackFrame <= 0 ) {
				attackFrame = ATTACK_TIME;
				Sound . PlaySnd ( Sound . Category . FX, "swing" );
				// One press kills every living monster in reach at that moment, from slot 2 up.
				for ( int i = 2; i < c . Length; i ++ ) {
					if ( c [ i ] . exists && c [ i ] . dyingFrame <= 0 && InReach ( c [ i ] ) ) {
						c [ i ] . Die ();
					}
				}
			}

			pKeyJump = keys . keyJump;
			pKeyAttack = keys . keyAttack;
		}

		bool Touches ( EightBitChar other )
		{
			return System . Math . Abs ( other . loc . X - loc . X ) < CELL_W - 4 &&
				System . Math . Abs ( other . loc . Y - loc . Y ) < CELL_H - 4;
		}

		bool InReach ( EightBitChar other )
		{
			// dx is the distance ahead in the facing direction. Reach runs from 8 pixels behind to
			// 28 ahead, within 24 pixels vertically.
			float dx = ( other . loc . X - loc . X ) * ( face == 1 ? 1 : -1 );
			return dx > -CELL_W / 2 && dx < ATTACK_REACH + CELL_W / 2 &&
				System . Math . Abs ( other . loc . Y - loc . Y ) < CELL_H;
		}

		void Hurt ( int dir )
		{
			hurtFrame = HURT_TIME;
			traj . X = ( dir == 1 ? 1 : -1 ) * KNOCKBACK;
			traj . Y = -JUMP_SPEED * 0.5f;
			Sound . PlaySnd ( Sound . Category . FX, "thud" );
		}

		void Die ()
		{
			dyingFrame = DYING_TIME;
			traj = Vector2 . Zero;
			Sound . PlaySnd ( Sound . Category . FX, "slash1" );
		}

		public void Draw ( SpriteBatch sprite, Texture2D eightBitTex )
		{
			// (int)(hurtFrame * 20) changes every 0.05 seconds, so a hurt character is hidden on
			// even steps and blinks for the whole hurt time.
			if ( hurtFrame > 0 && ( int ) ( hurtFrame * 20 ) % 2 == 0 ) {
				return;
			}

			int cell = FRAME_STAND;
			if ( dyingFrame > 0 || hurtFrame > HURT_TIME - 0.3f ) {
				cell = FRAME_HURT;
			}
			else if ( attackFrame > 0 ) {
				cell = FRAME_ATTACK;
			}
			else if ( !grounded ) {
				cell = FRAME_JUMP;
			}
			else if ( traj . X != 0 ) {
				cell = FRAME_WALK + ( int ) animFrame;
			}

			Color col = Color . White;
			if ( dyingFrame > 0 ) {
				col = new Color ( 1f, 1f, 1f, dyingFrame / DYING_TIME );
			}

			sprite . Draw ( eightBitTex, new Vector2 ( ( int ) loc . X, ( int ) loc . Y ), new Rectangle ( cell * CELL_W, type * CELL_H, CELL_W, CELL_H ), col, 0f, new Vector2 ( CELL_W / 2, CELL_H ), 1f, face == 1 ? SpriteEffects . None : SpriteEffects . FlipHorizontally, 1f );
		}
	}
}
