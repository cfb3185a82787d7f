/*
 * Drives one character by setting flags in its charKeys rather than moving it directly. Each
 * frame, Update counts frame down, lets a network session decide whether this machine controls the
 * character, runs the type's AICatalog logic, then acts on job. SetJob and FindTarg choose targ.
 * Chase and WalkTo steer and report whether the character is within range. Attack, Strong and Jump
 * press buttons toward targ unless CheckInWay finds another character between. Characters are
 * addressed by index into the array passed in: ID for this one, -1 for no target.
 */
using System;

using IxdaRo.chars;
using Microsoft.Xna.Framework;

namespace IxdaRo.ai
{
	public class AI
	{
		/// <summary>
		/// ID is this character's index into the character arrays, and job selects the case that
		/// Update runs.
		/// </summary>
		public int			job, ID;
		/// <summary>
		/// Reduced by FMan.frameTime on every Update and set by SetJob.
		/// </summary>
		public float		frame;
		/// <summary>
		/// Index of the character being fought; -1 means none, and every helper that uses it
		/// returns early on -1.
		/// </summary>
		public int			targ;

		public int			type;

		/// <summary>
		/// When true, CheckInWay never reports a blocker.
		/// </summary>
		public bool			charger;
		public Vector2		vTarg;
		/// <summary>
		/// Index of the character that WalkTo and JOB_FOLLOW_TARG move toward.
		/// </summary>
		public int			owner;
		public bool			mount;

		public const int JOB_IDLE			= 0;
		public const int JOB_MELEE_CHASE	= 1;
		public const int JOB_STRONG_CHASE	= 2;
		public const int JOB_SHOOT_CHASE	= 3;
		public const int JOB_JUMP_CHASE		= 4;
		public const int JOB_SHOOT_OR_MELEE_CHASE = 5;
		public const int JOB_FOLLOW_TARG	= 6;
		public const int JOB_BERZERKER		= 7;
		public const int JOB_KILL_CENTER	= 8;
		public const int JOB_KILL_MYSELF	= 9;
		public const int JOB_AIR_KILL_CENTER = 10;
		public const int JOB_BE_A_WELNOVO		= 11;
		public const int JOB_BE_A_LACKEY	= 12;

		// Names that the callers give to AI types (AICatalog indices: new AI(type, ID), ai.type)
		// and to jobs (SetJob). Empty is both the type that does nothing and JOB_IDLE.
		public static class Job
		{
			public const int Empty				= 0;
			public const int WelnovoPlayer		= AICatalog.WELNOVO_PLAYER;
			public const int Lackey				= AICatalog.LACKEY;

			// A puppet's own moves: it stands idle and the puppeteer's strings move it
			public const int Boss_Welnovo_Idle1	= JOB_IDLE;
			public const int Boss_Welnovo_Idle2	= JOB_IDLE;
		}

		public AI(int type, int ID)
		{
			this.type = type;
			this.ID = ID;
		}

		/// <summary>
		/// Measures the horizontal gap only. It returns -1 when there is no live target, and -1
		/// passes any "&lt;=" range test, so callers then rely on Attack and Strong returning early
		/// on a missing target.
		/// </summary>
		public float GetTargDist()
		{
			if (targ > -1 && Game1.character[targ].exists)
				return Math.Abs(Game1.character[targ].charUpdate.loc.X - Game1.character[ID].charUpdate.loc.X);
			return -1;
		}

