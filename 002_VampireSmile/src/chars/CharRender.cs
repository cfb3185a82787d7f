/*
 * Draws a character as a skeleton of frame parts, plus the effects layered on and around it. Each
 * part index picks a head, torso, legs or weapon region (by index/64), a grabbed actor (2000 and
 * up) or a black line (1030). The part is placed, rotated, mirrored and optionally blended toward
 * a next frame before it is tinted by state and drawn. The two short DrawCharacter overloads
 * forward to the full one, which recurses for grabbed actors. netLev and machine are fields shared
 * across calls, so weapon upgrade textures for one player slot depend on what an earlier draw
 * recorded. The methods switch blend modes through SpriteTools, so a batch must already be open,
 * and it is left begun with BeginAlpha.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using xCharEdit.Character;
using director;
using IxdaRo.gameRender;
using static IxdaRo.maps.Themes;
using IxdaRo.maps;
using IxdaRo;
using IxdaRo.debug;
using IxdaRo.player;
using IxdaRo.hud;


namespace IxdaRo.chars
{
	public class CharRender
	{
		/// <summary>
		/// Facing values, compared after DrawCharacter has inverted the caller's face, so FACE_LEFT
		/// selects the mirrored branch.
		/// </summary>
		public const int FACE_LEFT = 0;
		public const int FACE_RIGHT = 1;
		/// <summary>
		/// Slot indices into netLev; they match the upgradeSearch values 0, 1 and 2 used when
		/// weapon upgrades are recorded.
		/// </summary>
		public const int NET_UPGRADE_MAIN = 0;
		public const int NET_UPGRADE_GUN = 1;
		public const int NET_UPGRADE_SAW = 2;

		/// <summary>
		/// Not assigned in this class; the weapon-hiding rules read values 1 to 5 to choose which
		/// weapon part groups disappear.
		/// </summary>
		public int melee;
		/// <summary>
		/// Persists between calls. It is overwritten with the grabber's lastSpecial before a
		/// grabbed actor is drawn and forced to 1 or 2 for WelnovoNPC and Hypno. It selects
		/// alternate weapon regions, and 0 fades the gun and saw groups.
		/// </summary>
		public int machine;

		/// <summary>
		/// Upgrade levels recorded while drawing one player slot and read back when drawing the
		/// other; -1 means none.
		/// </summary>
		public int[] netLev;

		public CharShadows charShadows;

		public CharRender()
		{
			// Three slots, one per NET_UPGRADE constant. They start at 0 until the first reset to
			// -1, and the reading side treats any value above -1 as an upgrade.
			netLev = new int[3];

			charShadows = new CharShadows();
		}

		/// <summary>
		/// Plain draw: no grabbed actor, no blending toward a next frame (next = -1), grabberOnly
		/// false.
		/// </summary>
		public void DrawCharacter( SpriteBatch spriteBatch, Vector2 loc, float scale, int face, int frameIdx, CharDef cDef, CharMeta cMeta, CharUpdate charUpdate, Character c)
		{
			DrawCharacter( spriteBatch, loc, scale, face, frameIdx, cDef, cMeta, null, null, charUpdate, c, -1, false );
		}

		/// <summary>
		/// Same as the plain draw, but supplies the actor drawn into parts with index 2000 and up;
		/// still no frame blending.
		/// </summary>
		public void DrawCharacter( SpriteBatch spriteBatch, Vector2 loc, float scale, int face, int frameIdx, CharDef cDef, CharMeta cMeta, CharDef actorDef, CharMeta actorMeta, CharUpdate charUpdate, Character c)
		{
			DrawCharacter(spriteBatch, loc, scale, face, frameIdx, cDef, cMeta, actorDef, actorMeta, charUpdate, c, -1, false);
		}

		/// <summary>
		/// Adds a coloured glow at the eye position for characters with an eye-colour flag. It is
		/// called once per head part, so a frame with several head parts adds several glows.
		/// Nothing is added while goryoAlpha is above 0.
		/// </summary>
		private void DrawCharacterEyes(SpriteBatch sprite, Character c, CharMeta cMeta, Vector2 loc, int face, float angle)
		{
			if (cMeta.redEyes || cMeta.blueEyes || cMeta.greenEyes)
			{
				if (Game1.gameMap.goryoAlpha > 0)
				{
					return;
				}

				// Eye offset from the head centre; with cannedDepth[0] = 1 it is (-6.65, 6.65).
				Vector2 l_v2_eyeVec = new Vector2(-19, 19) * ScrollManager.cannedDepth[0] * 0.35f;

				// face here is the caller's combined facing from face and part.flip, so a flipped
				// head mirrors the offset horizontally.
				if (face == FACE_LEFT)
				{
					l_v2_eyeVec.X = -l_v2_eyeVec.X;
				}

				// Rotates the offset by the head angle: X runs along (cos, sin) and Y along the
				// perpendicular (angle + 1.57 ≈ 90°). At angle 0 the result is simply loc +
				// offset.
				Vector2 l_v2_locEyes = loc + new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * l_v2_eyeVec.X + new Vector2((float)Math.Cos(angle + 1.57f), (float)Math.Sin(angle + 1.57f)) * l_v2_eyeVec.Y;

				float r = 1;
				float g = 1;
				float b = 1;

				// If several flags are set, red wins over green, and green over blue.
				if (cMeta.redEyes)
				{
					g = 0.1f;
					b = 0.1f;
				}
				else if (cMeta.greenEyes)
				{
					r = 0.1f;
					b = 0.1f;
				}
				else if (cMeta.blueEyes)
				{
					r = 0.1f;
					g = 0.1f;
				}

				// Scales the colour to an eighth, so red becomes (0.125, 0.0125, 0.0125).
				r *= 0.125f;
				g *= 0.125f;
				b *= 0.125f;

				PostGlowMgr.AddCharGlow(l_v2_locEyes, r, g, b, 0.05f);
			}
		}
		
		/// <summary>
		/// next is the frame index to blend toward, or -1 for none. When grabberOnly is true and
		/// thermop &gt; 0, this character's own parts are hidden, but a grabbed actor is still
		/// drawn.
		/// </summary>
		public void DrawCharacter( SpriteBatch spriteBatch, Vector2 loc, float scale, int face, int frameIdx, CharDef cDef, CharMeta cMeta, CharDef actorDef, CharMeta actorMeta, CharUpdate charUpdate, Character c, int next, bool grabberOnly )
		{
			// Slots 0 and 1 are checked against the net session role: the host draws slot 0 and
			// the client slot 1 as the recording side. That slot's netLev entries are cleared here
			// so its weapon parts re-record them below. If the other slot is drawn first, it reads
			// the values left from the previous draw.
			if (c.ID < 2)
			{
				if ((Game1.netSession.IsHost() && c.ID == 0) || (Game1.netSession.IsClient() && c.ID == 1))
				{
					for (int i = 0; i < netLev.Length; i++)
					{
						netLev[i] = -1;
					}
				}
			}

			// Full-screen white overlay with alpha welnovoDeathFrame, drawn before any of the
			// early returns below.
			if (c.charMeta == CharMeta.Assassin && Game1.gameMap.welnovoDeathFocus && Game1.gameMap.welnovoDeathFrame > 0)
			{
				spriteBatch.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), new Rectangle(0, 0, 1, 1), new Color(1, 1, 1, Game1.gameMap.welnovoDeathFrame));
			}

			// Early exits come before the debug hit-rect draw, so hidden characters show no rect
			// either: everything in EscapeOut, bosses during lichFreakoutMode, and crows or neko
			// during psychoTV or in the Asylum.
			if (Game1.gameMap.theme.theme == ThemeType.EscapeOut)
			{
				return;
			}

			if (cMeta.isBoss && Game1.gameMap.lichFreakoutMode)
			{
				return;
			}
			if (Game1.gameMap.psychoTVAlpha > 0 || Game1.gameMap.theme.theme == ThemeType.Asylum)
			{
				if (cMeta.isCrow || cMeta.isNeko)
				{
					return;
				}				
			}
			if (DebugManager.showHitRects)
			{
				c.charRect.Draw(spriteBatch);
			}

			// Inverts the caller's facing. A caller value of 1 becomes 0 (FACE_LEFT), which
			// negates rotations and reflects X positions below.
			face = 1 - face;

			Rectangle sRect = new Rectangle();
			
			if (cDef == null)
			{
				return;
			}
			// This frame is read by the pre-scan, the main loop and the wcharge overlay.
			Frame frame = cDef.GetFrame(frameIdx);

			bool hideWeapon = false;
			bool weapSound = false;
			bool faced = false;

			// Pre-scan of every part, whatever its type, for weapon groups (idx - 192) / 4. For
			// example idx 196 gives group 1 and idx 228 gives group 9. Groups 0 and 1 set faced;
			// groups 8 to 11 set weapSound.
			for (int i = 0; i < frame.GetPartArray().Length; i++)
			{
				Frame.Part part = frame.GetPart(i);
				if (part.idx > -1)
				{
					int idx = (part.idx - 192) / 4;
					if (idx == 0 || idx == 1)
					{
						faced = true;
					}

					if (idx == 8 || idx == 9 || idx == 10 || idx == 11)
					{
						weapSound = true;
					}
				}
			}

			// Weapons are hidden only when the frame holds both a group 0/1 part and a group 8–11
			// part; melee then decides which groups go.
			if (weapSound)
			{
				if (faced)
				{
					hideWeapon = true;
				}
			}

			if (cMeta.isGlowyBlue)
			{
				// Blue glow 40 units above the character's world location, converted to screen
				// space.
				PostGlowMgr.AddGlow(ScrollManager.GetScreenLoc(c.charUpdate.loc + new Vector2(0, -40), 1f), 0.2f, 0.2f, 1f, 2f, 0.4f, 0);
			}

			if (cMeta.warpcleavers && charUpdate != null && charUpdate.warpFrame > 0f)
			{
				for (int i = 0; i < 2; i++)
				{
					// Alpha ramps up then down over warpFrame, peaking at 0.2. For example 0.1
					// gives 0.5, 0.2 gives 1 and 0.3 gives 0.5.
					float a = (charUpdate.warpFrame > 0.2f ? 0.4f - charUpdate.warpFrame : charUpdate.warpFrame) * 5;
					if (i == 2)
					{
						a /= 2;
					}
					// Slash sprite centred on its 200x96 region and rotated to the warp direction.
					// The first pass is taller (Y 1.5) than the second (0.75); both are widened by
					// 2 + a.
					spriteBatch.Draw(Game1.weaponTex[5], ScrollManager.GetScreenLoc(c.charUpdate.loc + new Vector2(0, -40), 1f), new Rectangle(400, 768, 200, 96), new Color(1, 1, 1, a),
						Trig.GetAngle(new Vector2(), charUpdate.warpVec), new Vector2(100, 48), new Vector2(2 + a + (i == 2 ? a * 2 : 0), i == 0 ? 1.5f : 0.75f) * ScrollManager.cannedDepth[0] * 0.8f, SpriteEffects.None, 1f);
				}
			}

			// Main pass. Each part is placed at part.location * scale + loc. When mirrored, X is
			// reflected around loc: location X 10, scale 2 and loc X 100 give 120, then 120 - 40 =
			// 80.
			for ( int i = 0; i < frame.GetPartArray().Length; i++ )
			{
				Frame.Part part = frame.GetPart(i);
				if (part.idx > -1)
				{
					bool isInvisible = false;
					float rot = part.rotation;
					Vector2 loc2 = part.location * scale + loc;
					Vector2 scaling = part.scaling * scale;
					if (face == FACE_LEFT)
					{
						rot = -rot;
						loc2.X -= part.location.X * scale * 2f;
					}
					if (next > -1)
					{
						Frame nextFrame = cDef.GetFrame(next);

						// Blending applies only to parts that CanLerp accepts between this frame
						// and the next frame at the same index.
						if (Frame.CanLerp(frame, nextFrame, i))
						{
							Frame.Part nextPart = nextFrame.GetPart(i);

							Animation animation = cDef.GetAnimation(c.charAnim.anim);
							KeyFrame keyframe = animation.GetKeyFrame(c.charAnim.GetKey());
							// Progress through the current keyframe, snapped to whole ticks: frame
							// 3.7 of duration 6 gives 3/6 = 0.5.
							float lerp = c.charAnim.frame / keyframe.duration;

							if (MainPlayer.uberDyingFrame >= 1f || Game1.gameMap.lichFreakoutMode)
							{
								lerp = (float)((int)(lerp * keyframe.duration)) / keyframe.duration;
							}
							else
							{
								lerp = (float)((int)(lerp * keyframe.duration)) / keyframe.duration;

								// Long keyframes snap more coarsely, to half-duration steps. With
								// duration 10 and lerp 0.7, (int)(0.7 * 5) = 3 gives 3/5 = 0.6.
								if (keyframe.duration > 8)
								{
									lerp = (float)((int)(lerp * (keyframe.duration / 2f))) / (keyframe.duration / 2f);
								}
							}

							// Clamps when frame runs past the keyframe duration, so the part never
							// overshoots the next pose.
							if (lerp > 1f)
							{
								lerp = 1;
							}

							Vector2 locOrigOut = part.location;
							Vector2 locOrigIn = nextPart.location;
							float rotOrigOut = part.rotation;
							float rotOrigIn = nextPart.rotation;

							// The same reflection as above is applied to both endpoints in
							// unscaled units; scale and loc are applied after blending.
							if (face == FACE_LEFT)
							{
								rotOrigOut = -rotOrigOut;
								rotOrigIn = -rotOrigIn;

								locOrigOut.X -= part.location.X * 2f;
								locOrigIn.X -= nextPart.location.X * 2f;
							}

							loc2 = Frame.LerpLoc(locOrigOut, locOrigIn, lerp) * scale + loc;
							rot = Frame.LerpRotation(rotOrigOut, rotOrigIn, lerp);
							scaling = Frame.LerpScale(part.scaling, nextPart.scaling, lerp) * scale;
						}
					}

					// Grab slot: idx - 2000 is a frame in actorDef. It is drawn through the
					// 11-argument overload, so the actor gets no frame blending. The grabber
					// (grabbedByChar) becomes c, its meta and charUpdate are passed along, and
					// actorMeta becomes the cMeta. Under thermop it is skipped unless grabberOnly
					// is set.
					if (part.idx >= 2000)
					{
						if (actorDef != null)
						{
							if (!(c.charUpdate.thermop > 0f) || grabberOnly)
							{
								// Both branches do the same thing, so actorFace ends as 1 - face,
								// or face when part.flip is 1. The recursive call then inverts it
								// again.
								int actorFace = 1 - face;

								if (actorFace == 1)
								{
									if (part.flip == 1)
									{
										actorFace = 1 - actorFace;
									}
								}
								else
								{
									if (part.flip == 1)
									{
										actorFace = 1 - actorFace;
									}
								}

								// Sets machine before recursing, so the actor's weapon regions
								// follow this character's last special. The value stays set after
								// the call returns.
								machine = charUpdate.lastSpecial;
								DrawCharacter(spriteBatch,
									loc2,
									scale,
									actorFace,
									part.idx - 2000,
									actorDef,
									actorMeta,
									null,
									Game1.character[c.charUpdate.charGrab.grabbedByChar].GetMeta(),
									Game1.character[c.charUpdate.charGrab.grabbedByChar].charUpdate,
									Game1.character[c.charUpdate.charGrab.grabbedByChar]
									);
							}
						}
					}
					else if (part.idx - 1000 == 30)
					{
						// Part 1030 draws a 2-pixel-wide black line from the screen top down to
						// the part's Y, with random alpha between 0.7 and 1.
						spriteBatch.Draw(Game1.nullTex, new Rectangle((int)loc2.X - 1, 0, 2, (int)loc2.Y), new Color(0, 0, 0, Rand.GetRandomFloat(0.7f, 1)));
					}
					else if (part.idx < 1000)
					{
						// Body parts: type = idx / 64, where 0 is head, 1 torso, 2 legs and 3
						// weapon. The region index is idx minus type * 64. Indices 256 to 999 fall
						// through the switch with a null texture and are not drawn.
						Texture2D texture = null;
						int upgrade = -1;
						int type = part.idx / 64;

						int tvSwitch = -1;

						// For goryoAlpha above 0.5, this applies to characters with ID 4 or above
						// that are not bosses and whose headTex is not 18. One of three alternate
						// texture sets is picked from tvFrame * 800 + ID, mod 3, so IDs differ:
						// tvFrame 0.01 and ID 5 give 13 % 3 = 1.
						if (Game1.gameMap.goryoAlpha > 0.5f && c != null && c.ID >= 4 && !c.GetMeta().isBoss && cMeta.headTex != 18)
						{
							if (Game1.gameMap.goryoAlpha > 0.5f)
							{
								tvSwitch = (int)(Game1.gameMap.tvFrame * 800f + c.ID) % 3;
							}		
						}

						switch (type)
						{
							case 0:
								texture = Game1.headTex[cMeta.headTex];
								sRect = Game1.headTexMeta[cMeta.headTex].GetRect(part.idx);

								// Head texture 50 cycles parts 4 and up through three rows 160
								// pixels apart, stepping with charUpdate.delta.
								if (cMeta.headTex == 50 && part.idx >= 4)
								{
									int anim = (int)(c.charUpdate.delta * 60) % 3;
									sRect.Y += anim * 160;
								}

								// Eye glow uses the head's combined facing (unflipped right or
								// flipped left counts as 1). It is placed before the texture swap
								// below, which therefore does not affect it.
								DrawCharacterEyes(spriteBatch, c, cMeta, loc2, ((face == 1 && part.flip == 0) || (face == 0 && part.flip == 1)) ? 1 : 0, rot);

								if (tvSwitch > -1)
								{
									texture = Game1.headTex[55 + tvSwitch];
									sRect = Game1.headTexMeta[55 + tvSwitch].GetRect(part.idx);
									// The alternate heads use row 0, which discards any row offset
									// applied above.
									sRect.Y = 0;
								}

								// Ordinary heads are drawn 10% larger. Player slots 0 and 1
								// holding a BrainBead get another 10%, for 1.21 in total.
								if (!cMeta.isGiant && !cMeta.isBoss)
								{
									scaling *= 1.1f;
								}

								if (c.ID < 2)
								{
									if (Game1.beadMgr.beads[c.ID].HasBead(player.InvCatalog.InvItemName.BrainBead))
									{
										scaling *= 1.1f;
									}
								}
								break;
							case 1:
								int torso = cMeta.torsoTex;

								texture = Game1.torsoTex[torso];
								sRect = Game1.torsoTexMeta[torso].GetRect(part.idx - 64);

								if (tvSwitch > -1)
								{
									texture = Game1.torsoTex[44 + tvSwitch];
									sRect = Game1.torsoTexMeta[44 + tvSwitch].GetRect(part.idx - 64);
								}

								break;
							case 2:
								int legs = cMeta.legsTex;
								// Legs texture 6 falls back to texture 0 until welnovoPhase
								// reaches 6.
								if (legs == 6)
								{
									if (Game1.player.welnovoPhase < 6)
									{
										legs = 0;
									}
								}
								texture = Game1.legsTex[legs];
								sRect = Game1.legsTexMeta[legs].GetRect(part.idx - 128);

								if (tvSwitch > -1)
								{
									texture = Game1.legsTex[34 + tvSwitch];
									sRect = Game1.legsTexMeta[34 + tvSwitch].GetRect(part.idx - 128);
								}

								break;
							case 3:
								texture = Game1.weaponTex[cMeta.weapTex];
								sRect = Game1.weaponTexMeta[cMeta.weapTex].GetRect(part.idx - 192);

								// Pumpkin weapon regions 0 and 1 animate through three steps. Step
								// 0 keeps the base row; for region 0 steps 1 and 2 add 240 and
								// 320, for region 1 they add 320 and 400.
								if (cMeta.isPumpkin)
								{
									int anim = 0;
									int weapIdx = part.idx - 192;

									switch (weapIdx)
									{
										case 0:
											anim = (int)(c.charUpdate.delta * 60) % 3;
											if (anim > 0)
											{
												sRect.Y += 160 + anim * 80;
											}
											break;
										case 1:
											anim = (int)(c.charUpdate.delta * 60) % 3;
											if (anim > 0)
											{
												sRect.Y += 160 + 80 + anim * 80;
											}
											break;
									}
								}

								// Chooses the netLev slot the upgrade is recorded in or read from:
								// 0 by default, 1 for gun groups, 2 for saw groups.
								int upgradeSearch = 0;

								// Maps Welnovo weapon groups to upgrade names. Groups 6, 12, 13
								// and above 15 get no upgrade and keep the base weapon texture. A
								// found upgrade swaps the texture to upgradeTex[upgrade] but keeps
								// the weapon region.
								if (cMeta.isWelnovo)
								{
									upgradeSearch = 0;

									switch ((part.idx - 192) / 4)
									{
										case 0:
										case 1:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Murderblade);
											break;
										case 2:
										case 3:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Gunarm);
											upgradeSearch = 1;
											break;
										case 4:
										case 5:
										case 7:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Chainsaw);
											upgradeSearch = 2;
											break;
										case 8:
										case 9:
										case 10:
										case 11:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Kamakazi);
											break;
										case 14:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Cloud);
											break;
										case 15:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Painkiller);
											break;
									}

									if (upgrade > -1)
									{
										texture = Game1.upgradeTex[upgrade];

										if ((Game1.netSession.IsHost() && c.ID == 0) || (Game1.netSession.IsClient() && c.ID == 1))
										{
											netLev[upgradeSearch] = upgrade;
										}
									}

									// On the other slot, the recorded netLev value replaces
									// whatever GetUpgrade returned, so both sides show the
									// recording slot's upgrade level.
									if ((Game1.netSession.IsHost() && c.ID == 1) || (Game1.netSession.IsClient() && c.ID == 0))
									{
										upgrade = netLev[upgradeSearch];
										if(upgrade > -1)
										{
											texture = Game1.upgradeTex[upgrade];
										}
									}
								}

								// Same scheme for Dish, but upgrade textures are offset by 2 in
								// upgradeTex and only the Uzi uses slot 1. Groups 5, 13 and above
								// 14 get no upgrade.
								if (cMeta.isDish)
								{
									upgradeSearch = 0;

									switch ((part.idx - 192) / 4)
									{
										case 0:
										case 1:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Shiftblade);
											break;
										case (2):
										case 3:
										case 4:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Hammer);
											break;
										case 6:
										case 7:
										case 8:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Cleavers);
											break;
										case 9:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Uzi);
											upgradeSearch = 1;
											break;
										case 10:
										case 11:
										case 12:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Guillotine);
											break;
										case 14:
											upgrade = Game1.gamePlayerMgr.GetUpgrade(c.ID, GamePlayer.UpName.Dekkentozter);
											break;
									}

									if (upgrade > -1)
									{
										texture = Game1.upgradeTex[upgrade + 2];

										if ((Game1.netSession.IsHost() && c.ID == 0) || (Game1.netSession.IsClient() && c.ID == 1))
										{
											netLev[upgradeSearch] = upgrade;
										}
									}

									if ((Game1.netSession.IsHost() && c.ID == 1) || (Game1.netSession.IsClient() && c.ID == 0))
									{
										upgrade = netLev[upgradeSearch];
										if (upgrade > -1)
										{
											texture = Game1.upgradeTex[upgrade + 2];
										}
									}
								}

								break;
						}

						// Base tint is a grey of charBrite. Each later check replaces c3, so the
						// last one that matches wins: thermop, ghost, dying, fire, then warp.
						float r = GameRender.filterRender.charBrite;
						float g = GameRender.filterRender.charBrite;
						float b = GameRender.filterRender.charBrite;
						float a = 1;

						Color c3 = new Color(r, g, b, a);
						if (c.charUpdate.thermop > 0f)
						{
							// Thermop renders the character as opaque dark blue with a flickering
							// intensity between 0.1 and 0.125.
							c3 = new Color(0, 0, Rand.GetRandomFloat(0.1f, 0.125f), 1);
						}

						if (grabberOnly && c.charUpdate.thermop > 0f)
						{
							isInvisible = true;
						}

						// Ghosts flicker in alpha (0.7 to 0.8) and jitter by up to 1 unit. Heads
						// swing about a pivot 32 * scale away along rot + 90°: the head is turned
						// by up to ±1.5 and then placed back from that pivot along the new angle.
						// Other parts only wobble by ±0.03.
						if (cMeta.isGhost)
						{
							c3 = new Color(r, g, b, Rand.GetRandomFloat(0.7f, 0.8f));
							loc2 += Rand.GetRandomVec2(-1, 1, -1, 1);
							if (type == 0)
							{
								Vector2 posAdd = loc2 - new Vector2((float)Math.Cos(rot - 1.57f), (float)Math.Sin(rot - 1.57f)) * 32f * scale;

								loc2 = posAdd;
								rot += Rand.GetRandomFloat(-1.5f, 1.5f);

								loc2 = posAdd - new Vector2((float)Math.Cos(rot + 1.57f), (float)Math.Sin(rot + 1.57f)) * 32f * scale;
							}
							else
							{
								rot += Rand.GetRandomFloat(-0.03f, 0.03f);
							}
						}

						if (charUpdate != null)
						{
							// Characters whose team is not 0 fade once dyingFrame passes 1.5.
							// Alpha (2 - d) * 2 gives 0.5 at d = 1.75 and 0 at 2; larger d gives a
							// negative value, which Color clamps to 0.
							if (charUpdate.dyingFrame > 1.5f)
							{
								if ((int)c.team != 0)
								{
									c3 = new Color(new Vector4(r, g, b, (2 - charUpdate.dyingFrame) * 2));
								}
							}

							// Fire darkens each channel by fire * 2 and resets alpha to 1, so fire
							// 0.25 gives charBrite - 0.5.
							if (charUpdate.fire > 0)
							{
								c3 = new Color(r - charUpdate.fire * 2, g - charUpdate.fire * 2, b - charUpdate.fire * 2, 1);
							}

							// Warp fade for metas without a warp weapon. wa ramps up above 0.15
							// (Welnovo) or 0.3 (others), and again below 0.1; in between it stays
							// 0, which is fully transparent. Colour is multiplied by wa * 4 - 3,
							// so anything below 0.75 clamps to black: wf 0.35 gives wa 0.5, a
							// half-transparent black.
							if (charUpdate.warpFrame > 0 && !cMeta.warpscissors && !cMeta.warpcleavers && !cMeta.warphammer)
							{
								float wf = charUpdate.warpFrame;
								float wa = 0;

								if (cMeta.isWelnovo)
								{
									if (wf > 0.15f)
									{
										wa = (wf - 0.15f) * 10;
									}
								}
								else
								{
									if (wf > 0.3f)
									{
										wa = (wf - 0.3f) * 10;
									}
								}

								if (wf < 0.1f)
								{
									wa = (0.1f - wf) * 10;
								}

								c3 = new Color(new Vector4(r * (wa * 4 - 3), g * (wa * 4 - 3), b * (wa * 4 - 3), wa));
							}
						}

						if (type == 3)
						{
							// Weapon region swaps apply only when cDef.weaponIdx is 0. Regions are
							// then taken from weaponTexMeta[cDef.weaponIdx], not from
							// cMeta.weapTex.
							int idx = (part.idx - 192) / 4;

							if (cDef.weaponIdx == 0)
							{
								// With machine 2, groups 4 and 5 move back two groups (8 regions)
								// and group 7 moves back four (16 regions).
								if (machine == 2)
								{
									if (idx == 4 || idx == 5)
									{
										sRect = Game1.weaponTexMeta[cDef.weaponIdx].GetRect(part.idx - 192 - 8);
									}
									if (idx == 7)
									{
										sRect = Game1.weaponTexMeta[cDef.weaponIdx].GetRect(part.idx - 192 - 16);
									}
								}

								// These overrides run after the machine == 2 check, so they take
								// effect from the checks below onward and persist for later parts
								// and calls.
								if (c.charMeta == CharMeta.WelnovoNPC)
								{
									machine = 1;
								}
								if (c.charMeta == CharMeta.Hypno)
								{
									machine = 2;
								}

								// With machine 1, groups 2 and 3 take the regions of groups 4 and
								// 5: idx 200 (group 2) uses region 16.
								if (machine == 1)
								{
									if (idx == 2 || idx == 3)
									{
										sRect = Game1.weaponTexMeta[cDef.weaponIdx].GetRect(part.idx - 192 + 8);
									}
								}

								// With machine 0, the gun and saw groups (2–5 and 7) are drawn as
								// near-transparent white, alpha 0.05.
								if (machine == 0)
								{
									if (idx == 2 || idx == 3 || idx == 4 || idx == 5 || idx == 7)
									{
										c3 = new Color(new Vector4(1, 1, 1, 0.05f));
									}
								}

								// Melee 3 or 4 hides groups 0, 1 and 8–10, melee 2 hides groups 0
								// and 1, and melee 1 hides groups 8–10. All of these require
								// hideWeapon, set by the pre-scan.
								if (hideWeapon)
								{
									if (melee == 3 || melee == 4)
									{
										if (idx == 0 || idx == 1)
										{
											isInvisible = true;
										}

										if (idx == 8 || idx == 9 || idx == 10)
										{
											isInvisible = true;
										}
									}

									if (melee == 2)
									{
										if (idx == 0 || idx == 1)
										{
											isInvisible = true;
										}
									}
									if (melee == 1)
									{
										if (idx == 8 || idx == 9 || idx == 10)
										{
											isInvisible = true;
										}
									}
								}

								// Melee 5, for characters with ID below 4, needs only one of the
								// pre-scan group sets. It hides groups 0, 1 and 8–11.
								if (weapSound || faced)
								{
									if (melee == 5 && c.ID < 4)
									{
										if (idx == 0 || idx == 1)
										{
											isInvisible = true;
										}

										if (idx == 8 || idx == 9 || idx == 10 || idx == 11)
										{
											isInvisible = true;
										}
									}
								}
							}
						}

						bool isFace = false;

						// A part is drawn unflipped when facing right with flip 0 or facing left
						// with flip 1; otherwise it is flipped horizontally.
						if ((face == FACE_RIGHT && part.flip == 0) || (face == FACE_LEFT && part.flip == 1))
						{
							isFace = true;
						}
						
						if (texture != null && !isInvisible)
						{
							// Exceptions raised in this drawing block are logged and the rest of
							// this part is skipped; the loop moves on to the next part.
							try
							{
								// Puppets get a faint string drawn upward from every non-weapon
								// part. Its width factor is 0.4, or under a puppeteer the Y
								// distance to fingerVec[ID % 4] times 0.0005, so 400 units gives
								// 0.2.
								if (cMeta.isPuppet && (part.idx / 64) != 3)
								{
									float scaleX = 0.4f;

									if (Game1.gameMap.isPuppeteer)
									{
										scaleX = (c.charUpdate.loc.Y - Game1.gameMap.fingerVec[c.ID % 4].Y) * 0.0005f;
									}
									spriteBatch.Draw(Game1.spritesTex, loc2, new Rectangle(448, 0, 256, 32), new Color(1, 1, 1, Rand.GetRandomFloat(0.2f, 0.3f)), -1.57f, new Vector2(0, 16f), new Vector2(5, 0.3f) * ScrollManager.cannedDepth[0] * scaleX, SpriteEffects.None, 1f);
								}

								if (cMeta.isTVCrazy && (part.idx / 64) == 0)
								{
									// TV-crazy heads jump down a random whole number of
									// head-region heights, picking a different row each draw.
									sRect.Y += Rand.GetRandomInt(0, 4) * Game1.headTexMeta[cMeta.headTex].GetRect(part.idx).Height;
								}

								// In goryoMode, heads 11, 31 and 25 draw a water-texture region at
								// 1.8 times the part scale on their first three, two or one parts.
								// The origin is taken before the width is zeroed. Zeroing the
								// width hides the normal head region for every head part of those
								// textures.
								if (Game1.gameMap.goryoMode)
								{
									switch (cMeta.headTex)
									{
										case 11:
											if (type == 0)
											{
												if (part.idx < 3)
												{
													spriteBatch.Draw(Game1.waterTex, loc2, new Rectangle(256, 0, 128, 128), c3, rot, new Vector2(sRect.Width / 2f, sRect.Height / 2f), scaling * 0.9f * 2, isFace ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1f);
												}
												sRect.Width = 0;
											}
											break;
										case 31:
											if (type == 0)
											{
												if (part.idx < 2)
												{
													spriteBatch.Draw(Game1.waterTex, loc2, new Rectangle(384, 128, 128, 128), c3, rot, new Vector2(sRect.Width / 2f, sRect.Height / 2f), scaling * 0.9f * 2, isFace ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1f);
												}
												sRect.Width = 0;
											}
											break;
										case 25:

											if (type == 0)
											{
												if (part.idx == 0)
												{
													spriteBatch.Draw(Game1.waterTex, loc2, new Rectangle(256, 128, 128, 128), c3, rot, new Vector2(sRect.Width / 2f, sRect.Height / 2f), scaling * 0.9f * 2, isFace ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1f);
												}
												sRect.Width = 0;
											}
											break;
									}
								}

								// The origin is the region centre, so rotation, scale and flip act
								// about the middle of each part.
								spriteBatch.Draw(texture, loc2, sRect, c3, rot, new Vector2(sRect.Width / 2f, sRect.Height / 2f), scaling, isFace ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1f);

								if (type == 3)
								{
									// Weapon parts are passed on with their final transform so
									// CharSwishes can build trails from them.
									CharSwishes.Add(loc2, part.idx, sRect, isFace, scaling, rot, cMeta.weapTex);
								}

								if (cMeta.isDragon && GameRender.filterRender.charBrite < 1f)
								{
									PostGlowMgr.AddGlow(loc2, 0.8f, 0.9f, 1f, 1, 0.3f, 1);
								}

								if (charUpdate != null)
								{
									// Bloodstains are skipped in the Asylum. Each stain layer is
									// drawn with the part's own source rectangle, so the stain
									// texture must share the body texture's layout.
									switch (Game1.gameMap.theme.theme)
									{
										case ThemeType.Asylum:
											break;
										default:
											if (type == 1)
											{
												// Torso stain layers: Mara and Welnovo use 2 for
												// body and 4 for special stains; Dish uses 6 and 8.
												if (cMeta.isMara || cMeta.isWelnovo)
												{
													if (charUpdate.bodyStain > 0f)
													{
														DrawBloodstain(2, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.bodyStain);
													}
													if (charUpdate.specialStain > 0f)
													{
														DrawBloodstain(4, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.specialStain);
													}
												}
												if (cMeta.isDish)
												{
													if (charUpdate.bodyStain > 0f)
													{
														DrawBloodstain(6, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.bodyStain);
													}
													if (charUpdate.specialStain > 0f)
													{
														DrawBloodstain(8, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.specialStain);
													}
												}
											}

											if (type == 0)
											{
												// Head stain layers: Mara and Welnovo use 5 for body
												// and 3 for special stains; Dish uses 7 for body
												// stains only, except Loic, Hargreaves and hatless
												// variants.
												if (cMeta.isMara || cMeta.isWelnovo)
												{
													if (charUpdate.bodyStain > 0f)
													{
														DrawBloodstain(5, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.bodyStain);
													}
													if (charUpdate.specialStain > 0f)
													{
														DrawBloodstain(3, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.specialStain);
													}
												}
												if (cMeta.isDish && !cMeta.isLoic && !cMeta.isHargreaves && !cMeta.isHatless)
												{
													if (charUpdate.bodyStain > 0f)
													{
														DrawBloodstain(7, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.bodyStain);
													}
												}
											}

											if (type == 3)
											{
												if (cMeta.weapTex == 5)
												{
													if (charUpdate.weaponStain > 0f)
													{
														if (charUpdate.weaponStain > 0f)
														{
															// upgrade is still the value found in the weapon
															// case: 1 picks layer 12, 0 picks 11, and -1 or any
															// other value falls to layer 0.
															switch (upgrade)
															{
																case 1:
																	DrawBloodstain(12, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.weaponStain);
																	break;
																case 0:
																	DrawBloodstain(11, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.weaponStain);
																	break;
																default:
																	DrawBloodstain(0, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.weaponStain);
																	break;
															}
														}
													}
												}

												if (cMeta.weapTex == 0)
												{
													int idx = (part.idx - 192) / 4;

													// On weapon texture 0, saw groups 4, 5 and 7 use
													// chainsawStain and every other group uses
													// weaponStain. Both pick layer 10, 9 or 1 for
													// upgrade 1, 0 or other.
													if (idx == 4 || idx == 5 || idx == 7)
													{
														if (charUpdate.chainsawStain > 0f)
														{
															switch (upgrade)
															{
																case 1:
																	DrawBloodstain(10, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.chainsawStain);
																	break;
																case 0:
																	DrawBloodstain(9, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.chainsawStain);
																	break;
																default:
																	DrawBloodstain(1, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.chainsawStain);
																	break;
															}
														}
													}
													else
													{
														if (charUpdate.weaponStain > 0f)
														{
															switch (upgrade)
															{
																case 1:
																	DrawBloodstain(10, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.weaponStain);
																	break;
																case 0:
																	DrawBloodstain(9, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.weaponStain);
																	break;
																default:
																	DrawBloodstain(1, spriteBatch, loc2, sRect, charUpdate, rot, scaling, isFace, charUpdate.weaponStain);
																	break;
															}
														}
													}
												}
											}

											break;
									}
								}

								// Welnovo cloud charge on weapon group 14. cloudAlpha = charge -
								// 0.5, capped at 5. A black copy is drawn first, then additive
								// passes: charge 2.7 gives cloudAlpha 2.2, fadeRound 2 and three
								// passes. Each pass draws a stretched blue copy and three sparks
								// up to ±80 * scaling.X * scale along the part axis, and registers
								// one glow.
								if(cMeta.isWelnovo && type == 3)
								{
									int idx = (part.idx - 192) / 4;

									if (idx == 14 && c.charUpdate.cloudCharge > 0)
									{
										float cloudAlpha = c.charUpdate.cloudCharge;

										cloudAlpha -= 0.5f;
										if (cloudAlpha > 0)
										{
											if (cloudAlpha > 5)
											{
												cloudAlpha = 5;
											}

											int fadeRound = (int)(cloudAlpha / 1);

											spriteBatch.Draw(texture, loc2, sRect, new Color(0, 0, 0, cloudAlpha), rot, new Vector2(sRect.Width / 2f, sRect.Height / 2f), scaling, isFace ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1f);

											// The batch is restarted as additive for the glow
											// passes.
											spriteBatch.End();
											SpriteTools.BeginAdditive();

											for (int i2 = 0; i2 < fadeRound + 1; i2++)
											{
												spriteBatch.Draw(texture, loc2, sRect, new Color(0.5f, 0.5f, 1f, Rand.GetRandomFloat(0.25f, 0.5f)), rot, new Vector2(sRect.Width / 2f, sRect.Height / 2f), scaling * Rand.GetRandomVec2(1f, 1.2f, 1f, 2f), isFace ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1f);

												for (int ii = 0; ii < 3; ii++)
												{
													float dis = Rand.GetRandomFloat(-80, 80);
													Vector2 insideLoc = loc2 + new Vector2((float)Math.Cos(rot), (float)Math.Sin(rot)) * dis * scaling.X * scale;
													if (ii == 0)
													{

														PostGlowMgr.AddGlow(insideLoc, 0.5f, 0.5f, 1f, Rand.GetRandomFloat(0f, (1f + cloudAlpha * 0.1f)), 0.1f, 1);
													}

													spriteBatch.Draw(Game1.spritesTex,
														insideLoc,
														new Rectangle(896, 128 * Rand.GetRandomInt(0, 3), 128, 128),
														new Color(0.5f, 0.5f, 1f, Rand.GetRandomFloat(0.125f, 0.5f)),
														Rand.GetRandomFloat(0, 6.28f),
														new Vector2(64, 64),
														scaling * Rand.GetRandomVec2(0.5f, (cloudAlpha * 0.3f + 0.7f), 0.5f, (cloudAlpha * 0.3f + 0.7f)), SpriteEffects.None, 1f);

												}
											}

										}

										// Returns to alpha blending so the remaining parts draw
										// normally.
										SpriteTools.End();
										SpriteTools.BeginAlpha();
									}

								}

							}
							catch(Exception exception)
							{
								Printf.WriteLine(exception.Message);
							}
						}
					}
				}
			}

			// Weapon-charge overlay after all parts. Each part's transform is recomputed without
			// tick snapping or ghost jitter, and two random spark sprites are drawn on it
			// additively, with alpha wcharge, before alpha blending is restored.
			if (c.charUpdate.wcharge > 0)
			{
				SpriteTools.End();
				SpriteTools.BeginAdditive();

				for (int i = 0; i < frame.GetPartArray().Length; i++)
				{
					Frame.Part part = frame.GetPart(i);
					if (part.idx > -1)
					{
						float rot = part.rotation;
						Vector2 loc2 = part.location * scale + loc;
						Vector2 scaling = part.scaling * scale;
						if (face == FACE_LEFT)
						{
							rot = -rot;
							loc2.X -= part.location.X * scale * 2f;
						}

						if (next > -1)
						{
							Frame nextFrame = cDef.GetFrame(next);

							if (Frame.CanLerp(frame, nextFrame, i))
							{
								Frame.Part nextPart = nextFrame.GetPart(i);

								Animation animation = cDef.GetAnimation(c.charAnim.anim);
								KeyFrame keyframe = animation.GetKeyFrame(c.charAnim.GetKey());
								// Unlike the main pass, lerp is used unsnapped and unclamped here.
								float lerp = c.charAnim.frame / keyframe.duration;

								Vector2 locOrigOut = part.location;
								Vector2 locOrigIn = nextPart.location;
								float rotOrigOut = part.rotation;
								float rotOrigIn = nextPart.rotation;

								if (face == FACE_LEFT)
								{
									rotOrigOut = -rotOrigOut;
									rotOrigIn = -rotOrigIn;

									locOrigOut.X -= part.location.X * 2f;
									locOrigIn.X -= nextPart.location.X * 2f;
								}

								loc2 = Frame.LerpLoc(locOrigOut, locOrigIn, lerp) * scale + loc;
								rot = Frame.LerpRotation(rotOrigOut, rotOrigIn, lerp);
								scaling = Frame.LerpScale(part.scaling, nextPart.scaling, lerp) * scale;
							}
						}

						for (int i2 = 0; i2 < 2; i2++)
						{
							
							spriteBatch.Draw(Game1.spritesTex,
							loc2,
							new Rectangle(896, 128 * Rand.GetRandomInt(0, 3), 128, 128),
							new Color(0.5f, 0.5f, 1f, charUpdate.wcharge),
							Rand.GetRandomFloat(0, 6.28f),
							new Vector2(64, 64),
							scaling, SpriteEffects.None, 1f);
						}
					}
				}

				SpriteTools.End();
				SpriteTools.BeginAlpha();
			}

			// Physics debris is not drawn while warping.
			if (!(c.charUpdate.warpFrame > 0))
			{
				c.charPhysics.Draw(spriteBatch);
			}

			// Giblets are drawn only for blood, giant-blood and weapon sprays, and not while this
			// character is grabbing.
			if (c.charAnim.charTrigs.hasGibSpray)
			{
				if (c.charAnim.charTrigs.sprayType == CharTrigs.SprayType.Blood || c.charAnim.charTrigs.sprayType == CharTrigs.SprayType.Giantblood || c.charAnim.charTrigs.sprayType == CharTrigs.SprayType.WeaponSpray)
				{
					if (!charUpdate.charGrab.grabbing)
					{
						c.charAnim.DrawCharGiblets(spriteBatch, false);
					}
				}
			}
		}

		/// <summary>
		/// Draws the same part layout as DrawCharacter as a solid black silhouette. It uses only
		/// body parts below 1000, with no upgrades, effects or stains. Blending toward next uses
		/// the given charAnim and is snapped to ticks only during uberDying or lichFreakoutMode.
		/// </summary>
		public void DrawForeCharacter(SpriteBatch spriteBatch, Vector2 loc, float scale, int face, int frameIdx, CharDef cDef, CharMeta cMeta, CharAnim charAnim, int next)
		{
			face = 1 - face;

			Rectangle sRect = new Rectangle();

			if (cDef == null)
			{
				return;
			}
			Frame frame = cDef.GetFrame(frameIdx);
			for (int i = 0; i < frame.GetPartArray().Length; i++)
			{
				Frame.Part part = frame.GetPart(i);
				if (part.idx > -1)
				{
					bool isInvisible = false;
					float rot = part.rotation;
					Vector2 loc2 = part.location * scale + loc;
					Vector2 scaling = part.scaling * scale;
					if (face == FACE_LEFT)
					{
						rot = -rot;
						loc2.X -= part.location.X * scale * 2f;
					}

					if (next > -1)
					{
						Frame nextFrame = cDef.GetFrame(next);

						if (Frame.CanLerp(frame, nextFrame, i))
						{
							Frame.Part nextPart = nextFrame.GetPart(i);

							Animation animation = cDef.GetAnimation(charAnim.anim);
							KeyFrame keyframe = animation.GetKeyFrame(charAnim.GetKey());
							float lerp = charAnim.frame / keyframe.duration;

							if (MainPlayer.uberDyingFrame >= 1f || Game1.gameMap.lichFreakoutMode)
							{
								lerp = (float)((int)(lerp * keyframe.duration)) / keyframe.duration;
							}

							Vector2 locOrigOut = part.location;
							Vector2 locOrigIn = nextPart.location;
							float rotOrigOut = part.rotation;
							float rotOrigIn = nextPart.rotation;

							if (face == FACE_LEFT)
							{
								rotOrigOut = -rotOrigOut;
								rotOrigIn = -rotOrigIn;

								locOrigOut.X -= part.location.X * 2f;
								locOrigIn.X -= nextPart.location.X * 2f;
							}

							loc2 = Frame.LerpLoc(locOrigOut, locOrigIn, lerp) * scale + loc;
							rot = Frame.LerpRotation(rotOrigOut, rotOrigIn, lerp);
							scaling = Frame.LerpScale(part.scaling, nextPart.scaling, lerp) * scale;
						}
					}

					if (part.idx < 1000)
					{
						// Types 4 and up (idx 256 to 999) take the default case and are skipped by
						// the null check.
						Texture2D texture;
						int type = part.idx / 64;

						switch (type)
						{
							case 0:
								texture = Game1.headTex[cMeta.headTex];
								sRect = Game1.headTexMeta[cMeta.headTex].GetRect(part.idx);
								break;
							case 1:
								int torso = cMeta.torsoTex;

								texture = Game1.torsoTex[torso];
								sRect = Game1.torsoTexMeta[torso].GetRect(part.idx - (type * 64));
								break;
							case 2:
								int legs = cMeta.legsTex;
								if (legs == 6)
								{
									if (Game1.player.welnovoPhase < 6)
									{
										legs = 0;
									}
								}
								texture = Game1.legsTex[legs];
								sRect = Game1.legsTexMeta[legs].GetRect(part.idx - (type * 64));
								break;
							case 3:
								texture = Game1.weaponTex[cMeta.weapTex];
								sRect = Game1.weaponTexMeta[cMeta.weapTex].GetRect(part.idx - (type * 64));
								break;
							default:
								texture = null;
								break;
						}

						float r = GameRender.filterRender.charBrite;
						float g = GameRender.filterRender.charBrite;
						float b = GameRender.filterRender.charBrite;
						
						// Overwrites the brightness read above, so every part is opaque black.
						r = g = b = 0;

						Color c3 = new Color(r, g, b, 1);

						bool isFace = false;

						if ((face == FACE_RIGHT && part.flip == 0) || (face == FACE_LEFT && part.flip == 1))
						{
							isFace = true;
						}

						if (texture != null && !isInvisible)
						{
							try
							{
								spriteBatch.Draw(texture, loc2, sRect, c3, rot, new Vector2(sRect.Width / 2f, sRect.Height / 2f), scaling, isFace ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1f);
							}
							catch (Exception exception)
							{
								Printf.WriteLine(exception.Message);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Overlays stain layer type on a part with the same transform and region, tinted dark red
		/// with alpha equal to the stain amount. flip true means unflipped, matching isFace.
		/// Nothing is drawn when melvelinPort.CurrentBlood is 1.
		/// </summary>
		private void DrawBloodstain(int type, SpriteBatch spriteBatch, Vector2 location, Rectangle sRect, CharUpdate charUpdate, float rotation, Vector2 scaling, bool flip, float stain)
		{
			if(melvelinPort.CurrentBlood == 1)
			{
				return;
			}

			spriteBatch.Draw(Game1.charBloodStains.charBloodTexture[type], location, sRect, new Color(0.5f, 0f, 0f, stain), rotation, new Vector2(sRect.Width / 2f, sRect.Height / 2f), scaling, flip ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 1f);
		}

		/// <summary>
		/// Six ring sprites centred 32 units above the character: a small set (scale 0.32, half
		/// rotation) and a large set (0.7), each with three regions. They are green for Dish and
		/// red otherwise.
		/// </summary>
		public void DrawMagic(Character c, float magic, float magicOut, SpriteBatch sprite)
		{
			Vector2 loc = ScrollManager.GetScreenLoc(c.charUpdate.loc + new Vector2(0, -32), 1f);

			for(int i = 0; i < 2; i++)
			{
				for (int ii = 0; ii < 3; ii++)
				{
					float mag = magic;
					if (i == 0)
					{
						mag /= 2f;
					}

					// Rings fade in one after another. At magic 0.2, ring 0 has alpha 0.5, ring 1
					// has 0 and ring 2 has -0.5, which is transparent; the value is capped at 1.
					float alpha = magic - 0.1f;
					alpha -= ii / 10f;
					alpha *= 5;

					if (alpha > 1)
					{
						alpha = 1;
					}

					// Rotation in radians equals magic; ring 1 counter-rotates and ring 2 turns at
					// half speed.
					switch (ii)
					{
						case 1:
							mag = -mag;
							break;
						case 2:
							mag /= 2;
							break;
					}

					float xs = 1f;
					// While magicOut is above 0, rings widen and fade: 0.8 gives an X scale of 2
					// and alpha times 0.8.
					if (magicOut > 0)
					{
						xs += (1f - magicOut) * 5;
						alpha *= magicOut;
					}

					sprite.Draw(Game1.magicTex,
						loc,
						new Rectangle(ii * 320, 0, 320, 320),
						c.GetMeta().isDish ? new Color(0.2f, 1f, 0.2f, alpha) : new Color(1f, 0.2f, 0.2f, alpha),
						mag,
						new Vector2(160, 160),
						ScrollManager.cannedDepth[0] * new Vector2(xs, 1f) * (i == 0 ? 0.32f : 0.7f),
						SpriteEffects.None,
						1f);
				}
			}
		}
	}
}
