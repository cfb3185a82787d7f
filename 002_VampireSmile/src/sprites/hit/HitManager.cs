/*
 * Resolves, once per Update call, which active hitter sprites strike which characters, then
 * applies blocking, knockback, damage and hit feedback. Update walks the sprite array and, for
 * each hitter, narrows the candidate characters, runs a hit test chosen by sprite type and rolls a
 * block chance. An unblocked hit either applies a built-in effect for that sprite type or, for
 * type 12, calls DoHit, which switches on the sprite's flags to pick grabs, launches and finishers
 * and returns a base damage. Update then scales that damage by team, difficulty, arcade rules,
 * beads and upgrades, subtracts it, and runs DeathCheck plus HitPuppet or HitJuggernaut for
 * juggernauts. The sprite and character arrays and many Game1 globals are changed in place, so the
 * order of these steps inside one pass matters.
 */
using System;
using Microsoft.Xna.Framework;
using IxdaRo.achievements.cheevos;
using IxdaRo.arcade;
using IxdaRo.audio;
using IxdaRo.chars;
using IxdaRo.debug;
using IxdaRo.director;
using IxdaRo.gameRender;
using IxdaRo.levels;
using IxdaRo.player;
using ScrollManager = global::director.ScrollManager;

namespace IxdaRo.sprites.hit
{
	/// <summary>
	/// Holds no per-instance state beyond constants; every call works on the arrays it is given
	/// plus Game1 globals.
	/// </summary>
	internal class HitManager
	{
		private const float GIANT_SHRUG_THRESH = 80f;

		public void DoGiantDamage(Character c)
		{
		}

		/// <summary>
		/// Uses the sprite's own position and owner index and falls through to the default burst
		/// strength of 0.4 via the three-argument overload.
		/// </summary>
		private void KickBurst(Sprite s, int victim)
		{
			this.KickBurst(s.loc, s.owner, victim);
		}

		/// <summary>
		/// Supplies the default burst strength 0.4 for callers that have only a location and two
		/// character indices.
		/// </summary>
		public void KickBurst(Vector2 loc, int owner, int victim)
		{
			this.KickBurst(loc, owner, victim, 0.4f);
		}

		/// <summary>
		/// Starts a screen burst at loc, converted to screen space, only in single-camera play and
		/// only when the owner or the victim index is 0 or 1. On a network host any hit involving
		/// index 1 is skipped, and on a client any hit involving index 0 is skipped. For example,
		/// owner 0 hitting victim 5 on a host bursts, while owner 1 hitting victim 5 on that host
		/// does not.
		/// </summary>
		public void KickBurst(Vector2 loc, int owner, int victim, float val)
		{
			if (Game1.camMgr.twoPlayers)
			{
				return;
			}
			// A negative owner has no character slot, so no burst is made.
			if (owner < 0)
			{
				return;
			}
			// When both indices are 2 or higher nothing happens; bursts only come from hits where
			// slot 0 or 1 is the attacker or the victim.
			if (owner < 2 || victim < 2)
			{
				if (Game1.netSession.IsHost() && (owner == 1 || victim == 1))
				{
					return;
				}
				if (Game1.netSession.IsClient() && (owner == 0 || victim == 0))
				{
					return;
				}
				// GetScreenLoc maps the world position to the screen so the burst is centred where
				// the hit is drawn.
				QuakeManager.SetBurst(val, ScrollManager.GetScreenLoc(loc, 1f));
			}
		}