		public void Update(Character[] c)
		{
			frame -= FMan.frameTime;

			if((Game1.netSession.IsHost() || Game1.netSession.IsClient()) )
			{
				// Panic forces idle with frame 1 but does not return, so the ownership checks and
				// the type update below still run.
				if ( Game1.netSession.netGame.IsPanic() )
				{
					job = JOB_IDLE;
					frame = 1;
				}

				// The host leaves characters with clientOwned > 0 to their client. A client acts
				// only for characters it owns, except character 1 while the netLackeyMode debug
				// flag is set. These returns come after the countdown, so frame still runs down
				// for skipped characters.
				if (Game1.netSession.IsHost())
				{
					if ( c[ID].charUpdate.clientOwned > 0 )
						return;
				}
				else if(Game1.netSession.IsClient())
				{
					if (!debug.DebugManager.netLackeyMode || ID != 1)
					{
						if ( c[ID].charUpdate.clientOwned <= 0 )
							return;
					}
				}
			}
			
			// The type's logic receives this AI and runs before the switch reads job, so any
			// change it makes takes effect in the same frame.
			AICatalog.aiType[type].Update(this, c);
			
			// Each case only sets key flags for this frame. JOB_IDLE and JOB_STRONG_CHASE press
			// nothing here.
			switch (job)
			{
				case JOB_MELEE_CHASE:
					if(Chase(c, new Vector2(100, 100)))
						Attack(c, true);
					break;
				case JOB_STRONG_CHASE:
					break;
				case JOB_SHOOT_CHASE:
					if (Chase(c, new Vector2(400, 100)))
						Strong(c, true);
					break;
				case JOB_JUMP_CHASE:
					if (Chase(c, new Vector2(300, 100)))
						Jump(c, true);
					break;
				// The range bands are checked after steering. A target 350 away is still chased,
				// because it is beyond 100, and also gets a strong attack, because it is within
				// 500.
				case JOB_SHOOT_OR_MELEE_CHASE:
					Chase(c, new Vector2(100, 100));
					if (this.GetTargDist() <= 100.0f)
						Attack(c);
					else if (this.GetTargDist() <= 500.0f)
						Strong(c, true);
					break;
				case JOB_FOLLOW_TARG:
					WalkTo(c, new Vector2(60, 20));
					break;
				// Within 300 units, each action has roughly a third of the chance: i below 0.33
				// attacks, below 0.66 uses strong, and anything else jumps.
				case JOB_BERZERKER:
					Chase(c, new Vector2(200, 100));
					if (this.GetTargDist() <= 300.0f)
					{
						float i = Rand.GetRandomFloat(0, 1);

						if (i < 0.33f)
							Attack(c, true);
						else if (i < 0.66f)
							Strong(c, true);
						else
							Jump(c, true);
					}
					break;
				case JOB_KILL_CENTER:
					if (c[ID].charUpdate.state == CharUpdate.State.Grounded)
					{
						if (targ > -1)
						{
							// The map centre is xSize*64*0.5; for example, xSize 40 gives 1280.
							// Face 0 is treated as left and 1 as right, the same mapping
							// JOB_KILL_MYSELF uses when it sets face from keyLeft and keyRight. On
							// the right half, the character must face left, toward the centre,
							// before it fights. Otherwise it presses left to turn.
							if (c[ID].charUpdate.loc.X > (Game1.gameMap.CurMap().xSize * 64 * 0.5f))
							{
								if (c[ID].charUpdate.face == 0)
								{
									// A target behind the character, on the side away from the
									// centre, is jumped over instead of fought.
									if (c[targ].charUpdate.loc.X > c[ID].charUpdate.loc.X)
										c[ID].charKeys.keyJump = true;
									else
									{
										// The combined odds are 1/3 attack, 2/3 × 1/2 = 1/3 strong
										// and 1/3 jump.
										if (Rand.CoinToss(0.33f))
											c[ID].charKeys.keyAttack = true;
										else
										{
											if (Rand.CoinToss(0.5f))
												c[ID].charKeys.keyStrong = true;
											else
												c[ID].charKeys.keyJump = true;
										}
									}
								}
								else
									c[ID].charKeys.keyLeft = true;
							}
							else
							{
								if (c[ID].charUpdate.face == 1)
								{
									if (c[targ].charUpdate.loc.X < c[ID].charUpdate.loc.X)
										c[ID].charKeys.keyJump = true;
									else
									{
										if (Rand.CoinToss(0.33f))
											c[ID].charKeys.keyAttack = true;
										else
										{
											if (Rand.CoinToss(0.5f))
												c[ID].charKeys.keyStrong = true;
											else
												c[ID].charKeys.keyJump = true;
										}
									}
								}
								else
									c[ID].charKeys.keyRight = true;
							}
						}
						else
							targ = FindTarg(c);
					}
					break;
				case JOB_AIR_KILL_CENTER:
					// Grounded characters jump every frame until airborne. Attacks happen only
					// while the fly animation plays and loc.Y is more than the target's Y minus
					// 500.
					if (c[ID].charUpdate.state == CharUpdate.State.Grounded)
						c[ID].charKeys.keyJump = true;

					if (c[ID].charUpdate.state == CharUpdate.State.Airborne)
					{
						if (targ > -1)
						{
							if (c[ID].charAnim.animName == c[ID].GetMeta().fly_anim && c[ID].charUpdate.loc.Y > c[targ].charUpdate.loc.Y - 500)
							{
								// The character faces the target side or presses toward it to
								// turn, then attacks or uses strong at even odds.
								if (c[ID].charUpdate.loc.X > c[targ].charUpdate.loc.X)
								{
									if (c[ID].charUpdate.face == 0)
									{
										if (Rand.CoinToss(0.5f))
											c[ID].charKeys.keyAttack = true;
										else
											c[ID].charKeys.keyStrong = true;
									}
									else
										c[ID].charKeys.keyLeft = true;
								}
								else
								{
									if (c[ID].charUpdate.face == 1)
									{
										if (Rand.CoinToss(0.5f))
											c[ID].charKeys.keyAttack = true;
										else
											c[ID].charKeys.keyStrong = true;
									}
									else
										c[ID].charKeys.keyRight = true;
								}
							}
						}
						else
							targ = FindTarg(c);
					}
					break;
				case JOB_KILL_MYSELF:
					// Steers by character 0's position, not targ. If it faces away from character
					// 0 it presses toward it, otherwise it attacks.
					if (c[0].charUpdate.loc.X < c[ID].charUpdate.loc.X)
					{
						if (c[ID].charUpdate.face == 1)
							c[ID].charKeys.keyLeft = true;
						else
							c[ID].charKeys.keyAttack = true;
					}
					else
					{
						if (c[ID].charUpdate.face == 0)
							c[ID].charKeys.keyRight = true;
						else
							c[ID].charKeys.keyAttack = true;
					}

					// Sets face directly from the key pressed this frame, so the turn counts at
					// once, unless the character is ethereal.
					if (!c[ID].charUpdate.ethereal)
					{
						if (c[ID].charKeys.keyLeft)
							c[ID].charUpdate.face = 0;
						if (c[ID].charKeys.keyRight)
							c[ID].charUpdate.face = 1;
					}

					break;
				case JOB_BE_A_WELNOVO:
					Chase(c, new Vector2(200, 100));
					if (this.GetTargDist() <= 300.0f)
					{
						float i = Rand.GetRandomFloat(0, 1);

						if (i < 0.33f)
							Attack(c, true);
						else if (i < 0.66f)
							Strong(c, true);
						else
							Jump(c, true);
					}

					// While one of the listed hit or air animations plays, rVec gets a random
					// direction with X in [-1,1] and Y in [0,1].
					if (c[ID].charAnim.animName == c[ID].GetMeta().hit_anim || c[ID].charAnim.animName == "jhit" || c[ID].charAnim.animName == "jmid" || c[ID].charAnim.animName == "jfall")
						c[ID].charKeys.rVec = Rand.GetRandomVec2(-1, 1, 0, 1);

					// Health is restored to mhp on every update, so damage taken between updates
					// does not build up.
					c[ID].charUpdate.hp = c[ID].charUpdate.mhp;
					break;
				case JOB_BE_A_LACKEY:
					// ID must be 0 or 1: ID 0 copies character 1, and ID 1 copies character 0.
					int other = 1 - ID;

					// Mimic other characters' basic actions
					if (c[other].charKeys.keyRight)
						c[ID].charKeys.keyRight = true;
					if (c[other].charKeys.keyLeft)
						c[ID].charKeys.keyLeft = true;

					if (c[other].charUpdate.state != CharUpdate.State.Grounded)
					{
						// rVec points at the other character with Y flipped. For example, other at
						// (500,300) and self at (400,400) give (100,-100), flipped to (100,100),
						// normalized to about (0.707,0.707).
						c[ID].charKeys.rVec = c[other].charUpdate.loc - c[ID].charUpdate.loc;
						c[ID].charKeys.rVec.Y = -c[ID].charKeys.rVec.Y;
						c[ID].charKeys.rVec.Normalize();
					}

					break;
			}
		}

