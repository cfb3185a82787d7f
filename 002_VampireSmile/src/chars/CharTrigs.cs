/*
 * Turns the parts of a character's current animation frame into world-space effects and character
 * state. Most methods fetch the frame through Game1.charDef[cDef].GetFrame(frameIdx) and place a
 * part at part.location * scale + loc, with X mirrored when face is 0. When a next frame is given
 * and CanLerp allows it, they also blend toward that frame by the animation's progress through the
 * current key. Part indices divide the work: 0 to 999 are drawn texture parts that anchor smoke,
 * drips, sparks, the head top and lasers; 1000 to 1999 are trigger markers that fire projectiles,
 * gibs, sounds and sprays; 2000 and up are grabber markers. CheckStream advances the streamOffset
 * phase that UpdateGiblets reads, UpdateGiblets drives the two CharGibSpray slots that the Draw
 * methods render with the shared sprayType, and Init resets all of that state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using xCharEdit.Character;

namespace IxdaRo.chars {
    /// <summary>
    /// Per-character trigger state: two spray slots, the stream phase, the grabber point and the
    /// spray flags. It is built once with the character ID, and Init resets it in place.
    /// </summary>
    public class CharTrigs {
        /// <summary>
        /// Chosen in UpdateGiblets from the trigger index and the character's meta flags, stored in
        /// sprayType and passed to every slot's Update and Draw calls. The values are int-backed, 0
        /// to 7 in declared order.
        /// </summary>
        public enum SprayType : int {
            Blood, Flame, NullFlame, Giantblood, DragonFlame, NullDragonFlame, SquirtGun, WeaponSpray
        };

        /// <summary>
        /// World point of the last grabber part (idx 2000 and up) that UpdateGrabberLoc or
        /// CheckMachineSmoke found while the character was grabbed; it keeps its old value on calls
        /// that find none.
        /// </summary>
        public Vector2 grabberLoc = new Vector2();
        /// <summary>
        /// Facing that UpdateGrabberLoc stores together with grabberLoc: the caller's face,
        /// inverted when that grabber part's flip is 1.
        /// </summary>
        public int grabberFace;

        /// <summary>
        /// Phase angle in radians. CheckStream adds FMan.frameTime to it and wraps it below 6.28;
        /// UpdateGiblets and CheckStream take its cosine and sine to get a unit vector that turns
        /// around the circle over time.
        /// </summary>
        public float streamOffset;

        /// <summary>
        /// Two spray slots, created in the constructor and never replaced. UpdateGiblets feeds each
        /// slot at most one spray trigger per call, so a third spray trigger in the same frame gets
        /// no slot.
        /// </summary>
        CharGibSpray[] charGibSpray = new CharGibSpray[2];
        /// <summary>
        /// True while a spray is running or expected. UpdateGiblets rebuilds it from slot activity
        /// at its end, CheckStream and CheckHasGibs set it from the frame's triggers, and Init
        /// clears it.
        /// </summary>
        public bool hasGibSpray;
        /// <summary>
        /// Gate for spray trigger 85 in UpdateGiblets and CheckHasGibs. In this class only Init
        /// writes it, and only to false, so trigger 85 sprays only after code elsewhere sets it.
        /// </summary>
        public bool freshblood;

        /// <summary>
        /// One value shared by both slots. The last spray trigger that UpdateGiblets processes in a
        /// call sets it, and the later Update and Draw calls use it for every slot, including a
        /// slot started by an earlier trigger.
        /// </summary>
        public SprayType sprayType = SprayType.Blood;

        /// <summary>
        /// Fills each slot with a CharGibSpray bound to this character's ID, so the slots exist
        /// before Init, the Draw methods or UpdateGiblets touch them.
        /// </summary>
        public CharTrigs(int ID) {
            for(int a=0;a<charGibSpray.Length;a++) {
                charGibSpray[a] = new CharGibSpray(ID);
            }
        }

        /// <summary>
        /// Records where a grabber part of the current frame sits, and which way it faces, but only
        /// while c is held (charGrab.grabbedByChar above -1). If several grabber parts exist, the
        /// last one in part order wins; if c is not held, both fields keep their values.
        /// </summary>
        public void UpdateGrabberLoc(Vector2 loc, float scale, int face, Character c, int cDef, int frameIdx) {
            chars.CharDef def = Game1.charDef[cDef];

            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);
            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);

                // The grabbed check sits inside the per-part test, so a frame with grabber parts
                // changes nothing unless c is currently held.
                if (part.idx >= 2000 && c.charUpdate.charGrab.grabbedByChar > -1) {
                    int testFace = face;
                    if (part.flip == 1) {
                        // A flipped part faces the other way: with face 1 and flip 1, testFace
                        // becomes 0.
                        testFace = 1 - testFace;
                    }

                    Vector2 testLoc = part.location;
                    // Mirrors the unscaled offset for face 0 by turning X into -X before scaling.
                    // Example: location (12, -30), face 0, scale 2, loc (100, 200) gives (-12,
                    // -30) * 2 + (100, 200) = (76, 140).
                    if (face == 0) {
                        testLoc.X -= part.location.X * 2;
                    }

                    grabberLoc = testLoc * scale + loc;
                    grabberFace = testFace;
                }
            }
        }

        /// <summary>
        /// Emits one puff of sprite 18 from a randomly chosen drawn part of the current frame,
        /// drifting at (0, -50) and sized from that part's on-screen size. Nothing is emitted when
        /// no drawn part with a non-empty texture cell is chosen.
        /// </summary>
        public void CheckGhostSmoke(Vector2 loc, float scale, int face, Character c, int cDef, int frameIdx) {
            chars.CharDef def = Game1.charDef[cDef];

            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);

            // greatSum receives the location of the chosen part and is overwritten each time a
            // later part is chosen.
            Vector2 greatSum = new Vector2(),
                defSum = new Vector2();
            // coverage stays 0 unless a chosen part has a non-empty texture rectangle, and only a
            // positive coverage lets the sprite be added.
            float coverage = 0;
            float total = 0;
            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                // Only drawn texture parts, 0 to 999, compete. Negative indices and the marker and
                // grabber ranges are skipped.
                if (part.idx > -1 && part.idx < 1000) {
                    Vector2 testLoc = part.location * scale + loc,
                        testScl = part.scaling * scale;
                    // testLoc is already scaled here, so the mirror subtracts the scaled offset
                    // twice, leaving X at loc.X - location.X * scale.
                    if (face == 0) {
                        testLoc.X -= part.location.X * 2 * scale;
                    }

                    // total counts eligible parts so far, so the n-th one is kept with CoinToss(1
                    // / n). If CoinToss(p) succeeds with probability p, this keeps one part chosen
                    // evenly from all eligible parts: the first gets 1, the second 1/2, the third
                    // 1/3.
                    total += 1;
                    if (Rand.CoinToss(1 / total)) {
                        // idx / 64 picks the texture bank: 0 head, 1 torso, 2 legs, 3 weapon, 4
                        // aux. The bank base is subtracted to get the cell, so idx 130 reads legs
                        // cell 2. Indices from 320 to 999 match no case, so frameRect stays empty
                        // and the pick is ignored.
                        int headIdx = part.idx / 64;

                        Rectangle frameRect = new Rectangle();
                        CharMeta charMeta = Game1.charMeta[c.charMeta];

                        switch (headIdx) {
                            case 0:
                                frameRect = Game1.headTexMeta[charMeta.headTex].GetRect(part.idx);
                                break;
                            case 1:
                                frameRect = Game1.torsoTexMeta[charMeta.torsoTex].GetRect(part.idx - 64);
                                break;
                            case 2:
                                frameRect = Game1.legsTexMeta[charMeta.legsTex].GetRect(part.idx - 128);
                                break;
                            case 3:
                                frameRect = Game1.weaponTexMeta[charMeta.weapTex].GetRect(part.idx - 192);
                                break;
                            case 4:
                                frameRect = Game1.auxTexMeta[charMeta.weapTex].GetRect(part.idx - 256);
                                break;
                        }
                        // An empty cell (width 0) leaves the earlier pick, if any, in place.
                        if (frameRect.Width > 0) {
                            greatSum = testLoc;
                            // The size blends the part's scale with the cell size. Example: scale
                            // 1, scaling (1, 1) and a 64 by 64 cell give ((2 / 3) * 128) / 3 ≈
                            // 28.4, which divided by 64 is ≈ 0.44. The smoke sprite then gets size
                            // ≈ 0.89.
                            coverage = (testScl.X + testScl.Y)/3 * (frameRect.Width + frameRect.Height)/3;
                            coverage /= 64;
                        }
                    }
                }
            }

            if (coverage > 0) {
                Game1.spriteMan.AddSprite(18, greatSum,
                    new Vector2(0, -50), coverage*2, 0, 0);
            }
        }

        /// <summary>
        /// Uses the same random choice of a drawn part as CheckGhostSmoke, but coverage only
        /// decides whether a drip appears. Sprite 87 falls at (0, 100) with a random size from 0.15
        /// to 0.2.
        /// </summary>
        public void CheckDrips(Vector2 loc, float scale, int face, Character c, int cDef, int frameIdx, int next) {
            chars.CharDef def = Game1.charDef[cDef];

            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);

            Vector2 greatSum = new Vector2();
            float coverage = 0;
            float total = 0;
            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                if (part.idx > -1 && part.idx < 1000) {
                    Vector2 testLoc = part.location * scale + loc,
                        testScl = part.scaling * scale;
                    if (face == 0) {
                        testLoc.X -= part.location.X * 2 * scale;
                    }

                    total += 1;
                    // A part is kept with chance 1 / total, so one part is chosen evenly from all
                    // eligible parts, as in CheckGhostSmoke.
                    if (Rand.CoinToss(1 / total)) {
                        int headIdx = part.idx / 64;

                        Rectangle frameRect = new Rectangle();
                        CharMeta charMeta = Game1.charMeta[c.charMeta];

                        // Bank lookup is the same as in CheckGhostSmoke: idx / 64 chooses the
                        // texture meta and the bank base is subtracted; unmatched banks leave
                        // frameRect empty.
                        switch (headIdx) {
                            case 0:
                                frameRect = Game1.headTexMeta[charMeta.headTex].GetRect(part.idx);
                                break;
                            case 1:
                                frameRect = Game1.torsoTexMeta[charMeta.torsoTex].GetRect(part.idx - 64);
                                break;
                            case 2:
                                frameRect = Game1.legsTexMeta[charMeta.legsTex].GetRect(part.idx - 128);
                                break;
                            case 3:
                                frameRect = Game1.weaponTexMeta[charMeta.weapTex].GetRect(part.idx - 192);
                                break;
                            case 4:
                                frameRect = Game1.auxTexMeta[charMeta.weapTex].GetRect(part.idx - 256);
                                break;
                        }
                        if (frameRect.Width > 0) {
                            greatSum = testLoc;
                            coverage = (testScl.X + testScl.Y) / 3 * (frameRect.Width + frameRect.Height) / 3;
                            coverage /= 64;
                        }
                    }
                }
            }

            // Adds a drip only when some chosen part had a non-empty cell; its size does not
            // depend on coverage.
            if (coverage > 0) {
                Game1.spriteMan.AddSprite(87, greatSum,
                    new Vector2(0, 100), Rand.GetRandomFloat(0.15f, 0.2f), 0, 0);
            }
        }

        /// <summary>
        /// Uses the same random choice of a drawn part. It adds two sprites at that part: sprite 25
        /// standing still with size coverage, and sprite 18 rising at (0, -100) with twice that
        /// size. With the 64 by 64 example above, the sizes are ≈ 0.44 and ≈ 0.89.
        /// </summary>
        public void CheckSparks(Vector2 loc, float scale, int face, Character c, int cDef, int frameIdx) {
            chars.CharDef def = Game1.charDef[cDef];

            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);

            Vector2 greatSum = new Vector2();
            float coverage = 0;
            float total = 0;
            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                if (part.idx > -1 && part.idx < 1000) {
                    Vector2 testLoc = part.location * scale + loc,
                        testScl = part.scaling * scale;
                    if (face == 0) {
                        testLoc.X -= part.location.X * 2 * scale;
                    }

                    total += 1;
                    // Each eligible part replaces the earlier pick with chance 1 / total, which
                    // spreads the choice evenly over all eligible parts.
                    if (Rand.CoinToss(1 / total)) {
                        int headIdx = part.idx / 64;

                        Rectangle frameRect = new Rectangle();
                        CharMeta charMeta = Game1.charMeta[c.charMeta];

                        switch (headIdx) {
                            case 0:
                                frameRect = Game1.headTexMeta[charMeta.headTex].GetRect(part.idx);
                                break;
                            case 1:
                                frameRect = Game1.torsoTexMeta[charMeta.torsoTex].GetRect(part.idx - 64);
                                break;
                            case 2:
                                frameRect = Game1.legsTexMeta[charMeta.legsTex].GetRect(part.idx - 128);
                                break;
                            case 3:
                                frameRect = Game1.weaponTexMeta[charMeta.weapTex].GetRect(part.idx - 192);
                                break;
                            case 4:
                                frameRect = Game1.auxTexMeta[charMeta.weapTex].GetRect(part.idx - 256);
                                break;
                        }
                        // coverage is computed as in CheckGhostSmoke, so a larger part or cell
                        // gives bigger sparks.
                        if (frameRect.Width > 0) {
                            greatSum = testLoc;
                            coverage = (testScl.X + testScl.Y) / 3 * (frameRect.Width + frameRect.Height) / 3;
                            coverage /= 64;
                        }
                    }
                }
            }

            // Both sprites use the same point, so the spark and its rising trail start together.
            if (coverage > 0) {
                Game1.spriteMan.AddSprite(25, greatSum,
                    new Vector2(), coverage, 0, 0);

                Game1.spriteMan.AddSprite(18, greatSum,
                    new Vector2(0, -100), coverage*2, 0, 0);
            }
        }

        /// <summary>
        /// Draws the active slots for one pass, selected by thresh; slot state is not changed here.
        /// </summary>
        public void DrawGiblets(SpriteBatch sprite, bool thresh) {
            for(int a=0;a<charGibSpray.Length;a++) {
                // The test parses as (a % 2 == 0) == thresh. With two slots, thresh true draws
                // slot 0 and thresh false draws slot 1. Each slot also receives thresh itself.
                if(charGibSpray[a].active && (a%2==0 == thresh)) {
                    charGibSpray[a].Draw(sprite, sprayType, thresh);
                }
            }
        }

        /// <summary>
        /// Draws the flame layer of every active slot with additive blending, then switches back to
        /// alpha blending. The caller's batch must already be begun, because SpriteBatch.End throws
        /// without a matching Begin.
        /// </summary>
        public void DrawFlameSpray(SpriteBatch sprite) {
            sprite.End();
            SpriteTools.BeginAdditive();
            
            for (int a = 0; a < charGibSpray.Length; a++) {
                if (charGibSpray[a].active) {
                    charGibSpray[a].DrawFlame(sprite, sprayType);
                }
            }

            // This second End works only if BeginAdditive began this same batch. The caller gets
            // the batch back in the BeginAlpha state.
            sprite.End();
            SpriteTools.BeginAlpha();
        }

        /// <summary>
        /// Draws every active slot's squirt-gun stream with the shared sprayType and passes refract
        /// through. Batch state is not changed here.
        /// </summary>
        public void DrawSquirtGun(SpriteBatch sprite, bool refract) {
            for (int a = 0; a < charGibSpray.Length; a++) {
                if (charGibSpray[a].active) {
                    charGibSpray[a].DrawSquirtGun(sprite, sprayType, refract);
                }
            }
        }

        /// <summary>
        /// Runs the two spray slots from spray trigger parts 7, 44, 85, 86, 87 and 118 in the
        /// current frame. For each such part it sets sprayType, finds the part's world point
        /// (interpolated toward frame next when possible) and a launch direction, and hands them to
        /// a slot. Any active slot that no trigger fed this call keeps updating on its own. c
        /// supplies meta flags, ID, grab state and animation timing.
        /// </summary>
        public void UpdateGiblets(int cDef, int frameIdx, float scale, Vector2 loc, int face, int next, Character c) {
            chars.CharDef def = Game1.charDef[cDef];

            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);

            // Clearing justUpdated first lets the slot search below tell fed slots from unfed
            // ones, and lets the closing loop find active slots that no trigger reached this call.
            for(int a=0;a<charGibSpray.Length;a++) {
                charGibSpray[a].justUpdated = false;
            }

            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                if (part.idx >= 1000 && part.idx < 2000) {
                    // Only these six trigger numbers start or feed a spray; other markers in the
                    // 1000 range pass through this switch untouched.
                    switch (part.idx - 1000) {
                        case 7:
                        case 44:
                        case 85:
                        case 86:
                        case 87:
                        case 118:
                            // Trigger 118 gives SquirtGun, 86 gives Flame (DragonFlame for
                            // dragons), 87 gives NullFlame (NullDragonFlame for dragons), and 7,
                            // 44 and 85 give a blood type.
                            if (part.idx - 1000 == 118) {
                                sprayType = SprayType.SquirtGun;
                            } else if (part.idx - 1000 == 86) {
                                sprayType = SprayType.Flame;

                                if (c.GetMeta().isDragon) {
                                    // Dragon flame also sets quake 0.3 and brightness 0.1 on every
                                    // call in which trigger 86 is present, not just when the spray
                                    // starts.
                                    sprayType = SprayType.DragonFlame;

                                    IxdaRo.director.QuakeManager.SetQuake(0.3f);
                                    IxdaRo.director.QuakeManager.SetBright(0.1f);
                                }
                            } else if (part.idx - 1000 == 87) {
                                sprayType = SprayType.NullFlame;

                                if (c.GetMeta().isDragon) {
                                    sprayType = SprayType.NullDragonFlame;
                                }
                            } else {
                                sprayType = SprayType.Blood;
                                // Giants get Giantblood unless flagged issmallblood. The ID check
                                // comes after it, so a character with ID 0 or 1 gets WeaponSpray
                                // even when it is a giant.
                                if(c.GetMeta().isGiant && !c.GetMeta().issmallblood) {
                                    sprayType = SprayType.Giantblood;
                                }
                                if(c.ID < 2) {
                                    sprayType = SprayType.WeaponSpray;
                                }
                            }

                            // Trigger 85 sprays only with freshblood set and while c is not
                            // grabbing anyone. sprayType has already been changed above even when
                            // it does not spray.
                            bool shouldSpray = true;
                            if(part.idx - 1000 == 85) {
                                if(!freshblood) {
                                    shouldSpray = false;
                                }
                                if(c.charUpdate.charGrab.grabbing) {
                                    shouldSpray = false;
                                }
                            }

                            if (shouldSpray) {
                                // paramDir carries an angle offset of c.ID radians, so characters
                                // with different IDs get different phases; it is scaled to 0.2 and
                                // mirrored for face 0.
                                Vector2 paramDir = new Vector2((float)Math.Cos(streamOffset + c.ID), (float)Math.Sin(streamOffset + c.ID));
                                paramDir *= 0.2f;
                                float loc_Rotation = part.rotation;
                                Vector2 loc_Location = part.location * scale + loc,
                                    loc_Scaling = part.scaling * scale;
                                // Face 0 mirrors the part: rotation is negated and X lands at
                                // loc.X - location.X * scale.
                                if (face == 0) {
                                    loc_Rotation = -loc_Rotation;
                                    loc_Location.X -= part.location.X * scale * 2;
                                    paramDir *= -1;
                                }

                                if (face != 1 || part.flip != 0) {
                                    if (face == 0 && part.flip == 1) {
                                        paramDir *= -1;
                                    }
                                }

                                // With a next frame that CanLerp allows for part a, the part's
                                // location, rotation and scaling are blended toward the same part
                                // of the next frame by ratio = charAnim.frame / key.duration.
                                // Example: frame 3 of a key lasting 6 gives ratio 0.5, the
                                // midpoint. Mirroring is applied to the unscaled locations before
                                // the blend, and scale and loc after it.
                                if (next > -1) {
                                    xCharEdit.Character.Frame nextFrame = def.GetFrame(next);

                                    if (xCharEdit.Character.Frame.CanLerp(curFrame, nextFrame, a)) {
                                        xCharEdit.Character.Frame.Part nextPart = nextFrame.GetPart(a);
                                        Animation anim = def.GetAnimation(c.charAnim.anim);
                                        KeyFrame key = anim.GetKeyFrame(c.charAnim.GetKey());
                                        float ratio = c.charAnim.frame / key.duration;

                                        Vector2 curLoc = part.location,
                                            nextLoc = nextPart.location;
                                        float curRotation = part.rotation,
                                            nextRotation = nextPart.rotation;
                                        if (face == 0) {
                                            curRotation = -curRotation;
                                            nextRotation = -nextRotation;

                                            curLoc.X -= part.location.X * 2;
                                            nextLoc.X -= nextPart.location.X * 2;
                                        }

                                        loc_Location = xCharEdit.Character.Frame.LerpLoc(curLoc, nextLoc, ratio) * scale + loc;
                                        loc_Rotation = xCharEdit.Character.Frame.LerpRotation(curRotation, nextRotation, ratio);
                                        loc_Scaling = xCharEdit.Character.Frame.LerpScale(part.scaling, nextPart.scaling, ratio) * scale;
                                    }
                                }

                                // paramDir2 is the unit vector at angle streamOffset, so the
                                // launch direction slowly turns as CheckStream advances the phase.
                                Vector2 paramDir2 = new Vector2((float)Math.Cos(streamOffset), (float)Math.Sin(streamOffset));
                                paramDir2 *= 1;


                                int partIdx = part.idx - 1000;
                                CharMeta charMeta = Game1.charMeta[c.charMeta];
                                float fragSpeed = 5;

                                switch (partIdx) {
                                    case 86:
                                    case 87:
                                        fragSpeed = 10;
                                        break;
                                    default:
                                        fragSpeed = 10;
                                        break;
                                }
                                // dir = phase vector + part direction * 10 * scaling.X * random
                                // 0.5 to 2; fragSpeed is 10 for each trigger handled here.
                                // Example: streamOffset 0 and scaling.X 1 give (1, 0) plus 5 to 20
                                // times GetTrajFromFaceRot(face, loc_Rotation).
                                Vector2 dir = paramDir2 + Game1.spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                        fragSpeed * part.scaling.X * (Rand.GetRandomFloat(0.5f, 2));
                                // The three blood types scatter widely, up to ±110 per axis, while
                                // flame and squirt streams keep their aimed direction.
                                if(sprayType == SprayType.Blood || sprayType == SprayType.Giantblood || sprayType == SprayType.WeaponSpray) {
                                    dir += Rand.GetRandomVec2(-110, 110, -110, 110);
                                }
                                // A flipped part reverses the whole vector, including the phase
                                // drift.
                                if (part.flip == 1) dir = -dir;

                                // Each spray trigger claims one slot. The first inactive slot is
                                // started with Init; otherwise the first active slot not yet fed
                                // this call is moved with Update and, when its addFrame is at or
                                // below 0, gets a new piece through Add. Example: two triggers
                                // with both slots idle start slot 0 and then slot 1; a third
                                // trigger finds both slots active and already fed, so nothing
                                // happens for it.
                                for (int a2 = 0; a2 < charGibSpray.Length; a2++) {
                                    if (!charGibSpray[a2].active) {
                                        charGibSpray[a2].Init(loc_Location, dir);
                                        charGibSpray[a2].justUpdated = true;
                                        break;
                                    }
                                    if (!charGibSpray[a2].justUpdated) {
                                        charGibSpray[a2].Update(loc_Location, sprayType, c);
                                        charGibSpray[a2].justUpdated = true;

                                        if(charGibSpray[a2].addFrame <= 0f) {
                                            charGibSpray[a2].Add(loc_Location, dir);
                                        }
                                        break;
                                    }
                                }

                                hasGibSpray = true;
                            }

                            break;
                    }
                }
            }
            // hasGibSpray is rebuilt from the slots: it ends true exactly when some slot is
            // active. Active slots that no trigger fed this call, for example a stream whose
            // marker left the frame or a blocked trigger 85, still advance through the Update
            // overload without a location, using the current sprayType.
            hasGibSpray = false;
            for (int a = 0; a < charGibSpray.Length; a++) {
                if (!charGibSpray[a].active)
                    continue;

                if (!charGibSpray[a].justUpdated) {
                    charGibSpray[a].Update(sprayType, c);
                }

                hasGibSpray = true;
            }
        }

        /// <summary>
        /// Sets hasGibSpray as soon as a spray trigger appears in the frame. It never clears the
        /// flag and returns at once when the flag is already set. Unlike UpdateGiblets, it ignores
        /// whether c is grabbing someone.
        /// </summary>
        public void CheckHasGibs(int cDef, int frameIdx) {
            if (hasGibSpray)
                return;

            chars.CharDef def = Game1.charDef[cDef];

            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);

            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                if (part.idx >= 1000 && part.idx < 2000) {
                    switch (part.idx - 1000) {
                        // Trigger 85 counts only with freshblood. Without it, break leaves just
                        // the switch and scanning continues with the next part.
                        case 85:
                            if (!freshblood)
                                break;
                            hasGibSpray = true;
                            return;
                        case 7:
                        case 44:
                        case 86:
                        case 87:
                        case 118:
                            hasGibSpray = true;
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Advances the stream phase on every call, then adds continuous effects for trigger parts
        /// 7, 44, 55 and 63 at their world points, interpolated toward the next frame when
        /// possible. Within this class it is the only place streamOffset advances, so its call rate
        /// sets how fast the directions in UpdateGiblets turn.
        /// </summary>
        public void CheckStream(Vector2 loc, float scale, int face, Character c, int cDef, int frameIdx, int next) {
            streamOffset += FMan.frameTime;
            // Wraps once per call. Example: 6.27 + 0.02 = 6.29 becomes 0.01.
            if(streamOffset > 6.28f) {
                streamOffset -= 6.28f;
            }

            chars.CharDef def = Game1.charDef[cDef];
            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);
            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                if (part.idx >= 1000 && part.idx < 2000) {
                    // Only these four markers stream here; trigger 7 also runs in UpdateGiblets
                    // and UpdateTrigs with different effects.
                    switch (part.idx - 1000) {
                        case 7:
                        case 44:
                        case 55:
                        case 63:
                            // Unit vector at the phase plus c.ID radians, scaled to 0.2; of the
                            // cases below, only trigger 44 uses it.
                            Vector2 paramDir = new Vector2((float)Math.Cos(streamOffset + c.ID), (float)Math.Sin(streamOffset + c.ID));
                            paramDir *= 0.2f;
                            float loc_Rotation = part.rotation;
                            Vector2 loc_Location = part.location*scale + loc,
                                loc_Scaling = part.scaling * scale;
                            // Face 0 mirrors the point and rotation and reverses paramDir.
                            if (face == 0) {
                                loc_Rotation = -loc_Rotation;
                                loc_Location.X -= part.location.X * scale * 2;
                                paramDir *= -1;
                            }

                            // The inner test already implies the outer one, so together they
                            // reverse paramDir again only for face 0 with flip 1, restoring its
                            // unmirrored direction.
                            if (face != 1 || part.flip != 0) {
                                if (face == 0 && part.flip == 1) {
                                    paramDir *= -1;
                                }
                            }

                            // Interpolation is the same as in UpdateGiblets: unscaled locations
                            // are mirrored for face 0 and blended by charAnim.frame /
                            // key.duration, then scaled and offset by loc.
                            if (next > -1) {
                                xCharEdit.Character.Frame nextFrame = def.GetFrame(next);
                                
                                if (xCharEdit.Character.Frame.CanLerp(curFrame, nextFrame, a)) {
                                    xCharEdit.Character.Frame.Part nextPart = nextFrame.GetPart(a);
                                    Animation anim = def.GetAnimation(c.charAnim.anim);
                                    KeyFrame key = anim.GetKeyFrame(c.charAnim.GetKey());
                                    float ratio = c.charAnim.frame / key.duration;

                                    Vector2 curLoc = part.location,
                                        nextLoc = nextPart.location;
                                    float curRotation = part.rotation,
                                        nextRotation = nextPart.rotation;
                                    if (face == 0) {
                                        curRotation = -curRotation;
                                        nextRotation = -nextRotation;

                                        curLoc.X -= part.location.X * 2;
                                        nextLoc.X -= nextPart.location.X * 2;
                                    }

                                    loc_Location = xCharEdit.Character.Frame.LerpLoc(curLoc, nextLoc, ratio) * scale + loc;
                                    loc_Rotation = xCharEdit.Character.Frame.LerpRotation(curRotation, nextRotation, ratio);
                                    loc_Scaling = xCharEdit.Character.Frame.LerpScale(part.scaling, nextPart.scaling, ratio) * scale;
                                }
                            }


                            int partIdx = part.idx - 1000;
                            // Drift vector at the bare phase angle, without the per-character
                            // offset that paramDir has.
                            Vector2 paramDir2 = new Vector2((float)Math.Cos(streamOffset), (float)Math.Sin(streamOffset));
                            paramDir2 *= 1;

                            CharMeta charMeta = Game1.charMeta[c.charMeta];
                            switch (partIdx) {
                                // Trigger 55 drops junk with a slow drift: a tenth of the phase
                                // vector plus direction * 0.1 * scaling.X * random 0.25 to 1,
                                // using the character's spark type and 0.4 as the extra value.
                                case 55:
                                    Game1.spriteMan.MakeJunk(loc_Location, paramDir2 / 10 +
                                        Game1.spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                        0.1f * part.scaling.X * (Rand.GetRandomFloat(0.25f, 1)),
                                        charMeta.GetSpark(), 0.4f, c.ID);
                                    
                                    break;
                                // Trigger 7 credits a kick burst to the grabber while c is held.
                                // Robots then shed junk, type 1 for juicy robots and the meta's
                                // spark type otherwise. Other characters set hasGibSpray, and
                                // cyborgs also have a 50% chance of a spark at speed factor 15.
                                case 7:
                                    if (c.charUpdate.charGrab.grabbedByChar > -1) {
                                        Game1.spriteMan.KickBurst(loc_Location, c.charUpdate.charGrab.grabbedByChar, c.ID, 0.3f);
                                    }

                                    if (c.GetMeta().isRobot) {
                                        Game1.spriteMan.MakeJunk(loc_Location, paramDir2 +
                                        Game1.spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                        0.1f * part.scaling.X * (Rand.GetRandomFloat(0.5f, 2)), c.GetMeta().isJuicyRobot?1:charMeta.GetSpark(), c.ID);
                                    } else {
                                        hasGibSpray = true;
                                        if (c.GetMeta().isCyborg) {
                                            if (Rand.CoinToss(0.5f)) {
                                                Game1.spriteMan.AddSprite((int)sprites.SpriteManager.Index.Spark, loc_Location, paramDir2 +
                                                    Game1.spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                                    15 * part.scaling.X * (Rand.GetRandomFloat(0.5f, 2)), 1, 0, c.ID);
                                            }
                                        }
                                    }

                                    // Camera splats happen only while the character's X lies
                                    // between the world X of the screen's left edge and of its
                                    // right edge, with a 10% chance per call: dust for robots,
                                    // blood for others.
                                    if (loc.X > global::director.ScrollManager.GetRealLoc(Vector2.Zero).X &&
                                        loc.X < global::director.ScrollManager.GetRealLoc(global::director.ScrollManager.screenSize).X &&
                                        Rand.CoinToss(0.1f)) {
                                        if (c.GetMeta().isRobot) {
                                            Game1.spriteMan.AddCamsplat(sprites.camsplat.CamSplat.CamSplatType.Dust);
                                        } else {
                                            Game1.spriteMan.AddCamsplat(sprites.camsplat.CamSplat.CamSplatType.Blood);
                                        }
                                    }
                                    break;
                                // Trigger 44 squirts along phase drift + per-character wobble + a
                                // tenth of the part direction. Non-robots also splat blood on the
                                // camera 10% of the time, even off screen.
                                case 44: //spray
                                    Game1.spriteMan.MakeSquirt(loc_Location, paramDir2 + paramDir +
                                        Game1.spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                        0.1f * part.scaling.X, charMeta.GetSpark(), c.ID);

                                    if (Rand.CoinToss(0.1f) && !c.GetMeta().isRobot) {
                                        Game1.spriteMan.AddCamsplat(sprites.camsplat.CamSplat.CamSplatType.Blood);
                                    }
                                    break;
                                // loc_Traj mixes 2% of the phase vector with a tenth of the part
                                // direction. Sprites 8 and 5 each scale it by a random 5 to 10 and
                                // add up to ±5 per axis.
                                case 63:
                                    Vector2 loc_Traj = paramDir2 * 0.02f +
                                        Game1.spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                        0.1f;

                                    Game1.spriteMan.AddSprite(8, loc_Location, loc_Traj * Rand.GetRandomFloat(5, 10) +
                                        Rand.GetRandomVec2(-5, 5, -5, 5), Rand.GetRandomFloat(0.1f, 0.2f), 0, c.ID);

                                    Game1.spriteMan.AddSprite(5, loc_Location, loc_Traj * Rand.GetRandomFloat(5, 10) +
                                        Rand.GetRandomVec2(-5, 5, -5, 5), Rand.GetRandomFloat(0.1f, 0.2f), 0, c.ID);
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets c.charUpdate.headTop to a point 11 units out from each head part (idx 0 to 63), or
        /// sets its X to -1000 when the head is tilted too far or the character moves too fast
        /// sideways. Each head part overwrites the value, so the last head part in the frame
        /// decides.
        /// </summary>
        public void CheckHeadTop(Vector2 loc, float scale, int face, Character c, int cDef, int frameIdx, int next) {
            chars.CharDef def = Game1.charDef[cDef];
            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);
            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                if (part.idx >= 0 && part.idx < 64) {
                    float loc_Rotation = part.rotation;
                    Vector2 loc_Location = part.location * scale + loc,
                        loc_Scaling = part.scaling * scale;

                    // Wraps the rotation into 0 to 6.28 by repeated steps, so the tilt test sees
                    // one range. Example: -0.5 becomes 5.78 and 7 becomes 0.72.
                    for (; loc_Rotation > 6.28f; loc_Rotation -= 6.28f);
                    for (; loc_Rotation < 0; loc_Rotation += 6.28f);
                    // Rotations strictly between 1 and 5.28 (6.28 - 1) are more than 1 radian from
                    // upright either way. Those, or a horizontal traj beyond ±1000, give no point.
                    // Example: rotation -0.5 wraps to 5.78 and gets a point; rotation 2 does not.
                    // Y is left unchanged in that branch.
                    if (loc_Rotation > 1 && loc_Rotation < 5.28f || c.charUpdate.traj.X>1000 || c.charUpdate.traj.X<-1000) {
                        c.charUpdate.headTop.X = -1000;
                    } else {
                        // Mirroring comes after the tilt test, so the test reads the unmirrored
                        // rotation; if interpolation runs below, the rotation is taken afresh from
                        // part.rotation.
                        if (face == 0) {
                            loc_Rotation = -loc_Rotation;
                            loc_Location.X -= part.location.X*scale * 2;
                        }



                        if (next > -1) {
                            xCharEdit.Character.Frame nextFrame = def.GetFrame(next);

                            if (xCharEdit.Character.Frame.CanLerp(curFrame, nextFrame, a)) {
                                xCharEdit.Character.Frame.Part nextPart = nextFrame.GetPart(a);
                                Animation anim = def.GetAnimation(c.charAnim.anim);
                                KeyFrame key = anim.GetKeyFrame(c.charAnim.GetKey());
                                float ratio = c.charAnim.frame / key.duration;

                                Vector2 curLoc = part.location,
                                    nextLoc = nextPart.location;
                                float curRotation = part.rotation,
                                    nextRotation = nextPart.rotation;
                                if (face == 0) {
                                    curRotation = -curRotation;
                                    nextRotation = -nextRotation;

                                    curLoc.X -= part.location.X * 2;
                                    nextLoc.X -= nextPart.location.X * 2;
                                }
                                
                                loc_Location = xCharEdit.Character.Frame.LerpLoc(curLoc, nextLoc, ratio) * scale + loc;
                                loc_Rotation = xCharEdit.Character.Frame.LerpRotation(curRotation, nextRotation, ratio);
                                loc_Scaling = xCharEdit.Character.Frame.LerpScale(part.scaling, nextPart.scaling, ratio) * scale;
                            }
                        }



                        // Taking a quarter turn (1.57) off the rotation points the offset along
                        // the part's local negative Y. Example: loc_Location (100, 50) and
                        // rotation 0 give angle -1.57, where cos ≈ 0 and sin ≈ -1, so headTop ≈
                        // (100, 39).
                        loc_Rotation -= 1.57f;
                        c.charUpdate.headTop = loc_Location + new Vector2((float)Math.Cos(loc_Rotation), (float)Math.Sin(loc_Rotation)) * 11;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true after one puff of sprite 18 at the muzzle point of the first weapon or aux
        /// part that qualifies, otherwise false. When c is held and the frame has a grabber part,
        /// it recurses into the grabbing character's frame and returns that result without checking
        /// later parts.
        /// </summary>
        public bool CheckMachineSmoke(Vector2 loc, float scale, int face, Character c, int cDef, int frameIdx) {
            chars.CharDef def = Game1.charDef[cDef];
            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);
            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                // A grabber part does nothing unless c is currently held; if c is free, the loop
                // moves on to the next part.
                if (part.idx >= 2000) { //grabber

                    if (c.charUpdate.charGrab.grabbedByChar > -1) {
                        int testFace = face;
                        // testFace is inverted when face and flip differ (face 1 with flip 0, or
                        // face 0 with flip 1).
                        if (face == 1 && part.flip == 0 || face == 0 && part.flip == 1) {
                            testFace = 1 - testFace;
                        }

                        Vector2 testLoc = part.location;
                        if (face == 0) {
                            testLoc.X -= part.location.X * 2;
                        }

                        // The grabber's world point is stored in grabberLoc before the recursion,
                        // so it stays set even if the recursive call finds nothing.
                        grabberLoc = testLoc * scale + loc;

                        // The grabber point becomes the new origin, the grabbing character and its
                        // cDef replace c and cDef, and part.idx - 2000 is the frame index: grabber
                        // part 2015 checks frame 15 of the grabber's definition. The recursion
                        // goes deeper only while each next character is itself held and its frame
                        // has a grabber part.
                        return CheckMachineSmoke(testLoc * scale + loc, scale, testFace,
                            Game1.character[c.charUpdate.charGrab.grabbedByChar],
                            Game1.character[c.charUpdate.charGrab.grabbedByChar].cDef,
                            part.idx - 2000);
                    }
                } else if (part.idx > -1) {
                    float loc_Rotation = part.rotation;
                    Vector2 loc_Location = part.location * scale + loc,
                        loc_Scaling = part.scaling * scale;
                    if (face == 0) {
                        loc_Rotation = -loc_Rotation;
                        loc_Location.X -= part.location.X * scale * 2;
                    }

                    // faceFlip is true when face and flip differ; it decides the sign of the
                    // muzzle offset below.
                    bool faceFlip = false;
                    if (face == 1 && part.flip == 0 || face == 0 && part.flip == 1) {
                        faceFlip = true;
                    }

                    CharMeta charMeta = Game1.charMeta[c.charMeta];
                    int headIdx = part.idx / 64;
                    // Only banks 3 and 4 (idx 192 to 319) can smoke, and only when the character's
                    // weapTex is 0. idx % 64 gives the cell within the bank, so 200 and 264 both
                    // give cell 8.
                    switch (headIdx) {
                        case 3:
                        case 4:
                            if (charMeta.weapTex == 0) {
                                int idx = part.idx % 64;
                                switch (idx) {
                                    case 8:
                                    case 9:
                                    case 10:
                                    case 11:
                                    case 12:
                                    case 13:
                                    case 14:
                                    case 15:
                                    case 16:
                                    case 17:
                                    case 18:
                                    case 19:
                                    case 20:
                                    case 21:
                                    case 22:
                                    case 23:
                                    case 28:
                                    case 29:
                                    case 30:
                                    case 31:
                                        Vector2 dirc;
                                        if (face == 1) {
                                            dirc = new Vector2((float)Math.Cos(loc_Rotation), (float)Math.Sin(loc_Rotation));
                                        } else {
                                            dirc = new Vector2((float)Math.Cos(loc_Rotation) * -1, (float)Math.Sin(loc_Rotation) * -1);
                                        }
                                        Vector2 offset = new Vector2();
                                        // Muzzle offset per cell in unscaled pixels, along and
                                        // across the part. Every cell accepted above has a case
                                        // here, and cells 11 and 19 use no offset, so their puff
                                        // starts at the part's location.
                                        switch (part.idx % 64) {
                                            case 8:
                                            case 9:
                                            case 10:
                                            case 12:
                                            case 16:
                                            case 17:
                                            case 18:
                                            case 20:
                                            case 28:
                                                offset = new Vector2(51, 0);
                                                break;
                                            case 11:
                                            case 19:
                                                offset = new Vector2(0, 0);
                                                break;
                                            case 13:
                                            case 21:
                                            case 29:
                                                offset = new Vector2(37, 18);
                                                break;
                                            case 14:
                                            case 22:
                                            case 30:
                                                offset = new Vector2(-7 , 25);
                                                break;
                                            case 15:
                                            case 23:
                                            case 31:
                                                offset = new Vector2(-40, -7);
                                                break;
                                        }

                                        Vector2 testLoc = loc_Location;
                                        // The offset scales with the character, and its X is
                                        // negated unless faceFlip, which moves the muzzle to the
                                        // other side of the part for the other facing.
                                        offset *= scale;
                                        if (!faceFlip) {
                                            offset.X = -offset.X;
                                        }
                                        // Moves offset.X along (cos, sin) of the rotation and
                                        // subtracts offset.Y times (sin, cos). Example: scale 1,
                                        // rotation 0 and faceFlip false: cell 8 gives offset (-51,
                                        // 0), 51 units left; cell 13 gives (-37, 18), 37 left and
                                        // 18 up, since (sin 0, cos 0) = (0, 1).
                                        testLoc += new Vector2((float)Math.Cos(loc_Rotation), (float)Math.Sin(loc_Rotation)) * offset.X;
                                        testLoc -= new Vector2((float)Math.Sin(loc_Rotation), (float)Math.Cos(loc_Rotation)) * offset.Y;
                                        Game1.spriteMan.AddSprite(18, testLoc, Rand.GetRandomVec2(-10, 10, -40, 0), Rand.GetRandomFloat(0.4f, 0.5f), 0, 0);
                                        // Returns on the first smoking part, so a frame emits at
                                        // most one machine puff per call.
                                        return true;
                                }
                            }
                            break;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Fires the one-shot effects of the trigger parts in the current frame. It looks up c.cDef
        /// itself, inverts face on entry, records grabber points, and runs one case per trigger
        /// number: effects and sounds, projectiles, ammo and reloads, gibs, spawns, grabs and
        /// magic. ID is passed on as the owner of most sprites, and gobble and yum also use it for
        /// chow.
        /// </summary>
        public void UpdateTrigs(Vector2 loc, float scale, int face, int frameIdx, Character c, IxdaRo.sprites.SpriteManager spriteMan, int ID, maps.Map map) {
            chars.CharDef def = Game1.charDef[c.cDef];
            // face is inverted before any use, so the caller's face 1 goes through the mirroring
            // branches below as 0, and the other way round. c.charUpdate.face, which some cases
            // read, is not inverted.
            face = 1 - face;
            // Returns before any part is read when the definition slot is null.
            if (def == null)
                return;

            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);
            // Set by the first incubate trigger (40), so the scroll shake, quake and explosion
            // sounds play once per call even if several incubate parts share a frame.
            bool gotExplod = false;
            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                if (part.idx > -1) {
                    float loc_Rotation = part.rotation;
                    Vector2 loc_Location = part.location * scale + loc,
                        loc_Scaling = part.scaling * scale;
                    if (face == 0) {
                        loc_Rotation = -loc_Rotation;
                        loc_Location.X -= part.location.X * scale * 2;
                    }

                    bool faceFlip = false;
                    // faceFlip is true when face and flip differ; several cases use it for the
                    // sprite's mirroring.
                    if (face == 1 && part.flip == 0 || face == 0 && part.flip == 1) {
                        faceFlip = true;
                    }

                    CharMeta charMeta = Game1.charMeta[c.charMeta];
                    // A grabber part stores its world point in charGrab.grabberLoc, which is
                    // separate from this class's own grabberLoc field.
                    if (part.idx >= 2000) { //grabber
                        c.charUpdate.charGrab.grabberLoc = loc_Location;
                    } else if (part.idx >= 1000) {
                        // Thrown gibs and spawned characters always inherit the horizontal traj,
                        // but the vertical traj only while the 'explode' animation plays;
                        // otherwise their Y velocity comes from the throw alone.
                        float trajY = 0;
                        if (c.charAnim.animName == "explode") {
                            trajY = c.charUpdate.traj.Y;
                        }

                        int partIdx = part.idx - 1000;
                        Vector2 vel = new Vector2();
                        // Each trigger in this group draws sprite 12 with the trigger number as
                        // its variant, then a few add more effects in the nested switch below. The
                        // scale signs carry the mirroring: X is negative unless faceFlip, and Y is
                        // negative unless face is 1.
                        switch (partIdx) {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                            case 9:
                            case 11:
                            case 16:
                            case 18:
                            case 19:
                            case 20:
                            case 21:
                            case 22:
                            case 23:
                            case 25:
                            case 41:
                            case 42:
                            case 47:
                            case 48:
                            case 49:
                            case 50:
                            case 51:
                            case 52:
                            case 53:
                            case 54:
                            case 64:
                            case 65:
                            case 66:
                            case 67:
                            case 68:
                            case 69:
                            case 74:
                            case 77:
                            case 78:
                            case 79:
                            case 82:
                            case 84:
                            case 89:
                            case 90:
                            case 91:
                            case 92:
                            case 93:
                            case 94:
                            case 108:
                            case 117:
                            case 119:
                            case 120:
                            case 121:
                            case 123:
                            case 126:
                            case 127:
                            case 128:
                            case 129:
                            case 134:
                            case 135:
                                spriteMan.AddSprite(12, loc_Location, new Vector2(faceFlip ? loc_Scaling.X : -loc_Scaling.X, face == 1 ? loc_Scaling.Y : -loc_Scaling.Y), loc_Rotation, partIdx, ID);
                                // Inside this nested switch, continue moves to the next part of
                                // the outer loop and skips the case's extra effect; break leaves
                                // only this switch.
                                switch (partIdx) {
                                    case 9:
                                    case 16:
                                    case 20:
                                    case 25:
                                    case 68:
                                        // Triggers 9, 16, 20, 25 and 68 set smokeMachineLife to 10
                                        // only once Game1.player.welnovoPhase has reached 6.
                                        if (Game1.player.welnovoPhase < 6)
                                            continue;
                                        c.charAnim.smokeMachineLife = 10;
                                        break;
                                    case 18:
                                    case 19:
                                        // Triggers 18 and 19 also stay idle when charMeta.special
                                        // is 3 or 4.
                                        if (charMeta.special == 3 || charMeta.special == 4 || Game1.player.welnovoPhase < 6)
                                            continue;
                                        c.charAnim.smokeMachineLife = 10;
                                        break;
                                    case 42:
                                        // Trigger 42 discharges only for charMeta.special 3 with
                                        // cloudCharge above 0.5. A charge above 3 plays
                                        // 'zexplode', a lower one 'zbomb', and silenceFrame is set
                                        // to 0.5 either way.
                                        if (charMeta.special != 3) break;
                                        if (c.charUpdate.cloudCharge <= 0.5f) break;

                                        if (c.charUpdate.cloudCharge > 3) {
                                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "zexplode");
                                        } else {
                                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "zbomb");
                                        }
                                        IxdaRo.audio.Sound.silenceFrame = 0.5f;

                                        spriteMan.AddSprite(41, loc_Location, loc_Scaling, loc_Rotation,
                                            faceFlip ? 1 : 0, 0);

                                        // The number of bursts grows with the charge, with integer
                                        // division. Example: cloudCharge 2 gives 5 + 6 = 11 and 11
                                        // / 4 = 2 rounds; cloudCharge 0.6 gives 5 + 1 = 6 and 1
                                        // round.
                                        int zapLength = 5;
                                        zapLength += (int)(c.charUpdate.cloudCharge * 3);

                                        for (int a2 = 0; a2 < zapLength / 4; a2++) {
                                            // c.charUpdate.face - 0.5 is -0.5 or 0.5, so the X
                                            // spread is halved and sent to one side by the
                                            // character's own face, not the inverted local one.
                                            // Each round adds one sprite 42 and one sprite 18.
                                            spriteMan.AddSprite(42, loc_Location + Rand.GetRandomVec2(-50, 50, 0, 50), Rand.GetRandomVec2(100, 4000, -500, 100) * new Vector2(c.charUpdate.face - 0.5f, 1), Rand.GetRandomFloat(0.5f, 2), 0, ID);
                                            spriteMan.AddSprite(18, loc_Location +
                                                Rand.GetRandomVec2(100, 400, -5, 50) * new Vector2(c.charUpdate.face - 0.5f, 1), Rand.GetRandomVec2(100, 1000, -50, 20) * new Vector2(c.charUpdate.face - 0.5f, 1), Rand.GetRandomFloat(1, 3), 0, ID);
                                        }
                                        break;
                                }
                                break;
                            case 95:
                                // Trigger 95 throws 500 sprite-49 particles from within ±40 of the
                                // point. Angles from 0 to 3.14 keep the sine non-negative, so the
                                // Y velocity sin * -lenVal is never positive; speeds run from 100
                                // to 700.
                                for (int a2 = 0; a2 < 500; a2++) {
                                    float angVal = Rand.GetRandomFloat(0, 3.14f);
                                    float lenVal = Rand.GetRandomFloat(100, 700);

                                    spriteMan.AddSprite(49, loc_Location + Rand.GetRandomVec2(-40, 40, -40, 40),
                                        new Vector2((float)Math.Cos(angVal) * lenVal, (float)Math.Sin(angVal) * -lenVal)
                                        , 1, 0, 0);
                                }
                                break;
                            // Trigger 110 hands the trigger point to the camera manager as the
                            // grab vector.
                            case 110: //grab focus
                                Game1.camMgr.SetGrabVec(loc_Location);
                                break;
                            // Trigger 109 first releases a grabber: it plays 'grabend', gets
                            // etherealFrame 1, stops grabbing and is placed at c's current
                            // location, all before c may move below. Then c's grabbedByChar is
                            // cleared.
                            case 109: //kick
                                if (c.charUpdate.charGrab.grabbedByChar > -1) {
                                    Game1.character[c.charUpdate.charGrab.grabbedByChar].charAnim.SetAnim(
                                        "grabend", Game1.character[c.charUpdate.charGrab.grabbedByChar].charUpdate);
                                    Game1.character[c.charUpdate.charGrab.grabbedByChar].charUpdate.etherealFrame = 1.0f;
                                    Game1.character[c.charUpdate.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                                    Game1.character[c.charUpdate.charGrab.grabbedByChar].charUpdate.loc = c.charUpdate.loc;
                                    c.charUpdate.charGrab.grabbedByChar = -1;
                                }

                                // c moves to the kick point only where the map reports no
                                // collision. In either case it then plays 'jhit' with traj (0,
                                // -30) and becomes airborne.
                                if (!Game1.gameMap.CurMap().TestCol(loc_Location)) {
                                    c.charUpdate.loc = loc_Location;
                                }
                                c.charAnim.SetAnim("jhit", c.charUpdate, true);
                                c.charUpdate.traj = new Vector2(0, -30);
                                c.charUpdate.state = CharUpdate.State.Airborne;
                                break;
                            // Trigger 132: with GetPuke(ID) at 0 it spends 3 chow on sprites 72
                            // and 71; otherwise it spends 7 chow on sprites 76 and 75. If UseChow
                            // reports failure, continue skips the whole effect for this part.
                            // Sprite owners are c.ID - 2.
                            case 132: //gobble
                                if (Game1.petPlayerMgr.GetPuke(ID) == 0) {
                                    if (!Game1.petPlayerMgr.UseChow(ID, 3))
                                        continue;
                                    for (int a2 = 0; a2 < 5; a2++) {
                                        spriteMan.AddSprite(72, loc_Location,
                                            spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.5f, 0.5f)) *
                                            Rand.GetRandomFloat(1, 4), 0.1f, 0, c.ID-2);
                                    }
                                    for (int a2 = 0; a2 < 5; a2++) {
                                        spriteMan.AddSprite(71, loc_Location,
                                            spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.5f, 0.5f)),
                                            0, 0, c.ID - 2);
                                    }
                                } else {
                                    if (!Game1.petPlayerMgr.UseChow(ID, 7))
                                        continue;
                                    for (int a2 = 0; a2 < 5; a2++) {
                                        spriteMan.AddSprite(76, loc_Location,
                                            spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.5f, 0.5f)) *
                                            Rand.GetRandomFloat(1, 4), 0.1f, 0, c.ID - 2);
                                    }

                                    spriteMan.AddSprite(75, loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation),
                                        0, 0, c.ID - 2);
                                }
                                break;
                            // Trigger 131 eats at most one gib per call: the first existing gib of
                            // type 0 to 3, not dragon and not mask, inside the box below. It marks
                            // the gib gone, scatters seven junk pieces, plays a chunk sound and
                            // credits chow to ID.
                            case 131: //yum
                                {
                                    bool gotOne = false;
                                    for (int a2 = 0; a2 < Game1.spriteMan.gib.Length; a2++) {
                                        sprites.gibs.Gib gib = Game1.spriteMan.gib[a2];
                                        if (!gib.exists)
                                            continue;
                                        switch (gib.type) {
                                            case 0:
                                            case 1:
                                            case 2:
                                            case 3:
                                                break;
                                            default:
                                                continue;
                                        }

                                        if (gib.isDragon || gib.isMask)
                                            continue;

                                        // The box is 80 wide and 40 tall with open edges. Example:
                                        // with the trigger at (500, 300), a gib at (530, 315)
                                        // qualifies and one at (540, 300) does not.
                                        if (gib.loc.X > loc_Location.X - 40 &&
                                            gib.loc.X < loc_Location.X + 40 &&
                                            gib.loc.Y > loc_Location.Y - 20 &&
                                            gib.loc.Y < loc_Location.Y + 20) {
                                            gib.exists = false;

                                            for (int a3 = 0; a3 < 7; a3++) {
                                                spriteMan.MakeJunk(gib.loc +
                                                    Rand.GetRandomVec2(-30, 30, 0, 0),
                                                    Rand.GetRandomVec2(-2, 2, -2, 0), 0, 0.9f, c.ID);
                                            }
                                            IxdaRo.audio.Sound.PlayChunk();

                                            gotOne = true;
                                            Game1.petPlayerMgr.AddChow(ID);
                                        }
                                        // Leaves the scan after the first gib eaten.
                                        if (gotOne)
                                            break;
                                    }
                                }
                                break;
                            // Trigger 100: by default sprite 53 flies along the part's direction
                            // with up to ±0.5 radian spread, at 10 times the trajectory. An
                            // existing AI target on the matching side replaces that with an aimed
                            // velocity.
                            case 100: //slashy
                                Vector2 vec = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.5f, 0.5f)) * 10;

                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "sword1");

                                if (c.ai != null && c.ai.targ > -1) {
                                    Character targ = Game1.character[c.ai.targ];
                                    if (targ.exists) {
                                        // The target counts only on the side that matches
                                        // charUpdate.face: smaller X for face 0, larger X for face
                                        // 1. The strict comparisons keep the X difference nonzero,
                                        // so Normalize gets a nonzero vector; the result has
                                        // length 900 plus up to ±100 per axis.
                                        if ((c.charUpdate.face == 0 && targ.charUpdate.loc.X < c.charUpdate.loc.X) ||
                                            (c.charUpdate.face == 1 && targ.charUpdate.loc.X > c.charUpdate.loc.X)) {
                                            vec = targ.charUpdate.loc - c.charUpdate.loc;
                                            vec.Normalize();
                                            vec *= 900;
                                            vec += Rand.GetRandomVec2(-100, 100, -100, 100);
                                        }
                                    }
                                }

                                spriteMan.AddSprite(53, loc_Location, vec, 0, 0, ID);
                                break;
                            case 99: //exslashy
                                spriteMan.AddSprite(51, loc_Location, spriteMan.GetTrajFromFaceRot(face, loc_Rotation) * 30, 0, 0, ID);
                                break;
                            // Trigger 7 squirts here on only 2% of calls, with a tenth of the part
                            // direction as velocity.
                            case 7: //spray
                                if (Rand.CoinToss(0.02f))
                                    spriteMan.MakeSquirt(loc_Location, spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                        0.1f * part.scaling.X, charMeta.GetSpark(), 1, c.ID);
                                break;
                            // Trigger 88 runs two rounds, each adding one sprite 46 within ±1
                            // radian at speed 7 to 13 times scaling.X and one sprite 18. The
                            // 'junk' sound and scroll.Y += 15 happen only while hammerSmashFrame
                            // is at or below 0.
                            case 88: //lever
                                for (int a2 = 0; a2 < 2; a2++) {
                                    spriteMan.AddSprite(46, loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-1f, 1f)) *
                                        Rand.GetRandomFloat(7, 13) * part.scaling.X, 0, 0, 0);
                                    spriteMan.AddSprite(18, loc_Location, Rand.GetRandomVec2(-50, 50, -50, 50),
                                        Rand.GetRandomFloat(1f, 2f), 0, 0);
                                }
                                if (c.charUpdate.hammerSmashFrame <= 0) {
                                    IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "junk");

                                    global::director.ScrollManager.scroll.Y += 15;
                                }
                                break;
                            // Trigger 76 credits a kick burst to the grabber while c is held, then
                            // adds sprite 18 for robots or the larger sprite 43 for others, thrown
                            // along the part with ±40 jitter.
                            case 76: //ouch
                                if (c.charUpdate.charGrab.grabbedByChar > -1) {
                                    Game1.spriteMan.KickBurst(loc_Location, c.charUpdate.charGrab.grabbedByChar, c.ID, 0.3f);
                                }

                                if (charMeta.isRobot) {
                                    spriteMan.AddSprite(18, loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                        Rand.GetRandomFloat(0, 2) + Rand.GetRandomVec2(-40, 40, -40, 40),
                                        Rand.GetRandomFloat(0.4f, 0.5f), 0, 0);
                                } else {
                                    spriteMan.AddSprite(43, loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                        Rand.GetRandomFloat(0, 2) + Rand.GetRandomVec2(-40, 40, -40, 40),
                                        Rand.GetRandomFloat(1.2f, 1.5f), 0, 0);
                                }
                                break;
                            // Ten rounds of two sparks, one with up to ±200 per axis and one with
                            // up to ±1200, 20 sparks in all.
                            case 43: //lightburst
                                for (int a2 = 0; a2 < 10; a2++) {
                                    spriteMan.AddSprite((int)sprites.SpriteManager.Index.Spark, loc_Location,
                                        Rand.GetRandomVec2(-200, 200, -200, 200), 1, 0, 0);
                                    spriteMan.AddSprite((int)sprites.SpriteManager.Index.Spark, loc_Location,
                                        Rand.GetRandomVec2(-1200, 1200, -1200, 1200), 1, 0, 0);
                                }
                                break;
                            // Robots skip this via continue; others get a small blood burst
                            // credited to lastHitBy.
                            case 106: //blood burst
                                if (charMeta.isRobot)
                                    continue;
                                Game1.spriteMan.MakeMiniBloodSplode(loc_Location, c.charUpdate.lastHitBy);
                                break;
                            // Trigger 107 spawns monster 38 with 'engie' at the point and uses it
                            // only when the returned index is above -1. It is placed on the floor,
                            // faces the same way as c, starts its meta's activate_anim and, when
                            // toast1 is set, shows the boss toast.
                            case 107: //engie
                                int engieID = Game1.spawnMgr.SpawnMonster(loc_Location, 38, "engie");
                                if (engieID > -1) {
                                    Game1.character[engieID].FloorMe(Game1.character[engieID].charUpdate.loc);
                                    Game1.character[engieID].charUpdate.face = c.charUpdate.face;
                                    Game1.character[engieID].charAnim.SetAnim(Game1.character[engieID].GetMeta().activate_anim,
                                        Game1.character[engieID].charUpdate);

                                    if (Game1.character[engieID].GetMeta().toast1 != null) {
                                        Game1.camMgr.bossToast.Init(Game1.character[engieID].GetMeta().toast1,
                                            Game1.character[engieID].GetMeta().toast2, engieID);
                                    }
                                }
                                break;
                            case 101: //boom bag
                                Game1.gameMap.DoLichFreakout(false);
                                break;
                            // Triggers 34, 113, 116, 114, 115, 80, 122, 81, 35 and 112 each add
                            // one projectile or effect sprite at the point. Those with a direction
                            // use ±0.1 radian spread and a fixed speed factor: 10, 20, 30 or 70.
                            // Triggers 114 and 115 also brighten the screen.
                            case 34: //boomerang
                                spriteMan.AddSprite(24, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 10,
                                    0, 0, ID);
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "launch");
                                break;
                            case 113:
                                spriteMan.AddSprite(79, loc_Location,
                                    new Vector2(),
                                    Rand.GetRandomFloat(0.6f, 0.7f), 0, ID);
                                break;
                            case 116:
                                spriteMan.AddSprite(82, loc_Location,
                                    new Vector2(),
                                    0, 0, ID);
                                break;
                            case 114:
                                spriteMan.AddSprite(80, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 10,
                                    0, 0, ID);
                                IxdaRo.director.QuakeManager.SetBright(0.4f);
                                break;
                            case 115:
                                spriteMan.AddSprite(83, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 30,
                                    0, 0, ID);
                                IxdaRo.director.QuakeManager.SetBright(0.4f);
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "flame");
                                break;
                            case 80: //truck
                                spriteMan.AddSprite(44, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 70,
                                    0, 0, ID);
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "throw");
                                break;
                            case 122:
                                spriteMan.AddSprite(96, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 30,
                                    0, 0, ID);
                                break;
                            case 81: //helmet nade
                                spriteMan.AddSprite(45, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 70,
                                    0, 0, ID);
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "throw");
                                break;
                            case 35: //missile
                                spriteMan.AddSprite(23, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 20,
                                    0, 0, ID);
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "launch");
                                break;
                            case 112:
                                spriteMan.AddSprite(23, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 20,
                                    0, 0, ID);
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "flame");
                                break;
                            // Trigger 17 fires while there is ammo or while c is held; otherwise
                            // it asks charInput to reload.
                            case 17: //blam
                                if (c.charUpdate.ammo > 0 || c.charUpdate.charGrab.grabbedByChar > -1) {
                                    // The shot's velocity is 50 times the part direction with ±0.1
                                    // radian spread; the muzzle flash uses the unspread direction.
                                    vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;

                                    spriteMan.MakeMuzzleFlash(loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation), ID);
                                    // The projectile starts one hundredth of its velocity behind
                                    // the trigger point, which is half a trajectory vector back,
                                    // so it does not begin ahead of the muzzle.
                                    spriteMan.AddSprite(11, loc_Location - vel * 0.01f,
                                        vel, 0, 0, ID);

                                    if (Rand.CoinToss(0.5f)) {
                                        Game1.spriteMan.AddSprite(18, loc_Location +
                                            spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) *
                                            Rand.GetRandomFloat(0, 1), Rand.GetRandomVec2(-10, 10, -40, 0), Rand.GetRandomFloat(0.4f, 0.6f), 0, ID);
                                    }
                                    IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "shotgun");
                                    IxdaRo.director.QuakeManager.SetBright(0.1f);

                                    // Shots fired while held cost no ammo.
                                    if (c.charUpdate.charGrab.grabbedByChar < 0) {
                                        c.charUpdate.ammo--;
                                    }
                                } else {
                                    c.charUpdate.charInput.Reload(c.charAnim, c.charUpdate);
                                }
                                break;
                            case 105:
                                for (int a2 = 0; a2 < 3; a2++) {
                                    spriteMan.AddSprite(15, loc_Location + Rand.GetRandomVec2(-30, 30, -30, 30),
                                        Rand.GetRandomVec2(-20, 20, -100, -50), Rand.GetRandomFloat(1, 2), 0, 0);
                                }
                                break;
                            // Trigger 33 fires sprite 21 with no ammo check and no ammo cost.
                            case 33: //auto blam
                                vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;
                                spriteMan.MakeMuzzleFlash(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation), ID);
                                spriteMan.AddSprite(21, loc_Location - vel * 0.01f,
                                    vel, 0, 0, ID);

                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "auto");
                                IxdaRo.director.QuakeManager.SetBright(0.1f);
                                break;
                            // Trigger 61 follows trigger 17 but counts only ammo: a held character
                            // with no ammo reloads, and every shot costs one ammo.
                            case 61: //auto blam
                                if (c.charUpdate.ammo > 0) {
                                    vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;

                                    spriteMan.MakeMuzzleFlash(loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation), ID);
                                    spriteMan.AddSprite(11, loc_Location - vel * 0.01f,
                                        vel, 0, 0, ID);

                                    IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "auto");
                                    IxdaRo.director.QuakeManager.SetBright(0.1f);

                                    if (Rand.CoinToss(0.5f)) {
                                        Game1.spriteMan.AddSprite(18, loc_Location +
                                            spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) *
                                            Rand.GetRandomFloat(0, 1), Rand.GetRandomVec2(-10, 10, -40, 0), Rand.GetRandomFloat(0.4f, 0.6f), 0, 0);
                                    }
                                    c.charUpdate.ammo--;
                                } else {
                                    c.charUpdate.charInput.Reload(c.charAnim, c.charUpdate);
                                }
                                break;
                            // Trigger 60 fires ten sprite-37 pellets around vel and ten sparks
                            // around half of vel, each with ±300 per axis jitter, plus sprite 12
                            // with variant 6. It checks no ammo, and brightness, contrast and
                            // quake are all set.
                            case 60:
                                vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;

                                spriteMan.MakeMuzzleFlash(loc_Location, spriteMan.GetTrajFromFaceRot(face, loc_Rotation), ID);

                                spriteMan.AddSprite(12, loc_Location, new Vector2(faceFlip ? loc_Scaling.X : -loc_Scaling.X, face == 1 ? loc_Scaling.Y : -loc_Scaling.Y), loc_Rotation, 6, ID);
                                for (int a2 = 0; a2 < 10; a2++) {
                                    spriteMan.AddSprite(37, loc_Location - vel * 0.01f,
                                        vel + Rand.GetRandomVec2(-300, 300, -300, 300), 0, 0, ID);
                                    spriteMan.AddSprite((int)sprites.SpriteManager.Index.Spark, loc_Location - vel * 0.01f,
                                        vel * 0.5f + Rand.GetRandomVec2(-300, 300, -300, 300), 0, 0, ID);
                                }

                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "shotty");
                                IxdaRo.director.QuakeManager.SetBright(0.1f);
                                IxdaRo.director.QuakeManager.SetContrast(0.2f);
                                IxdaRo.director.QuakeManager.SetQuake(0.1f);
                                break;
                            // Trigger 46 uses the same shot as 33 and 31, with muzzle flash and
                            // sprite 21 at 50 times the direction; only the sound differs.
                            case 46: //wakasi
                                vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;
                                spriteMan.MakeMuzzleFlash(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation), ID);
                                spriteMan.AddSprite(21, loc_Location - vel * 0.01f,
                                    vel, 0, 0, ID);

                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "silen");
                                IxdaRo.director.QuakeManager.SetBright(0.1f);
                                break;
                            case 31: //handgun
                                vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;
                                spriteMan.MakeMuzzleFlash(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation), ID);
                                spriteMan.AddSprite(21, loc_Location - vel * 0.01f,
                                    vel, 0, 0, ID);

                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "pistol");
                                IxdaRo.director.QuakeManager.SetBright(0.1f);
                                break;
                            // Trigger 32 adds sprite 17 at plain trajectory speed; trigger 98
                            // throws it at 40 times the speed and adds three sprite-50 pieces.
                            case 32: //knife flick
                                spriteMan.AddSprite(17, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation),
                                    1, 0, ID);
                                break;
                            case 98: //knife throw
                                spriteMan.AddSprite(17, loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation) * 40,
                                    1, 0, ID);

                                for (int a2 = 0; a2 < 3; a2++) {
                                    spriteMan.AddSprite(50, loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.5f, 0.5f)) * Rand.GetRandomFloat(1, 5),
                                        Rand.GetRandomFloat(0.1f, 0.35f), 0, 0);
                                }
                                break;
                            // Triggers 96 and 97 add sprite-50 pieces: 3 within ±0.5 radian, or 8
                            // within ±1 radian, both at 1 to 10 times the trajectory.
                            case 96:
                                for (int a2 = 0; a2 < 3; a2++) {
                                    spriteMan.AddSprite(50, loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.5f, 0.5f)) * Rand.GetRandomFloat(1, 10),
                                        Rand.GetRandomFloat(0.15f, 0.5f), 0, 0);
                                }
                                break;
                            case 97:
                                for (int a2 = 0; a2 < 8; a2++) {
                                    spriteMan.AddSprite(50, loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-1, 1)) * Rand.GetRandomFloat(1, 10),
                                        Rand.GetRandomFloat(0.15f, 0.5f), 0, 0);
                                }
                                break;
                            // Trigger 133 adds four slow sprite-103 pieces within ±1 radian at 0.1
                            // to 2 times the trajectory.
                            case 133: //megaknife
                                for (int a2 = 0; a2 < 4; a2++) {
                                    spriteMan.AddSprite(103, loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-1, 1)) * Rand.GetRandomFloat(0.1f, 2),
                                        Rand.GetRandomFloat(0.35f, 0.6f), 0, 0);
                                }
                                break;
                            // Trigger 29 adds a muzzle flash, a 'shotgun' sound and six sprite-15
                            // puffs along the direction at 0.1 to 5 times with ±20 jitter; no
                            // projectile sprite is added here.
                            case 29: //shottygun
                                spriteMan.MakeMuzzleFlash(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation), ID);
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "shotgun");

                                for (int a2 = 0; a2 < 6; a2++) {
                                    spriteMan.AddSprite(15, loc_Location,
                                        spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                        Rand.GetRandomFloat(0.1f, 5) + Rand.GetRandomVec2(-20, 20, -20, 20), Rand.GetRandomFloat(0.8f, 2), 0, 0);
                                }
                                break;
                            // Trigger 15 adds sprite 22 for robots and sprite 4 otherwise, at the
                            // part's scaled size and rotation, with faceFlip passed as 1 or 0.
                            case 15: //spin
                                if (c.GetMeta().isRobot) {
                                    spriteMan.AddSprite(22, loc_Location, loc_Scaling, loc_Rotation,
                                        faceFlip ? 1 : 0, 0);
                                } else {
                                    spriteMan.AddSprite(4, loc_Location, loc_Scaling, loc_Rotation,
                                        faceFlip ? 1 : 0, 0);
                                }
                                break;
                            // Trigger 12 throws gib type 0 with the character's four texture
                            // indices and cDef, the animation names 'headfall' and 'headland', and
                            // velocity = direction * 5 * scaling.X + (traj.X, trajY). headID is
                            // used only when above -1.
                            case 12: //head drop
                                int headID = spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY),
                                    face, charMeta.headTex, charMeta.torsoTex, charMeta.legsTex, charMeta.weapTex,
                                    c.cDef, "headfall", "headland", 0.35f, map, 0, charMeta.GetSparks(),
                                    c.charUpdate.lastHitBy, c.charUpdate.lastHitBy);
                                if (charMeta.isDragon && headID > -1) {
                                    spriteMan.gib[headID].isDragon = true;
                                }
                                // Head texture 42 makes the head a mask gib, but only when no mask
                                // gib exists yet, so this path never adds a second one. In a
                                // networked session, SendMask sends the same spawn point and
                                // velocity to the other side.
                                if (charMeta.headTex == 42 && headID > -1 && !CheckAlreadyMask()) {
                                    spriteMan.gib[headID].isMask = true;
                                    if (Game1.netSession.IsClient() || Game1.netSession.IsHost()) {
                                        Game1.netSession.netGame.SendMask(Game1.netSession.session, loc_Location,
                                            spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                            5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY));
                                    }
                                }

                                // Robots get the explosion sound. Others get spray, chunk and
                                // crush sounds, and non-zombies an extra gib of type 4 thrown
                                // three times as hard (15 instead of 5) with ±500 jitter.
                                if (charMeta.isRobot) {
                                    IxdaRo.audio.Sound.PlayExplode();
                                } else {
                                    IxdaRo.audio.Sound.PlaySpray();
                                    IxdaRo.audio.Sound.PlayChunk();
                                    IxdaRo.audio.Sound.PlayCrush();

                                    if (!charMeta.isZombie) {
                                        spriteMan.AddGib(loc_Location,
                                            spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                            15 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY) +
                                            Rand.GetRandomVec2(-500, 500, -500, 500),
                                            0, 0, 0, 0, 0, c.cDef, null, null, 0.35f, map, 4, 0, c.ID,
                                            c.charUpdate.lastHitBy);
                                    }
                                }

                                // A contrast pulse plus a random nudge of up to ±20 to the world
                                // scroll on both axes.
                                IxdaRo.director.QuakeManager.SetContrast(0.25f);

                                global::director.ScrollManager.scroll += Rand.GetRandomVec2(-20, 20, -20, 20);
                                break;
                            // Triggers 70 and 71 throw a head or arm gib with CharMeta.Zombie's
                            // textures, cDef 1 and a last argument of -1. Each of the three sounds
                            // plays independently at 50%, so a call plays zero to three of them.
                            case 70:
                                spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY),
                                    face, Game1.charMeta[CharMeta.Zombie].headTex, Game1.charMeta[CharMeta.Zombie].torsoTex,
                                    Game1.charMeta[CharMeta.Zombie].legsTex, Game1.charMeta[CharMeta.Zombie].weapTex,
                                    1, "headfall", "headland", 0.35f, map, 0, 0,
                                    c.charUpdate.lastHitBy, -1);
                                if (Rand.CoinToss(0.5f))
                                    IxdaRo.audio.Sound.PlaySpray();
                                if (Rand.CoinToss(0.5f))
                                    IxdaRo.audio.Sound.PlayChunk();
                                if (Rand.CoinToss(0.5f))
                                    IxdaRo.audio.Sound.PlayCrush();
                                break;
                            case 71:
                                spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY),
                                    face, Game1.charMeta[CharMeta.Zombie].headTex, Game1.charMeta[CharMeta.Zombie].torsoTex,
                                    Game1.charMeta[CharMeta.Zombie].legsTex, Game1.charMeta[CharMeta.Zombie].weapTex,
                                    1, "armfall", "armland", 0.35f, map, 0, 0,
                                    c.charUpdate.lastHitBy, -1);
                                if (Rand.CoinToss(0.5f))
                                    IxdaRo.audio.Sound.PlaySpray();
                                if (Rand.CoinToss(0.5f))
                                    IxdaRo.audio.Sound.PlayChunk();
                                if (Rand.CoinToss(0.5f))
                                    IxdaRo.audio.Sound.PlayCrush();
                                break;
                            // Trigger 73 leaves the whole gore burst to spriteMan.GoreSplode.
                            case 73: //gibs
                                spriteMan.GoreSplode(loc_Location, ID);
                                break;
                            // Trigger 72 spawns GetRandomInt(1, 4) monsters at the point. Each one
                            // is thrown along the part, airborne, in 'jmid', ethereal and placed
                            // at the point. The Zombie and Ghoul population is then capped.
                            case 72: //dragon spawn
                                {
                                    int rand = Rand.GetRandomInt(1, 4);
                                    for (int a2 = 0; a2 < rand; a2++) {
                                        int dragonMemeToSpawn = 6;
                                        // Type 6 by default. At normal difficulty and above, a
                                        // coin toss switches to type 46: 20% on normal, 50% on
                                        // ninja, 90% on samurai and 70% on speedrun.
                                        if (IxdaRo.player.GameSettings.difficulty >= IxdaRo.player.GameSettings.DIFFICULTY_NORMAL) {
                                            switch (IxdaRo.player.GameSettings.difficulty) {
                                                case IxdaRo.player.GameSettings.DIFFICULTY_NORMAL:
                                                    if (Rand.CoinToss(0.2f))
                                                        dragonMemeToSpawn = 46;
                                                    break;
                                                case IxdaRo.player.GameSettings.DIFFICULTY_NINJA:
                                                    if (Rand.CoinToss(0.5f))
                                                        dragonMemeToSpawn = 46;
                                                    break;
                                                case IxdaRo.player.GameSettings.DIFFICULTY_SAMURAI:
                                                    if (Rand.CoinToss(0.9f))
                                                        dragonMemeToSpawn = 46;
                                                    break;
                                                case IxdaRo.player.GameSettings.DIFFICULTY_SPEEDRUN:
                                                    if (Rand.CoinToss(0.7f))
                                                        dragonMemeToSpawn = 46;
                                                    break;
                                            }
                                        }

                                        int idx = Game1.spawnMgr.SpawnMonster(loc_Location, dragonMemeToSpawn, null);
                                        if (idx > -1) {
                                            Game1.character[idx].charUpdate.traj = spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                            5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY);
                                            // Facing comes from the sign of the base throw, before
                                            // the ±300 jitter is added: negative X gives face 1,
                                            // so the final motion can point the other way.
                                            if (Game1.character[idx].charUpdate.traj.X < 0)
                                                Game1.character[idx].charUpdate.face = 1;
                                            else
                                                Game1.character[idx].charUpdate.face = 0;
                                            Game1.character[idx].charUpdate.traj += Rand.GetRandomVec2(-300, 300, -300, 300);
                                            Game1.character[idx].charUpdate.state = CharUpdate.State.Airborne;
                                            Game1.character[idx].charAnim.SetAnim("jmid", Game1.character[idx].charUpdate);
                                            Game1.character[idx].charUpdate.loc = loc_Location;
                                            Game1.character[idx].charUpdate.ethereal = true;
                                        }
                                    }

                                    // Counts every existing Zombie and Ghoul, then gives hp -10 to
                                    // young ones (spawnFrame under 0.5), in array order, until the
                                    // count is down to 5. Example: 8 such characters with the
                                    // first four young leaves the fourth and all older ones alive
                                    // and kills the first three.
                                    int dragonIncubates = 0;
                                    for (int a2 = 0; a2 < Game1.character.Length; a2++) {
                                        if (Game1.character[a2].exists) {
                                            if (Game1.character[a2].charMeta == CharMeta.Zombie || Game1.character[a2].charMeta == CharMeta.Ghoul) {
                                                dragonIncubates++;
                                            }
                                        }
                                    }
                                    for (int a2 = 0; a2 < Game1.character.Length; a2++) {
                                        if (Game1.character[a2].exists && Game1.character[a2].charUpdate.spawnFrame < 0.5f) {
                                            if (Game1.character[a2].charMeta == CharMeta.Zombie || Game1.character[a2].charMeta == CharMeta.Ghoul) {
                                                if (dragonIncubates > 5) {
                                                    dragonIncubates--;
                                                    Game1.character[a2].charUpdate.hp = -10;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }
                            // Trigger 125 adds one spark thrown upward with up to ±300 sideways
                            // and 0 to 500 up.
                            case 125: //magic zap
                                spriteMan.AddSprite((int)sprites.SpriteManager.Index.Spark, loc_Location,
                                    Rand.GetRandomVec2(-300, 300, -500, 0), 0, 0, c.ID);
                                break;
                            // Trigger 104 casts c's magic at the point and spends one mp; the
                            // decrement happens here even when DoMagic returns early for a
                            // networked character.
                            case 104:
                                DoMagic(c, spriteMan, loc_Location, false);
                                c.charUpdate.mp--;
                                break;
                            // Trigger 75 spawns monster 11 thrown along the part in 'launch',
                            // airborne and ethereal. It then keeps only the first other existing
                            // Apple2 in array order: each later one gets hp -10 and, if airborne
                            // and not held, 'jhit'. Example: three older Apple2 characters leave
                            // only the first.
                            case 75: //dragon unspawn
                                {
                                    int idx2 = Game1.spawnMgr.SpawnMonster(loc_Location, 11, null);
                                    if (idx2 <= -1)
                                        break;
                                    Game1.character[idx2].charUpdate.traj = spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY);
                                    if (Game1.character[idx2].charUpdate.traj.X < 0)
                                        Game1.character[idx2].charUpdate.face = 1;
                                    else
                                        Game1.character[idx2].charUpdate.face = 0;
                                    Game1.character[idx2].charUpdate.state = CharUpdate.State.Airborne;
                                    Game1.character[idx2].charAnim.SetAnim("launch", Game1.character[idx2].charUpdate);
                                    Game1.character[idx2].charUpdate.loc = loc_Location;
                                    Game1.character[idx2].charUpdate.ethereal = true;

                                    int dragonIncubates = 0;
                                    for (int a2 = 0; a2 < Game1.character.Length; a2++) {
                                        if (a2 != idx2 && Game1.character[a2].exists && Game1.character[a2].charMeta == CharMeta.Apple2) {
                                            dragonIncubates++;
                                            if (dragonIncubates > 1) {
                                                Game1.character[a2].charUpdate.hp = -10;
                                                if (Game1.character[a2].charUpdate.state == CharUpdate.State.Airborne &&
                                                    Game1.character[a2].charUpdate.charGrab.grabbedByChar < 0) {
                                                    Game1.character[a2].charAnim.SetAnim("jhit", Game1.character[a2].charUpdate);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }
                            // Trigger 130 does the same with monster 49 in 'fly' and caps the
                            // other Hackbot characters: all but the first other one get hp -10
                            // and, if airborne and not held, 'jhit'.
                            case 130: //buddy unspawn
                                {
                                    int idx2 = Game1.spawnMgr.SpawnMonster(loc_Location, 49, null);
                                    if (idx2 <= -1)
                                        break;
                                    Game1.character[idx2].charUpdate.traj = spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY);
                                    if (Game1.character[idx2].charUpdate.traj.X < 0)
                                        Game1.character[idx2].charUpdate.face = 1;
                                    else
                                        Game1.character[idx2].charUpdate.face = 0;
                                    Game1.character[idx2].charUpdate.state = CharUpdate.State.Airborne;
                                    Game1.character[idx2].charAnim.SetAnim("fly", Game1.character[idx2].charUpdate);
                                    Game1.character[idx2].charUpdate.loc = loc_Location;
                                    Game1.character[idx2].charUpdate.ethereal = true;

                                    int dragonIncubates = 0;
                                    for (int a2 = 0; a2 < Game1.character.Length; a2++) {
                                        if (a2 != idx2 && Game1.character[a2].exists && Game1.character[a2].charMeta == CharMeta.Hackbot) {
                                            dragonIncubates++;
                                            if (dragonIncubates > 1) {
                                                Game1.character[a2].charUpdate.hp = -10;
                                                if (Game1.character[a2].charUpdate.state == CharUpdate.State.Airborne &&
                                                    Game1.character[a2].charUpdate.charGrab.grabbedByChar < 0) {
                                                    Game1.character[a2].charAnim.SetAnim("jhit", Game1.character[a2].charUpdate);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }
                            // Trigger 13 throws the top half as gib type 1 with 'topfall' and
                            // 'topland', plays the robot or flesh sounds, then adds the same
                            // contrast pulse and scroll nudge as a head drop.
                            case 13: //top half
                                spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY),
                                    face, charMeta.headTex, charMeta.torsoTex, charMeta.legsTex, charMeta.weapTex,
                                    c.cDef, "topfall", "topland", 0.35f, map, 1, charMeta.GetSparks(),
                                    c.charUpdate.lastHitBy, c.charUpdate.lastHitBy);

                                if (charMeta.isRobot) {
                                    IxdaRo.audio.Sound.PlayExplode();
                                } else {
                                    IxdaRo.audio.Sound.PlaySpray();
                                    IxdaRo.audio.Sound.PlayChunk();
                                    IxdaRo.audio.Sound.PlayCrush();
                                }

                                IxdaRo.director.QuakeManager.SetContrast(0.25f);
                                global::director.ScrollManager.scroll += Rand.GetRandomVec2(-20, 20, -20, 20);
                                break;
                            // Trigger 14 throws the bottom half as gib type 2 with 'bottomfall'
                            // and 'bottomland', with sounds but no contrast pulse or scroll nudge.
                            case 14: //bottom half
                                spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY),
                                    face, charMeta.headTex, charMeta.torsoTex, charMeta.legsTex, charMeta.weapTex,
                                    c.cDef, "bottomfall", "bottomland", 0.35f, map, 2, charMeta.GetSparks(),
                                    c.charUpdate.lastHitBy, c.charUpdate.lastHitBy);

                                if (charMeta.isRobot) {
                                    IxdaRo.audio.Sound.PlayExplode();
                                } else {
                                    IxdaRo.audio.Sound.PlaySpray();
                                    IxdaRo.audio.Sound.PlayChunk();
                                    IxdaRo.audio.Sound.PlayCrush();
                                }
                                break;
                            // Triggers 26 and 83 throw split pieces with ±1 radian spread as gib
                            // type 1 ('splitlegs' or 'splittop' animations); only 83 adds the
                            // contrast pulse and scroll nudge.
                            case 26:
                                spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-1, 1)) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY),
                                    face, charMeta.headTex, charMeta.torsoTex, charMeta.legsTex, charMeta.weapTex,
                                    c.cDef, "splitlegsfall", "splitlegsland", 0.35f, map, 1, charMeta.GetSparks(),
                                    c.charUpdate.lastHitBy, c.charUpdate.lastHitBy);

                                if (charMeta.isRobot) {
                                    IxdaRo.audio.Sound.PlayExplode();
                                } else {
                                    IxdaRo.audio.Sound.PlaySpray();
                                    IxdaRo.audio.Sound.PlayChunk();
                                    IxdaRo.audio.Sound.PlayCrush();
                                }
                                break;
                            case 83: //split half
                                spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-1, 1)) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY),
                                    face, charMeta.headTex, charMeta.torsoTex, charMeta.legsTex, charMeta.weapTex,
                                    c.cDef, "splittopfall", "splittopland", 0.35f, map, 1, charMeta.GetSparks(),
                                    c.charUpdate.lastHitBy, c.charUpdate.lastHitBy);

                                if (charMeta.isRobot) {
                                    IxdaRo.audio.Sound.PlayExplode();
                                } else {
                                    IxdaRo.audio.Sound.PlaySpray();
                                    IxdaRo.audio.Sound.PlayChunk();
                                    IxdaRo.audio.Sound.PlayCrush();
                                }

                                IxdaRo.director.QuakeManager.SetContrast(0.25f);

                                global::director.ScrollManager.scroll += Rand.GetRandomVec2(-20, 20, -20, 20);
                                break;
                            // Trigger 27 throws an arm facing 1 - face, the other way from the
                            // body, with ±200 jitter. Non-robot, non-zombie characters also get a
                            // type-4 gib at triple throw strength, owned by lastHitBy.
                            case 27:
                                spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY)
                                    + Rand.GetRandomVec2(-200, 200, -200, 200),
                                    1 - face, charMeta.headTex, charMeta.torsoTex, charMeta.legsTex, charMeta.weapTex,
                                    c.cDef, "armfall", "armland", 0.35f, map, 1, charMeta.GetSparks(),
                                    c.charUpdate.lastHitBy, c.charUpdate.lastHitBy);

                                if (charMeta.isRobot) {
                                    IxdaRo.audio.Sound.PlayExplode();
                                } else {
                                    IxdaRo.audio.Sound.PlaySpray();
                                    IxdaRo.audio.Sound.PlayChunk();
                                    IxdaRo.audio.Sound.PlayCrush();
                                    if (!charMeta.isZombie) {
                                        spriteMan.AddGib(loc_Location,
                                            spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                            15 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY) +
                                            Rand.GetRandomVec2(-500, 500, -500, 500),
                                            0, 0, 0, 0, 0, c.cDef, null, null, 0.35f, map, 4, 0, c.charUpdate.lastHitBy,
                                            c.charUpdate.lastHitBy);
                                    }
                                }
                                break;
                            // Trigger 45 throws the other arm facing 1 - face with 'spinhit' and
                            // 'armland', with no jitter and no extra gib.
                            case 45: //other arm split
                                spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY),
                                    1 - face, charMeta.headTex, charMeta.torsoTex, charMeta.legsTex, charMeta.weapTex,
                                    c.cDef, "spinhit", "armland", 0.35f, map, 1, charMeta.GetSparks(),
                                    c.charUpdate.lastHitBy, c.charUpdate.lastHitBy);

                                if (charMeta.isRobot) {
                                    IxdaRo.audio.Sound.PlayExplode();
                                } else {
                                    IxdaRo.audio.Sound.PlaySpray();
                                    IxdaRo.audio.Sound.PlayChunk();
                                    IxdaRo.audio.Sound.PlayCrush();
                                }
                                break;
                            // Trigger 28 matches 27 except that the arm keeps the body's face.
                            case 28: //other arm 2 split
                                spriteMan.AddGib(loc_Location,
                                    spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                    5 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY)
                                    + Rand.GetRandomVec2(-200, 200, -200, 200),
                                    face, charMeta.headTex, charMeta.torsoTex, charMeta.legsTex, charMeta.weapTex,
                                    c.cDef, "armfall", "armland", 0.35f, map, 1, charMeta.GetSparks(),
                                    c.charUpdate.lastHitBy, c.charUpdate.lastHitBy);

                                if (charMeta.isRobot) {
                                    IxdaRo.audio.Sound.PlayExplode();
                                } else {
                                    IxdaRo.audio.Sound.PlaySpray();
                                    IxdaRo.audio.Sound.PlayChunk();
                                    IxdaRo.audio.Sound.PlayCrush();
                                    if (!charMeta.isZombie) {
                                        spriteMan.AddGib(loc_Location,
                                            spriteMan.GetTrajFromFaceRot(face, loc_Rotation) *
                                            15 * part.scaling.X + new Vector2(c.charUpdate.traj.X, trajY) +
                                            Rand.GetRandomVec2(-500, 500, -500, 500),
                                            0, 0, 0, 0, 0, c.cDef, null, null, 0.35f, map, 4, 0, c.charUpdate.lastHitBy,
                                            c.charUpdate.lastHitBy);
                                    }
                                }
                                break;
                            // Trigger 40 adds sprite 20 with size 100 and variant 20, seven type-6
                            // gibs with cDef 1 (up to ±700 sideways, mostly upward), 32 sparks and
                            // three sprite-18 puffs.
                            case 40: //incubate
                                spriteMan.AddSprite(20, loc_Location,
                                    new Vector2(), 100, 20, ID);
                                for (int a2 = 0; a2 < 7; a2++) {
                                    Game1.spriteMan.AddGib(loc_Location,
                                        Rand.GetRandomVec2(-700, 700, -700, 100),
                                        0, 0, 0, 0, 0, 1, null, null, 0, Game1.gameMap.CurMap(), 6, 0, c.ID, -1);
                                }
                                for (int a2 = 0; a2 < 32; a2++) {
                                    spriteMan.AddSprite((int)sprites.SpriteManager.Index.Spark, loc_Location, Rand.GetRandomVec2(-800, 800, -1200, 0), 0, 0, 0);
                                }
                                for (int a2 = 0; a2 < 3; a2++) {
                                    spriteMan.AddSprite(18, loc_Location +
                                        Rand.GetRandomVec2(-80, 80, -80, 80), Rand.GetRandomVec2(-10, 10, -200, 0),
                                        Rand.GetRandomFloat(1, 2), 0, 0);
                                }

                                // The screen shake, quake and two explosion sounds run once per
                                // call, however many incubate parts the frame holds.
                                if (!gotExplod) {
                                    global::director.ScrollManager.scroll.Y += 30;
                                    IxdaRo.director.QuakeManager.SetQuake(0.5f);
                                    IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "bomb");
                                    IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "explode");
                                    gotExplod = true;
                                }
                                break;
                            // Triggers 36 to 39 map to explosion sizes 1, 2, 3 and 5; trigger 124
                            // also uses size 5 but passes true as the last argument.
                            case 36: //small explode
                                spriteMan.MakeExplosion(loc_Location, c.ID, 1, false);
                                break;
                            case 37: //medium explode
                                spriteMan.MakeExplosion(loc_Location, c.ID, 2, false);
                                break;
                            case 38: //large explode
                                spriteMan.MakeExplosion(loc_Location, c.ID, 3, false);
                                break;
                            case 39: //huge explode
                                spriteMan.MakeExplosion(loc_Location, c.ID, 5, false);
                                break;
                            case 124: //huge explode
                                spriteMan.MakeExplosion(loc_Location, c.ID, 5, true);
                                break;
                            // Triggers 56, 57, 59 and 58 drop small sprites 35, 36, 38 and 39 at
                            // 5% to 15% of a speed-50 shot. All but 56 also play a click sound.
                            case 56:
                                vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;
                                spriteMan.AddSprite(35, loc_Location, vel * Rand.GetRandomFloat(0.05f, 0.15f), 0, 0, ID);
                                break;
                            case 57:
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "cockit");
                                vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;
                                spriteMan.AddSprite(36, loc_Location, vel * Rand.GetRandomFloat(0.05f, 0.15f), 0, 0, ID);
                                break;
                            case 59:
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "click3");
                                vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;
                                spriteMan.AddSprite(38, loc_Location, vel * Rand.GetRandomFloat(0.05f, 0.15f), 0, 0, ID);
                                break;
                            case 58:
                                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "click3");
                                vel = spriteMan.GetTrajFromFaceRot(face, loc_Rotation + Rand.GetRandomFloat(-0.1f, 0.1f)) * 50;
                                spriteMan.AddSprite(39, loc_Location, vel * Rand.GetRandomFloat(0.05f, 0.15f), 0, 0, ID);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether any existing gib is a mask. The head drop uses it to allow only one mask
        /// gib at a time.
        /// </summary>
        public static bool CheckAlreadyMask() {
            for (int a = 0; a < Game1.spriteMan.gib.Length; a++) {
                if (Game1.spriteMan.gib[a].exists && Game1.spriteMan.gib[a].isMask) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Casts c's current magicType at location, sets magicOut to 1, plays 'gitwarp' and bursts
        /// the screen at the location's screen position. In a networked session, a cast that did
        /// not come from the network is sent on through AddMagic, and one that came from the
        /// network is not sent again.
        /// </summary>
        public void DoMagic(Character c, IxdaRo.sprites.SpriteManager spriteMan, Vector2 location, bool netInduced) {
            // Outside network input, the host ignores casts by character 1 and the client ignores
            // casts by character 0, leaving each cast to the side that sends it.
            if (Game1.netSession.IsHost() && c.ID == 1 && !netInduced)
                return;
            if (Game1.netSession.IsClient() && c.ID == 0 && !netInduced)
                return;

            if (Game1.netSession.IsClient() || Game1.netSession.IsHost()) {
                if (!netInduced) {
                    Game1.netSession.netGame.AddMagic(c, location);
                }
            }

            c.charUpdate.magicOut = 1f;
            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "gitwarp");
            IxdaRo.director.QuakeManager.SetBurst(0.5f, global::director.ScrollManager.GetScreenLoc(location, 1f));

            switch (c.charUpdate.magicType) {
                case CharUpdate.Magictype.Grab:
                    spriteMan.AddSprite(57, location, new Vector2(), 0, 0, c.ID);
                    break;
                case CharUpdate.Magictype.Attack:
                    // Attack sends four sprite-59 bolts at random angles with speed 1000,
                    // discharges c's zap, sets worldStatic to 0 and plays 'zbomb'.
                    for (int a = 0; a < 4; a++) {
                        float ang = Rand.GetRandomFloat(0, 6.28f);
                        spriteMan.AddSprite(59, location, new Vector2((float)Math.Cos(ang), (float)Math.Sin(ang)) * 1000, 0, 0, c.ID);
                    }
                    c.charUpdate.DischargeZap(c, false);
                    IxdaRo.director.QuakeManager.worldStatic = 0;
                    IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "zbomb");
                    break;
                case CharUpdate.Magictype.Jump:
                    // Jump adds sprite 61 fifty units above the cast point with size 0.4.
                    spriteMan.AddSprite(61, location + new Vector2(0, -50), new Vector2(), 0.4f, 0, c.ID);
                    break;
                case CharUpdate.Magictype.Strong:
                    for (int a = 0; a < 3; a++) {
                        // Strong fires three sprite-63 shots fanned by Y factors -0.4, -0.2 and 0.
                        // For face 1 their velocities are (1000, -400), (1000, -200) and (1000,
                        // 0); other faces negate X.
                        spriteMan.AddSprite(63, location, new Vector2(c.charUpdate.face == 1 ? 1 : -1, -0.4f + a * 0.2f) * 1000, 0, 0, c.ID);
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets every spray slot and clears the flags and the stream phase, so a reused character
        /// starts with no spray. It needs the slots that the constructor created.
        /// </summary>
        internal void Init() {
            for(int a=0;a<charGibSpray.Length;a++) {
                charGibSpray[a].Reset();
            }
            freshblood = false;
            hasGibSpray = false;
            streamOffset = 0;
        }

        /// <summary>
        /// Fires one laser from the first head-texture part in the current frame, aimed along
        /// c.charKeys.rVec rather than the part's rotation. The part's point is mirrored for face 0
        /// and interpolated toward the next frame like the other methods.
        /// </summary>
        internal void CheckLasers(Vector2 loc, float scale, int face, Character c, int cDef, int frameIdx, int next) {
            chars.CharDef def = Game1.charDef[cDef];
            xCharEdit.Character.Frame curFrame = def.GetFrame(frameIdx);
            // HEAD_TOP is the column count of the character's head texture, so only part indices
            // from 0 to cols - 1 count as the laser's source.
            int HEAD_TOP = Game1.headTexMeta[c.GetMeta().headTex].cols;
            for (int a = 0; a < curFrame.GetPartArray().Length; a++) {
                xCharEdit.Character.Frame.Part part = curFrame.GetPart(a);
                if (part.idx < HEAD_TOP && part.idx > -1) {
                    float loc_Rotation = part.rotation;
                    Vector2 loc_Location = part.location * scale + loc,
                        loc_Scaling = part.scaling * scale;
                    if (face == 0) {
                        loc_Rotation = -loc_Rotation;
                        loc_Location.X -= part.location.X * scale * 2;
                    }

                    if (face != 1 || part.flip != 0) {
                        if (face == 0 && part.flip == 1) {}
                    }

                    if (next > -1) {
                        xCharEdit.Character.Frame nextFrame = def.GetFrame(next);

                        if (xCharEdit.Character.Frame.CanLerp(curFrame, nextFrame, a)) {
                            xCharEdit.Character.Frame.Part nextPart = nextFrame.GetPart(a);
                            Animation anim = def.GetAnimation(c.charAnim.anim);
                            KeyFrame key = anim.GetKeyFrame(c.charAnim.GetKey());
                            float ratio = c.charAnim.frame / key.duration;

                            Vector2 curLoc = part.location,
                                nextLoc = nextPart.location;
                            float curRotation = part.rotation,
                                nextRotation = nextPart.rotation;
                            if (face == 0) {
                                curRotation = -curRotation;
                                nextRotation = -nextRotation;

                                curLoc.X -= part.location.X * 2;
                                nextLoc.X -= nextPart.location.X * 2;
                            }

                            loc_Location = xCharEdit.Character.Frame.LerpLoc(curLoc, nextLoc, ratio) * scale + loc;
                            loc_Rotation = xCharEdit.Character.Frame.LerpRotation(curRotation, nextRotation, ratio);
                            loc_Scaling = xCharEdit.Character.Frame.LerpScale(part.scaling, nextPart.scaling, ratio) * scale;
                        }
                    }

                    Vector2 paramDir2 = new Vector2((float)Math.Cos(streamOffset), (float)Math.Sin(streamOffset));
                    paramDir2 *= 1;

                    CharMeta charMeta = Game1.charMeta[c.charMeta];

                    // The aim is the normalized rVec from c's input keys, replacing the phase
                    // vector computed just above.
                    paramDir2 = c.charKeys.rVec;
                    paramDir2.Normalize();

                    // Sprite 101 starts one unit along the aim and moves at 800 along it;
                    // MakeLaserGlow draws the glow at the part along the same direction.
                    Game1.spriteMan.AddSprite(101, loc_Location + paramDir2*1,
                        paramDir2 * 800, 1.0f, 0, c.ID);

                    Game1.spriteMan.MakeLaserGlow(loc_Location, paramDir2);
                    // Stops after the first head part, so at most one laser fires per call.
                    break;
                }
            }
        }
    }
}