		/// <summary>
		/// Main hit pass. For each existing hitter sprite it chooses a character range, filters out
		/// characters that cannot be hit, tests overlap, resolves blocking, and then either applies
		/// block feedback or applies damage and hit effects. Sprites of type 12, 20 and 98 are
		/// removed at the end of their pass whether or not they hit anything. The map argument is
		/// not read here.
		/// </summary>
		public void Update(SpriteManager spriteMan, Sprite[] sprite, Character[] c, IxdaRo.maps.Map map)
		{
			// Shared across all sprites in this call so that several blocks in one frame play the
			// block sound once.
			bool playedBlock = false;
			// Declared once for the whole call; only the default hit-test branch assigns it, and
			// the later MetalLegs check reads whatever it last held.
			CharRect.RectHitType rectHitType = CharRect.RectHitType.None;
			// The NomNom and CrackingSkull arcade levels set nomNom, which is passed into DoHit
			// and suppresses explode, messy and execution finishers further down.
			bool nomNom = false;
			if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade && (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.NomNom || Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.CrackingSkull))
			{
				nomNom = true;
			}
			// In a networked game a panic state skips hit resolution for the whole call, leaving
			// every sprite and character as it was.
			if (Game1.netSession.IsClient() || Game1.netSession.IsHost())
			{
				if (Game1.netSession.netGame.IsPanic())
				{
					return;
				}
			}
			for (int i = 0; i < sprite.Length; i++)
			{
				// Only sprites that both exist and are flagged as hitters take part; setting
				// hitter false elsewhere takes a sprite out of later passes without removing it.
				if (sprite[i].exists && sprite[i].hitter)
				{
					// -1 means no single target was chosen, so the scan below covers every
					// character.
					int target = -1;
					bool biggie = false;
					// The biggie flag is handed to CheckHit for type 12 sprites only; other types
					// pass false.
					if (sprite[i].type == 12)
					{
						biggie = true;
					}
					if (sprite[i].type == 12)
					{
						int flags = sprite[i].flags;
						// For type 12 sprites with these flags, the attack picks just one victim:
						// the overlapping bad guy with the lowest hp. If two bad guys overlap with
						// hp 30 and 12, the one with 12 is chosen; on equal hp the earlier index
						// wins because the comparison is strict.
						if (flags == 11 || flags == 16 || flags == 22 || flags == 25 || flags == 47 || flags == 48 || flags == 49 || flags == 50 || flags == 51 || flags == 74 || flags == 77 || flags == 117 || flags == 123)
						{
							int weakest = -1;
							float weakestHp = -1f;
							for (int j = 0; j < c.Length; j++)
							{
								// Candidates must exist, not be the owner, not be ethereal or
								// warping, not be held by a grabber unless they are Raven, be bad
								// guys, and not be bosses during lichFreakoutMode. Juggernauts
								// qualify only while grounded and either dead or in their
								// vulnerable window.
								if (c[j].exists && sprite[i].owner != j && !c[j].charUpdate.ethereal && c[j].charUpdate.etherealFrame <= 0f && c[j].charUpdate.warpFrame <= 0f && sprite[i].frame > 0f && (c[j].charUpdate.charGrab.grabbedByChar == -1 || c[j].charMeta == CharMeta.Raven) && c[j].team == Character.Team.BadGuys && (!c[j].GetMeta().isBoss || !Game1.gameMap.lichFreakoutMode) && (!c[j].GetMeta().isJuggernaut || (c[j].charUpdate.state == CharUpdate.State.Grounded && (c[j].charUpdate.hp <= 0f || c[j].charUpdate.giantVulnTimer > 0f))))
								{
									// Each spriteDef can report a hit point that differs from
									// sprite.loc, so CheckHit is given that point rather than the
									// raw position.
									Vector2 loc = spriteMan.catalog.spriteDef[sprite[i].type].GetLoc(sprite[i]);
									if (c[j].CheckHit(loc, biggie) != CharRect.RectHitType.None)
									{
										if (weakest == -1)
										{
											weakest = j;
											weakestHp = c[j].charUpdate.hp;
										}
										else if (c[j].charUpdate.hp < weakestHp)
										{
											weakest = j;
											weakestHp = c[j].charUpdate.hp;
										}
									}
								}
							}
							// If no bad guy overlapped, weakest is still -1 and the loop below
							// falls back to testing every character.
							target = weakest;
						}
					}
					int first = 0;
					int last = c.Length;
					// A chosen target shrinks the range to exactly that one index, for example
					// target 7 gives first 7 and last 8.
					if (target > -1)
					{
						first = target;
						last = target + 1;
					}
					for (int k = first; k < last; k++)
					{
						if (c[k].exists)
						{
							CharMeta charMeta = Game1.charMeta[c[k].charMeta];
							// Eligibility filter: shops, guitars, violins, nekos and crows are
							// excluded, as are the owner, inactive, ethereal, warping, grabbed
							// (except Raven), dehealthified and dying characters. A same-team pair
							// passes only when that team is BadGuys. Bad-guy attackers also
							// respect the target's npcHitFrame cooldown, and bosses are skipped
							// during lichFreakoutMode. The sprite's frame must be positive, which
							// is why later code sets frame to -1 to spend a sprite.
							if (!charMeta.isShop && (!charMeta.isGuitar && !charMeta.isViolin) && sprite[i].owner != k && !c[k].charUpdate.inactive && !c[k].charUpdate.ethereal && c[k].charUpdate.etherealFrame <= 0f && c[k].charUpdate.warpFrame <= 0f && sprite[i].frame > 0f && (c[k].charUpdate.charGrab.grabbedByChar == -1 || c[k].charMeta == CharMeta.Raven) && !charMeta.isNeko && !charMeta.isCrow && !c[k].charUpdate.dehealthified && c[k].charUpdate.dyingFrame <= 0f && (c[sprite[i].owner].team != c[k].team || c[sprite[i].owner].team == Character.Team.BadGuys || c[k].team == Character.Team.BadGuys) && (c[sprite[i].owner].team != Character.Team.BadGuys || c[k].charUpdate.npcHitFrame <= 0f) && (!c[k].GetMeta().isBoss || !Game1.gameMap.lichFreakoutMode))
							{
								bool hit = false;
								int spark = CharMeta.SPARKS_BLOOD;
								bool isGiant = charMeta.isGiant;
								bool isJuggernaut = charMeta.isJuggernaut;
								// State, trajectory and facing are snapshotted before any hit code
								// runs; facing is compared again for the hit animation, and
								// HitJuggernaut restores state and trajectory from these copies.
								CharUpdate.State state = c[k].charUpdate.state;
								Vector2 traj = c[k].charUpdate.traj;
								int face = c[k].charUpdate.face;
								// Replaces the blood default with the spark style of the target's
								// meta, so robots and the like get their own hit effect.
								spark = charMeta.GetSpark();
								Vector2 hitLoc = spriteMan.catalog.spriteDef[sprite[i].type].GetLoc(sprite[i]);
								switch (sprite[i].type)
								{
								// Type 20 uses a circle whose radius is the sprite's size,
								// measured from the target's feet position.
								case 20:
								{
									Vector2 delta = c[k].charUpdate.loc - sprite[i].loc;
									if (delta.Length() < sprite[i].size)
									{
										hit = true;
									}
									break;
								}
								// Type 80 uses a fixed 120-unit radius around the sprite.
								case 80:
								{
									Vector2 delta = c[k].charUpdate.loc - sprite[i].loc;
									if (delta.Length() < 120f)
									{
										hit = true;
									}
									break;
								}
								case 82:
									if (c[k].charUpdate.loc.X > sprite[i].loc.X - 140f && c[k].charUpdate.loc.X < sprite[i].loc.X + 140f && c[k].charUpdate.loc.Y < sprite[i].loc.Y + 50f)
									{
										hit = true;
									}
									break;
								// Type 83 tests a slanted column: the horizontal window shifts by
								// 0.12 per unit of height difference, leaning with the sprite's
								// horizontal direction. A target 100 units above a rightward
								// sprite shifts the window by +12, giving X from sprite.X-68 to
								// sprite.X+92, and height is limited to between 500 above and 50
								// below.
								case 83:
								{
									float slant = sprite[i].loc.Y - c[k].charUpdate.loc.Y;
									if (sprite[i].traj.X < 0f)
									{
										slant *= -0.12f;
									}
									else
									{
										slant *= 0.12f;
									}
									if (c[k].charUpdate.loc.X > sprite[i].loc.X - 80f + slant && c[k].charUpdate.loc.X < sprite[i].loc.X + 80f + slant && c[k].charUpdate.loc.Y < sprite[i].loc.Y + 50f && c[k].charUpdate.loc.Y > sprite[i].loc.Y - 500f)
									{
										hit = true;
									}
									break;
								}
								default:
									// Type 12 with flags 86 ignores the biggie hitbox and cannot
									// connect with a target that is already burning; DoHit sets
									// fire on hit, so repeated hits are held off until fire runs
									// out.
									if (sprite[i].type == 12 && sprite[i].flags == 86)
									{
										rectHitType = c[k].CheckHit(hitLoc, false);
										if (c[k].charUpdate.fire > 0f)
										{
											rectHitType = CharRect.RectHitType.None;
										}
									}
									else
									{
										rectHitType = c[k].CheckHit(hitLoc, biggie);
									}
									if (rectHitType != CharRect.RectHitType.None)
									{
										hit = true;
									}
									// Type 12 sprites that miss get a second test at the midpoint
									// between the owner's body, raised 30 units, and the sprite.
									// An owner at (0,0) and sprite at (100,-10) gives a test point
									// of (50,-20), which catches targets standing between the
									// attacker and the weapon tip.
									if (!hit && sprite[i].type == 12)
									{
										rectHitType = c[k].CheckHit((c[sprite[i].owner].charUpdate.loc + new Vector2(0f, -30f) + sprite[i].loc) / 2f, true);
										// With flags 42, owner special 3 and cloudCharge above 1,
										// a third test reaches 80 units ahead in the sprite's
										// travel direction, so a charged swing has longer reach.
										if (rectHitType == CharRect.RectHitType.None && sprite[i].flags == 42 && c[sprite[i].owner].GetMeta().special == 3 && c[sprite[i].owner].charUpdate.cloudCharge > 1f)
										{
											rectHitType = c[k].CheckHit(sprite[i].loc + new Vector2((sprite[i].traj.X > 0f) ? 80f : -80f, 0f), true);
										}
										if (rectHitType != CharRect.RectHitType.None)
										{
											hit = true;
										}
									}
									break;
								}
								if (hit)
								{
									// A hit on the metal legs region shows full sparks instead of
									// the target's usual spark style.
									if (rectHitType == CharRect.RectHitType.MetalLegs && spark != CharMeta.SPARKS_FULL)
									{
										spark = CharMeta.SPARKS_FULL;
									}
									bool blocked = false;
									// Blocking is only considered for blocker metas that are
									// holding a block while grounded; all other targets go
									// straight to the unblocked path unless the breaker rule below
									// applies.
									if (charMeta.isBlocker && c[k].charUpdate.block != CharUpdate.Block.NoBlock && c[k].charUpdate.state == CharUpdate.State.Grounded)
									{
										// The base chance comes from the attacker's combo
										// staleness, then difficulty 3 multiplies it by 1.2 and
										// difficulty 4 by 1.5; other difficulties leave it
										// unchanged.
										float blockChance = c[sprite[i].owner].comboProfile.GetStaleness();
										switch (GameSettings.difficulty)
										{
										case 3:
											blockChance *= 1.2f;
											break;
										case 4:
											blockChance *= 1.5f;
											break;
										}
										if (sprite[i].type == 12)
										{
											// Type 12 sprites override the chance by flags. The
											// first group cannot be blocked, others get small
											// fixed chances, and some become unblockable once the
											// target is below a quarter of max hp. For example hp
											// 20 of mhp 100 is below 25, so chance 0.
											switch (sprite[i].flags)
											{
											case 2:
											case 9:
											case 11:
											case 19:
											case 22:
											case 23:
											case 47:
											case 48:
											case 49:
											case 50:
											case 51:
											case 67:
											case 68:
											case 74:
											case 77:
											case 84:
											case 86:
											case 117:
											case 118:
											case 123:
												blockChance = 0f;
												break;
											case 3:
											case 4:
											case 18:
											case 52:
											case 135:
												blockChance = 0.1f;
												break;
											case 53:
											case 54:
											case 69:
												blockChance = 0.05f;
												break;
											case 7:
											case 41:
											case 90:
											case 93:
											case 127:
												blockChance = 0.1f;
												if (c[k].charUpdate.hp < c[k].charUpdate.mhp / 4f)
												{
													blockChance = 0f;
												}
												break;
											case 16:
											case 25:
											case 42:
											case 91:
												if (c[k].charUpdate.hp < c[k].charUpdate.mhp / 4f)
												{
													blockChance = 0f;
												}
												// Flags 91 keeps a 0.1 chance even at low hp,
												// because this assignment comes after the low-hp
												// check.
												if (sprite[i].flags == 91)
												{
													blockChance = 0.1f;
												}
												// A special 3 owner with more than 0.5 cloudCharge
												// makes these flags unblockable, overriding the
												// values set just above.
												if (c[sprite[i].owner].GetMeta().special == 3 && c[sprite[i].owner].charUpdate.cloudCharge > 0.5f)
												{
													blockChance = 0f;
												}
												break;
											case 89:
												blockChance /= 2f;
												break;
											case 94:
												blockChance = 0.01f;
												break;
											case 119:
											case 120:
											case 121:
												// Targets still marked drippy cannot block flags
												// 119, 120 and 121.
												if (c[k].charUpdate.drippy > 0f)
												{
													blockChance = 0f;
												}
												break;
											}
										}
										else if (sprite[i].type == 11)
										{
											blockChance = 0.5f;
										}
										else if (sprite[i].type == 21 || sprite[i].type == 101)
										{
											blockChance = 0.8f;
										}
										// Instakill arcade levels divide whatever chance was
										// reached by 5, for example 0.1 becomes 0.02.
										if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade && Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.Instakill)
										{
											blockChance /= 5f;
										}
										if ((sprite[i].traj.X > 0f && c[k].charUpdate.face == 1) || (sprite[i].traj.X < 0f && c[k].charUpdate.face == 0))
										{
											blockChance = 0f;
										}
										// An AllBlock stance replaces the chance with a random 0.7
										// to 1.0 for any flags outside the listed grab-style set,
										// still zero when facing the wrong way.
										if (c[k].charUpdate.block == CharUpdate.Block.AllBlock)
										{
											int blockFlags = sprite[i].flags;
											if (blockFlags != 11 && blockFlags != 22 && blockFlags != 47 && blockFlags != 48 && blockFlags != 49 && blockFlags != 50 && blockFlags != 51 && blockFlags != 74 && blockFlags != 77 && blockFlags != 117 && blockFlags != 118 && blockFlags != 123)
											{
												if ((sprite[i].traj.X > 0f && c[k].charUpdate.face == 1) || (sprite[i].traj.X < 0f && c[k].charUpdate.face == 0))
												{
													blockChance = 0f;
												}
												else
												{
													blockChance = Rand.GetRandomFloat(0.7f, 1f);
												}
											}
										}
										// Giants inside their vulnerable window cannot block.
										if (blockChance > 0f && isGiant && c[k].charUpdate.giantVulnTimer > 0f)
										{
											blockChance = 0f;
										}
										// The attacker's EyeBead cuts the chance by 10 percent;
										// only slots 0 and 1 are checked because bead lookups are
										// indexed by those owners.
										if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.EyeBead))
										{
											blockChance *= 0.9f;
										}
										if (Rand.CoinToss(blockChance))
										{
											blocked = true;
										}
										// A target already below zero hp cannot block, even if the
										// roll succeeded.
										if (c[k].charUpdate.hp < 0f)
										{
											blocked = false;
										}
									}
									// Unblocked or blocked, most targets turn to face the incoming
									// sprite; juggernauts, boxes and type 12 flags 117 and 118
									// keep their facing.
									if (!isJuggernaut && !charMeta.isBox && (sprite[i].type != 12 || (sprite[i].flags != 117 && sprite[i].flags != 118)))
									{
										if (sprite[i].traj.X > 0f)
										{
											c[k].charUpdate.face = 0;
										}
										else
										{
											c[k].charUpdate.face = 1;
										}
									}
									// A hypno target struck by flags 118 on the ground becomes
									// vulnerable for 3 and plays its big hit, turned to face the
									// attacker.
									if (charMeta.ishypno && sprite[i].flags == 118 && c[k].charUpdate.state == CharUpdate.State.Grounded)
									{
										c[k].charUpdate.giantVulnTimer = 3f;
										c[k].charAnim.SetAnim("bighit", c[k].charUpdate);
										c[k].charUpdate.face = 1 - c[sprite[i].owner].charUpdate.face;
									}
									// Breakers block everything except flags 53, 54, 69 and a
									// charged special 3 swing with flags 42. While forceFrame is
									// running, any attack across the forceX line is also blocked,
									// whichever side the attacker is on.
									if (charMeta.isBreaker)
									{
										if (sprite[i].type == 12 && (sprite[i].flags == 53 || sprite[i].flags == 69 || sprite[i].flags == 54 || (sprite[i].flags == 42 && c[sprite[i].owner].GetMeta().special == 3 && c[sprite[i].owner].charUpdate.cloudCharge > 0.5f)))
										{
											blocked = false;
										}
										else
										{
											blocked = true;
										}
										if (Game1.gameMap.forceFrame > 0f)
										{
											if (c[sprite[i].owner].charUpdate.loc.X > Game1.gameMap.forceX && c[k].charUpdate.loc.X < Game1.gameMap.forceX)
											{
												blocked = true;
											}
											if (c[sprite[i].owner].charUpdate.loc.X < Game1.gameMap.forceX && c[k].charUpdate.loc.X > Game1.gameMap.forceX)
											{
												blocked = true;
											}
										}
									}
									if (blocked)
									{
										if (!playedBlock)
										{
											Sound.PlaySnd(Sound.Category.FX, "block");
											playedBlock = true;
										}
										// Each loop adds two sparks, one slow and one fast, so a
										// normal block makes 20 spark sprites and a type 37 block
										// makes 6.
										int sparkCount = 10;
										if (sprite[i].type == 37)
										{
											sparkCount = 3;
										}
										for (int l = 0; l < sparkCount; l++)
										{
											spriteMan.AddSprite((int)SpriteManager.Index.Spark, hitLoc, Rand.GetRandomVec2(-200f, 200f, -200f, 200f), 1f, (int)Sprite.Color.White, 0);
											spriteMan.AddSprite((int)SpriteManager.Index.Spark, hitLoc, Rand.GetRandomVec2(-1200f, 1200f, -1200f, 1200f), 1f, (int)Sprite.Color.White, 0);
										}
										// Breakers skip the block animation and turn, so only
										// their sparks and sound show the block.
										if (!charMeta.isBreaker)
										{
											c[k].charAnim.SetAnim(charMeta.block_anim, c[k].charUpdate, true);
											if (sprite[i].traj.X > 0f)
											{
												c[k].charUpdate.face = 0;
											}
											else
											{
												c[k].charUpdate.face = 1;
											}
										}
										if (sprite[i].type == 12)
										{
											// A blocked type 12 attack pushes its owner back 300
											// units opposite to the sprite's direction.
											c[sprite[i].owner].charUpdate.traj.X = ((sprite[i].traj.X > 0f) ? -300f : 300f);
										}
										// Blocked projectiles are spent: frame -1 fails the
										// positive-frame check so later characters skip them,
										// types 80 and 82 stop being hitters, and 91 and 94 are
										// removed outright.
										switch (sprite[i].type)
										{
										case 11:
										case 21:
										case 23:
										case 24:
										case 37:
										case 101:
											sprite[i].frame = -1f;
											break;
										case 80:
											sprite[i].frame = 0.5f;
											sprite[i].hitter = false;
											break;
										case 82:
											sprite[i].hitter = false;
											break;
										case 91:
										case 94:
											sprite[i].exists = false;
											break;
										}
									}
									else
									{
										// Read before any animation change below, so later checks
										// can tell whether the target was already in its dying
										// animation when struck.
										bool wasDying = c[k].charAnim.animName == charMeta.dying_anim;
										c[k].charUpdate.lastHitBy = sprite[i].owner;
										if (c[k].team == Character.Team.BadGuys)
										{
											c[k].charUpdate.npcHitFrame = 0.5f;
										}
										if (sprite[i].type != 12 || (sprite[i].flags != 118 && sprite[i].flags != 127))
										{
											// Default knockback is 300 times the sprite's
											// horizontal direction; flags 118 and 127 leave the
											// target's motion alone.
											c[k].charUpdate.traj.X = sprite[i].traj.X * 300f;
										}
										float damage = 5f;
										bool scratched = false;
										bool noDamage = false;
										// A good-guy target that can scratch and is pushing the
										// right stick past 0.4 tries a warp dodge. On success the
										// hit becomes a scratch with a fixed damage set by
										// difficulty further down.
										if (c[k].team == Character.Team.GoodGuys)
										{
											if (c[k].charUpdate.GetCanScratch() && c[k].charKeys.rVec.Length() > 0.4f && c[k].charUpdate.charGrab.grabbedByChar <= 0)
											{
												int warp = c[k].charUpdate.TryWarp(c[k]);
												if (warp > 0)
												{
													c[k].charUpdate.SetScratch();
													scratched = true;
													spark = CharMeta.SPARKS_FULL;
													// Warp result 1 uses a longer slow and aims the
													// burst along the warp vector; other positive
													// results use the target's trajectory, flattened
													// when grounded. Both bursts are placed 2500 units
													// along that direction from the screen centre.
													if (warp == 1)
													{
														TrySlow(c, sprite[i].owner, k, 0.05f);
														if (!Game1.camMgr.twoPlayers)
														{
															Vector2 burstDir = c[k].charUpdate.warpVec;
															burstDir.Normalize();
															QuakeManager.SetBurst(0.05f, burstDir * 2500f + ScrollManager.screenSize / 2f);
														}
													}
													else
													{
														TrySlow(c, sprite[i].owner, k, 0.01f);
														if (!Game1.camMgr.twoPlayers)
														{
															Vector2 burstDir = c[k].charUpdate.traj;
															burstDir.Normalize();
															if (c[k].charUpdate.state == CharUpdate.State.Grounded)
															{
																burstDir.Y = 0f;
															}
															QuakeManager.SetBurst(0.05f, burstDir * 2500f + ScrollManager.screenSize / 2f);
														}
													}
												}
											}
										}
										else if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
										{
											// On Aerials arcade levels grounded bad guys take no
											// damage and show no sparks, so only airborne enemies
											// can be hurt.
											Level.ArcadeSpecial arcadeSpecial = Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial;
											if (arcadeSpecial == Level.ArcadeSpecial.Aerials && c[k].charUpdate.state == CharUpdate.State.Grounded)
											{
												noDamage = true;
												spark = CharMeta.SPARKS_NULL;
											}
										}
										// Area types 20, 80, 82 and 83 deal 40 base damage and
										// launch the target upward at 700; a target already below
										// zero hp explodes and becomes ethereal.
										if (sprite[i].type == 20 || sprite[i].type == 80 || sprite[i].type == 82 || sprite[i].type == 83)
										{
											damage = 40f;
											c[k].charUpdate.state = CharUpdate.State.Airborne;
											c[k].charAnim.SetAnim("jhit", c[k].charUpdate, true);
											c[k].charUpdate.airJuggleFrame = 0f;
											c[k].charUpdate.traj = c[k].charUpdate.loc - new Vector2(0f, 30f) - sprite[i].loc;
											c[k].charUpdate.traj.Normalize();
											c[k].charUpdate.traj.X = c[k].charUpdate.traj.X * 100f;
											c[k].charUpdate.traj.Y = -700f;
											c[k].charUpdate.traj.X = 0f;
											if (c[k].charUpdate.hp < 0f)
											{
												c[k].charAnim.SetAnim("explode", c[k].charUpdate, true);
												c[k].charUpdate.ethereal = true;
											}
											// Type 80 stops being a hitter after its first victim
											// and plays its bomb feedback; type 82 also stops
											// hitting, while type 83 keeps hitting further
											// targets.
											if (sprite[i].type == 80)
											{
												TrySlow(c, sprite[i].owner, k, 0.02f);
												sprite[i].frame = 0.5f;
												sprite[i].hitter = false;
												Sound.PlaySnd(Sound.Category.FX, "zbomb");
												Sound.PlaySnd(Sound.Category.FX, "bass");
												QuakeManager.SetBright(0.5f);
											}
											if (sprite[i].type == 82)
											{
												TrySlow(c, sprite[i].owner, k, 0.02f);
												sprite[i].hitter = false;
												QuakeManager.SetBright(0.5f);
											}
											if (sprite[i].type == 83)
											{
												TrySlow(c, sprite[i].owner, k, 0.02f);
												QuakeManager.SetBright(0.5f);
											}
										}
										// Types 23 and 24 are spent on contact and juggle the
										// target upward. The horizontal push follows the direction
										// from the sprite to a point 30 above the target's feet: a
										// target 50 units right at the same height gives (50,-30),
										// normalised to about (0.86,-0.51), so traj becomes
										// (86,-700).
										if (sprite[i].type == 24 || sprite[i].type == 23)
										{
											sprite[i].frame = -1f;
											c[k].charAnim.SetAnim("jhit", c[k].charUpdate, true);
											c[k].charUpdate.airJuggleFrame = 0f;
											c[k].charUpdate.state = CharUpdate.State.Airborne;
											c[k].charUpdate.traj = c[k].charUpdate.loc - new Vector2(0f, 30f) - sprite[i].loc;
											c[k].charUpdate.traj.Normalize();
											c[k].charUpdate.traj.X = c[k].charUpdate.traj.X * 100f;
											c[k].charUpdate.traj.Y = -700f;
										}
										// Types 91 and 94 use the same direction rule with a wider
										// push of 200 and a small 200 hop.
										if (sprite[i].type == 91 || sprite[i].type == 94)
										{
											sprite[i].frame = -1f;
											Sound.PlaySnd(Sound.Category.FX, "hit");
											Sound.PlaySnd(Sound.Category.FX, "bass");
											TrySlow(c, sprite[i].owner, k, 0.01f);
											c[k].charAnim.SetAnim("jhit", c[k].charUpdate, true);
											c[k].charUpdate.airJuggleFrame = 0f;
											c[k].charUpdate.state = CharUpdate.State.Airborne;
											c[k].charUpdate.traj = c[k].charUpdate.loc - new Vector2(0f, 30f) - sprite[i].loc;
											c[k].charUpdate.traj.Normalize();
											c[k].charUpdate.traj.X = c[k].charUpdate.traj.X * 200f;
											c[k].charUpdate.traj.Y = -200f;
										}
										if (sprite[i].type == 96)
										{
											sprite[i].frame = -1f;
											Sound.PlaySnd(Sound.Category.FX, "hit");
											Sound.PlaySnd(Sound.Category.FX, "slash1");
											spriteMan.MakeSquirt(sprite[i].loc, sprite[i].traj * -0.001f, spark, k);
											TrySlow(c, sprite[i].owner, k, 0.01f);
											c[k].charAnim.SetAnim("jhit", c[k].charUpdate, true);
											c[k].charUpdate.airJuggleFrame = 0f;
											c[k].charUpdate.state = CharUpdate.State.Airborne;
											c[k].charUpdate.traj = c[k].charUpdate.loc - new Vector2(0f, 30f) - sprite[i].loc;
											c[k].charUpdate.traj.Normalize();
											c[k].charUpdate.traj.X = c[k].charUpdate.traj.X * 200f;
											c[k].charUpdate.traj.Y = -200f;
										}
										// These thrown objects bounce off the target: their flags
										// reset, horizontal speed is reversed and cut to 5 to 10
										// percent, they are popped upward and stop being hitters.
										// The target is juggled and takes 20 base damage.
										if (sprite[i].type == 44 || sprite[i].type == 45 || sprite[i].type == 53 || sprite[i].type == 52)
										{
											sprite[i].flags = 0;
											sprite[i].traj.X = sprite[i].traj.X * Rand.GetRandomFloat(-0.05f, -0.1f);
											sprite[i].traj.Y = Rand.GetRandomFloat(-400f, -200f);
											QuakeManager.SetQuake(0.2f);
											sprite[i].hitter = false;
											c[k].charAnim.SetAnim("jhit", c[k].charUpdate, true);
											c[k].charUpdate.airJuggleFrame = 0f;
											c[k].charUpdate.state = CharUpdate.State.Airborne;
											c[k].charUpdate.traj = c[k].charUpdate.loc - new Vector2(0f, 30f) - sprite[i].loc;
											c[k].charUpdate.traj.Normalize();
											c[k].charUpdate.traj.X = c[k].charUpdate.traj.X * 100f;
											c[k].charUpdate.traj.Y = -700f;
											TrySlow(c, sprite[i].owner, k, 0.02f);
											spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 1f);
											Sound.PlaySnd(Sound.Category.FX, "hit");
											if (spark != CharMeta.SPARKS_FULL)
											{
												Sound.PlaySnd(Sound.Category.FX, "crunch");
											}
											spriteMan.MakeSplatter(sprite[i].loc, sprite[i].rotation, 5, charMeta.GetSpark(), k);
											damage = 20f;
										}
										// Bullet-like types 11, 21, 37, 98 and 101 share one path;
										// each sprite is spent at the end of it.
										if (sprite[i].type == 11 || sprite[i].type == 21 || sprite[i].type == 37 || sprite[i].type == 98 || sprite[i].type == 101)
										{
											// A type 37 hit on a target already spinning keeps it
											// in the air: horizontal speed is clamped to ±1000,
											// and if it is dead and has an explode animation it
											// bursts apart.
											if (sprite[i].type == 37 && c[k].charAnim.animName == "spinhit")
											{
												c[k].charUpdate.airJuggleFrame = 0f;
												if (Rand.CoinToss(0.5f))
												{
													spriteMan.MakeSquirt(new Vector2(c[k].charUpdate.loc.X, sprite[i].loc.Y), sprite[i].traj * -0.001f, spark, k);
												}
												if (c[k].charUpdate.traj.X > 1000f)
												{
													c[k].charUpdate.traj.X = 1000f;
												}
												if (c[k].charUpdate.traj.X < -1000f)
												{
													c[k].charUpdate.traj.X = -1000f;
												}
												if (c[k].charUpdate.hp < 0f && !nomNom && c[k].charAnim.CheckAnim("explode") > -1)
												{
													c[k].charUpdate.state = CharUpdate.State.Airborne;
													c[k].charUpdate.traj.X = sprite[i].traj.X;
													if (c[k].charUpdate.traj.X > 1000f)
													{
														c[k].charUpdate.traj.X = 1000f;
													}
													if (c[k].charUpdate.traj.X < -1000f)
													{
														c[k].charUpdate.traj.X = -1000f;
													}
													c[k].charUpdate.traj.Y = -100f;
													c[k].charAnim.SetAnim("explode", c[k].charUpdate, true);
													c[k].charUpdate.ethereal = true;
													c[k].charAnim.frame = 1.99f;
												}
											}
											else
											{
												// Any other bullet sets knockback to 5 percent of
												// the sprite's speed, and the blood squirt is placed
												// at the target's X and the bullet's height. That
												// point is moved to at least 20 units above the
												// feet, with up to 30 more at random; giants use the
												// bullet's X, types 21 and 101 use the bullet
												// position, and 101 makes no squirt.
												c[k].charUpdate.traj.X = sprite[i].traj.X * 0.05f;
												Vector2 squirtLoc = new Vector2(c[k].charUpdate.loc.X, sprite[i].loc.Y);
												if (isGiant)
												{
													squirtLoc.X = sprite[i].loc.X;
												}
												if (squirtLoc.Y > c[k].charUpdate.loc.Y - 20f)
												{
													squirtLoc.Y = c[k].charUpdate.loc.Y - 20f - Rand.GetRandomFloat(0f, 30f);
												}
												if (sprite[i].type == 21 || sprite[i].type == 101)
												{
													squirtLoc = sprite[i].loc;
												}
												if (sprite[i].type != 101)
												{
													spriteMan.MakeSquirt(squirtLoc, sprite[i].traj * -0.001f, spark, k);
													if (Rand.CoinToss(0.3f))
													{
														spriteMan.MakeSquirt(squirtLoc + sprite[i].traj * 0.02f, sprite[i].traj * 0.004f, spark, k);
													}
												}
												switch (sprite[i].type)
												{
												case 37:
													damage = 0.5f;
													break;
												case 11:
													damage = 0.5f;
													break;
												case 98:
													damage = 1f;
													break;
												case 101:
													damage = 0.3f;
													break;
												default:
													damage = 5f;
													break;
												}
												if (!isJuggernaut && !c[k].GetMeta().isBoss && (Rand.CoinToss(0.2f) || sprite[i].type == 21 || c[k].charUpdate.face != face))
												{
													c[k].charAnim.SetAnim("hit", c[k].charUpdate, true);
												}
												// Dead grounded targets may switch to a gun death
												// animation, each with a 10 percent roll, so the
												// second roll can replace the first. A target that
												// was already in its dying animation always gets one
												// of the two at even odds.
												if (sprite[i].type != 98 && c[k].charUpdate.hp < 0f)
												{
													if (c[k].charUpdate.state != CharUpdate.State.Airborne)
													{
														if (Rand.CoinToss(0.1f))
														{
															c[k].charAnim.SetAnim("gunkill", c[k].charUpdate);
														}
														if (Rand.CoinToss(0.1f))
														{
															c[k].charAnim.SetAnim("gunkill2", c[k].charUpdate);
														}
													}
													if (wasDying)
													{
														if (Rand.CoinToss(0.5f))
														{
															c[k].charAnim.SetAnim("gunkill", c[k].charUpdate);
														}
														else
														{
															c[k].charAnim.SetAnim("gunkill2", c[k].charUpdate);
														}
													}
												}
												// Airborne targets are held in a short juggle at a
												// point pushed 1 percent of the bullet speed ahead.
												// They explode when a type 37 bullet finds them
												// dead, or when hp drops below minus half of max hp,
												// for example below -50 with mhp 100.
												if (c[k].charUpdate.state == CharUpdate.State.Airborne)
												{
													if (!isJuggernaut)
													{
														c[k].charAnim.SetAnim("jmid", c[k].charUpdate, true);
														c[k].charUpdate.airJuggleFrame = 0.15f;
														c[k].charUpdate.airJuggleVec = c[k].charUpdate.loc + sprite[i].traj * 0.01f;
														if (!nomNom && sprite[i].type != 98 && (sprite[i].type == 37 && c[k].charUpdate.hp < 0f || c[k].charUpdate.hp < c[k].charUpdate.mhp / -2f))
														{
															if (sprite[i].type == 37)
															{
																c[k].charUpdate.airJuggleFrame = 0f;
																if (sprite[i].traj.X > 0f)
																{
																	c[k].charUpdate.traj.X = 1000f;
																}
																if (sprite[i].traj.X < 0f)
																{
																	c[k].charUpdate.traj.X = -1000f;
																}
																c[k].charUpdate.floating = false;
															}
															c[k].charAnim.SetAnim("explode", c[k].charUpdate, true);
															c[k].charUpdate.ethereal = true;
															c[k].charAnim.frame = 1.99f;
														}
													}
												}
												else if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade && Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.Instakill && c[k].charUpdate.hp < 0f && c[k].charAnim.CheckAnim("explode") > -1)
												{
													c[k].charUpdate.state = CharUpdate.State.Airborne;
													c[k].charUpdate.traj.X = sprite[i].traj.X;
													if (c[k].charUpdate.traj.X > 500f)
													{
														c[k].charUpdate.traj.X = 500f;
													}
													if (c[k].charUpdate.traj.X < -500f)
													{
														c[k].charUpdate.traj.X = -500f;
													}
													c[k].charUpdate.traj.Y = -100f;
													c[k].charAnim.SetAnim("explode", c[k].charUpdate, true);
													c[k].charUpdate.ethereal = true;
													c[k].charAnim.frame = 1.99f;
												}
											}
											// One hit in five throws 10 extra sparks back along
											// the bullet's path from the target's X.
											if (Rand.CoinToss(0.2f))
											{
												Vector2 shardLoc = new Vector2(c[k].charUpdate.loc.X, sprite[i].loc.Y);
												for (int m = 0; m < 10; m++)
												{
													spriteMan.AddSprite((int)SpriteManager.Index.Spark, shardLoc, -sprite[i].traj * 0.2f + Rand.GetRandomVec2(-400f, 400f, -400f, 400f), 0f, (int)Sprite.Color.White, 0);
												}
											}
											sprite[i].frame = -1f;
											if (sprite[i].type == 98)
											{
												// Type 98 also stops its gib, identified by its
												// flags value.
												spriteMan.StopGib(sprite[i].flags);
											}
										}
										else if (sprite[i].type == 12)
										{
											// Type 12 attacks get their effect and base damage
											// from DoHit, starting from the default 5.
											damage = this.DoHit(sprite, i, c, k, isJuggernaut, damage, spriteMan, spark, state, wasDying, nomNom);
										}
										if (c[sprite[i].owner].team == c[k].team)
										{
											damage /= 4f;
										}
										// The attacker's meta damage multiplier applies to every
										// hit from here on.
										damage *= Game1.charMeta[c[sprite[i].owner].charMeta].damage;
										if (c[sprite[i].owner].team == Character.Team.GoodGuys && DebugManager.instakill)
										{
											damage *= 10f;
										}
										// Damage to good guys is scaled by difficulty from 0.1 at
										// level 0 to 3 at level 5, cut to a fifth in the demo
										// modes and raised by half with two players. Difficulty 3
										// with two players turns 10 into 10 × 1.4 × 1.5 = 21.
										if (c[k].team == Character.Team.GoodGuys)
										{
											int difficulty = GameSettings.difficulty;
											switch (difficulty)
											{
											case 0:
												damage *= 0.1f;
												break;
											case 1:
												damage *= 0.5f;
												break;
											case 2:
												damage *= 1f;
												break;
											case 3:
												damage *= 1.4f;
												break;
											case 4:
												damage *= 2f;
												break;
											case 5:
												damage *= 3f;
												break;
											}
											if (GameState.paxDemoMode || GameState.longDemoMode)
											{
												damage *= 0.2f;
											}
											if (Game1.GetPlayers() == 2)
											{
												damage *= 1.5f;
											}
											if (k < 2)
											{
												Game1.rumbleManager.SetRumble(k, 0.5f);
											}
										}
										else if (Game1.netSession.IsClient() && sprite[i].owner == 1)
										{
											// On a client, bad guys hit by the sprite owned by
											// slot 1 are marked as client-owned.
											c[k].charUpdate.clientOwned = 1f;
										}
										if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
										{
											Level.ArcadeSpecial arcadeSpecial = Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial;
											// Instakill multiplies good-on-bad damage by 10 and
											// any other pairing by 5.
											if (arcadeSpecial == Level.ArcadeSpecial.Instakill)
											{
												if (c[k].team == Character.Team.BadGuys && c[sprite[i].owner].team == Character.Team.GoodGuys)
												{
													damage *= 10f;
												}
												else
												{
													damage *= 5f;
												}
											}
										}
										// A successful scratch replaces all damage so far with a
										// small fixed value per difficulty; difficulty values
										// outside 0 to 5 keep the computed damage.
										if (scratched)
										{
											int difficulty = GameSettings.difficulty;
											switch (difficulty)
											{
											case 0:
												damage = 0f;
												break;
											case 1:
												damage = 1f;
												break;
											case 2:
												damage = 2f;
												break;
											case 3:
												damage = 3f;
												break;
											case 4:
											case 5:
												damage = 5f;
												break;
											}
										}
										// Attacker beads for slots 0 and 1 stack as multipliers.
										// WineBead scales with missing hp: mhp 100 and hp 40 gives
										// 60/100 × 0.5 + 1 = 1.3. MathBead adds 0.1 percent per
										// combo hit, so combo 250 gives 1.25.
										if (sprite[i].owner < 2)
										{
											if (Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.HacksawBead))
											{
												damage *= 1.1f;
											}
											if (c[k].GetMeta().isRobot && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.RobotBead))
											{
												damage *= 1.2f;
											}
											if (c[k].GetMeta().isZombie && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.CrossBead))
											{
												damage *= 1.8f;
											}
											if (Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.WineBead))
											{
												damage *= (c[sprite[i].owner].charUpdate.mhp - c[sprite[i].owner].charUpdate.hp) / c[sprite[i].owner].charUpdate.mhp * 0.5f + 1f;
											}
											if (Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.MathBead))
											{
												damage *= 1f + Game1.gamePlayerMgr.gamePlayer[sprite[i].owner].comboCount / 1000f;
											}
											// BatBead trims damage by 10 percent and heals the
											// attacker 10 percent of the trimmed value, capped at
											// max hp. A 20-damage hit becomes 18 and heals 1.8,
											// using the value before the target beads and upgrades
											// below.
											if (Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BatBead))
											{
												damage *= 0.9f;
												c[sprite[i].owner].charUpdate.hp += damage * 0.1f;
												if (c[sprite[i].owner].charUpdate.hp > c[sprite[i].owner].charUpdate.mhp)
												{
													c[sprite[i].owner].charUpdate.hp = c[sprite[i].owner].charUpdate.mhp;
												}
											}
											if (Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.SquidBead) && sprite[i].type == 12)
											{
												int squidFlags = sprite[i].flags;
												if (squidFlags == 11 || squidFlags == 22 || squidFlags == 47 || squidFlags == 48 || squidFlags == 49 || squidFlags == 50 || squidFlags == 51 || squidFlags == 74 || squidFlags == 93 || squidFlags == 123)
												{
													damage *= 2f;
												}
											}
											int gunType = sprite[i].type;
											if (gunType == 11 || gunType == 21 || gunType == 37)
											{
												if (Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.GunBead))
												{
													damage *= 1.2f;
												}
											}
										}
										// Beads worn by a target in slot 0 or 1 apply next.
										// CrownBead raises damage by 10 percent and subtracts that
										// amount from the attacker's hp as well.
										if (k < 2)
										{
											if (Game1.beadMgr.beads[k].HasBead(InvCatalog.InvItemName.CrownBead))
											{
												damage *= 1.1f;
												c[sprite[i].owner].charUpdate.hp -= damage;
											}
											if (Game1.beadMgr.beads[k].HasBead(InvCatalog.InvItemName.BoneBead) && sprite[i].type == 12)
											{
												int boneFlags = sprite[i].flags;
												if (boneFlags == 0 || boneFlags == 1 || boneFlags == 3 || boneFlags == 42 || boneFlags == 62 || boneFlags == 84)
												{
													damage *= 0.8f;
												}
											}
											if (Game1.beadMgr.beads[k].HasBead(InvCatalog.InvItemName.RocketBead))
											{
												int rocketType = sprite[i].type;
												if (rocketType == 20 || rocketType == 23 || rocketType == 24)
												{
													damage *= 0.8f;
												}
											}
											if (Game1.beadMgr.beads[k].HasBead(InvCatalog.InvItemName.ShieldBead))
											{
												damage *= 0.9f;
											}
											if (Game1.beadMgr.beads[k].HasBead(InvCatalog.InvItemName.IceBead) && sprite[i].type == 12 && sprite[i].flags == 86)
											{
												damage *= 0.7f;
											}
										}
										// noDamage is applied after every multiplier so Aerials
										// levels zero out the final value.
										if (noDamage)
										{
											damage = 0f;
										}
										if (sprite[i].owner > -1 && sprite[i].owner < 2)
										{
											// The owner's upgrade multiplier is applied last,
											// after noDamage, so it cannot undo a zeroed hit.
											damage *= Game1.gamePlayerMgr.GetUpgradeDamage(sprite[i]);
										}
										c[k].charUpdate.hp -= damage;
										// Being hit clears the target's cloud charge.
										c[k].charUpdate.cloudCharge = 0f;
										// An active attacker player is credited with the damage,
										// or with 0 when the hit drops the target to zero or
										// below. When the owner index is past the player list, a
										// target in slot 0 or 1 adds the damage to its own tally
										// instead.
										if (sprite[i].owner < Game1.gamePlayerMgr.gamePlayer.Length)
										{
											if (Game1.gamePlayerMgr.gamePlayer[sprite[i].owner].active)
											{
												if (c[k].charUpdate.hp > 0f)
												{
													Game1.gamePlayerMgr.gamePlayer[sprite[i].owner].DoHit(damage);
												}
												else
												{
													Game1.gamePlayerMgr.gamePlayer[sprite[i].owner].DoHit(0f);
												}
											}
										}
										else if (k < 2)
										{
											Game1.gamePlayerMgr.gamePlayer[k].damage += damage;
										}
										// Checked right after hp changes so a killing blow to a
										// good guy can end the game on this same hit.
										this.DeathCheck(c, k);
										// A locked target that dies plays its locked death with
										// slowdown, flash, quake, splash and a bits award.
										if (c[k].charUpdate.locked && c[k].charUpdate.hp < 0f)
										{
											c[k].charAnim.SetAnim(c[k].GetMeta().lockdie_anim, c[k].charUpdate);
											this.TrySlow(c, sprite[i].owner, k, 0.03f);
											Sound.PlaySnd(Sound.Category.FX, "bass");
											QuakeManager.SetBright(0.4f);
											QuakeManager.SetQuake(0.5f);
											spriteMan.MakeHitSplash(sprite[i].loc, default(Vector2), 1f);
											Game1.killManager.doBits(1f);
										}
										// Juggernauts get their special reaction after damage,
										// using the state and trajectory snapshotted before the
										// hit so HitJuggernaut can put them back.
										if (charMeta.isJuggernaut)
										{
											if (charMeta.isPuppet)
											{
												this.HitPuppet(state, traj, c, damage, k, sprite, i, spriteMan);
											}
											else
											{
												this.HitJuggernaut(state, traj, c, damage, k, sprite, i, spriteMan);
											}
										}
									}
								}
							}
						}
					}
					// Types 12, 20 and 98 last for a single pass: they are removed here whether
					// they hit, were blocked or missed.
					if (sprite[i].type == 12 || sprite[i].type == 20 || sprite[i].type == 98)
					{
						sprite[i].exists = false;
					}
					if (sprite[i].type == 12)
					{
						int flags = sprite[i].flags;
						// Flags 19, 3 and 42 use up the owner's cloud charge once their pass ends.
						if (flags == 19 || flags == 3 || flags == 42)
						{
							c[sprite[i].owner].charUpdate.cloudCharge = 0f;
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the effect of a type 12 hit on character n and returns its base damage. hVal
		/// enters as Update's default 5 and is replaced by most cases, set to 0 by grabs and left
		/// as is by cases that do not assign it. giant receives the target's isJuggernaut flag and
		/// stops launches and hit animations, while pState is the target's state before the hit. An
		/// ethereal target or an attacker that is itself held returns 0 at once.
		/// </summary>
		private float DoHit(Sprite[] sprite, int i, Character[] c, int n, bool giant, float hVal, SpriteManager spriteMan, int sparks, CharUpdate.State pState, bool dying, bool nomnom)
		{
			if (c[n].charUpdate.ethereal)
			{
				return 0f;
			}
			if (c[sprite[i].owner].charUpdate.charGrab.grabbedByChar > -1)
			{
				return 0f;
			}
			// firstExe is a one-shot switch: the first type 12 hit on a bad guy after it is set
			// drops that bad guy to 0 hp and clears it.
			if (Game1.gameMap.firstExe)
			{
				if (c[n].team == Character.Team.BadGuys)
				{
					c[n].charUpdate.hp = 0f;
					Game1.gameMap.firstExe = false;
				}
			}
			CharMeta charMeta = Game1.charMeta[c[n].charMeta];
			int flags = sprite[i].flags;
			switch (flags)
			{
			// Grab flags share one pattern: the target is marked as held by the attacker's ID,
			// copies the attacker's lastSpecial and smoke timer, records its own position as the
			// grab anchor, and the attacker is marked as grabbing. The grab animation is picked
			// from the flags value and needs to exist, the target has to be grounded and free, and
			// the attacker must not already be holding someone.
			case 64:
			case 65:
			case 126:
			case 128:
			case 129:
			{
				hVal = 0f;
				string grabAnim;
				switch (flags)
				{
				case 64:
					grabAnim = "wardengrabbed";
					break;
				case 65:
					grabAnim = "zgrabbed";
					break;
				case 126:
					grabAnim = "chefgrabbed";
					break;
				case 128:
					grabAnim = "marachopped";
					break;
				default:
					grabAnim = "hypnostabbed";
					break;
				}
				if (c[n].charAnim.CheckAnim(grabAnim) > -1 && c[n].charUpdate.state == CharUpdate.State.Grounded && c[n].charUpdate.charGrab.grabbedByChar < 0 && !c[sprite[i].owner].charUpdate.charGrab.grabbing)
				{
					c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
					c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
					c[n].charUpdate.lastSpecial = c[sprite[i].owner].charUpdate.lastSpecial;
					c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
					c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
					c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
					c[n].charAnim.SetAnim(grabAnim, c[n].charUpdate);
					// An airborne attacker is pulled to the ground onto the target's position so
					// both play the grab from the same spot.
					if (c[sprite[i].owner].charUpdate.state == CharUpdate.State.Airborne)
					{
						c[sprite[i].owner].charUpdate.state = CharUpdate.State.Grounded;
						c[sprite[i].owner].charUpdate.loc = c[n].charUpdate.loc;
					}
					Sound.PlaySnd(Sound.Category.FX, "hit");
					ScrollManager.zoom += 0.1f;
					QuakeManager.SetQuake(0.2f);
					QuakeManager.SetBright(0.2f);
					if (sprite[i].traj.X > 0f)
					{
						c[n].charUpdate.face = 0;
					}
					else
					{
						c[n].charUpdate.face = 1;
					}
				}
				break;
			}
			// Flags 82 needs an airborne target and flags 108 takes any state; both move the
			// target onto the attacker and put both on the ground before the grab starts.
			case 82:
			case 108:
			{
				hVal = 0f;
				string grabAnim = (flags == 82) ? "slavgrabbed" : "puppetgrabbed";
				if (c[n].charAnim.CheckAnim(grabAnim) > -1 && (flags != 82 || c[n].charUpdate.state == CharUpdate.State.Airborne) && c[n].charUpdate.charGrab.grabbedByChar < 0 && !c[sprite[i].owner].charUpdate.charGrab.grabbing)
				{
					c[n].charUpdate.loc = c[sprite[i].owner].charUpdate.loc;
					c[n].charUpdate.state = c[sprite[i].owner].charUpdate.state = CharUpdate.State.Grounded;
					c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
					c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
					c[n].charUpdate.lastSpecial = c[sprite[i].owner].charUpdate.lastSpecial;
					c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
					c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
					c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
					c[n].charAnim.SetAnim(grabAnim, c[n].charUpdate);
					Sound.PlaySnd(Sound.Category.FX, "hit");
					ScrollManager.zoom += 0.1f;
					QuakeManager.SetQuake(0.2f);
					QuakeManager.SetBright(0.2f);
					if (sprite[i].traj.X > 0f)
					{
						c[n].charUpdate.face = 0;
					}
					else
					{
						c[n].charUpdate.face = 1;
					}
				}
				break;
			}
			// GetGrabbable receives true only for flags 117. A grab clears the target's giant
			// vulnerability and shrug damage so the next giant cycle starts from zero.
			case 11:
			case 117:
				hVal = 0f;
				if (c[n].GetGrabbable(sprite[i].flags == 117) && !c[sprite[i].owner].charUpdate.charGrab.grabbing)
				{
					c[n].charUpdate.giantVulnTimer = 0f;
					c[n].charUpdate.giantShrugDamage = 0f;
					bool walled = false;
					// The wall test probes collision 35 units on the attacker's facing side, face
					// 0 probing left and face 1 probing right, at 20 and 75 units above the
					// target's feet; both points need to be solid.
					if (c[n].charAnim.CheckAnim(c[n].GetMeta().yukiwalled_anim) > -1)
					{
						if (c[sprite[i].owner].charUpdate.face == 0)
						{
							if (Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(-35f, -20f)) && Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(-35f, -75f)))
							{
								walled = true;
							}
						}
						else if (c[sprite[i].owner].charUpdate.face == 1 && Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(35f, -20f)) && Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(35f, -75f)))
						{
							walled = true;
						}
					}
					c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
					// When Raven is taken while already held, the previous grabber lets go and is
					// turned into an inactive, ethereal corpse facing away.
					if (c[n].charMeta == CharMeta.Raven && c[n].charUpdate.charGrab.grabbedByChar > -1)
					{
						int grabber = c[n].charUpdate.charGrab.grabbedByChar;
						c[grabber].charUpdate.charGrab.grabbing = false;
						c[grabber].charAnim.SetAnim("blastcorpse", c[grabber].charUpdate);
						c[grabber].charUpdate.ethereal = true;
						c[grabber].charUpdate.inactive = true;
						c[grabber].charUpdate.face = 1 - c[n].charUpdate.face;
						c[grabber].charUpdate.dyingFrame = 1.9f;
					}
					c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
					// Unlike the cases above, lastSpecial is taken from the attacker's render
					// machine rather than its own lastSpecial.
					c[n].charUpdate.lastSpecial = c[sprite[i].owner].charRender.machine;
					c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
					c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
					c[sprite[i].owner].charUpdate.StainWeapon(sparks);
					c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
					// Airborne targets are held in the air, get their double jump back and are
					// popped up by 400; grounded targets play the ground grab, or the air version
					// on nomNom levels.
					if (c[n].charUpdate.state == CharUpdate.State.Airborne)
					{
						c[n].charAnim.SetAnim(charMeta.jkatgrabbed_anim, c[n].charUpdate, true);
						c[n].charUpdate.canDoubleJump = true;
						TrySlow(c, sprite[i].owner, n, 0.01f);
						c[n].charUpdate.airJuggleFrame = 0f;
						c[n].charUpdate.traj.Y = -400f;
					}
					else
					{
						// Read before SetAnim below replaces the animation, so it still reflects
						// whether the target was lying in its landing pose.
						bool landed = c[n].charAnim.animName == charMeta.hitland_anim;
						if (nomnom)
						{
							c[n].charAnim.SetAnim(charMeta.jkatgrabbed_anim, c[n].charUpdate, true);
						}
						else
						{
							c[n].charAnim.SetAnim(charMeta.katgrabbed_anim, c[n].charUpdate, true);
						}
						// Below a quarter of max hp a walled target plays the wall finisher and a
						// landed one the slam; otherwise the normal grab plays.
						if (c[n].charUpdate.hp < c[n].charUpdate.mhp / 4f)
						{
							if (walled)
							{
								c[n].charUpdate.state = CharUpdate.State.Grounded;
								c[n].charAnim.SetAnim(c[n].GetMeta().yukiwalled_anim, c[n].charUpdate, true);
							}
							else if (sprite[i].flags == 77 || landed)
							{
								c[n].charUpdate.state = CharUpdate.State.Grounded;
								c[n].charAnim.SetAnim(c[n].GetMeta().vampslammed_anim, c[n].charUpdate, true);
							}
						}
						if (c[sprite[i].owner].charUpdate.state == CharUpdate.State.Airborne)
						{
							c[sprite[i].owner].charUpdate.state = CharUpdate.State.Grounded;
							c[sprite[i].owner].charUpdate.loc = c[n].charUpdate.loc;
						}
					}
					Sound.PlaySnd(Sound.Category.FX, "hit");
					Sound.PlaySnd(Sound.Category.FX, "slash1");
					ScrollManager.zoom += 0.1f;
					QuakeManager.SetQuake(0.2f);
					QuakeManager.SetBright(0.2f);
					if (sprite[i].traj.X > 0f)
					{
						c[n].charUpdate.face = 0;
					}
					else
					{
						c[n].charUpdate.face = 1;
					}
				}
				break;
			// Flags 47 to 51 are the dish grab family with the same grab pattern, wall test and
			// giant reset as above, using the dish animations for both air and ground.
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
				hVal = 0f;
				if (c[n].GetGrabbable() && !c[sprite[i].owner].charUpdate.charGrab.grabbing)
				{
					c[n].charUpdate.giantVulnTimer = 0f;
					c[n].charUpdate.giantShrugDamage = 0f;
					bool walled = false;
					if (c[n].charAnim.CheckAnim(c[n].GetMeta().dishwalled_anim) > -1)
					{
						if (c[sprite[i].owner].charUpdate.face == 0)
						{
							if (Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(-35f, -20f)) && Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(-35f, -75f)))
							{
								walled = true;
							}
						}
						else if (c[sprite[i].owner].charUpdate.face == 1 && Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(35f, -20f)) && Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(35f, -75f)))
						{
							walled = true;
						}
					}
					c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
					c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
					c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
					c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
					c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
					// A slam needs the target in its landing pose and a dishslammed animation;
					// flags 50 prefers the ground-messy variant when that animation exists.
					bool slammed = c[n].charAnim.animName == charMeta.hitland_anim && c[n].charAnim.CheckAnim(charMeta.dishslammed_anim) > -1;
					bool groundMessy = false;
					if (slammed && sprite[i].flags == 50 && c[n].charAnim.CheckAnim("dishhgmessy") > -1)
					{
						groundMessy = true;
						slammed = false;
					}
					if (c[n].charUpdate.state == CharUpdate.State.Airborne)
					{
						c[n].charAnim.SetAnim(charMeta.dishgrabbed_anim, c[n].charUpdate, true);
						c[n].charUpdate.canDoubleJump = true;
						c[n].charUpdate.airJuggleFrame = 0f;
						c[n].charUpdate.traj.Y = -400f;
					}
					else
					{
						c[n].charAnim.SetAnim(charMeta.dishgrabbed_anim, c[n].charUpdate, true);
						if (c[sprite[i].owner].charUpdate.state == CharUpdate.State.Airborne)
						{
							c[sprite[i].owner].charUpdate.state = CharUpdate.State.Grounded;
							c[sprite[i].owner].charUpdate.loc = c[n].charUpdate.loc;
						}
					}
					Sound.PlaySnd(Sound.Category.FX, "hit");
					ScrollManager.zoom += 0.1f;
					QuakeManager.SetQuake(0.2f);
					QuakeManager.SetBright(0.2f);
					if (sprite[i].traj.X > 0f)
					{
						c[n].charUpdate.face = 0;
					}
					else
					{
						c[n].charUpdate.face = 1;
					}
					// Grounded targets below a quarter of max hp get a finisher: wall, slam, or a
					// per-flags messy animation, the last suppressed on nomNom levels.
					if (c[n].charUpdate.state == CharUpdate.State.Grounded && c[n].charUpdate.hp < c[n].charUpdate.mhp / 4f)
					{
						if (walled)
						{
							c[n].charUpdate.state = CharUpdate.State.Grounded;
							c[n].charAnim.SetAnim(c[n].GetMeta().dishwalled_anim, c[n].charUpdate, true);
						}
						else if (sprite[i].flags == 77 || slammed)
						{
							c[n].charUpdate.state = CharUpdate.State.Grounded;
							c[n].charAnim.SetAnim(c[n].GetMeta().dishslammed_anim, c[n].charUpdate, true);
						}
						else if (!nomnom)
						{
							switch (sprite[i].flags)
							{
							case 47:
								c[n].charAnim.SetAnim("dishkatmessy", c[n].charUpdate, true);
								break;
							case 48:
								c[n].charAnim.SetAnim("dishcmessy", c[n].charUpdate, true);
								break;
							case 49:
								c[n].charAnim.SetAnim("dishsmessy", c[n].charUpdate, true);
								break;
							case 50:
								if (groundMessy)
								{
									c[n].charAnim.SetAnim("dishhgmessy", c[n].charUpdate, true);
								}
								else
								{
									c[n].charAnim.SetAnim("dishhmessy", c[n].charUpdate, true);
								}
								break;
							case 51:
								c[n].charAnim.SetAnim("dishtmessy", c[n].charUpdate, true);
								break;
							}
						}
					}
				}
				break;
			// Flags 74 only grabs a grounded target below a quarter of max hp with a cgrabbed
			// animation; hVal is not changed here, so Update's default 5 is returned either way.
			case 74:
				if (c[n].charUpdate.state == CharUpdate.State.Grounded && c[n].charUpdate.hp < c[n].charUpdate.mhp / 4f && !nomnom && c[n].charAnim.CheckAnim("cgrabbed") > -1)
				{
					c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
					c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
					c[n].charUpdate.lastSpecial = c[sprite[i].owner].charRender.machine;
					c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
					c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
					c[sprite[i].owner].charUpdate.StainWeapon(sparks);
					c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
					c[n].charAnim.SetAnim("cgrabbed", c[n].charUpdate, true);
					Sound.PlaySnd(Sound.Category.FX, "hit");
					Sound.PlaySnd(Sound.Category.FX, "slash1");
					ScrollManager.zoom += 0.1f;
					QuakeManager.SetQuake(0.2f);
					QuakeManager.SetBright(0.2f);
					if (sprite[i].traj.X > 0f)
					{
						c[n].charUpdate.face = 0;
					}
					else
					{
						c[n].charUpdate.face = 1;
					}
				}
				break;
			// Flags 22, 77 and 123 repeat the cat grab flow with the kam animations. Flags 77 goes
			// straight to the slam at low hp, and flags 123 picks one of three claw finishers at
			// random.
			case 22:
			case 77:
			case 123:
				hVal = 0f;
				if (c[n].GetGrabbable() && !c[sprite[i].owner].charUpdate.charGrab.grabbing)
				{
					c[n].charUpdate.giantVulnTimer = 0f;
					c[n].charUpdate.giantShrugDamage = 0f;
					bool walled = false;
					if (c[n].charAnim.CheckAnim(c[n].GetMeta().yukiwalled_anim) > -1)
					{
						if (c[sprite[i].owner].charUpdate.face == 0)
						{
							if (Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(-35f, -20f)) && Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(-35f, -75f)))
							{
								walled = true;
							}
						}
						else if (c[sprite[i].owner].charUpdate.face == 1 && Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(35f, -20f)) && Game1.gameMap.CurMap().TestCol(c[n].charUpdate.loc + new Vector2(35f, -75f)))
						{
							walled = true;
						}
					}
					c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
					c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
					c[n].charUpdate.lastSpecial = c[sprite[i].owner].charRender.machine;
					c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
					c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
					c[sprite[i].owner].charUpdate.StainWeapon(sparks);
					c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
					if (c[n].charUpdate.state == CharUpdate.State.Airborne)
					{
						c[n].charAnim.SetAnim(charMeta.jkamgrabbed_anim, c[n].charUpdate, true);
						c[n].charUpdate.canDoubleJump = true;
						TrySlow(c, sprite[i].owner, n, 0.01f);
						c[n].charUpdate.airJuggleFrame = 0f;
						c[n].charUpdate.traj.Y = -400f;
					}
					else
					{
						bool landed = c[n].charAnim.animName == charMeta.hitland_anim;
						if (nomnom)
						{
							c[n].charAnim.SetAnim(charMeta.jkamgrabbed_anim, c[n].charUpdate, true);
						}
						else
						{
							c[n].charAnim.SetAnim(charMeta.kamgrabbed_anim, c[n].charUpdate, true);
						}
						if (c[n].charUpdate.hp < c[n].charUpdate.mhp / 4f)
						{
							if (walled)
							{
								c[n].charUpdate.state = CharUpdate.State.Grounded;
								c[n].charAnim.SetAnim(c[n].GetMeta().yukiwalled_anim, c[n].charUpdate, true);
							}
							else if (sprite[i].flags == 77 || landed)
							{
								c[n].charUpdate.state = CharUpdate.State.Grounded;
								c[n].charAnim.SetAnim(c[n].GetMeta().vampslammed_anim, c[n].charUpdate, true);
							}
							else if (sprite[i].flags == 123)
							{
								switch (Rand.GetRandomInt(0, 3))
								{
								case 0:
									c[n].charAnim.SetAnim("clawdestroyed", c[n].charUpdate, true);
									break;
								case 1:
									c[n].charAnim.SetAnim("clawdecapped", c[n].charUpdate, true);
									break;
								case 2:
									c[n].charAnim.SetAnim("clawarmed", c[n].charUpdate, true);
									break;
								}
							}
						}
						if (c[sprite[i].owner].charUpdate.state == CharUpdate.State.Airborne)
						{
							c[sprite[i].owner].charUpdate.state = CharUpdate.State.Grounded;
							c[sprite[i].owner].charUpdate.loc = c[n].charUpdate.loc;
						}
					}
					Sound.PlaySnd(Sound.Category.FX, "hit");
					Sound.PlaySnd(Sound.Category.FX, "slash1");
					ScrollManager.zoom += 0.1f;
					QuakeManager.SetQuake(0.2f);
					QuakeManager.SetBright(0.2f);
					if (sprite[i].traj.X > 0f)
					{
						c[n].charUpdate.face = 0;
					}
					else
					{
						c[n].charUpdate.face = 1;
					}
				}
				break;
			// Saw flags need a grounded, sawable target. A target that can saw back enters a duel
			// with its count reset; anything else plays a saw kill and is counted as killed
			// immediately.
			case 16:
			case 25:
				hVal = 0f;
				if (c[n].GetSawable() && !c[sprite[i].owner].charUpdate.charGrab.grabbing && c[n].charUpdate.state == CharUpdate.State.Grounded)
				{
					c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
					c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
					c[n].charUpdate.lastSpecial = c[sprite[i].owner].charRender.machine;
					c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
					c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
					c[sprite[i].owner].charUpdate.StainChainsaw(sparks);
					c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
					if (c[n].GetMeta().isSawer)
					{
						c[n].charAnim.SetAnim("dueled", c[n].charUpdate);
						c[n].charUpdate.charGrab.duelCount = 0;
						Sound.PlaySnd(Sound.Category.FX, "circusaw");
					}
					else
					{
						c[n].charAnim.SetAnim((flags == 16) ? "sawkill" : "sawkill2", c[n].charUpdate);
						Game1.killManager.DoKill(n);
					}
					c[n].charRender.melee = c[sprite[i].owner].charRender.melee;
					ScrollManager.zoom += 0.1f;
					QuakeManager.SetBright(0.2f);
				}
				break;
			// Flags 24 only affects grounded targets, launching them away from the attack at 400
			// sideways for 10 damage; airborne targets take 0.
			case 24:
				if (c[n].charUpdate.state == CharUpdate.State.Grounded)
				{
					if (!giant)
					{
						c[n].charAnim.SetAnim("jhit", c[n].charUpdate);
						c[n].charUpdate.state = CharUpdate.State.Airborne;
						c[n].charUpdate.traj.Y = Rand.GetRandomFloat(-600f, -400f);
						if (sprite[i].traj.X > 0f)
						{
							c[n].charUpdate.traj.X = 400f;
							c[n].charUpdate.face = 0;
						}
						else
						{
							c[n].charUpdate.traj.X = -400f;
							c[n].charUpdate.face = 1;
						}
					}
					hVal = 10f;
					TrySlow(c, sprite[i].owner, n, 0.02f);
					spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 1f);
					Sound.PlaySnd(Sound.Category.FX, "hit");
					if (sparks != CharMeta.SPARKS_FULL)
					{
						Sound.PlaySnd(Sound.Category.FX, "crunch");
					}
				}
				else
				{
					hVal = 0f;
				}
				break;
			// Melee group: a flinch, a spark sprite chosen by spark style, and a blood stain on
			// the attacker's chainsaw for flags 23 and 68 or on its weapon for the rest. The inner
			// switch then sets launch and damage per flags, and every path ends with a random
			// slash sound.
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 23:
			case 42:
			case 67:
			case 68:
			case 84:
			case 135:
				if (!giant)
				{
					c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
				}
				if (sparks != CharMeta.SPARKS_NULL)
				{
					spriteMan.AddSprite((sparks == CharMeta.SPARKS_FULL) ? 22 : 4, sprite[i].loc, sprite[i].scaling, sprite[i].rotation, sprite[i].face, 0);
					int stainFlags = sprite[i].flags;
					if (stainFlags == 23 || stainFlags == 68)
					{
						c[sprite[i].owner].charUpdate.StainChainsaw(sparks);
					}
					else
					{
						c[sprite[i].owner].charUpdate.StainWeapon(sparks);
					}
					c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
				}
				if (Game1.gameMap.nekoToasty && sprite[i].owner < 2)
				{
					int toastyFlags = sprite[i].flags;
					if (toastyFlags == 2 || toastyFlags == 23 || toastyFlags == 67)
					{
						Game1.gameMap.PopUpNekoToasty();
					}
				}
				switch (sprite[i].flags)
				{
				// Flags 0 and 1 keep an airborne target up with a small pop. When attacker and
				// target were both airborne, both hang at their midpoint, the attacker 50 units
				// back and the target 40 forward: owner (0,0), target (100,0), face 1 gives owner
				// X 0 and target X 90.
				case 0:
				case 1:
					if (c[n].charUpdate.state == CharUpdate.State.Airborne)
					{
						c[n].charAnim.SetAnim("jhit", c[n].charUpdate);
						c[n].charUpdate.state = CharUpdate.State.Airborne;
						c[n].charUpdate.traj.Y = -150f;
						c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
						if (!giant && pState == CharUpdate.State.Airborne && c[sprite[i].owner].charUpdate.state == CharUpdate.State.Airborne)
						{
							Vector2 juggleVec = (c[sprite[i].owner].charUpdate.loc + c[n].charUpdate.loc) / 2f;
							c[n].charUpdate.airJuggleVec = juggleVec;
							c[sprite[i].owner].charUpdate.airJuggleVec = juggleVec;
							if (c[sprite[i].owner].charUpdate.face == 1)
							{
								c[sprite[i].owner].charUpdate.airJuggleVec.X = c[sprite[i].owner].charUpdate.airJuggleVec.X - 50f;
								c[n].charUpdate.airJuggleVec.X = c[n].charUpdate.airJuggleVec.X + 40f;
							}
							else
							{
								c[sprite[i].owner].charUpdate.airJuggleVec.X = c[sprite[i].owner].charUpdate.airJuggleVec.X + 50f;
								c[n].charUpdate.airJuggleVec.X = c[n].charUpdate.airJuggleVec.X - 40f;
							}
							c[n].charUpdate.airJuggleFrame = 0.25f;
							c[sprite[i].owner].charUpdate.airJuggleFrame = 0.25f;
						}
					}
					else if (c[sprite[i].owner].charUpdate.state == CharUpdate.State.Airborne && giant)
					{
						c[sprite[i].owner].charUpdate.airJuggleFrame = 0.25f;
						c[sprite[i].owner].charUpdate.airJuggleVec = c[sprite[i].owner].charUpdate.loc;
					}
					break;
				// Flags 2 launches hard at -900 for 20 damage and clears both juggle holds so the
				// target flies free.
				case 2:
					if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BellBead))
					{
						Sound.PlaySnd(Sound.Category.FX, "cowbell");
					}
					if (!giant)
					{
						c[n].charAnim.SetAnim("jhit", c[n].charUpdate);
						c[n].charUpdate.state = CharUpdate.State.Airborne;
						c[n].charUpdate.traj.Y = -900f;
						c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
					}
					this.KickBurst(sprite[i], n);
					c[n].charUpdate.airJuggleFrame = 0f;
					c[sprite[i].owner].charUpdate.airJuggleFrame = 0f;
					hVal = 20f;
					break;
				// Flags 23 and 68 launch hardest at -1300 for 25 damage, with bits, contrast,
				// quake and a 10-unit scroll jolt.
				case 23:
				case 68:
					if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BellBead))
					{
						Sound.PlaySnd(Sound.Category.FX, "cowbell");
					}
					if (!giant)
					{
						c[n].charAnim.SetAnim("jhit", c[n].charUpdate);
						c[n].charUpdate.state = CharUpdate.State.Airborne;
						c[n].charUpdate.traj.Y = -1300f;
						c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
					}
					hVal = 25f;
					Game1.killManager.doBits(0.5f);
					Sound.PlaySnd(Sound.Category.FX, "hit");
					if (sparks != CharMeta.SPARKS_FULL)
					{
						Sound.PlaySnd(Sound.Category.FX, "chunk");
					}
					TrySlow(c, sprite[i].owner, n, 0.01f);
					this.KickBurst(sprite[i], n);
					QuakeManager.SetContrast(0.2f);
					QuakeManager.SetQuake(0.6f);
					ScrollManager.scroll.Y = ScrollManager.scroll.Y + 10f;
					break;
				// Flags 4 and 42 spin the target, keeping an airborne one level and doubling its
				// horizontal speed. A special 3 owner adds 20 damage per unit of cloud charge with
				// effects stacking at 0.5, 1 and 3: charge 1.5 adds 30, making 50.
				case 4:
				case 42:
					if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BellBead))
					{
						Sound.PlaySnd(Sound.Category.FX, "cowbell");
					}
					if (!giant)
					{
						c[n].charAnim.SetAnim("jmid", c[n].charUpdate);
						c[n].charAnim.SetAnim("spinhit", c[n].charUpdate);
						if (c[n].charUpdate.state == CharUpdate.State.Airborne)
						{
							c[n].charUpdate.traj.Y = 0f;
							c[n].charUpdate.traj.X = c[n].charUpdate.traj.X * 2f;
						}
						else
						{
							c[n].charUpdate.state = CharUpdate.State.Airborne;
							c[n].charUpdate.traj.Y = -300f;
							c[n].charUpdate.traj.X = c[n].charUpdate.traj.X * 2f;
						}
					}
					this.KickBurst(sprite[i], n);
					spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]) * 0.25f, 1f);
					c[n].charUpdate.airJuggleFrame = 0f;
					hVal = 20f;
					Sound.PlaySnd(Sound.Category.FX, "hit");
					if (sparks != CharMeta.SPARKS_FULL)
					{
						Sound.PlaySnd(Sound.Category.FX, "chunk");
					}
					if (c[sprite[i].owner].GetMeta().special == 3)
					{
						if (c[sprite[i].owner].charUpdate.cloudCharge > 0f)
						{
							float charge = c[sprite[i].owner].charUpdate.cloudCharge;
							hVal += charge * 20f;
							if (charge > 0.5f)
							{
								QuakeManager.SetContrast(0.5f);
								Sound.PlaySnd(Sound.Category.FX, "crush");
							}
							if (charge > 1f)
							{
								QuakeManager.SetContrast(0.75f);
								QuakeManager.SetBright(0.25f);
								Sound.PlaySnd(Sound.Category.FX, "bass");
							}
							if (charge > 3f)
							{
								QuakeManager.SetContrast(1f);
								QuakeManager.SetBright(0.5f);
							}
						}
					}
					else
					{
						TrySlow(c, sprite[i].owner, n, 0.01f);
					}
					break;
				// Flags 3 and 135 spike the target down at 1200. With flags 135, a dead grounded
				// target that has the smash animation is instead splattered in place and counted
				// as killed.
				case 3:
				case 135:
					if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BellBead))
					{
						Sound.PlaySnd(Sound.Category.FX, "cowbell");
					}
					if (!giant)
					{
						bool smashed = false;
						if (c[n].charUpdate.state == CharUpdate.State.Grounded && sprite[i].flags == 135 && c[n].charUpdate.hp < 0f && c[n].charAnim.CheckAnim(c[n].GetMeta().groundsmashsplode_anim) > -1)
						{
							smashed = true;
							c[n].charAnim.SetAnim(c[n].GetMeta().groundsmashsplode_anim, c[n].charUpdate, true);
							c[n].charAnim.frame = 0.99f;
							c[n].charUpdate.traj.X = 0f;
							Game1.killManager.DoKill(n);
							spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 0.5f);
							c[n].charUpdate.state = CharUpdate.State.Grounded;
							c[n].charUpdate.traj = default(Vector2);
						}
						if (!smashed)
						{
							c[n].charAnim.SetAnim("jfall", c[n].charUpdate);
							c[n].charUpdate.state = CharUpdate.State.Airborne;
							c[n].charUpdate.traj.Y = 1200f;
							c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
							c[n].charUpdate.airJuggleFrame = 0f;
						}
					}
					this.KickBurst(sprite[i], n);
					if (c[n].team == Character.Team.GoodGuys)
					{
						c[n].charUpdate.etherealFrame = 1f;
					}
					hVal = 20f;
					break;
				case 84:
					if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BellBead))
					{
						Sound.PlaySnd(Sound.Category.FX, "cowbell");
					}
					if (!giant)
					{
						c[n].charAnim.SetAnim("jhit", c[n].charUpdate);
						c[n].charUpdate.state = CharUpdate.State.Airborne;
						c[n].charUpdate.traj.Y = -1300f;
						c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
					}
					c[n].charUpdate.airJuggleFrame = 0f;
					c[sprite[i].owner].charUpdate.airJuggleFrame = 0f;
					hVal = 20f;
					if (sparks != CharMeta.SPARKS_FULL)
					{
						Sound.PlaySnd(Sound.Category.FX, "chunk");
					}
					TrySlow(c, sprite[i].owner, n, 0.01f);
					this.KickBurst(sprite[i], n);
					QuakeManager.SetContrast(0.2f);
					QuakeManager.SetQuake(0.6f);
					ScrollManager.scroll.Y = ScrollManager.scroll.Y + 10f;
					break;
				case 67:
					if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BellBead))
					{
						Sound.PlaySnd(Sound.Category.FX, "cowbell");
					}
					if (!giant)
					{
						c[n].charAnim.SetAnim("jhit", c[n].charUpdate);
						c[n].charUpdate.state = CharUpdate.State.Airborne;
						c[n].charUpdate.traj.Y = -1200f;
						c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
					}
					this.KickBurst(sprite[i], n);
					c[n].charUpdate.airJuggleFrame = 0f;
					c[sprite[i].owner].charUpdate.airJuggleFrame = 0f;
					hVal = 20f;
					break;
				}
				Sound.PlaySnd(Sound.Category.FX, "slash" + Rand.GetRandomInt(1, 4).ToString());
				break;
			// Flags 18 deals no damage and only pulls an airborne target toward a juggle point 300
			// units below the sprite.
			case 18:
				hVal = 0f;
				if (c[n].charUpdate.state == CharUpdate.State.Airborne && !giant)
				{
					c[n].charUpdate.airJuggleVec = sprite[i].loc + new Vector2(0f, 300f);
					c[n].charUpdate.airJuggleFrame = 0.1f;
					c[n].charAnim.SetAnim("jmid", c[n].charUpdate, true);
				}
				break;
			// Flags 19 and 91 spike downward for 20 damage and break the target's block; owners
			// with special 3, 4 or 5 skip the chainsaw stain.
			case 19:
			case 91:
				if (!giant)
				{
					c[n].charAnim.SetAnim("jfall", c[n].charUpdate);
					c[n].charUpdate.state = CharUpdate.State.Airborne;
					c[n].charUpdate.traj.Y = 1200f;
					c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
					c[n].charUpdate.airJuggleFrame = 0f;
				}
				hVal = 20f;
				spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]) * -1f, 1f);
				TrySlow(c, sprite[i].owner, n, 0.02f);
				c[n].charUpdate.block = CharUpdate.Block.NoBlock;
				c[sprite[i].owner].charUpdate.StainWeapon(sparks);
				Sound.PlaySnd(Sound.Category.FX, "slash" + Rand.GetRandomInt(1, 4).ToString());
				Sound.PlaySnd(Sound.Category.FX, "hit");
				c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
				if (c[sprite[i].owner].GetMeta().special != 4 && c[sprite[i].owner].GetMeta().special != 3 && c[sprite[i].owner].GetMeta().special != 5)
				{
					c[sprite[i].owner].charUpdate.StainChainsaw(sparks);
				}
				// Flags 91 turns into a drain grab when attacker and target were both grounded,
				// the target is at or below a quarter of max hp, has the ssdrained animation, and
				// the attacker is not already holding someone.
				if (pState == CharUpdate.State.Grounded && c[sprite[i].owner].charUpdate.state == CharUpdate.State.Grounded && sprite[i].flags == 91 && !nomnom && c[n].charAnim.CheckAnim("ssdrained") > -1 && c[n].charUpdate.hp <= c[n].charUpdate.mhp / 4f && !c[sprite[i].owner].charUpdate.charGrab.grabbing)
				{
					this.KickBurst(sprite[i], n);
					c[n].charUpdate.state = pState;
					c[n].charAnim.SetAnim("ssdrained", c[n].charUpdate);
					c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
					c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
					c[n].charUpdate.lastSpecial = c[sprite[i].owner].charRender.machine;
					c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
					c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
					c[sprite[i].owner].charUpdate.StainWeapon(sparks);
					c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
					Sound.PlaySnd(Sound.Category.FX, "hit");
					Sound.PlaySnd(Sound.Category.FX, "slash1");
					ScrollManager.zoom += 0.1f;
					QuakeManager.SetQuake(0.2f);
					QuakeManager.SetBright(0.2f);
				}
				break;
			// Flags 20 grinds a grounded target with the groundsawed animation for 1 damage per
			// hit, and a target that drifts more than 80 units from the attacker is pushed back
			// toward it at 300.
			case 20:
				hVal = 1f;
				if (!giant)
				{
					if (c[n].charUpdate.state == CharUpdate.State.Grounded)
					{
						if (c[n].charAnim.animName == charMeta.hitland_anim || c[n].charAnim.animName == "bounce" || c[n].charAnim.animName != "groundsawed")
						{
							c[n].charAnim.SetAnim("groundsawed", c[n].charUpdate, true);
						}
						else if (c[n].charAnim.animName == "groundsawed")
						{
							spriteMan.MakeHitSplash(c[n].charUpdate.loc, default(Vector2), 0.3f);
							if (Rand.CoinToss(0.3f))
							{
								c[n].charAnim.SetAnim("groundsawed", c[n].charUpdate, true);
							}
							this.KickBurst(sprite[i], n);
						}
						else
						{
							c[n].charAnim.SetAnim(charMeta.hit_anim, c[n].charUpdate, true);
						}
					}
					c[n].charUpdate.block = CharUpdate.Block.NoBlock;
					c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 5f;
				}
				c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
				c[sprite[i].owner].charUpdate.StainChainsaw(sparks);
				if (c[n].charUpdate.loc.X > c[sprite[i].owner].charUpdate.loc.X + 80f)
				{
					c[n].charUpdate.traj.X = -300f;
				}
				if (c[n].charUpdate.loc.X < c[sprite[i].owner].charUpdate.loc.X - 80f)
				{
					c[n].charUpdate.traj.X = 300f;
				}
				spriteMan.MakeSquirt(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), sparks, 1, n);
				if (sparks != CharMeta.SPARKS_FULL)
				{
					switch (Rand.GetRandomInt(0, 3))
					{
					case 0:
						Sound.PlayChunk();
						break;
					case 1:
						Sound.PlaySplat();
						break;
					case 2:
						Sound.PlayCrunch();
						break;
					}
				}
				else
				{
					Sound.PlaySnd(Sound.Category.FX, "slash" + Rand.GetRandomInt(1, 4).ToString());
				}
				break;
			// Flags 9 is a grinding hit for 1 damage that keeps the target within 60 units. With
			// non-full sparks it throws a gib half the time, else a type 43 sprite 10 percent of
			// the time, else a squirt.
			case 9:
			{
				if (!giant && c[n].charUpdate.state == CharUpdate.State.Grounded)
				{
					c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
				}
				c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 5f;
				if (c[n].charUpdate.loc.X > c[sprite[i].owner].charUpdate.loc.X + 60f)
				{
					c[n].charUpdate.traj.X = -300f;
				}
				if (c[n].charUpdate.loc.X < c[sprite[i].owner].charUpdate.loc.X - 60f)
				{
					c[n].charUpdate.traj.X = 300f;
				}
				c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
				c[sprite[i].owner].charUpdate.StainChainsaw(sparks);
				hVal = 1f;
				Vector2 hitLoc = sprite[i].loc;
				Vector2 hitTraj = spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]);
				if (sparks != CharMeta.SPARKS_FULL)
				{
					if (Rand.CoinToss(0.5f))
					{
						Vector2 gibTraj = hitTraj;
						if (gibTraj.Y > 0f)
						{
							gibTraj = -gibTraj;
						}
						spriteMan.AddGib(hitLoc, gibTraj * Rand.GetRandomFloat(50f, 100f), 0, 0, 0, 0, 0, 1, null, null, 1f, Game1.gameMap.CurMap(), 4, 0, n, -1);
					}
					else if (Rand.CoinToss(0.1f))
					{
						spriteMan.AddSprite(43, hitLoc, Rand.GetRandomVec2(-40f, 40f, -40f, 40f), Rand.GetRandomFloat(1.2f, 1.5f), 0, 0);
					}
					else
					{
						spriteMan.MakeSquirt(hitLoc, hitTraj * Rand.GetRandomFloat(0f, 1f), sparks, 1, n);
					}
					this.KickBurst(sprite[i], n);
					switch (Rand.GetRandomInt(0, 3))
					{
					case 0:
						Sound.PlayChunk();
						break;
					case 1:
						Sound.PlaySplat();
						break;
					case 2:
						Sound.PlayCrunch();
						break;
					}
				}
				else
				{
					spriteMan.MakeSquirt(hitLoc, hitTraj * Rand.GetRandomFloat(0f, 1f), sparks, n);
					Sound.PlaySnd(Sound.Category.FX, "slash" + Rand.GetRandomInt(1, 4).ToString());
				}
				break;
			}
			// Light slashes for 1 damage that triple the target's horizontal speed and end any
			// juggle hold on the attacker; flags 41, 127 and 134 also draw blood.
			case 7:
			case 41:
			case 127:
			case 134:
			{
				if (!giant)
				{
					if (c[n].charUpdate.state == CharUpdate.State.Grounded)
					{
						c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
					}
					else
					{
						c[n].charAnim.SetAnim("jmid", c[n].charUpdate, true);
						c[n].charUpdate.airJuggleVec = c[n].charUpdate.loc;
						c[n].charUpdate.airJuggleFrame = 0.25f;
					}
				}
				c[n].charUpdate.traj.X = c[n].charUpdate.traj.X * 3f;
				if (c[sprite[i].owner].charUpdate.airJuggleFrame > 0f)
				{
					c[sprite[i].owner].charUpdate.airJuggleFrame = 0f;
				}
				hVal = 1f;
				Vector2 hitLoc = sprite[i].loc;
				Vector2 hitTraj = spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]);
				if (sprite[i].flags == 41 || sprite[i].flags == 127 || sprite[i].flags == 134)
				{
					spriteMan.MakeSquirt(hitLoc, hitTraj, sparks, n);
					c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
					c[sprite[i].owner].charUpdate.StainWeapon(sparks);
					if (sparks != CharMeta.SPARKS_FULL)
					{
						switch (Rand.GetRandomInt(0, 3))
						{
						case 0:
							Sound.PlayChunk();
							break;
						case 1:
							Sound.PlaySplat();
							break;
						case 2:
							Sound.PlayCrunch();
							break;
						}
					}
					else
					{
						Sound.PlaySnd(Sound.Category.FX, "slash" + Rand.GetRandomInt(1, 4).ToString());
					}
				}
				break;
			}
			// Flags 21 launches at -700 for 20 damage.
			case 21:
				if (!giant)
				{
					c[n].charAnim.SetAnim("jhit", c[n].charUpdate);
					c[n].charUpdate.state = CharUpdate.State.Airborne;
					c[n].charUpdate.traj.Y = -700f;
					c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
				}
				hVal = 20f;
				TrySlow(c, sprite[i].owner, n, 0.02f);
				spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 1f);
				Sound.PlaySnd(Sound.Category.FX, "hit");
				if (sparks != CharMeta.SPARKS_FULL)
				{
					Sound.PlaySnd(Sound.Category.FX, "crunch");
				}
				break;
			// Spin launches for 20 damage; flags 93 goes higher with half the horizontal speed. A
			// juggling attacker's hold point moves 80 units in its facing direction (face 0 gives
			// -80, face 1 gives +80), and the camera scrolls by a sixtieth of the target's
			// horizontal speed.
			case 6:
			case 69:
			case 90:
			case 93:
				if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BellBead))
				{
					Sound.PlaySnd(Sound.Category.FX, "cowbell");
				}
				if (!giant)
				{
					if (c[n].charAnim.CheckAnim("spinhit") > -1)
					{
						c[n].charAnim.SetAnim("spinhit", c[n].charUpdate);
					}
					else
					{
						c[n].charAnim.SetAnim("jmid", c[n].charUpdate);
					}
					c[n].charUpdate.state = CharUpdate.State.Airborne;
					c[n].charUpdate.traj.Y = -300f;
					c[n].charUpdate.traj.X = c[n].charUpdate.traj.X * 2f;
					c[n].charUpdate.airJuggleFrame = 0f;
					if (sprite[i].flags == 93)
					{
						c[n].charUpdate.traj.Y = -700f;
						c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 2f;
					}
					if (c[sprite[i].owner].charUpdate.airJuggleFrame > 0f)
					{
						c[sprite[i].owner].charUpdate.airJuggleVec.X = c[sprite[i].owner].charUpdate.airJuggleVec.X + 80f * (c[sprite[i].owner].charUpdate.face - 0.5f) * 2f;
					}
					ScrollManager.scroll.X = ScrollManager.scroll.X + c[n].charUpdate.traj.X / 60f;
				}
				hVal = 20f;
				this.KickBurst(sprite[i], n);
				TrySlow(c, sprite[i].owner, n, 0.02f);
				spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 1f);
				Sound.PlaySnd(Sound.Category.FX, "hit");
				if (sparks != CharMeta.SPARKS_FULL)
				{
					Sound.PlaySnd(Sound.Category.FX, "crunch");
				}
				QuakeManager.SetContrast(0.2f);
				if (sprite[i].flags == 6)
				{
					// GoatBead or autoGroundSplode explodes the target when this hit's base damage
					// would take hp to 0 or below, before Update's multipliers are applied.
					if (sprite[i].owner < 2 && (Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.GoatBead) || c[n].GetMeta().autoGroundSplode) && c[n].charUpdate.hp - hVal <= 0f && c[n].charAnim.CheckAnim("explode") > -1)
					{
						c[n].charAnim.SetAnim("explode", c[n].charUpdate);
						c[n].charUpdate.ethereal = true;
						c[n].charAnim.frame = 1.99f;
						c[n].charUpdate.traj.Y = -300f;
					}
				}
				else if (sprite[i].flags == 69)
				{
					Sound.PlaySnd(Sound.Category.FX, "junk");
					spriteMan.MakeSplatter(sprite[i].loc, sprite[i].rotation, 5, charMeta.GetSpark(), n);
					c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
					c[sprite[i].owner].charUpdate.StainWeapon(sparks);
					if (c[n].charUpdate.hp < c[n].charUpdate.mhp / 4f && !nomnom && c[n].charAnim.CheckAnim("explode") > -1)
					{
						c[n].charAnim.SetAnim("explode", c[n].charUpdate);
						c[n].charUpdate.ethereal = true;
						c[n].charAnim.frame = 1.99f;
						c[n].charUpdate.traj.Y = -300f;
					}
				}
				else if (sprite[i].flags == 90 || sprite[i].flags == 93)
				{
					c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
					Sound.PlaySnd(Sound.Category.FX, "slash1");
					spriteMan.MakeSplatter(sprite[i].loc, sprite[i].rotation, 4, charMeta.GetSpark(), n);
					if (sparks != CharMeta.SPARKS_FULL)
					{
						spriteMan.AddGib(sprite[i].loc + new Vector2(0f, 30f), sprite[i].traj * Rand.GetRandomFloat(-900f, -300f), 0, 0, 0, 0, 0, c[n].cDef, null, null, 0.35f, Game1.gameMap.CurMap(), 4, 0, n, -1);
					}
					this.KickBurst(sprite[i], n);
					if (pState == CharUpdate.State.Grounded && c[sprite[i].owner].charUpdate.state == CharUpdate.State.Grounded)
					{
						if (sprite[i].flags == 90 && !nomnom && c[n].charAnim.CheckAnim("skilled") > -1 && c[n].charUpdate.hp <= c[n].charUpdate.mhp / 4f && !c[sprite[i].owner].charUpdate.charGrab.grabbing)
						{
							c[n].charUpdate.state = pState;
							c[n].charAnim.SetAnim("skilled", c[n].charUpdate);
							c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
							c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
							c[n].charUpdate.lastSpecial = c[sprite[i].owner].charRender.machine;
							c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
							c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
							c[sprite[i].owner].charUpdate.StainWeapon(sparks);
							c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
							Sound.PlaySnd(Sound.Category.FX, "hit");
							Sound.PlaySnd(Sound.Category.FX, "slash1");
							ScrollManager.zoom += 0.1f;
							QuakeManager.SetQuake(0.2f);
							QuakeManager.SetBright(0.2f);
						}
						if (sprite[i].flags == 93 && !nomnom && c[n].charAnim.CheckAnim("sdrained") > -1 && c[n].charUpdate.hp <= c[n].charUpdate.mhp / 4f && !c[sprite[i].owner].charUpdate.charGrab.grabbing)
						{
							c[n].charUpdate.state = pState;
							c[n].charAnim.SetAnim("sdrained", c[n].charUpdate);
							c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
							c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
							c[n].charUpdate.lastSpecial = c[sprite[i].owner].charRender.machine;
							c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
							c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
							c[sprite[i].owner].charUpdate.StainWeapon(sparks);
							c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
							Sound.PlaySnd(Sound.Category.FX, "hit");
							Sound.PlaySnd(Sound.Category.FX, "slash1");
							ScrollManager.zoom += 0.1f;
							QuakeManager.SetQuake(0.2f);
							QuakeManager.SetBright(0.2f);
						}
					}
				}
				break;
			// Flags 118 deals no damage and marks non-boss targets drippy for 10, which flags 119
			// to 121 later read. With the AchievablesBead it unlocks its achievement once per
			// player.
			case 118:
				if (!c[n].GetMeta().isBoss)
				{
					c[n].charUpdate.drippy = 10f;
				}
				hVal = 0f;
				if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.AchievablesBead))
				{
					GetAllAchievables getAllAchievables = (GetAllAchievables)Game1.achievementMgr.playerAchievements[sprite[i].owner].achievementList[5];
					if (!getAllAchievables.squirtgunFight)
					{
						getAllAchievables.squirtgunFight = true;
						getAllAchievables.Unlock(false);
					}
				}
				break;
			case 86:
				if (!giant)
				{
					if (c[n].charAnim.CheckAnim("spinhit") > -1)
					{
						c[n].charAnim.SetAnim("spinhit", c[n].charUpdate);
					}
					else
					{
						c[n].charAnim.SetAnim("jmid", c[n].charUpdate);
					}
					c[n].charUpdate.state = CharUpdate.State.Airborne;
					c[n].charUpdate.traj.Y = -400f;
					c[n].charUpdate.traj.X = c[n].charUpdate.traj.X * 1.2f;
					c[n].charUpdate.airJuggleFrame = 0f;
					if (c[sprite[i].owner].charUpdate.airJuggleFrame > 0f)
					{
						c[sprite[i].owner].charUpdate.airJuggleVec.X = c[sprite[i].owner].charUpdate.airJuggleVec.X + 80f * (c[sprite[i].owner].charUpdate.face - 0.5f) * 2f;
					}
					ScrollManager.scroll.X = ScrollManager.scroll.X + c[n].charUpdate.traj.X / 60f;
				}
				hVal = 10f;
				spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 1f);
				QuakeManager.SetContrast(0.2f);
				c[n].charUpdate.fire = 1.5f;
				break;
			// Light hits that mostly keep Update's default 5; flags 8 on a magic sponge deals 1.
			// Airborne targets share a juggle point shifted 60 toward the attacker's facing,
			// except flags 79, which skips that shift and raises the target 50.
			case 5:
			case 8:
			case 79:
			case 119:
			case 120:
			case 121:
				if (sprite[i].flags == 8 && c[n].GetMeta().isMagicSponge)
				{
					hVal = 1f;
				}
				if (!giant)
				{
					if (c[n].charUpdate.state == CharUpdate.State.Grounded)
					{
						c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
					}
					else
					{
						c[n].charAnim.SetAnim("jmid", c[n].charUpdate, true);
						c[n].charUpdate.traj.Y = -150f;
						c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
						Vector2 juggleVec = (c[sprite[i].owner].charUpdate.loc + c[n].charUpdate.loc) / 2f;
						if (sprite[i].flags != 79)
						{
							juggleVec.X = juggleVec.X + ((c[sprite[i].owner].charUpdate.face == 1) ? 60f : -60f);
						}
						c[n].charUpdate.airJuggleVec = juggleVec;
						c[sprite[i].owner].charUpdate.airJuggleVec = juggleVec;
						if (sprite[i].flags == 79)
						{
							c[n].charUpdate.airJuggleVec.Y = c[n].charUpdate.airJuggleVec.Y - 50f;
						}
						if (c[sprite[i].owner].charUpdate.face == 1)
						{
							c[sprite[i].owner].charUpdate.airJuggleVec.X = c[sprite[i].owner].charUpdate.airJuggleVec.X - 50f;
							c[n].charUpdate.airJuggleVec.X = c[n].charUpdate.airJuggleVec.X + 40f;
						}
						else
						{
							c[sprite[i].owner].charUpdate.airJuggleVec.X = c[sprite[i].owner].charUpdate.airJuggleVec.X + 50f;
							c[n].charUpdate.airJuggleVec.X = c[n].charUpdate.airJuggleVec.X - 40f;
						}
						c[n].charUpdate.airJuggleFrame = 0.25f;
						c[sprite[i].owner].charUpdate.airJuggleFrame = 0.25f;
					}
				}
				if (sprite[i].flags != 79)
				{
					TrySlow(c, sprite[i].owner, n, 0.008f);
				}
				spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 0.5f);
				Sound.PlaySnd(Sound.Category.FX, "hit");
				// Flags 120 and 121 deal 10 and launch sideways or upward. On a drippy target the
				// hit multiplies, ×2 for giants and ×6 otherwise, so flags 120 on a drippy
				// non-giant deals 60, and a dead target then explodes or plays its execution.
				if (sprite[i].flags == 119 || sprite[i].flags == 120 || sprite[i].flags == 121)
				{
					if (sprite[i].flags == 120)
					{
						hVal = 10f;
						if (!giant)
						{
							if (c[n].charAnim.CheckAnim("spinhit") > -1)
							{
								c[n].charAnim.SetAnim("spinhit", c[n].charUpdate);
							}
							else
							{
								c[n].charAnim.SetAnim("jmid", c[n].charUpdate);
							}
							c[n].charUpdate.state = CharUpdate.State.Airborne;
							c[n].charUpdate.traj.Y = -300f;
							if (c[n].charUpdate.traj.X < 0f)
							{
								c[n].charUpdate.traj.X = -800f;
							}
							else
							{
								c[n].charUpdate.traj.X = 800f;
							}
							c[n].charUpdate.airJuggleFrame = 0f;
						}
						QuakeManager.SetQuake(0.2f);
						TrySlow(c, sprite[i].owner, n, 0.01f);
					}
					else if (sprite[i].flags == 121)
					{
						hVal = 10f;
						if (!giant)
						{
							c[n].charAnim.SetAnim("jhit", c[n].charUpdate);
							c[n].charUpdate.state = CharUpdate.State.Airborne;
							c[n].charUpdate.traj.Y = -700f;
							if (c[n].charUpdate.traj.X < 0f)
							{
								c[n].charUpdate.traj.X = -5f;
							}
							else
							{
								c[n].charUpdate.traj.X = 5f;
							}
							c[n].charUpdate.airJuggleFrame = 0f;
						}
						QuakeManager.SetQuake(0.2f);
						TrySlow(c, sprite[i].owner, n, 0.01f);
					}
					if (c[n].charUpdate.drippy > 0f)
					{
						this.KickBurst(sprite[i], n);
						if (c[n].GetMeta().isGiant)
						{
							hVal *= 2f;
						}
						else
						{
							hVal *= 6f;
						}
						QuakeManager.SetBright(0.4f);
						Sound.PlaySnd(Sound.Category.FX, "zbomb");
						TrySlow(c, sprite[i].owner, n, 0.015f);
						for (int j = 0; j < 4; j++)
						{
							spriteMan.AddSprite(79, sprite[i].loc, Rand.GetRandomVec2(-110f, 110f, -110f, 110f), Rand.GetRandomFloat(0.15f, 0.5f), 0, 0);
						}
						for (int j = 0; j < 12; j++)
						{
							spriteMan.AddSprite((int)SpriteManager.Index.Spark, sprite[i].loc, Rand.GetRandomVec2(-1500f, 1500f, -1500f, 1500f), Rand.GetRandomFloat(0.5f, 1f), (int)Sprite.Color.White, 0);
						}
						PostGlowMgr.AddGlow(sprite[i].loc, 0.5f, 0.6f, 1f, 1f, 1f, 1f);
						if (c[n].charUpdate.hp < 0f && !nomnom)
						{
							if (c[n].charAnim.CheckAnim("explode") > -1)
							{
								TrySlow(c, sprite[i].owner, n, 0.05f);
								c[n].charAnim.SetAnim("explode", c[n].charUpdate);
								c[n].charUpdate.ethereal = true;
								c[n].charAnim.frame = 1.99f;
								c[n].charUpdate.traj.Y = -500f;
								if (c[sprite[i].owner].charUpdate.face == 0)
								{
									c[n].charUpdate.traj.X = -500f;
								}
								else
								{
									c[n].charUpdate.traj.X = 500f;
								}
								if (c[sprite[i].owner].charUpdate.etherealFrame < 0.5f)
								{
									c[sprite[i].owner].charUpdate.etherealFrame = 0.5f;
								}
								Game1.killManager.DoKill(n);
								Game1.killManager.bits = 0f;
							}
							else if (c[n].charUpdate.state == CharUpdate.State.Grounded && !nomnom && c[n].charAnim.CheckAnim(c[n].GetMeta().exe_anim) > -1)
							{
								c[n].charAnim.SetAnim(c[n].GetMeta().exe_anim, c[n].charUpdate);
							}
						}
					}
				}
				break;
			// Flags 89 is a light cut with a shared juggle point for airborne targets, a squirt
			// and, half the time with non-full sparks, a gib.
			case 89:
				if (!giant)
				{
					if (c[n].charUpdate.state == CharUpdate.State.Grounded)
					{
						c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
					}
					else
					{
						c[n].charAnim.SetAnim("jmid", c[n].charUpdate, true);
						c[n].charUpdate.traj.Y = -150f;
						c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
						Vector2 juggleVec = (c[sprite[i].owner].charUpdate.loc + c[n].charUpdate.loc) / 2f;
						juggleVec.X = juggleVec.X + ((c[sprite[i].owner].charUpdate.face == 1) ? 60f : -60f);
						c[n].charUpdate.airJuggleVec = juggleVec;
						c[sprite[i].owner].charUpdate.airJuggleVec = juggleVec;
						if (c[sprite[i].owner].charUpdate.face == 1)
						{
							c[sprite[i].owner].charUpdate.airJuggleVec.X = c[sprite[i].owner].charUpdate.airJuggleVec.X - 50f;
							c[n].charUpdate.airJuggleVec.X = c[n].charUpdate.airJuggleVec.X + 40f;
						}
						else
						{
							c[sprite[i].owner].charUpdate.airJuggleVec.X = c[sprite[i].owner].charUpdate.airJuggleVec.X + 50f;
							c[n].charUpdate.airJuggleVec.X = c[n].charUpdate.airJuggleVec.X - 40f;
						}
						c[n].charUpdate.airJuggleFrame = 0.25f;
						c[sprite[i].owner].charUpdate.airJuggleFrame = 0.25f;
					}
				}
				c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
				Sound.PlaySnd(Sound.Category.FX, "slash1");
				spriteMan.MakeSquirt(sprite[i].loc, sprite[i].traj * -5f, sparks, 4, n);
				if (sparks != CharMeta.SPARKS_FULL && Rand.CoinToss(0.5f))
				{
					spriteMan.AddGib(sprite[i].loc + new Vector2(0f, 30f), sprite[i].traj * Rand.GetRandomFloat(-900f, -300f), 0, 0, 0, 0, 0, c[n].cDef, null, null, 0.35f, Game1.gameMap.CurMap(), 4, sparks, n, -1);
				}
				break;
			// Flags 52 is a heavy crushing blow; an airborne target loses horizontal speed
			// entirely if the attacker is also airborne.
			case 52:
				if (!giant)
				{
					if (c[n].charUpdate.state == CharUpdate.State.Grounded)
					{
						c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
					}
					else
					{
						c[n].charAnim.SetAnim("jmid", c[n].charUpdate, true);
						c[n].charAnim.SetAnim("spinhit", c[n].charUpdate, true);
						c[n].charUpdate.traj.Y = -150f;
						c[n].charUpdate.traj.X = c[n].charUpdate.traj.X * 0.9f;
						if (c[sprite[i].owner].charUpdate.state == CharUpdate.State.Airborne)
						{
							c[n].charUpdate.traj.X = 0f;
						}
					}
				}
				TrySlow(c, sprite[i].owner, n, 0.01f);
				spriteMan.MakeSplatter(sprite[i].loc, sprite[i].rotation, 5, charMeta.GetSpark(), true, n);
				c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
				c[sprite[i].owner].charUpdate.StainWeapon(sparks);
				Sound.PlaySnd(Sound.Category.FX, "junk");
				Sound.PlaySnd(Sound.Category.FX, "hit");
				Sound.PlayCrush();
				Sound.PlayCrunch();
				break;
			// Downward smashes: flags 78 and 94 deal 10, with 94 multiplying horizontal speed by
			// 10, while flags 53 deals 20 and starts the attacker's hammer smash timer.
			case 53:
			case 78:
			case 94:
				if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BellBead))
				{
					Sound.PlaySnd(Sound.Category.FX, "cowbell");
				}
				if (!giant)
				{
					c[n].charAnim.SetAnim("jfall", c[n].charUpdate);
					c[n].charUpdate.state = CharUpdate.State.Airborne;
					c[n].charUpdate.traj.Y = 1200f;
					c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
					c[n].charUpdate.airJuggleFrame = 0f;
				}
				if (sprite[i].flags == 78)
				{
					hVal = 10f;
					TrySlow(c, sprite[i].owner, n, 0.01f);
				}
				else if (sprite[i].flags == 94)
				{
					hVal = 10f;
					c[n].charUpdate.traj.X = c[n].charUpdate.traj.X * 10f;
					TrySlow(c, sprite[i].owner, n, 0.01f);
				}
				else
				{
					hVal = 20f;
					TrySlow(c, sprite[i].owner, n, 0.02f);
					c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
					c[sprite[i].owner].charUpdate.StainWeapon(sparks);
					Sound.PlaySnd(Sound.Category.FX, "junk");
					c[sprite[i].owner].charUpdate.hammerSmashFrame = 0.2f;
				}
				spriteMan.MakeSplatter(sprite[i].loc, sprite[i].rotation, 15, charMeta.GetSpark(), sprite[i].flags == 53, n);
				this.KickBurst(sprite[i], n);
				// As with flags 6, GoatBead or autoGroundSplode explodes the target downward when
				// base damage would finish it.
				if (sprite[i].owner < 2 && (Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.GoatBead) || c[n].GetMeta().autoGroundSplode))
				{
					if (c[n].charUpdate.hp - hVal <= 0f && c[n].charAnim.CheckAnim("explode") > -1)
					{
						c[n].charAnim.SetAnim("explode", c[n].charUpdate);
						c[n].charUpdate.ethereal = true;
						c[n].charAnim.frame = 1.99f;
						c[n].charUpdate.traj.Y = 1200f;
					}
				}
				Sound.PlaySnd(Sound.Category.FX, "hit");
				Sound.PlayChunk();
				Sound.PlayCrush();
				Sound.PlayCrunch();
				break;
			// Flags 54 launches at -1300 for 20 damage, exploding targets below a quarter of max
			// hp unless nomNom is set.
			case 54:
				if (sprite[i].owner < 2 && Game1.beadMgr.beads[sprite[i].owner].HasBead(InvCatalog.InvItemName.BellBead))
				{
					Sound.PlaySnd(Sound.Category.FX, "cowbell");
				}
				if (!giant)
				{
					c[n].charAnim.SetAnim("jhit", c[n].charUpdate);
					c[n].charUpdate.state = CharUpdate.State.Airborne;
					c[n].charUpdate.traj.Y = -1300f;
					c[n].charUpdate.traj.X = c[n].charUpdate.traj.X / 10f;
					c[n].charUpdate.airJuggleFrame = 0f;
					if (!nomnom && c[n].charUpdate.hp < c[n].charUpdate.mhp / 4f && c[n].charAnim.CheckAnim("explode") > -1)
					{
						c[n].charAnim.SetAnim("explode", c[n].charUpdate);
						c[n].charUpdate.ethereal = true;
						c[n].charAnim.frame = 1.99f;
						c[n].charUpdate.traj.Y = -1300f;
					}
				}
				hVal = 20f;
				TrySlow(c, sprite[i].owner, n, 0.02f);
				this.KickBurst(sprite[i], n);
				spriteMan.MakeSplatter(sprite[i].loc, sprite[i].rotation, 15, charMeta.GetSpark(), true, n);
				c[sprite[i].owner].charUpdate.FreshenWeapBlood(sparks);
				c[sprite[i].owner].charUpdate.StainWeapon(sparks);
				Sound.PlaySnd(Sound.Category.FX, "junk");
				Sound.PlaySnd(Sound.Category.FX, "hit");
				Sound.PlayChunk();
				Sound.PlayCrush();
				Sound.PlayCrunch();
				QuakeManager.SetContrast(0.2f);
				QuakeManager.SetQuake(0.6f);
				ScrollManager.scroll.Y = ScrollManager.scroll.Y + 10f;
				break;
			}
			// Finisher pass for these flags, skipped on nomNom levels and when the attacker is
			// already grabbing. The attacker is looked up in Game1.character rather than in c.
			if (!nomnom)
			{
				int finishFlags = sprite[i].flags;
				if (finishFlags == 7 || finishFlags == 41 || finishFlags == 42 || finishFlags == 53 || finishFlags == 93 || finishFlags == 127 || finishFlags == 134)
				{
					if (!Game1.character[sprite[i].owner].charUpdate.charGrab.grabbing)
					{
						// Metas with turnexetograb are grabbed when dead, but only by a grounded
						// attacker with ID below 2 that is not the WelnovoNPC.
						if (c[n].GetMeta().turnexetograb && c[n].charUpdate.hp < 0f)
						{
							if (c[n].charUpdate.state == CharUpdate.State.Grounded && !c[sprite[i].owner].charUpdate.charGrab.grabbing && c[sprite[i].owner].charMeta != CharMeta.WelnovoNPC && c[sprite[i].owner].ID < 2)
							{
								c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
								c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
								c[n].charUpdate.lastSpecial = c[sprite[i].owner].charRender.machine;
								c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
								c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
								c[sprite[i].owner].charUpdate.StainWeapon(sparks);
								c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
								if (c[sprite[i].owner].GetMeta().isWelnovo)
								{
									c[n].charAnim.SetAnim(c[n].GetMeta().katgrabbed_anim, c[n].charUpdate, true);
								}
								else
								{
									c[n].charAnim.SetAnim(c[n].GetMeta().dishgrabbed_anim, c[n].charUpdate, true);
								}
								Sound.PlaySnd(Sound.Category.FX, "hit");
								Sound.PlaySnd(Sound.Category.FX, "slash1");
								ScrollManager.zoom += 0.1f;
								QuakeManager.SetQuake(0.2f);
								QuakeManager.SetBright(0.2f);
								if (sprite[i].traj.X > 0f)
								{
									c[n].charUpdate.face = 0;
								}
								else
								{
									c[n].charUpdate.face = 1;
								}
							}
						}
						else if ((c[n].GetMeta().isJuggernaut && c[n].charUpdate.hp < 0f) || (c[n].charUpdate.hp < c[n].charUpdate.mhp / 4f && !c[n].GetMeta().isJuggernaut))
						{
							if (pState == CharUpdate.State.Grounded)
							{
								QuakeManager.SetBright(0.2f);
								QuakeManager.SetContrast(0.6f);
								if (sprite[i].flags == 53)
								{
									if (c[n].charAnim.CheckAnim(c[n].GetMeta().groundsmashsplode_anim) > -1)
									{
										c[n].charAnim.SetAnim(c[n].GetMeta().groundsmashsplode_anim, c[n].charUpdate);
										c[n].charAnim.frame = 0.99f;
										c[n].charUpdate.traj.X = 0f;
										Game1.killManager.DoKill(n);
										spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 0.5f);
										c[n].charUpdate.state = CharUpdate.State.Grounded;
										c[n].charUpdate.traj = default(Vector2);
									}
									else if (c[n].charAnim.CheckAnim(c[n].GetMeta().exe_anim) > -1)
									{
										c[n].charAnim.SetAnim(c[n].GetMeta().exe_anim, c[n].charUpdate);
										Game1.killManager.DoKill(n);
									}
								}
								else if (sprite[i].flags == 134 && c[n].charAnim.CheckAnim("sexkilled") > -1 && !c[sprite[i].owner].charUpdate.charGrab.grabbing)
								{
									c[n].charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
									c[n].charUpdate.charGrab.grabbedByChar = c[sprite[i].owner].ID;
									c[n].charUpdate.lastSpecial = c[sprite[i].owner].charRender.machine;
									c[n].charAnim.smokeMachineLife = c[sprite[i].owner].charAnim.smokeMachineLife;
									c[sprite[i].owner].charUpdate.charGrab.grabbing = true;
									c[sprite[i].owner].charUpdate.StainWeapon(sparks);
									c[n].charAnim.charTrigs.grabberLoc = c[n].charUpdate.loc;
									c[n].charAnim.SetAnim("sexkilled", c[n].charUpdate, true);
									Sound.PlaySnd(Sound.Category.FX, "hit");
									Sound.PlaySnd(Sound.Category.FX, "slash1");
									ScrollManager.zoom += 0.1f;
									QuakeManager.SetQuake(0.2f);
									QuakeManager.SetBright(0.2f);
									this.KickBurst(sprite[i], n);
									if (sprite[i].traj.X > 0f)
									{
										c[n].charUpdate.face = 0;
									}
									else
									{
										c[n].charUpdate.face = 1;
									}
								}
								else if (c[n].charAnim.CheckAnim(c[n].GetMeta().exe_anim) > -1)
								{
									c[n].charAnim.SetAnim(c[n].GetMeta().exe_anim, c[n].charUpdate);
									if (Rand.CoinToss(0.5f) && c[n].charAnim.CheckAnim("exe2") > -1)
									{
										c[n].charAnim.SetAnim("exe2", c[n].charUpdate);
									}
									if (Rand.CoinToss(0.3f) && c[n].charAnim.CheckAnim("exe3") > -1)
									{
										c[n].charAnim.SetAnim("exe3", c[n].charUpdate);
									}
									Game1.killManager.DoKill(n);
									this.KickBurst(sprite[i], n);
									spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 0.5f);
									c[n].charUpdate.state = CharUpdate.State.Grounded;
									c[n].charUpdate.traj = default(Vector2);
								}
							}
							else
							{
								// Airborne targets of the slash flags, which excludes 53 and 93,
								// split in the air when they have that animation, with horizontal
								// speed clamped to ±100.
								int splitFlags = sprite[i].flags;
								if (splitFlags == 7 || splitFlags == 41 || splitFlags == 42 || splitFlags == 127 || splitFlags == 134)
								{
									if (c[n].charAnim.CheckAnim("airsplit") > -1)
									{
										if (c[n].charUpdate.traj.X > 100f)
										{
											c[n].charUpdate.traj.X = 100f;
										}
										if (c[n].charUpdate.traj.X < -100f)
										{
											c[n].charUpdate.traj.X = -100f;
										}
										c[n].charAnim.SetAnim("airsplit", c[n].charUpdate);
										this.KickBurst(sprite[i], n);
										Game1.killManager.DoKill(n);
										spriteMan.MakeHitSplash(sprite[i].loc, spriteMan.catalog.spriteDef[sprite[i].type].GetTraj(sprite[i]), 0.5f);
									}
								}
							}
						}
					}
					// A special 3 owner swinging flags 42 with charge above 3 blows apart a target
					// below a quarter of max hp, or one whose hp the base damage exceeds. The
					// target flies 1100 away from the attacker, the attacker gets half a second of
					// etherealFrame, and bits are reset.
					if (sprite[i].flags == 42 && c[sprite[i].owner].GetMeta().special == 3 && c[sprite[i].owner].charUpdate.cloudCharge > 3f && (c[n].charUpdate.hp < c[n].charUpdate.mhp / 4f || hVal > c[n].charUpdate.hp) && !nomnom && c[n].charAnim.CheckAnim("explode") > -1)
					{
						this.KickBurst(sprite[i], n);
						c[n].charAnim.SetAnim("explode", c[n].charUpdate);
						c[n].charUpdate.ethereal = true;
						c[n].charAnim.frame = 1.99f;
						c[n].charUpdate.traj.Y = -500f;
						if (c[sprite[i].owner].charUpdate.face == 0)
						{
							c[n].charUpdate.traj.X = -1100f;
						}
						else
						{
							c[n].charUpdate.traj.X = 1100f;
						}
						if (c[sprite[i].owner].charUpdate.etherealFrame < 0.5f)
						{
							c[sprite[i].owner].charUpdate.etherealFrame = 0.5f;
						}
						Game1.killManager.DoKill(n);
						Game1.killManager.bits = 0f;
					}
				}
			}
			// Boxes ignore whatever launch the cases set: their pre-hit state is restored and
			// horizontal speed zeroed.
			if (charMeta.isBox)
			{
				c[n].charUpdate.state = pState;
				c[n].charUpdate.traj.X = 0f;
			}
			return hVal;
		}

		/// <summary>
		/// Reports whether a sprite counts as a heavy blow for juggernaut and puppet reactions:
		/// every type 20 sprite and type 12 sprites with the listed flags.
		/// </summary>
		private bool GetBiggie(Sprite[] sprite, int i)
		{
			bool result = false;
			switch (sprite[i].type)
			{
			case 12:
				switch (sprite[i].flags)
				{
				case 2:
				case 3:
				case 4:
				case 6:
				case 21:
				case 23:
				case 42:
				case 53:
				case 54:
				case 67:
				case 68:
				case 69:
				case 84:
				case 90:
				case 91:
				case 92:
				case 94:
				case 120:
				case 121:
				case 135:
					result = true;
					break;
				}
				break;
			case 20:
				result = true;
				break;
			}
			return result;
		}

		/// <summary>
		/// Puppets react only below half of max hp, for example hp 90 of mhp 200. Grab-style flags
		/// produce no reaction; heavy blows turn the puppet toward the attacker and flinch it, and
		/// at 0 hp or less it jumps straight to the end of its death animation.
		/// </summary>
		private void HitPuppet(CharUpdate.State pState, Vector2 pCharTraj, Character[] c, float hVal, int n, Sprite[] sprite, int i, SpriteManager spriteMan)
		{
			if (c[n].charUpdate.hp < c[n].charUpdate.mhp / 2f)
			{
				if (sprite[i].type == 12)
				{
					int flags = sprite[i].flags;
					if (flags == 11 || flags == 22 || flags == 47 || flags == 48 || flags == 49 || flags == 50 || flags == 51 || flags == 74 || flags == 117 || flags == 123)
					{
						return;
					}
				}
				if (this.GetBiggie(sprite, i))
				{
					c[n].charUpdate.face = 1 - c[sprite[i].owner].charUpdate.face;
					c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
					if (c[n].charUpdate.hp <= 0f)
					{
						c[n].charAnim.SetAnim("die", c[n].charUpdate, true);
						c[n].charAnim.frame = 0.99f;
					}
				}
			}
		}

		/// <summary>
		/// Restores the juggernaut's pre-hit state and trajectory and cancels juggling so hits do
		/// not move it. Same-team hits, targets mid-execution and flags 118 stop here. A grounded,
		/// free juggernaut that is not vulnerable banks damage into giantShrugDamage and, past a
		/// fifth of meta mHP, staggers for 5.
		/// </summary>
		private void HitJuggernaut(CharUpdate.State pState, Vector2 pCharTraj, Character[] c, float hVal, int n, Sprite[] sprite, int i, SpriteManager spriteMan)
		{
			c[n].charUpdate.state = pState;
			c[n].charUpdate.traj = pCharTraj;
			c[n].charUpdate.airJuggleFrame = -1f;
			if (c[sprite[i].owner].team == c[n].team)
			{
				return;
			}
			if (c[n].charAnim.animName == c[n].GetMeta().exe_anim)
			{
				return;
			}
			if (sprite[i].type == 12 && sprite[i].flags == 118)
			{
				return;
			}
			if (c[n].charUpdate.state == CharUpdate.State.Grounded && c[n].charUpdate.charGrab.grabbedByChar < 0)
			{
				if (c[n].charUpdate.giantVulnTimer <= 0f)
				{
					// Hypno metas bank triple: with mHP 500 the limit is 100, so a normal
					// juggernaut needs six 20-damage hits to pass it while a hypno one passes on
					// the second (60, then 120).
					c[n].charUpdate.giantShrugDamage += hVal;
					if (c[n].GetMeta().ishypno)
					{
						c[n].charUpdate.giantShrugDamage += hVal * 2f;
					}
					if (c[n].charUpdate.giantShrugDamage > c[n].GetMeta().mHP / 5f)
					{
						c[n].charUpdate.face = 1 - c[sprite[i].owner].charUpdate.face;
						if (c[n].GetMeta().isPuppet)
						{
							c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
						}
						else
						{
							c[n].charAnim.SetAnim("bighit", c[n].charUpdate, true);
						}
						c[n].charUpdate.giantVulnTimer = 5f;
						QuakeManager.SetBright(0.2f);
						QuakeManager.SetQuake(0.2f);
						return;
					}
					// Grab-style flags neither stagger nor flinch a juggernaut that is not
					// vulnerable.
					if (sprite[i].type == 12)
					{
						int flags = sprite[i].flags;
						if (flags == 11 || flags == 22 || flags == 47 || flags == 48 || flags == 49 || flags == 50 || flags == 51 || flags == 74 || flags == 117 || flags == 123)
						{
							return;
						}
					}
					// Blockers flinch toward the attacker from anything but bullet types 11, 21,
					// 37 and 101, and stop there.
					if (c[n].GetMeta().isBlocker)
					{
						int type = sprite[i].type;
						if (type != 11 && type != 21 && type != 37 && type != 101)
						{
							c[n].charUpdate.face = 1 - c[sprite[i].owner].charUpdate.face;
							c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
						}
						return;
					}
				}
				else
				{
					// While vulnerable, a heavy blow once the timer has dropped below 4 knocks it
					// down and clears the timer and banked damage, ending the window; earlier
					// heavy blows and light hits only flinch it.
					if (this.GetBiggie(sprite, i))
					{
						if (c[n].charUpdate.giantVulnTimer < 4f)
						{
							c[n].charUpdate.face = 1 - c[sprite[i].owner].charUpdate.face;
							if (c[n].GetMeta().isPuppet)
							{
								c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
							}
							else
							{
								c[n].charAnim.SetAnim("bighit", c[n].charUpdate, true);
							}
							c[n].charUpdate.giantVulnTimer = 0f;
							c[n].charUpdate.giantShrugDamage = 0f;
							this.TrySlow(c, sprite[i].owner, n, 0.02f);
							QuakeManager.SetBright(0.2f);
							QuakeManager.SetQuake(0.2f);
							spriteMan.MakeHitSplash(sprite[i].loc, default(Vector2), 1f);
							return;
						}
						c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
						c[n].charUpdate.face = 1 - c[sprite[i].owner].charUpdate.face;
						return;
					}
					else
					{
						c[n].charAnim.SetAnim("hit", c[n].charUpdate, true);
						c[n].charUpdate.face = 1 - c[sprite[i].owner].charUpdate.face;
					}
				}
			}
		}

		/// <summary>
		/// Starts the game-over sequence when a good guy falls below zero hp. A grounded, free
		/// victim is popped into the air first. With two players, any living good guy in slot 0 or
		/// 1 keeps the game going, and a Chef victim never triggers it.
		/// </summary>
		private void DeathCheck(Character[] c, int i)
		{
			bool dead = false;
			if (c[i].team == Character.Team.GoodGuys && c[i].charUpdate.hp < 0f)
			{
				dead = true;
				if (c[i].charUpdate.charGrab.grabbedByChar < 0 && c[i].charUpdate.state == CharUpdate.State.Grounded)
				{
					c[i].charUpdate.state = CharUpdate.State.Airborne;
					c[i].charAnim.SetAnim("jhit", c[i].charUpdate);
					c[i].charUpdate.traj.Y = -700f;
				}
			}
			if (dead && Game1.GetPlayers() == 2)
			{
				for (int j = 0; j < 2; j++)
				{
					if (Game1.character[j].team == Character.Team.GoodGuys && Game1.character[j].exists && Game1.character[j].charUpdate.hp >= 0f)
					{
						dead = false;
					}
				}
			}
			if (c[i].charMeta == CharMeta.Chef)
			{
				dead = false;
			}
			if (dead)
			{
				Game1.killManager.DoUberDeath();
			}
		}

		/// <summary>
		/// Applies hit-stop slowdown when either index is below 4: globally through FMan when the
		/// camera manager allows it, otherwise only on attacker and victim.
		/// </summary>
		private void TrySlow(Character[] c, int i, int n, float val)
		{
			if (i < -1)
			{
				return;
			}
			if (n < -1)
			{
				return;
			}
			if (c[i] == null)
			{
				return;
			}
			if (c[n] == null)
			{
				return;
			}
			if (i < 4 || n < 4)
			{
				if (Game1.camMgr.CanSlowAll())
				{
					FMan.Slow(val);
					return;
				}
				c[i].charUpdate.Slow(val);
				c[n].charUpdate.Slow(val);
			}
		}

		public const int SPECIAL_TRIG_MAGICSLASH = 7;

		public const int SPECIAL_TRIG_HEALTHPUNCH = 8;
	}
}