		/// <summary>
		/// Reports a blocker for team-0 characters and chargers only when neither exemption
		/// applies; those two, and a missing target, always return false. Otherwise it looks for a
		/// third character strictly between this one and the target on X.
		/// </summary>
		private bool CheckInWay(Character[] c)
		{
			if (c[ID].team == 0)
				return false;

			if (charger)
				return false;
			if (targ < 0)
				return false;
			if (c[targ].exists == false || c[ID].exists == false)
				return false;

			float left;
			float right;
			if (c[ID].charUpdate.loc.X > c[targ].charUpdate.loc.X)
			{
				left = c[targ].charUpdate.loc.X;
				right = c[ID].charUpdate.loc.X;
			}
			else
			{
				right = c[targ].charUpdate.loc.X;
				left = c[ID].charUpdate.loc.X;
			}
			for (int i = 0; i < c.Length; i++)
			{
				// Crows, nekos, the target and this character itself never count as blockers.
				if (c[i].exists && !c[i].GetMeta().isCrow && !c[i].GetMeta().isNeko && i != targ && i != ID)
				{
					if (c[i].charUpdate.loc.X > left && c[i].charUpdate.loc.X < right)
					{
						// A blocker must be level with or above this character, with Y in
						// (selfY-100, selfY].
						if (c[i].charUpdate.loc.Y <= c[ID].charUpdate.loc.Y && c[i].charUpdate.loc.Y > c[ID].charUpdate.loc.Y - 100)
							return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Needs targ set even though it heads for owner's current location, which it copies into
		/// vTarg. It returns true once within dist.X horizontally, and otherwise presses toward the
		/// owner and returns false.
		/// </summary>
		private bool WalkTo(Character[] c, Vector2 dist)
		{
			if (targ < 0)
				return false;
			if (c[ID].exists == false)
				return false;

			vTarg = c[owner].charUpdate.loc;

			Vector2 diff = vTarg - c[ID].charUpdate.loc;

			// Under 150 units away it walks, and under 180 it jogs. Farther than that, neither key
			// is pressed.
			if (Math.Abs(diff.X) < 150)
				c[ID].charKeys.keyWalk = true;
			else if (Math.Abs(diff.X) < 180)
				c[ID].charKeys.keyJog = true;

			if (diff.X > 0)
			{
				if (diff.X > dist.X)
				{
					c[ID].charKeys.keyRight = true;
					// Jumps up a step when the probe 100 ahead at -60 hits collision but the probe
					// at -90 is clear.
					if (Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(100, -60), false, false, true) && !Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(100, -90), false, false, true))
						c[ID].charKeys.keyJump = true;
					// Jumps a gap when there is no ground 96 ahead, but there is ground 192 ahead
					// with space above it.
					if (!Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(96, 20), false, false, true) && Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(192, 20), false, false, true) && !Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(192, 20 - 40), false, false, true))
						c[ID].charKeys.keyJump = true;
				}
				else
					return true;
			}
			else if (diff.X < -dist.X)
			{
				c[ID].charKeys.keyLeft = true;
				if (Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(-100, -60), false, false, true) && !Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(-100, -90), false, false, true))
					c[ID].charKeys.keyJump = true;
				if (!Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(-96, 20), false, false, true) && Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(-192, 20), false, false, true) && !Game1.gameMap.CurMap().TestCol(c[ID].charUpdate.loc + new Vector2(-192, 20 - 40), false, false, true))
					c[ID].charKeys.keyJump = true;
			}
			else
				return true;

			return false;
		}

		/// <summary>
		/// Presses down when the target's Y is greater. It returns true when the horizontal gap is
		/// within dist.X; for example, with dist.X 100, a target 80 to the left gives true and
		/// presses nothing. Otherwise it presses toward the target and returns false.
		/// </summary>
		private bool Chase(Character[] c, Vector2 dist)
		{
			if (targ < 0)
				return false;
			if (c[targ].exists == false || c[ID].exists == false)
				return false;

			Vector2 diff = c[targ].charUpdate.loc - c[ID].charUpdate.loc;

			if (diff.Y > 0)
				c[ID].charKeys.keyDown = true;

			if (diff.X > 0)
			{
				if (diff.X > dist.X)
					c[ID].charKeys.keyRight = true;
				else
					return true;
			}
			else if (diff.X < -dist.X)
				c[ID].charKeys.keyLeft = true;
			else
				return true;

			return false;
		}

		private void Attack(Character[] c)
		{
			Attack(c, false);
		}

		/// <summary>
		/// Acts only when the target's Y is below selfY+500. Facing away from the target first
		/// presses toward it to turn, and attack is pressed either way.
		/// </summary>
		private void Attack(Character[] c, bool lookUp)
		{
			if (targ < 0)
				return;
			if (c[targ].exists == false || c[ID].exists == false)
				return;

			if (CheckInWay(c))
				return;
			if (c[targ].charUpdate.loc.Y < c[ID].charUpdate.loc.Y + 500)
			{
				if (c[targ].charUpdate.loc.X > c[ID].charUpdate.loc.X)
				{
					if (c[ID].charUpdate.face == 0)
						c[ID].charKeys.keyRight = true;
					c[ID].charKeys.keyAttack = true;
				}
				else
				{
					if (c[ID].charUpdate.face == 1)
						c[ID].charKeys.keyLeft = true;
					c[ID].charKeys.keyAttack = true;
				}
			}

			// With lookUp, it also presses up when the target is more than 100 above, meaning its
			// Y is smaller by over 100.
			if (c[ID].charKeys.keyAttack)
			{
				if (lookUp)
				{
					if (c[targ].charUpdate.loc.Y < c[ID].charUpdate.loc.Y - 100)
						c[ID].charKeys.keyUp = true;
				}
			}
		}

		/// <summary>
		/// Works like Attack with keyStrong, and returns whether strong was pressed this call.
		/// </summary>
		private bool Strong(Character[] c, bool lookUp)
		{
			if (targ < 0)
				return false;
			if (c[targ].exists == false || c[ID].exists == false)
				return false;

			if (CheckInWay(c))
				return false;

			if (c[targ].charUpdate.loc.Y < c[ID].charUpdate.loc.Y + 500)
			{
				if (c[targ].charUpdate.loc.X > c[ID].charUpdate.loc.X)
				{
					if (c[ID].charUpdate.face == 0)
						c[ID].charKeys.keyRight = true;
					c[ID].charKeys.keyStrong = true;
				}
				else
				{
					if (c[ID].charUpdate.face == 1)
						c[ID].charKeys.keyLeft = true;
					c[ID].charKeys.keyStrong = true;
				}
			}

			if (c[ID].charKeys.keyStrong)
			{
				if (lookUp)
				{
					if (c[targ].charUpdate.loc.Y < c[ID].charUpdate.loc.Y - 100)
						c[ID].charKeys.keyUp = true;
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Like Strong but with no vertical limit: whenever a target exists and nothing is in the
		/// way, it presses jump toward the target.
		/// </summary>
		private bool Jump(Character[] c, bool lookUp)
		{
			if (targ < 0)
				return false;
			if (c[targ].exists == false || c[ID].exists == false)
				return false;

			if (CheckInWay(c))
				return false;

			if (c[targ].charUpdate.loc.X > c[ID].charUpdate.loc.X)
			{
				if (c[ID].charUpdate.face == 0)
					c[ID].charKeys.keyRight = true;
				c[ID].charKeys.keyJump = true;
			}
			else
			{
				if (c[ID].charUpdate.face == 1)
					c[ID].charKeys.keyLeft = true;
				c[ID].charKeys.keyJump = true;
			}

			if (c[ID].charKeys.keyJump)
			{
				if (lookUp)
				{
					if (c[targ].charUpdate.loc.Y < c[ID].charUpdate.loc.Y - 100)
						c[ID].charKeys.keyUp = true;
				}
				
				return true;
			}

			return false;
		}

		/// <summary>
		/// Sets job and frame first, then adjusts them. Melee, strong, shoot, berzerker and Welnovo
		/// jobs pick a fresh target and fall back to idle if there is none. Jump and shoot-or-melee
		/// chases keep the current targ.
		/// </summary>
		public void SetJob(int job, float frame, Character[] c)
		{
			this.job = job;
			this.frame = frame;

			switch (job)
			{
				case JOB_MELEE_CHASE:
				case JOB_STRONG_CHASE:
				case JOB_SHOOT_CHASE:
				case JOB_BERZERKER:
				case JOB_BE_A_WELNOVO:
					targ = FindTarg(c);
					if (targ == -1)
						this.job = JOB_IDLE;
					break;
				case JOB_JUMP_CHASE:
					break;
				case JOB_SHOOT_OR_MELEE_CHASE:
					break;
				case JOB_FOLLOW_TARG:
					// Picks a point up to 200 units either side of the owner. If there is no
					// collision 10 below it, meaning no ground, the AI idles instead for a random
					// 0.5 to 1.
					vTarg = c[owner].charUpdate.loc + Rand.GetRandomVec2(-200, 200, 0, 0);
					if (!Game1.gameMap.CurMap().TestCol(vTarg + new Vector2(0, 10)))
					{
						this.job = JOB_IDLE;
						this.frame = Rand.GetRandomFloat(0.5f, 1);
					}
					break;
			}
		}

		/// <summary>
		/// Keeps only characters that exist, have hp &gt;= 0, are active, are not this one, are on
		/// another team and are neither neko nor crow. It returns -1 when none qualify.
		/// </summary>
		public int FindTarg(Character[] c)
		{
			int closest = -1;
			int count = 0;

			for (int i = 0; i < c.Length; i++)
			{
				if (c[i].exists && c[i].charUpdate.hp >= 0 && c[i].charUpdate.inactive == false && i != ID)
				{
					if (c[i].team != c[ID].team)
					{
						if (!Game1.charMeta[c[i].charMeta].isNeko && !Game1.charMeta[c[i].charMeta].isCrow)
						{
							if (closest == -1)
							{
								closest = i;
								count = 1;
							}
							else
							{
								count++;
								// Replaces the pick with chance 1/count, which gives every
								// candidate an equal chance. With three candidates, the second
								// wins with 1/2, the third replaces it with 1/3, and each ends at
								// 1/3.
								if (Rand.CoinToss(1/(float)count))
									closest = i;
							}
						}
					}
				}
			}

			return closest;
		}
	}
}
