/*
 * Runs one character's per-frame simulation: position, velocity, health and magic counters, and a
 * large set of countdown timers that gate effects and actions. Update is the per-frame entry
 * point. It decays timers, handles revive and network smoothing, and runs character-specific
 * scripts. It then either advances an active warp in sub-steps through WarpUpdate, or turns input
 * into an animation via CharInput and integrates gravity and horizontal motion. Horizontal motion
 * goes through xMove, and touchdown is resolved by Land. TryWarp reads the right stick to start a
 * warp, roll, flip or double jump. Many steps read and write other characters through
 * Game1.character, so grab, juggle and zap links form between instances.
 */
using Microsoft.Xna.Framework;
using System;
using IxdaRo.audio;
using IxdaRo.maps;
using IxdaRo.sprites;
using static IxdaRo.player.InvCatalog;
using IxdaRo.chars.update;
using director;
using IxdaRo.world;
using IxdaRo.director;
using IxdaRo.debug;
using IxdaRo.arcade;
using IxdaRo.levels;
using IxdaRo.player;

namespace IxdaRo.chars
{
    public class CharUpdate
    {
        /// <summary>
        /// Return codes of TryWarp. TRYWARP_WARP means a directional warp began and warpFrame is
        /// now positive. TRYWARP_ROLL means a roll, flip, air dash or double jump began instead.
        /// Update ignores the value when it calls TryWarp itself.
        /// </summary>
        public const int TRYWARP_NONE = 0;
        public const int TRYWARP_WARP = 1;
        public const int TRYWARP_ROLL = 2;

        /// <summary>
        /// Copy of loc taken in Update just before the frame's collision and movement steps run.
        /// </summary>
        public Vector2 cPreLoc;
        /// <summary>
        /// loc is the character's base point. Collision probes sit above it at negative Y offsets
        /// and gravity adds positive traj.Y, so Y grows downward. traj is velocity in units per
        /// second and is scaled by FMan.frameTime when applied.
        /// </summary>
        public Vector2 loc;
        public Vector2 traj;
        /// <summary>
        /// Position used for networked display. It equals loc for locally owned characters and
        /// otherwise eases toward loc each frame in Update.
        /// </summary>
        public Vector2 netLoc;

        /// <summary>
        /// Extra horizontal velocity that xMove adds to traj.X. Update clamps it to ±1000 and
        /// decays it toward zero at 1000 per second.
        /// </summary>
        public float colVal;
        /// <summary>
        /// Direction of the current warp in world space. warpFrame is its remaining time and falls
        /// by 2 per second inside WarpUpdate, so a warpFrame of 0.4 lasts about 0.2 s.
        /// </summary>
        public Vector2 warpVec;
        public float warpFrame;
        /// <summary>
        /// Set to 0.2 when a warp ends. Update will not call TryWarp again until it has counted
        /// down to zero.
        /// </summary>
        public float warpRecover;
        /// <summary>
        /// 0 or 1. WarpUpdate sets 1 when warpVec.X is positive and 0 when it is negative, so 1
        /// faces +X.
        /// </summary>
        public int face;
        /// <summary>
        /// While floating, totalHang grows each airborne frame and caps fall speed at
        /// totalHang*150, never below 50.
        /// </summary>
        public bool floating;
        public float totalHang;
        public float wcharge;
        public CharGrab charGrab;
        public CharInput charInput;
        public float fire;

        /// <summary>
        /// hp below zero marks a character as down. Players can be revived, while bad guys
        /// accumulate dyingFrame.
        /// </summary>
        public float mhp;
        public float hp;
        public float dyingFrame;
        /// <summary>
        /// Counters reset by ResetKillstoHealth and ResetKillstoMagic to 7 and 12, one less with
        /// the matching bead.
        /// </summary>
        public int killsToHealth;
        public int killsToMagic;
        /// <summary>
        /// Latched once when a tagged bad guy first falls below half health, so the script flag is
        /// raised only once.
        /// </summary>
        public bool isHalfed;
        /// <summary>
        /// ID credited for damage to this character. When it is below 2, it indexes
        /// Game1.beadMgr.beads to check the attacker's beads.
        /// </summary>
        public int lastHitBy;
        public bool dehealthified;
        /// <summary>
        /// Set by warps, rolls and zap kills, and forced on every frame while dehealthified.
        /// DischargeZap and GetClosestEnemy skip ethereal characters.
        /// </summary>
        public bool ethereal;
        public float thermop;

        /// <summary>
        /// Point this character is steered toward while airJuggleFrame is positive. Airborne
        /// velocity is set to six times the remaining offset, unless breakJuggleFrame is still
        /// counting down.
        /// </summary>
        public Vector2 airJuggleVec;
        public float airJuggleFrame;
        public float breakJuggleFrame;
        /// <summary>
        /// Per-1/60-second displacement actually achieved during a warp, used to aim trail sprites.
        /// It equals warpVec once warpFrame drops below 0.05.
        /// </summary>
        public Vector2 realWarpVec;
        /// <summary>
        /// Both flags are restored on every grounded frame and by a warp. canDoubleJump is consumed
        /// by the airborne stick jump in TryWarp.
        /// </summary>
        public bool canGrabCancel;
        public string landAnim;
        public string runStartAnim;
        public int ID;
        public bool canDoubleJump;

        /// <summary>
        /// giantShrugDamage decays by frame time and is zeroed outright when giantVulnTimer runs
        /// out.
        /// </summary>
        public float giantShrugDamage;
        public float giantVulnTimer;

        /// <summary>
        /// Set to 2 when CheckSec fires a gun animation, and reset to 1 by the pounce script in
        /// UpdateSlava.
        /// </summary>
        public int lastSpecial = 1;

        public int mmp;
        public int mp;
        /// <summary>
        /// Seconds of regeneration left. UpdateHealthRegen adds 10 hp per second while it is
        /// positive.
        /// </summary>
        public float healthRegen;

        public int ammo;
        public int ammoMax = 42;

        /// <summary>
        /// Mount point on the owner character that a mounted crow is pinned to. A negative X is
        /// treated by UpdateCrow as no mount point.
        /// </summary>
        public Vector2 headTop;

        /// <summary>
        /// Countdown to the next crow trail sprite, re-rolled between 0.01 and 0.1 s each time it
        /// fires.
        /// </summary>
        public float crowFrame;
        /// <summary>
        /// Slow keeps the largest value requested, not the latest one.
        /// </summary>
        public float slow;
        public float wait;
        public float etherealFrame;
        public float secondaryFrame;
        public float weapFreshBloodFrame;
        /// <summary>
        /// Accumulates frame time and wraps by subtracting 1, so it stays in the range 0 to 1.
        /// </summary>
        public float delta;
        /// <summary>
        /// While magic is positive it counts up. A positive magicOut counts down five times as fast
        /// and clears magic when it reaches zero.
        /// </summary>
        public float magic;
        public float magicOut;
        /// <summary>
        /// Set to 1 on a character hit by a zap. When Update has drained it to 0.8 (after 0.2 s),
        /// that character discharges a chained zap.
        /// </summary>
        public float zapCharged;
        public CharPrompt charPrompt;
        /// <summary>
        /// Held at 1 by UpdateCrow in network sessions and decays otherwise.
        /// </summary>
        public float clientOwned;
        /// <summary>
        /// Decremented with FMan.realTime rather than frame time. GetCanScratch is true once it
        /// reaches zero.
        /// </summary>
        public float scratchRecoverFrame;
        public Block block;
        public State state;

        public bool nomusic;
        public bool getsExeGrabInput;
        public bool getsAllGrabInput;
        public bool inactive;
        /// <summary>
        /// Cleared on every landing that does not use landAnim.
        /// </summary>
        public float cloudCharge;
        public float npcHitFrame;
        public float hammerSmashFrame;
        public float weaponStain;
        public float bodyStain;
        public float chainsawStain;
        public float specialStain;
        /// <summary>
        /// When locked, the end of Update writes lockVec into loc and zeroes traj, overriding all
        /// movement done earlier that frame.
        /// </summary>
        public bool locked;
        public Vector2 lockVec;
        public bool isSuicidal;
        /// <summary>
        /// While above 7, the character is repeatedly knocked into the air and damaged. Below that,
        /// it clears on the next jfall frame.
        /// </summary>
        public float slammedFrame;
        /// <summary>
        /// DischargeZap only targets characters whose spawnFrame is under 0.5.
        /// </summary>
        public float spawnFrame;
        public CharCols charCols;
        public bool altRunStart;
        public float drippy;
        /// <summary>
        /// Seconds spent down in a two-player game while the partner is alive. It reaches a revive
        /// at 10 s.
        /// </summary>
        public float reviveFrame;
        public Magictype magicType;

        /// <summary>
        /// Creates the per-character helpers. ID must match the character's index in
        /// Game1.character, because grab links, juggle logic and DischargeZap use that index to
        /// reach other characters.
        /// </summary>
        public CharUpdate(int ID)
        {
            charGrab = new CharGrab();
            charCols = new CharCols();
            charInput = new CharInput();
            this.ID = ID;
            charPrompt = new CharPrompt();
        }

        public void SetNetLoc(Vector2 loc)
        {
            netLoc = loc;
        }

        public bool GetCanScratch()
        {
            // True once the 2-second lockout set by SetScratch has fully elapsed.
            return scratchRecoverFrame <= 0f;
        }

        public void SetScratch()
        {
            scratchRecoverFrame = 2f;
        }

        /// <summary>
        /// Only characters 0 and 1 have bead inventories; for them a HeartBead lowers the reset
        /// value from 7 to 6.
        /// </summary>
        public void ResetKillstoHealth(Character me)
        {
            killsToHealth = 7;
            if (me.ID < 2 && Game1.beadMgr.beads[me.ID].HasBead(InvItemName.HeartBead))
            {
                killsToHealth--;
            }
        }

        /// <summary>
        /// Same pattern as the health counter: 12 kills, or 11 when character 0 or 1 holds a
        /// SkullBead.
        /// </summary>
        public void ResetKillstoMagic(Character me)
        {
            killsToMagic = 12;
            if (me.ID < 2 && Game1.beadMgr.beads[me.ID].HasBead(InvItemName.SkullBead))
            {
                killsToMagic--;
            }
        }

        /// <summary>
        /// Pins the character. Update enforces the pin at the very end of each frame.
        /// </summary>
        public void LockChar(Vector2 lockVec)
        {
            locked = true;
            this.lockVec = lockVec;
        }

        /// <summary>
        /// Moves this character horizontally toward the grab point stored on whichever character it
        /// is grabbing. That point is found by searching c for an entry whose grabbedByChar equals
        /// me.ID. It does nothing if no such character exists, or if grabberLoc.X is not positive
        /// (UpdateSlava stores (-50,-50)). The velocity is dx * frameTime * 500 and xMove scales it
        /// by frameTime again. For example, dx = 20 at 1/60 s gives traj.X ≈ 166.7 and a step of
        /// about 2.8 units.
        /// </summary>
        public void GrabbingUpdate(Map map, Character me, Character[] c)
        {
            CharAnim charAnim = me.charAnim;
            CharMeta charMeta = me.GetMeta();

            // Starting position, handed to xMove so a blocked step can be rolled back.
            Vector2 oloc = loc;

            ethereal = true;

            int cn = -1;
            for (int n = 0; n < c.Length; n++)
            {
                if (c[n] != null)
                    if (c[n].charUpdate.charGrab.grabbedByChar > -1)
                        if (c[n].charUpdate.charGrab.grabbedByChar == me.ID)
                        {
                            cn = n;
                            break;
                        }
            }

            if (cn < 0)
                return;

            Vector2 vec = c[cn].charUpdate.charGrab.grabberLoc;

            if (vec.X > 0f)
            {
                me.charUpdate.traj.X = (vec.X - me.charUpdate.loc.X) * FMan.frameTime * 500f;
                // Cleared so the pull is not disturbed by residual push velocity.
                me.charUpdate.colVal = 0f;
                if (state == State.Grounded)
                {
                    xMove(oloc, map, charAnim, charMeta, me.charKeys);
                    // After the horizontal step, a floor within 10 units below is snapped to, so
                    // the grabber follows slopes.
                    if (TestCol(loc + new Vector2(0, 10), map))
                        loc.Y = map.GetMinY(loc + new Vector2(0, 10));
                }
            }

        }

        public void ClearGrabs()
        {
            // Also clears the grabbing flag on the character that held this one, so neither side
            // keeps a stale link.
            if (this.charGrab.grabbedByChar > -1)
            {
                Game1.character[this.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                this.charGrab.grabbedByChar = -1;
            }
        }

        /// <summary>
        /// Reads the right stick (rVec) and may start a warp, a roll or flip, an air dash or a
        /// double jump. It returns one of the TRYWARP codes. Nothing happens in the Asylum theme,
        /// while hp is negative, for neko or crow characters, or when the stick is deflected 0.4 or
        /// less. Stick Y is positive when pushed up; the sign is reversed when it is stored in
        /// world-space warpVec.
        /// </summary>
        public int TryWarp(Character c)
        {
            if (Game1.gameMap.theme.theme == Themes.ThemeType.Asylum)
                return CharUpdate.TRYWARP_NONE;
            if (this.hp < 0)
                return CharUpdate.TRYWARP_NONE;

            int retVal = CharUpdate.TRYWARP_NONE;
            Vector2 joyVec = c.charKeys.rVec;
            CharMeta charMeta = c.GetMeta();
            if (charMeta.isNeko || charMeta.isCrow)
            {
                return CharUpdate.TRYWARP_NONE;
            }

            if (joyVec.Length() > 0.4f)
            {
                joyVec.Normalize();

                // Warping is chosen by character type. Welnovo warps once welnovoPhase reaches 3.
                // Dish warps when it is not a roller. Dish with cleavers or scissors also warps
                // when the stick points up past 0.3 or it is already airborne. Everything else
                // falls through to roll or flip.
                bool warping = false;
                if (charMeta.isWelnovo && Game1.player.welnovoPhase >= 3)
                {
                    warping = true;
                }
                if (charMeta.isDish)
                {
                    if (!charMeta.isRoller)
                    {
                        warping = true;
                    }
                    if (charMeta.warpcleavers || charMeta.warpscissors)
                    {
                        if (joyVec.Y > 0.3f || this.state == State.Airborne)
                        {
                            warping = true;
                        }
                    }
                }

                if (warping)
                {
                    // Welnovo warps start at 0.25 and others at 0.4; at 2 per second these last
                    // about 0.125 s and 0.2 s.
                    if (charMeta.isWelnovo)
                    {
                        this.warpFrame = 0.25f;
                    }
                    else
                    {
                        this.warpFrame = 0.4f;
                    }
                    this.warpVec = joyVec;
                    this.warpVec.Y = -this.warpVec.Y;

                    // A warp refreshes the double jump and the grab-cancel ability.
                    canDoubleJump = true;
                    canGrabCancel = true;

                    // From the ground, a warp first switches to the flip animation, lifts loc 2
                    // units above the floor, goes airborne and clears velocity and juggle. This
                    // only happens if that animation exists.
                    if (this.state == State.Grounded)
                        if (c.charAnim.CheckAnim(charMeta.flip_anim) > -1)
                        {
                            c.charAnim.SetAnim(charMeta.flip_anim, this);
                            loc.Y -= 2f;
                            this.state = State.Airborne;
                            this.traj = new Vector2(0, 0);
                            airJuggleFrame = -1f;
                        }
                    Sound.PlaySnd(Sound.Category.FX, "warpout");
                    ethereal = true;
                    retVal = CharUpdate.TRYWARP_WARP;
                    // Guarantees at least 0.1 s of ethereal time without shortening a longer one
                    // already running.
                    if (etherealFrame < 0.1f)
                        etherealFrame = 0.1f;
                    if (charMeta.warpcleavers || charMeta.warpscissors)
                        c.charAnim.SetAnim(charMeta.warp_anim, this);
                }
                else
                {
                    // No warp: on the ground, with a flip animation available, a mostly horizontal
                    // stick rolls toward that side. A mostly upward stick instead launches a flip
                    // jump at -600 vertical speed, carrying stick X times the character's speed.
                    if (this.state == State.Grounded)
                    {
                        if (c.charAnim.CheckAnim(charMeta.flip_anim) > -1)
                        {
                            if (Math.Abs(joyVec.X) > Math.Abs(joyVec.Y))
                            {
                                if (joyVec.X < 0)
                                    this.face = 0;
                                if (joyVec.X > 0)
                                    this.face = 1;
                                c.charAnim.SetAnim(charMeta.roll_anim, this);
                                ethereal = true;
                                retVal = CharUpdate.TRYWARP_ROLL;
                                if (etherealFrame < 0.1f)
                                    etherealFrame = 0.1f;
                            }
                            else if (joyVec.Y > 0)
                            {
                                c.charAnim.SetAnim(charMeta.flip_anim, this);
                                loc.Y -= 2f;
                                this.state = State.Airborne;
                                this.traj = new Vector2(joyVec.X * charMeta.speed, -600);
                                airJuggleFrame = -1f;
                                Sound.PlaySnd(Sound.Category.FX, "swing");
                                ethereal = true;
                                retVal = CharUpdate.TRYWARP_ROLL;
                                if (etherealFrame < 0.1f)
                                    etherealFrame = 0.1f;
                            }
                        }
                    }
                    else
                    if (this.state == State.Airborne)
                    {
                        if (Math.Abs(joyVec.X) > Math.Abs(joyVec.Y))
                        {
                            if (c.charAnim.animName != charMeta.flip_anim)
                            {
                                if (joyVec.X < 0)
                                    this.face = 0;
                                if (joyVec.X > 0)
                                    this.face = 1;
                                c.charAnim.SetAnim(charMeta.flip_anim, this);
                                if (joyVec.X < 0)
                                    this.traj.X = -charMeta.speed * 1.5f;
                                else
                                    this.traj.X = charMeta.speed * 1.5f;
                                Sound.PlaySnd(Sound.Category.FX, "swing");
                                ethereal = true;
                                retVal = CharUpdate.TRYWARP_ROLL;
                                if (etherealFrame < 0.1f)
                                    etherealFrame = 0.1f;
                            }
                        }
                        else if (joyVec.Y > 0 && canDoubleJump)
                        {
                            c.charAnim.SetAnim(charMeta.flip_anim, this);
                            c.charAnim.JoyJump(c.charKeys, this);
                            canDoubleJump = false;
                            Sound.PlaySnd(Sound.Category.FX, "swing");
                            ethereal = true;
                            retVal = CharUpdate.TRYWARP_ROLL;
                            if (etherealFrame < 0.1f)
                                etherealFrame = 0.1f;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Advances an active warp by one sub-step of length delta; Update calls it in slices of at
        /// most 1/60 s. Each call runs four passes, each moving Y and then X separately with
        /// collision rollback. It then spawns effects on timer crossings, ends the warp with a
        /// landing or fall check, and tries a juggle link as it finishes.
        /// </summary>
        private void WarpUpdate(Character c, Map map, SpriteManager spriteMan, float delta)
        {
            Vector2 preLoc = loc;
            // okLoc keeps the start position for computing realWarpVec. preLoc is the rollback
            // point and is moved forward after every accepted axis step.
            Vector2 okLoc = loc;

            CharAnim charAnim = c.charAnim;
            CharMeta charMeta = c.GetMeta();

            // Above the map's fake ceiling, upward warp motion is removed. A zero X is replaced by
            // ±0.1 in the facing direction so the warp still has a horizontal heading.
            if (Game1.gameMap.fakeCeiling > -1f && loc.Y < Game1.gameMap.fakeCeiling && warpVec.Y < 0)
            {
                warpVec.Y = 0;
                if (warpVec.X == 0)
                {
                    if (face == 1)
                    {
                        warpVec.X = .1f;
                    }
                    else
                    {
                        warpVec.X = -.1f;
                    }
                }
            }

            for (int n = 0; n < 4; n++)
            {
                for (int q = 0; q < 2; q++)
                {
                    // Speed per pass is 500 for Welnovo and 350 otherwise, times 0.8 outside the
                    // Asylum theme. With four passes, a non-Welnovo warp outside Asylum covers 4 ×
                    // 280 = 1120 units per second along a unit warpVec.
                    float speedScale = 500f;
                    if (!charMeta.isWelnovo)
                    {
                        speedScale = 350f;
                    }
                    if (Game1.gameMap.theme.theme != Themes.ThemeType.Asylum)
                    {
                        speedScale *= 0.8f;
                    }
                    if (q == 0)
                    {
                        loc.Y += warpVec.Y * delta * speedScale;
                    }
                    else
                    {
                        loc.X += warpVec.X * delta * speedScale;
                    }

                    // Keeps the character 8 units inside the map, whose width and height are in
                    // 64-unit tiles.
                    if (loc.X < 8)
                    {
                        loc.X = 8;
                    }
                    if (loc.X > map.xSize * 64 - 8)
                    {
                        loc.X = map.xSize * 64 - 8;
                    }
                    if (loc.Y < 8)
                    {
                        loc.Y = 8;
                    }
                    if (loc.Y > map.ySize * 64 - 8)
                    {
                        loc.Y = map.ySize * 64 - 8;
                    }
                    // Probes are pushed 30 units toward the side the warp is moving, so only the
                    // leading edge is tested.
                    float widthBuffer = 0;
                    float widthBuffer2 = 0;

                    if (warpVec.X < 0f)
                    {
                        widthBuffer = -30;
                    }
                    if (warpVec.X > 0f)
                    {
                        widthBuffer2 = 30;
                    }


                    bool col_lower = false;
                    bool col_upper = false;
                    if (!DebugManager.noclipwarp)
                    {
                        // col_lower tests foot height, and col_upper tests 70 and 40 units up, all
                        // with the warping form of the probe.
                        if (TestCol(loc + new Vector2(widthBuffer, 0), map, false, true) || TestCol(loc + new Vector2(widthBuffer2, 0), map, false, true))
                        {
                            col_lower = true;
                        }
                        if (TestCol(loc + new Vector2(widthBuffer, -70), map, false, true) || TestCol(loc + new Vector2(widthBuffer2, -70), map, false, true))
                        {
                            col_upper = true;
                        }
                        if (TestCol(loc + new Vector2(widthBuffer, -40), map, false, true) || TestCol(loc + new Vector2(widthBuffer2, -40), map, false, true))
                        {
                            col_upper = true;
                        }
                        bool stepUp = false;
                        // Step-up: when only the feet are blocked and 16 units up is clear, the
                        // character rises by |warpVec.X| * delta * 550 and that raised spot
                        // becomes the new rollback point. The collision flags are not recomputed,
                        // so the rollback that follows keeps the raised position.
                        if (col_lower && !col_upper && !TestCol(loc + new Vector2(widthBuffer, -16), map, false, true) && !TestCol(loc + new Vector2(widthBuffer2, -16), map, false, true))
                        {
                            loc.Y -= (float)(Math.Abs(warpVec.X) * delta * 550f);
                            preLoc = loc;
                        }
                        if (col_lower || col_upper)
                        {
                            stepUp = true;
                            loc = preLoc;
                        }
                        preLoc = loc;
                        if (!stepUp)
                        {
                            // When the warp probes find nothing but the ordinary probes do, a warp
                            // about to end (below 0.05) is extended by 0.05. This way it does not
                            // finish while overlapping something that normal movement treats as
                            // solid.
                            if (TestCol(loc + new Vector2(widthBuffer, 0), map) || TestCol(loc + new Vector2(widthBuffer2, 0), map) ||
                                TestCol(loc + new Vector2(widthBuffer, -70), map) || TestCol(loc + new Vector2(widthBuffer2, -70), map))
                            {
                                if (this.warpFrame < 0.05f)
                                {
                                    this.warpFrame += 0.05f;
                                }
                            }
                        }
                    }
                }
            }


            // ptr is warpFrame before this step. Effects below fire when the timer crosses a
            // threshold between ptr and the new value, so each fires once per warp.
            float ptr = this.warpFrame;
            this.warpFrame -= delta * 2;

            if (ptr >= 0.25f && this.warpFrame < 0.25f && c.GetMeta().isWelnovo)
            {
                for (int n = 0; n < 20; n++)
                {
                    spriteMan.AddSprite(13, loc, this.warpVec, 0f, 0, c.ID);
                }
            }

            // Despite the name, this flag covers cleavers, hammer and scissors warps for
            // non-Welnovo characters.
            bool warpScissors = !c.GetMeta().isWelnovo && (c.GetMeta().warpcleavers || c.GetMeta().warphammer || c.GetMeta().warpscissors);

            if (!c.GetMeta().isWelnovo && !warpScissors)
            {
                if (ptr >= 0.39f && this.warpFrame < 0.39f)
                {
                    for (int n = 0; n < 48; n++)
                        spriteMan.AddSprite(32, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.warpVec * Rand.GetRandomFloat(400, 1600) + Rand.GetRandomVec2(-400f, 400f, -400f, 400f), 0f, 0, c.ID);
                }
                if (ptr >= 0.05f && this.warpFrame < 0.05f)
                {
                    for (int n = 0; n < 16; n++)
                        spriteMan.AddSprite(32, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.warpVec * Rand.GetRandomFloat(-400, 400) + Rand.GetRandomVec2(-400f, 400f, -400f, 400f), 0f, 0, c.ID);
                }
            }

            // Fires each time warpFrame crosses a multiple of 1/30, about 30 times per second of
            // warp. For example, 0.37 to 0.36 crosses 11/30 ≈ 0.3667.
            if ((int)(ptr * 30) != (int)(this.warpFrame * 30))
            {
                if (c.GetMeta().isWelnovo)
                {
                    spriteMan.AddSprite(14, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.realWarpVec * Rand.GetRandomFloat(0, 100) + Rand.GetRandomVec2(-100f, 100f, -100f, 100f), 0f, 0, c.ID);
                    for (int n = 0; n < 2; n++)
                    {
                        spriteMan.AddRefractSprite(77, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.realWarpVec, 1f, 0, c.ID);
                        spriteMan.AddSprite(78, loc + new Vector2(0, -40) + Rand.GetRandomVec2(-20, 20, -20, 20), this.realWarpVec, 1f, 0, c.ID);
                    }
                }
                else
                {
                    if (warpScissors)
                    {
                        if (c.GetMeta().warpcleavers)
                        {
                            for (int n = 0; n < 3; n++)
                            {
                                spriteMan.AddSprite(1, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.warpVec * Rand.GetRandomFloat(40, 200) + 20f * Rand.GetRandomVec2(-1f, 1f, -1f, 1f), Rand.GetRandomFloat(0.1f, 0.6f), 0, c.ID);
                            }
                        }
                        else
                        {
                            spriteMan.AddSprite(54, loc + Rand.GetRandomVec2(-30, 30, -70, 0), 10 * Rand.GetRandomVec2(-1f, 1f, -1f, 1f), 0f, 0, c.ID);

                        }
                    }
                    else
                    {
                        spriteMan.AddSprite(32, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.warpVec * Rand.GetRandomFloat(0, 2000) + Rand.GetRandomVec2(-100f, 100f, -100f, 100f), 0f, 0, c.ID);
                        spriteMan.AddRefractSprite(74, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.warpVec * Rand.GetRandomFloat(0, 2000) + Rand.GetRandomVec2(-100f, 100f, -100f, 100f), 0f, 0, c.ID);
                    }
                }
            }
            // Plain warps switch to the flip animation as the timer passes 0.2.
            if (ptr > 0.2f && this.warpFrame <= 0.2f && !warpScissors )
            {
                c.charAnim.SetAnim(charMeta.flip_anim, this);
            }

            if (this.warpFrame > 0.05f)
            {
                if (this.warpVec.X > 0)
                    this.face = 1;
                if (this.warpVec.X < 0)
                    this.face = 0;
            }

            if (loc.Y > map.ySize * 64 - 16)
            {
                loc.Y = map.ySize * 64 - 16;
            }

            // As the timer crosses 0.01, a floor within 10 units below makes the character drop
            // onto it and land. Otherwise it becomes airborne. Either way the juggle timer is set
            // negative.
            if (ptr >= 0.01f && this.warpFrame < 0.01f)
            {
                if (TestCol(loc + new Vector2(0, 10), map))
                {
                    loc.Y += 10;
                    warpVec.Y = 0;
                    Land(charAnim, charMeta, map, c.ID);
                }
                else
                {
                    this.state = State.Airborne;
                }
                airJuggleFrame = -1f;
            }
            // When the warp ends, a fifth of... rather, velocity is set to warpVec*200 so some
            // momentum carries over, and warpRecover blocks an immediate new warp.
            if (this.warpFrame <= 0f)
            {
                this.traj = this.warpVec * 200;
                this.warpRecover = 0.2f;
                if (warpScissors && this.state != State.Grounded)
                    c.charAnim.SetAnim(charMeta.flip_anim, this);
            }

            if (warpFrame < 0.05f)
            {
                realWarpVec = warpVec;
            }
            else
            {
                // Displacement per 1/60 s: moving 4 units in a delta of 1/60 gives a length of 4,
                // and the same 4 units in 1/120 gives 8.
                realWarpVec = (this.loc - okLoc) / (delta * 60f);
            }

            if (charMeta.isWelnovo)
            {
                // The 1/60 crossing test below gives roughly 60 bursts per second of warp time.
                if (this.warpFrame > 0.2f && (int)(ptr * 60) != (int)(this.warpFrame * 60))
                {
                    for (int n = 0; n < 7; n++)
                    {
                        spriteMan.AddSprite(14, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.realWarpVec * Rand.GetRandomFloat(0, 110) + Rand.GetRandomVec2(-100f, 100f, -100f, 100f), 0f, 0, c.ID);
                    }
                }
            }
            else
            {
                if (!warpScissors)
                {
                    if ((int)(ptr * 60) != (int)(this.warpFrame * 60))
                    {
                        if (warpFrame > 0.2f)
                        {
                            for (int n = 0; n < 5; n++)
                            {
                                spriteMan.AddSprite(33, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.warpVec * Rand.GetRandomFloat(100, 2000) + Rand.GetRandomVec2(-150f, 150f, -150f, 150f), 0f, 0, c.ID);
                                spriteMan.AddRefractSprite(70, loc + Rand.GetRandomVec2(-30, 30, -70, 0), this.warpVec * Rand.GetRandomFloat(100, 2000) + Rand.GetRandomVec2(-150f, 150f, -150f, 150f), 0f, 0, c.ID);
                            }
                        }
                        spriteMan.AddSprite(18, loc + Rand.GetRandomVec2(-30, 30, -70, 0), Rand.GetRandomVec2(-100f, 100f, -100f, 100f), Rand.GetRandomFloat(0.4f, 0.6f), 0, c.ID);

                    }
                }
            }


            // At the very end of the warp, JuggleStick may link to a nearby airborne enemy. Until
            // then the physics rope is reset each step.
            if (this.warpFrame < 0.01f)
            {
                JuggleStick(c.ID, true);
            }
            else
            {
                c.charPhysics.ResetRope();
            }
        }

        /// <summary>
        /// When this character is airborne, looks for airborne opposing characters to link a juggle
        /// with. A target must be non-giant, not dying, not grabbed and have traj.Y under 800. Each
        /// target has two slots 40 units to either side. If the nearer slot is within a squared
        /// distance of 20000 (about 141 units) of this character, both are given airJuggleFrame 0.5
        /// and steer to matching points. Later qualifying targets overwrite earlier ones, so the
        /// last in array order wins. Equal slot distances link nothing.
        /// </summary>
        public void JuggleStick(int ID, bool warp)
        {
            if (state == State.Airborne)
            {
                for (int n = 0; n < Game1.character.Length; n++)
                {
                    if (Game1.character[n].exists)
                    {
                        Character me = Game1.character[ID];
                        if (Game1.character[n].team != me.team)
                        {
                            if (!Game1.character[n].GetMeta().isGiant)
                            {
                                if (Game1.character[n].charUpdate.state == State.Airborne)
                                {
                                    if (Game1.character[n].charUpdate.dyingFrame <= 0f)
                                    {
                                        if (Game1.character[n].charUpdate.charGrab.grabbedByChar < 0)
                                        {
                                            if (Game1.character[n].charUpdate.traj.Y < 800f)
                                            {
                                                // During a warp, the reference point is projected 50
                                                // units along warpVec. Outside a warp, both aim
                                                // points are raised 50 units.
                                                Vector2 yLoc = loc;
                                                if (warp)
                                                    yLoc += this.warpVec * 50f;
                                                Vector2 tLoc1 = Game1.character[n].charUpdate.loc + new Vector2(-40, 0);
                                                Vector2 tLoc2 = Game1.character[n].charUpdate.loc + new Vector2(40, 0);
                                                float dist1 = 0;
                                                float dist2 = 0;
                                                dist1 = (tLoc1 - yLoc).LengthSquared();
                                                dist2 = (tLoc2 - yLoc).LengthSquared();
                                                Vector2 offset = new Vector2(0, warp ? 0 : -50);

                                                if (dist1 < dist2)
                                                {
                                                    if (dist1 < 20000)
                                                    {
                                                        airJuggleVec = tLoc1 + offset;
                                                        airJuggleFrame = 0.5f;
                                                        // Facing is set toward the target: the left slot
                                                        // faces +X (1) and the right slot faces -X (0).
                                                        face = 1;
                                                        Game1.character[n].charUpdate.airJuggleVec = Game1.character[n].charUpdate.loc + offset;
                                                        Game1.character[n].charUpdate.airJuggleFrame = 0.5f;
                                                    }
                                                }
                                                else if (dist2 < dist1)
                                                {
                                                    if (dist2 < 20000)
                                                    {
                                                        airJuggleVec = tLoc2 + offset;
                                                        airJuggleFrame = 0.5f;
                                                        face = 0;
                                                        Game1.character[n].charUpdate.airJuggleVec = Game1.character[n].charUpdate.loc + offset;
                                                        Game1.character[n].charUpdate.airJuggleFrame = 0.5f;
                                                    }
                                                }
                                                // For the WelnovoNPC, ai.targ is set for every
                                                // target that passes the filters, even when no slot
                                                // was close enough.
                                                if (Game1.character[ID].charMeta == CharMeta.WelnovoNPC)
                                                {
                                                    if (Game1.character[ID].ai != null)
                                                    {
                                                        Game1.character[ID].ai.targ = n;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// sparks == 2 suppresses the effect in all of these stain methods. Stains are set to 20
        /// and Update decays them by frame time, so they last 20 seconds.
        /// </summary>
        public void FreshenWeapBlood(int sparks)
        {
            if (sparks == 2)
                return;
            weapFreshBloodFrame = 0.25f;
        }
        public void StainWeapon(int sparks)
        {
            if (sparks == 2)
                return;
            weaponStain = 20;
        }
        public void StainChainsaw(int sparks)
        {
            if (sparks == 2)
                return;
            chainsawStain = 20;
        }
        public void StainBody(int sparks)
        {
            if (sparks == 2)
                return;
            // A body stain always stains the weapon too.
            StainWeapon(sparks);
            bodyStain = 20;
        }

        public void StainSpecial(int sparks)
        {
            if (sparks == 2)
                return;
            specialStain = 20;
        }






        /// <summary>
        /// Per-frame update. Order matters: timers and global effects are processed before several
        /// early returns for solo mode, boss freakout, map transitions and pause-resume. After
        /// those returns, collision, scripts, the warp-or-input branch and gravity and floor
        /// handling run. The colVal decay, force field, lock and boss-toast overrides come last so
        /// they act on the final position.
        /// </summary>
        public void Update(Map map, Character c, Character[] cArray, SpriteManager spriteMan)
        {

            // In solo mode, players 0 and 1 are skipped entirely, including their timers.
            if (Game1.soloMgr.active)
                if (c.ID < 2)
                    return;

            if (c.ID < 2)
                this.charPrompt.Update(cArray, c.ID);

            // God mode and the two practice tracks keep good guys at full hp and mp.
            if (DebugManager.godMode || Game1.levelMgr.currentTrack == LevelManager.DISH_PRACTICE || Game1.levelMgr.currentTrack == LevelManager.WELNOVO_PRACTICE)
            {
                if (c.team == Character.Team.GoodGuys)
                {
                    this.hp = this.mhp;
                    this.mp = this.mmp;
                }
            }

            if (c.ID < 4)
            {
                if (Game1.gameMap.xmax > -1f)
                    if (loc.X > Game1.gameMap.xmax)
                        loc.X = Game1.gameMap.xmax;
                if (Game1.gameMap.xmin > -1f)
                    if (loc.X < Game1.gameMap.xmin)
                        loc.X = Game1.gameMap.xmin;

                // Revive rule for characters 0 and 1 in a two-player game: while down and the
                // other player (index 1 - ID) has hp ≥ 0, reviveFrame accumulates. After 10 s the
                // character returns with 25 hp. Any other case resets the counter.
                if (this.hp < 0f)
                {
                    if (Game1.GetPlayers() == 2 && c.ID < 2)
                    {
                        int s = 1 - c.ID;
                        if (Game1.character[s].charUpdate.hp >= 0f)
                        {
                            reviveFrame += FMan.frameTime;
                            if (reviveFrame > 10f)
                            {
                                reviveFrame = 0f;
                                this.hp = 25f;
                            }
                        }
                        else
                        {
                            reviveFrame = 0f;
                        }
                    }
                    else
                    {
                        reviveFrame = 0f;
                    }
                }
                else
                {
                    reviveFrame = 0f;
                }

            }

            if (this.scratchRecoverFrame > 0)
                this.scratchRecoverFrame -= FMan.realTime;

            if (c.team == Character.Team.BadGuys && Game1.arcade.arcadeMode == global::IxdaRo.arcade.Arcade.ArcadeMode.Arcade)
            {
                // In the NomNom and CrackingSkull arcade levels, bad guys cannot drop below an
                // eighth of max hp, so they cannot be killed by damage alone.
                if (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.NomNom
                    ||
                    Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.CrackingSkull)
                {
                    if (hp < (mhp/8))
                        hp = mhp / 8;
                }
            }

            if (spawnFrame > 0f)
                spawnFrame -= FMan.frameTime;

            if (drippy > 0f)
                drippy -= FMan.frameTime;

            if (this.clientOwned > 0)
                this.clientOwned -= FMan.frameTime;


            // During lich freakout, bosses stop here, after their timers have decayed.
            if (c.GetMeta().isBoss)
            {
                if (Game1.gameMap.lichFreakoutMode)
                {
                    return;
                }
            }

            if (c.GetMeta().isHatless)
            {
                this.hp = this.mhp;
            }

            if (this.weapFreshBloodFrame > 0)
            {
                weapFreshBloodFrame -= FMan.frameTime;
                c.charAnim.charTrigs.freshblood = true;
            }
            else
            {
                c.charAnim.charTrigs.freshblood = false;
            }

            if (hammerSmashFrame > 0)
                hammerSmashFrame -= FMan.frameTime;

            if (weaponStain > 0f)
                weaponStain -= FMan.frameTime;
            if (bodyStain > 0f)
                bodyStain -= FMan.frameTime;
            if (specialStain > 0f)
                specialStain -= FMan.frameTime;
            if (chainsawStain > 0f)
                chainsawStain -= FMan.frameTime;

            if (this.npcHitFrame > 0)
                npcHitFrame -= FMan.frameTime;

            if (fire > 0)
                fire -= FMan.frameTime;

            // Magic only advances once something has made it positive.
            if (magic > 0f)
            {
                magic += FMan.frameTime;
                if (this.magicOut > 0f)
                {
                    this.magicOut -= FMan.frameTime * 5f;
                    if (this.magicOut <= 0f)
                    {
                        this.magic = 0f;
                    }
                }
            }

            // A zapped character drains zapCharged from 1. On reaching 0.8 it chains a zap to a
            // teammate, and DischargeZap zeroes zapCharged first so this fires once.
            if (zapCharged > 0f)
            {
                zapCharged -= FMan.frameTime;
                if (zapCharged <= 0.8f)
                {
                    DischargeZap(c, true);
                }
            }

            if ((Game1.camMgr.bossToast.IsActive()) && c.team == Character.Team.GoodGuys)
            {
                this.warpVec.X = 0f;
                this.traj.X = 0f;
            }

            if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
            {
                // The host owns character 0 and the client owns character 1, along with whoever
                // they are grabbing. Owned characters show their true position.
                if ((Game1.netSession.IsHost() && (ID == 0 || charGrab.grabbedByChar == 0)) ||
                    (Game1.netSession.IsClient() && (ID == 1 || charGrab.grabbedByChar == 1)))
                    netLoc = loc;
                else
                {
                    // Remote characters ease toward loc at 30 × frameTime per frame. At 1/60 s
                    // that is half the gap each frame. They snap outright during a map transition
                    // or when more than 200 units behind.
                    netLoc += (loc - netLoc) * FMan.frameTime * 30f;
                    if (Game1.transMgr.inFrame > 0 || Game1.transMgr.outFrame > 0)
                    {
                        netLoc = loc;
                    }
                    Vector2 dif = netLoc - loc;
                    if (dif.LengthSquared() > 200 * 200)
                        netLoc = loc;
                }
            }
            else
            {
                netLoc = loc;
            }

            if (slammedFrame > 0f)
            {
                float old = slammedFrame;
                // Above 7, the slam keeps the character airborne in jhit with random upward
                // jitter. It loses 30 hp per second, plus 60 more if the credited attacker holds a
                // PlateBead.
                if (slammedFrame > 7f)
                {
                    if (c.charUpdate.charGrab.grabbedByChar < 0)
                    {
                        c.charAnim.SetAnim("jhit", this);
                        state = State.Airborne;
                        traj = Rand.GetRandomVec2(-100f, 100f, -200f, -50f);
                        hp -= FMan.frameTime * 30f;
                        if (lastHitBy < 2 && Game1.beadMgr.beads[lastHitBy].HasBead(InvItemName.PlateBead))
                        {
                            hp -= FMan.frameTime * 60f;
                        }
                    }
                }
                else if (c.charAnim.animName == "jfall")
                {
                    Sound.PlaySnd(Sound.Category.FX, "crush");
                    spriteMan.AddSprite(21, loc + Rand.GetRandomVec2(-10f, 10f, -60, -10), Rand.GetRandomVec2(-10f, 10f, -10f, 10f), 0f, 0, lastHitBy);
                    slammedFrame = 0f;
                }
                slammedFrame -= FMan.frameTime;

                // Spawns a debris sprite each time the timer crosses a multiple of 1/20.
                if ((int)(old * 20) != (int)(slammedFrame * 20))
                {
                    spriteMan.AddSprite(58, loc + Rand.GetRandomVec2(-50f, 50f, -100, 10), traj + Rand.GetRandomVec2(-20f, 20f, -100f, 100f), Rand.GetRandomFloat(0.5f, 2f), 0, lastHitBy);
                }
            }

            if (c.GetMeta().isForce)
            {
                this.traj.X = 0f;
                this.colVal = 0f;
                if (!this.ethereal)
                {
                    // A force character stays still and publishes a force field 80 units to its +X
                    // side when face is 0 (-X otherwise), lasting 0.5 s. Every character's update
                    // reacts to it further down.
                    Game1.gameMap.forceX = loc.X + 80f * ((float)face == 0f ? 1f : -1f);
                    Game1.gameMap.forceY = loc.Y;
                    Game1.gameMap.forceFrame = 0.5f;
                }
            }

            if (c.team == Character.Team.BadGuys && !isHalfed)
            {
                // Only characters with a non-empty tag raise the script flag, named the tag
                // followed by half.
                if (hp < (mhp / 2) && c.tag != "")
                {
                    Game1.gameMap.CurMap().scriptMgr.SetFlag(c.tag + "half");
                    isHalfed = true;
                }
            }

            if (this.healthRegen > 0)
            {
                UpdateHealthRegen();
            }

            // Down good guys who are not grabbed are pushed into the airborne hit path.
            if (c.team == Character.Team.GoodGuys)
            {
                FixGoodguyGrabKill(c);
            }

            if (c.charMeta == CharMeta.Raven)
            {
                c.charUpdate.face = 0;
            }

            if (c.GetMeta().isGuitar)
            {
                inactive = true;
            }

            if (c.GetMeta().isViolin)
            {
                inactive = true;
            }

            this.delta += FMan.frameTime;
            if (this.delta > 1)
            {
                this.delta -= 1;
            }

            // During an outgoing transition, only warp-direction transitions keep simulating.
            if (Game1.transMgr.outFrame > 0f)
            {
                if (Game1.transMgr.direction != maps.TransitionManager.TransitionDirection.Warp)
                    return;
            }


            // During an incoming transition in a network session the rest of the update is
            // skipped. Offline play continues.
            if (Game1.transMgr.inFrame > 0f)
            {
                if (FixNetTransitionIn(c))
                    return;
            }

            if (Game1.transMgr.pauseResumeFrame > 0f)
            {
                return;
            }

            // cnt is the start-of-frame position. xMove uses it as the rollback point, and the
            // ledge, edge and force-field logic compare against it.
            Vector2 cnt = new Vector2(this.loc.X, this.loc.Y);
            if (this.etherealFrame > 0f)
                this.etherealFrame -= FMan.frameTime;
            if (this.dehealthified)
                this.ethereal = true;


            CharAnim charAnim = c.charAnim;
            CharKeys charKeys = c.charKeys;
            CharMeta charMeta = c.GetMeta();


            cPreLoc = loc;

            charCols.TestCollision(c, cArray, this);

            if (this.dyingFrame > 0f)
            {
                UpdateDyingFrame(c);
            }

            // A puppet found inside a Null collision cell is pushed 128 units (two tiles) down.
            if (charMeta.isPuppet)
                if (map.GetCol(this.loc) == Map.Collision.Null)
                    this.loc.Y += 128;

            if (c.charMeta == CharMeta.Slava)
            {
                UpdateSlava(c);
            }

            if (c.charMeta == CharMeta.Chef)
            {
                this.hp = this.mhp;
            }

            // The arm character never warps. During the chase it runs at 45 in its panic
            // animation, and each jump-key frame adds a 3.4-unit burst with screen flash and
            // shake.
            if (c.charMeta == CharMeta.Gown_Arm)
            {
                if (this.warpFrame > 0f)
                {
                    this.warpFrame = 0f;
                }
                if (Game1.gameMap.slavachase)
                {
                    if (charAnim.animName == charMeta.idle_anim)
                    {
                        charAnim.SetAnim("armpanic", this);
                    }
                    if (charAnim.animName == "armpanic")
                    {
                        traj.X = 45f;
                        if (charKeys.keyJump)
                        {
                            loc.X += 3.4f;
                            QuakeManager.SetBright(0.05f);
                            QuakeManager.SetQuake(0.1f);

                        }
                    }
                    else
                        traj.X = 0;
                }
            }


            if (this.giantVulnTimer > 0)
            {
                this.giantVulnTimer -= FMan.frameTime;
                if (this.giantVulnTimer <= 0)
                {
                    this.giantShrugDamage = 0;
                }
            }
            if (this.giantShrugDamage > 0)
            {
                this.giantShrugDamage -= FMan.frameTime;
            }

            // The chair waits for the crawling character. Once it reaches closer than 50 units
            // behind the chair, that character becomes the chair-riding variant at the chair's
            // position, and the chair itself stops existing.
            if (charMeta.isChair)
            {
                for (int k = 0; k < cArray.Length; k++)
                {
                    if (k != ID)
                    {
                        if (cArray[k].exists)
                        {
                            if (cArray[k].charMeta == CharMeta.Gown_Crawl)
                            {
                                if (cArray[k].charUpdate.loc.X > loc.X - 50f)
                                {
                                    cArray[k].charUpdate.loc = loc;
                                    cArray[k].charMeta = CharMeta.Gown_Chair;
                                    cArray[k].charAnim.SetAnim("chairboard", this);
                                    cArray[k].charUpdate.face = face;
                                    c.exists = false;
                                }
                            }
                        }
                    }
                }
            }
            // Likewise, a hobbling character within 10 units picks up the knife and becomes the
            // knife variant. The knife stays in the world.
            if (charMeta.isKnife)
            {
                for (int k = 0; k < cArray.Length; k++)
                {
                    if (k != ID)
                    {
                        if (cArray[k].exists)
                        {
                            if (cArray[k].charMeta == CharMeta.Gown_Hobble)
                            {
                                if (cArray[k].charUpdate.loc.X > loc.X - 10f)
                                {
                                    cArray[k].charMeta = CharMeta.Gown_Knife;
                                    cArray[k].charAnim.SetAnim("knifeget", this);
                                }
                            }
                        }
                    }
                }
            }


            // New warps or rolls are only attempted after warpRecover has run out, and only from
            // idle, run, wall, flight, flip, switch or hit-reaction animations.
            if (this.warpFrame <= 0f)
            {
                if (this.warpRecover > 0f)
                {
                    this.warpRecover -= FMan.frameTime;
                }
                else if (c.charAnim.animName == charMeta.idle_anim || c.charAnim.animName == charMeta.idlet_anim ||
                    c.charAnim.animName == charMeta.run_anim || c.charAnim.animName == charMeta.runstart_anim || c.charAnim.animName == charMeta.altRunStart_anim ||
                    (c.charAnim.animName == charMeta.runend_anim) ||
                    c.charAnim.animName == charMeta.wall_anim || c.charAnim.animName == charMeta.fly_anim || c.charAnim.animName == charMeta.flip_anim ||
                    c.charAnim.animName == charMeta.hit_anim || c.charAnim.animName == charMeta.switch_anim || c.charAnim.animName == charMeta.fswitch_anim ||
                    c.charAnim.animName == "jhit" || c.charAnim.animName == "jmid" || c.charAnim.animName == "jfall" || c.charAnim.animName == charMeta.hitland_anim)
                {
                    this.TryWarp(c);
                }
            }


            // In lich freakout, the locally controlled good guy is pushed back from within 100
            // units of either screen edge. colVal pushes inward at 200, or reverses a faster
            // outward traj.X.
            if (Game1.gameMap.lichFreakoutMode && c.team == Character.Team.GoodGuys)
            {
                Vector2 tl = ScrollManager.GetRealLoc(new Vector2(), 1f);
                Vector2 br = ScrollManager.GetRealLoc(ScrollManager.screenSize, 1f);
                bool botCheck = true;
                if (Game1.netSession.IsHost() && c.ID == 1)
                    botCheck = false;
                if (Game1.netSession.IsClient() && c.ID == 0)
                    botCheck = false;
                if (botCheck)
                {
                    if (loc.X < tl.X + 100)
                    {
                        if (this.traj.X < -200f)
                            this.colVal = -this.traj.X;
                        else
                            this.colVal = 200f;
                    }
                    if (loc.X > br.X - 100)
                    {
                        if (this.traj.X > 200f)
                            this.colVal = -this.traj.X;
                        else
                            this.colVal = -200f;
                    }
                }
            }
            // A puppet's X chases the puppeteer finger for its slot (ID % 4) at rate 20 per
            // second.
            if (c.GetMeta().isPuppet)
            {
                if (Game1.gameMap.isPuppeteer)
                {
                    loc.X += (Game1.gameMap.fingerVec[ID % 4].X - loc.X) * FMan.frameTime * 20f;
                }
            }


            if (this.warpFrame > 0f)
            {
                // Splits the frame into equal warp sub-steps of at most 1/60 s. For example,
                // frameTime 0.04 gives (int)(2.4)+1 = 3 steps of about 0.0133 s. The loop stops
                // early once the warp has ended.
                float newDelta = FMan.frameTime;
                int ndividend = 1;
                if (newDelta > (1f / 60f))
                {
                    ndividend = (int)(newDelta / (1f / 60f)) + 1;
                }
                newDelta /= ndividend;
                for (int n = 0; n < ndividend; n++)
                {
                    WarpUpdate(c, map, spriteMan, newDelta);
                    if (this.warpFrame <= 0f)
                        break;
                }
            }
            else if (inactive)
            {
                if (c.charMeta == CharMeta.WelnovoNPC)
                    face = 1;
            }
            else
            {
                // Input is turned into an animation first, so the physics below sees this frame's
                // state changes.
                this.charInput.InputToAnimation(map, c, cArray, this);

                if (charAnim.animName == "dueled")
                    Game1.gameMap.chainMash = true;

                if (charMeta.isCrow)
                {
                    UpdateCrow(c, charAnim, cArray, charMeta);

                }
                else
                if ((charMeta.isNeko && charAnim.animName == charMeta.takeoff_anim))
                {
                    state = State.Airborne;
                    traj = new Vector2((face - 0.5f) * 100f, -100f);
                }

                if (this.state == State.Airborne)
                {

                    // Gravity is 2500 per second squared, halved while vertical speed is within
                    // ±100. This lengthens the hang near the top of a jump.
                    if (this.traj.Y > -100f && this.traj.Y < 100f)
                        this.traj.Y += FMan.frameTime * 2500f / 2f;
                    else
                        this.traj.Y += FMan.frameTime * 2500f;

                    if (Game1.gameMap.fakeCeiling > -1f)
                    {
                        if (loc.Y < Game1.gameMap.fakeCeiling && traj.Y < 0)
                        {
                            traj.Y = 0;
                        }
                    }

                    // Terminal fall speed is 2000.
                    if (this.traj.Y > 2000f)
                        this.traj.Y = 2000f;

                    if (this.floating)
                    {
                        this.totalHang += FMan.frameTime;
                        float w = totalHang * 150;
                        if (w < 50)
                            w = 50;
                        if (this.traj.Y > w)
                            this.traj.Y = w;
                        if (traj.X > 50f)
                            traj.X = 50f;
                        if (traj.X < -50f)
                            traj.X = -50f;
                    }

                    // Juggle steering sets velocity to six times the remaining offset, so the gap
                    // closes exponentially. Two good guys steering to points within 100 units of
                    // each other resolve the overlap. Holding away from the other one breaks off
                    // the juggle; otherwise the character faces it.
                    if (this.breakJuggleFrame > 0)
                        breakJuggleFrame -= FMan.frameTime;
                    else
                    if (this.airJuggleFrame > 0)
                    {
                        this.airJuggleFrame -= FMan.frameTime;
                        this.traj.X = (this.airJuggleVec.X - this.loc.X) * 6f;
                        this.traj.Y = (this.airJuggleVec.Y - this.loc.Y) * 6f;
                        if (c.team == Character.Team.GoodGuys)
                        {
                            for (int n = 0; n < Game1.character.Length; n++)
                            {
                                if (n != c.ID)
                                {
                                    if (Game1.character[n].exists)
                                    {
                                        if (Game1.character[n].charUpdate.airJuggleFrame > 0f)
                                        {
                                            Vector2 difVec = Game1.character[n].charUpdate.airJuggleVec - airJuggleVec;
                                            if (difVec.LengthSquared() < (100 * 100))
                                            {
                                                if (loc.X < Game1.character[n].charUpdate.loc.X)
                                                {
                                                    if (charKeys.keyLeft)
                                                    {
                                                        airJuggleFrame = 0;
                                                    }
                                                    else
                                                    {
                                                        face = 1;
                                                    }
                                                }
                                                else
                                                {
                                                    if (charKeys.keyRight)
                                                    {
                                                        airJuggleFrame = 0;
                                                    }
                                                    else
                                                    {
                                                        face = 0;
                                                    }
                                                }


                                            }
                                        }

                                    }
                                }

                            }
                        }

                    }

                    // Horizontal motion goes first, then vertical motion in steps.
                    xMove(cnt, map, charAnim, charMeta, charKeys);

                    // Vertical travel is split into steps of at most 30 units so thin floors are
                    // not skipped. For example, traj.Y 2000 at 1/60 s moves 33.3, which becomes 2
                    // steps of 16.7.
                    float fDelta = this.traj.Y * FMan.frameTime;
                    int dividend = (int)(Math.Abs(fDelta) / 30f) + 1;
                    fDelta /= dividend;
                    for (int n = 0; n < dividend; n++)
                    {
                        this.loc.Y += fDelta;
                        // While grabbed, the highest and lowest Y reached are tracked. Land uses
                        // their difference as the fall height for slam damage.
                        if (this.charGrab.grabbedByChar > -1)
                        {
                            if (loc.Y < charGrab.minY)
                                charGrab.minY = loc.Y;
                            if (loc.Y > charGrab.maxY)
                                charGrab.maxY = loc.Y;
                            if (loc.Y > map.ySize * 64f)
                                loc.Y = map.ySize * 64f;
                        }
                        else
                        {
                            charGrab.ResetYDif(loc.Y);
                        }



                        // Flying crows and nekos only land when descending into ground with clear
                        // space 30 units above at the centre and at ±30.
                        if (charMeta.isCrow || (charMeta.isNeko && (charAnim.animName == charMeta.hover_anim || charAnim.animName == charMeta.flight_anim)))
                        {
                            if (this.traj.Y > 0f && TestCol(loc, map) && !TestCol(loc + new Vector2(0, -30), map) && !TestCol(loc + new Vector2(30, -30), map) && !TestCol(loc + new Vector2(-30, -30), map))
                            {
                                Land(charAnim, charMeta, map, c.ID);
                            }
                        }
                        else
                        if (this.traj.Y > 0f)
                        {
                            if (TestCol(loc, map, true, false))
                            {
                                // One-way ledges only catch a falling character whose
                                // start-of-frame position was outside collision, and never in
                                // goryo mode.
                                if (map.GetCol(loc) == Map.Collision.Ledge)
                                {
                                    if (map.GetCol(cnt) == Map.Collision.Null && !Game1.gameMap.goryoMode)
                                    {
                                        Land(charAnim, charMeta, map, c.ID);
                                    }

                                }
                                else
                                {
                                    Land(charAnim, charMeta, map, c.ID);
                                }

                            }
                        }
                        else if (TestCol(this.loc - new Vector2(0f, 80f + charMeta.mapHeightBuffer), map))
                        {
                            this.traj.Y = 1f;
                            this.loc.Y = map.GetMaxY(this.loc - new Vector2(0f, 80f)) + 80f;
                        }

                        // Landing changes the state, and the remaining vertical steps must not run
                        // on the ground.
                        if (state != State.Airborne)
                        {
                            break;
                        }
                    }

                    if (charAnim.animName == "jhit" && this.traj.Y > -100f)
                        charAnim.SetAnim("jmid", this);

                }
                else if (this.state == State.Grounded)
                {
                    // Standing on the ground refreshes jumps, cancels any juggle and clears hang
                    // time.
                    charGrab.ResetYDif(loc.Y);
                    this.canDoubleJump = true;
                    this.canGrabCancel = true;
                    airJuggleFrame = 0f;
                    totalHang = 0;

                    this.xMove(cnt, map, charAnim, charMeta, charKeys);

                    // Ground friction removes 1800 units per second without overshooting zero.
                    // traj.X of 300 stops in one sixth of a second.
                    if (this.traj.X > 0f)
                    {
                        this.traj.X -= FMan.frameTime * (60f * 30f);
                        if (this.traj.X < 0f)
                            this.traj.X = 0f;
                    }
                    if (this.traj.X < 0f)
                    {
                        this.traj.X += FMan.frameTime * (60f * 30f);
                        if (this.traj.X > 0f)
                            this.traj.X = 0f;
                    }
                    if (this.state != State.Airborne)
                    {
                        // A floor within 10 units below is snapped to. On a one-way ledge, holding
                        // down from idle or run drops through by going airborne 10 units lower.
                        if (TestCol(this.loc + new Vector2(0f, 10f), map, true, false))
                        {
                            this.loc.Y = map.GetMinY(loc + new Vector2(0f, 10f));
                            if (map.GetCol(loc + new Vector2(0f, 10f)) == Map.Collision.Ledge)
                            {
                                if (c.charKeys.keyDown)
                                {
                                    if (c.charAnim.animName == charMeta.idle_anim || c.charAnim.animName == charMeta.run_anim ||
                                        c.charAnim.animName == charMeta.runstart_anim || c.charAnim.animName == charMeta.runend_anim)
                                    {
                                        charAnim.SetAnim(charMeta.fly_anim, this);
                                        this.state = State.Airborne;
                                        this.traj.Y = 1f;
                                        this.loc.Y += 10;
                                    }
                                }
                            }
                        }
                        else if (charAnim.animName == charMeta.run_anim || charAnim.animName == charMeta.runstart_anim || charAnim.animName == charMeta.altRunStart_anim)
                        {
                            charAnim.SetAnim(charMeta.fly_anim, this);
                            this.state = State.Airborne;
                            this.traj.Y = -1f;
                        }
                        else
                        {
                            loc.X = cnt.X;
                        }
                    }
                }
            }


            // colVal is clamped to ±1000 and decays toward zero at 1000 per second from either
            // side.
            if (this.colVal > 0f)
            {
                if (this.colVal > 1000f)
                    this.colVal = 1000f;
                this.colVal -= FMan.frameTime * 1000f;
                if (this.colVal < 0f)
                {
                    this.colVal = 0f;
                }
            }
            if (this.colVal < 0f)
            {
                if (this.colVal < -1000f)
                    this.colVal = -1000f;
                this.colVal += FMan.frameTime * 1000f;
                if (this.colVal > 0f)
                {
                    this.colVal = 0f;
                }
            }

            if (Game1.gameMap.forceFrame > 0f)
            {
                if (!charMeta.isNeko && !charMeta.isCrow)
                {
                    // Non-flying characters inside the force zone (±50 in X, from 200 above to 20
                    // below forceY) are blasted away from its centre at 500. They are launched
                    // upward at 500 in jhit. X returns to the start-of-frame value only if that
                    // was on the same side of the centre.
                    if (loc.Y <= Game1.gameMap.forceY + 20f && loc.Y > Game1.gameMap.forceY - 200f &&
                        loc.X > Game1.gameMap.forceX - 50f && loc.X < Game1.gameMap.forceX + 50f)
                    {
                        if (loc.X < Game1.gameMap.forceX)
                        {
                            traj.X = -500f;
                            face = 1;
                            if (cnt.X < Game1.gameMap.forceX)
                            {
                                this.loc.X = cnt.X;
                            }
                        }
                        else
                        {
                            traj.X = 500f;
                            face = 0;
                            if (cnt.X > Game1.gameMap.forceX)
                            {
                                this.loc.X = cnt.X;
                            }
                        }
                        c.charAnim.SetAnim("jhit", this);
                        c.charUpdate.state = CharUpdate.State.Airborne;
                        this.traj.Y = -500f;
                        // Bright and contrast flashes only fire when the screen is not already
                        // bright.
                        if (QuakeManager.bright < 0.2f)
                        {
                            QuakeManager.SetBright(0.4f);
                            QuakeManager.SetContrast(0.4f);
                        }
                        Sound.PlaySnd(Sound.Category.FX, "zap");
                        Sound.PlaySnd(Sound.Category.FX, "tase");
                    }
                }
            }

            if (locked)
            {
                loc = lockVec;
                traj = new Vector2(0, 0);
            }

            // While the boss banner is shown, good guys cannot move horizontally.
            if (Game1.camMgr.bossToast.frame > 0f)
            {
                if (c.team == Character.Team.GoodGuys)
                {
                    loc.X = cnt.X;
                }
            }


        }

        /// <summary>
        /// Returns true for any network session, which makes Update skip the rest of the frame
        /// during an incoming transition. On a client with synced maps, characters 0 and 1 take
        /// character 0's position, state and facing. They are set to the idle or flight animation
        /// to match.
        /// </summary>
        private bool FixNetTransitionIn(Character c)
        {
            if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
            {
                if (Game1.netSession.IsClient() && ID < 2 && Game1.transMgr.mapsSynced)
                {
                    loc = Game1.character[0].charUpdate.loc;
                    state = Game1.character[0].charUpdate.state;
                    face = Game1.character[0].charUpdate.face;
                    switch (state)
                    {
                        case State.Airborne:
                            c.charAnim.SetAnim(c.GetMeta().fly_anim, this);
                            break;
                        case State.Grounded:
                            c.charAnim.SetAnim(c.GetMeta().idle_anim, this);
                            break;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scripted enemy. During the chase it runs +X at 80 until it gets within 50 units behind
        /// player 0, then grabs them and ends the chase. During the pounce it drops onto player 0
        /// at 1000. Within 100 units it triggers slow motion. Within 40 it switches world and map
        /// and picks player 0's character variant from the weapon in their current loadout,
        /// defaulting to Katana. It then leaves them grabbed by this character.
        /// </summary>
        private void UpdateSlava(Character c)
        {
            if (Game1.gameMap.slavachase)
            {
                traj.X = 80f;
                face = 1;
                if (c.charUpdate.loc.X > Game1.character[0].charUpdate.loc.X - 50f)
                {
                    Game1.character[0].charUpdate.charGrab.grabbedByChar = c.ID;
                    this.charGrab.grabbing = true;
                    Game1.character[0].charAnim.SetAnim("panicdie", Game1.character[0].charUpdate);
                    Game1.gameMap.slavachase = false;
                    Sound.PlaySnd(Sound.Category.FX, "hit");
                    ScrollManager.zoom += 0.1f;
                    QuakeManager.SetQuake(0.2f);
                    QuakeManager.SetBright(0.2f);
                }
            }
            if (Game1.gameMap.slavapounce)
            {
                traj.X = 0f;
                face = 0;
                loc.X = Game1.character[0].charUpdate.loc.X + 30f;
                traj.Y = 1000f;
                if (loc.Y > Game1.character[0].charUpdate.loc.Y - 100f)
                {
                    FMan.slowFrame = 0.1f;
                }
                if (loc.Y > Game1.character[0].charUpdate.loc.Y - 40f)
                {
                    FMan.slowFrame = 0f;
                    WorldManager.curWorld = Game1.gameMap.scriptDestWorld;
                    Game1.levelMgr.SetGlobalFlag("pounced");
                    Game1.gameMap.SetMap(Game1.gameMap.scriptDestMap);
                    Character character = Game1.character[0];
                    switch (Game1.gamePlayerMgr.gamePlayer[0].loadOut[character.loadOut].weapon[character.weapIdx])
                    {
                        case InvItemName.Conviction:
                            character.charMeta = (character.charAnim.charMeta = CharMeta.Welnovo_Katana);
                            break;
                        case InvItemName.Kamakazi:
                            character.charMeta = (character.charAnim.charMeta = CharMeta.Welnovo_Kama);
                            break;
                        case InvItemName.CloudSword:
                            character.charMeta = (character.charAnim.charMeta = CharMeta.Welnovo_Cloud);
                            break;
                        case InvItemName.Claws:
                            character.charMeta = (character.charAnim.charMeta = CharMeta.Welnovo_Claws);
                            break;
                        case InvItemName.Painkiller:
                            character.charMeta = (character.charAnim.charMeta = CharMeta.Welnovo_Syringe);
                            break;
                        default:
                            character.charMeta = (character.charAnim.charMeta = CharMeta.Welnovo_Katana);
                            break;
                    }
                    character.cDef = (character.charAnim.charDef = 0);
                    character.charAnim.SetAnim("narfed", character.charUpdate, true);
                    // A grab point with negative X makes GrabbingUpdate leave the grabber's
                    // position alone.
                    character.charUpdate.charGrab.grabberLoc = new Vector2(-50f, -50f);
                    character.charUpdate.charGrab.grabbedByChar = this.ID;
                    character.charUpdate.lastSpecial = 1;
                    this.charGrab.grabbing = true;
                    Game1.gameMap.slavapounce = false;
                    Game1.gameMap.CrazyTransitionInFrame = 0f;
                    Game1.gameMap.CrazyTransitionOutFrame = 1f;
                }
            }
        }

        /// <summary>
        /// Good guys hold dyingFrame at 1 while down and clear it once hp is back to zero or more,
        /// for example after a revive. Other characters count it up by frame time.
        /// </summary>
        private void UpdateDyingFrame(Character c)
        {
            if (c.team == Character.Team.GoodGuys)
            {
                this.dyingFrame = 1f;
                if (c.charUpdate.hp >= 0f)
                {
                    this.dyingFrame = 0f;
                }
            }
            else
                this.dyingFrame += FMan.frameTime;
        }

        /// <summary>
        /// A down good guy who is grounded and not already in a hit reaction is popped up at -300
        /// in jmid, so the death goes through the airborne landing path. The Asylum theme is
        /// exempt.
        /// </summary>
        private void FixGoodguyGrabKill(Character c)
        {
            if (hp < 0 && charGrab.grabbedByChar < 0)
            {
                if (Game1.gameMap.theme.theme == Themes.ThemeType.Asylum)
                    return;
                if (c.charAnim.animName != c.GetMeta().hitland_anim && c.charAnim.animName != "jhit" && c.charAnim.animName != "jmid" && c.charAnim.animName != "jfall")
                {
                    if (state == State.Grounded)
                    {
                        c.charAnim.SetAnim("jmid", this);
                        this.state = State.Airborne;
                        traj.Y = -300;
                    }
                }
            }
        }

        /// <summary>
        /// Heals 10 hp per second, capped at max hp. A sparkle sprite is added on each 1/60
        /// crossing of the remaining time.
        /// </summary>
        private void UpdateHealthRegen()
        {
            float ptr = this.healthRegen;
            this.healthRegen -= FMan.frameTime;
            hp += 10f * FMan.frameTime;
            if (this.hp > this.mhp)
                this.hp = this.mhp;
            if ((int)(ptr * 60) != (int)(this.healthRegen * 60))
            {
                Game1.spriteMan.AddSprite(72, loc + Rand.GetRandomVec2(-30, 30, -100, 0), Rand.GetRandomVec2(-20, 20, -100, -20), Rand.GetRandomFloat(0.1f, 0.2f), 0, this.ID);
            }
        }

        /// <summary>
        /// Zap bolt
        /// </summary>
        /// <param name="me"></param>
        /// <param name="continuation">determines if this is a continuation of a char's zap sequence. If true
        /// this zap jumps to the zapper's own team, is credited to the original zapper, and plays an explosion sound.</param>
        public void DischargeZap(Character me, bool continuation)
        {
            // Cleared first so the countdown in Update cannot discharge this character again.
            // While worldStatic is above 4 no target is chosen, and each successful zap adds 1 to
            // it.
            zapCharged = 0f;
            if (QuakeManager.worldStatic <= 4f)
            {
                // Hits only the first eligible character in array order, then returns. It must be
                // on the zapper's team for a continuation and on the other team otherwise. It must
                // also not be this character, and must have positive hp, be neither ethereal nor
                // inactive, have a spawnFrame under 0.5 and not be grabbed.
                for (int n = 0; n < Game1.character.Length; n++)
                {
                    if (Game1.character[n].exists)
                    {
                        if ((continuation && (Game1.character[n].team == me.team)) ||
                            (!continuation && (Game1.character[n].team != me.team)))
                        {
                            if (me.ID != n)
                            {
                                if (Game1.character[n].charUpdate.hp > 0f)
                                {
                                    if (!Game1.character[n].charUpdate.ethereal)
                                    {
                                        if (!Game1.character[n].charUpdate.inactive)
                                        {
                                            if (Game1.character[n].charUpdate.spawnFrame < 0.5f)
                                            {
                                                if (Game1.character[n].charUpdate.charGrab.grabbedByChar < 0)
                                                {
                                                    // Characters 0 and 1 become ethereal for 1 s on
                                                    // every zap.
                                                    for (int i = 0; i < 2; i++)
                                                    {
                                                        Game1.character[i].charUpdate.etherealFrame = 1f;
                                                    }
                                                    QuakeManager.worldStatic += 1f;
                                                    if (continuation)
                                                    {
                                                        Game1.character[n].charUpdate.lastHitBy = this.lastHitBy;
                                                    }
                                                    else
                                                        Game1.character[n].charUpdate.lastHitBy = me.ID;

                                                    // Arming the target makes it chain the zap 0.2 s
                                                    // later in its own Update.
                                                    Game1.character[n].charUpdate.zapCharged = 1f;

                                                    Game1.spriteMan.AddSprite(59, loc + new Vector2(0, -45), Game1.character[n].charUpdate.loc - this.loc, 0f, 0, continuation ? this.lastHitBy : me.ID);
                                                    if (FMan.slowFrame < 0.04f)
                                                    {
                                                        FMan.slowFrame = 0.04f;
                                                    }
                                                    Game1.killManager.DoKill(n);
                                                    // Damage is 10–50, or 1–10 for magic sponges. It is
                                                    // raised by 20 when the character credited in this
                                                    // one's lastHitBy holds a CloudBead.
                                                    float damage = Game1.character[n].GetMeta().isMagicSponge ? Rand.GetRandomFloat(1, 10) : Rand.GetRandomFloat(10, 50);
                                                    if (lastHitBy < 2 && Game1.beadMgr.beads[lastHitBy].HasBead(InvItemName.CloudBead))
                                                    {
                                                        damage += 20;
                                                    }
                                                    Game1.character[n].charUpdate.hp -= damage;

                                                    if (Game1.character[n].charUpdate.hp <= 0f)
                                                    {
                                                        // A target killed by the zap and owning an explode
                                                        // animation is launched and set ethereal. Its
                                                        // animation frame starts at 1.99.
                                                        if (Game1.character[n].charAnim.CheckAnim("explode") > -1)
                                                        {
                                                            Game1.character[n].charUpdate.state = CharUpdate.State.Airborne;
                                                            Game1.character[n].charUpdate.traj.X = Rand.GetRandomFloat(-400f, 400f);
                                                            Game1.character[n].charUpdate.traj.Y = -100f;
                                                            Game1.character[n].charAnim.SetAnim("explode", Game1.character[n].charUpdate, true);
                                                            Game1.character[n].charUpdate.ethereal = true;
                                                            Game1.character[n].charAnim.frame = 1.99f;
                                                        }
                                                    }
                                                    if (continuation)
                                                    {
                                                        if (Rand.CoinToss(0.5f))
                                                        {
                                                            Sound.PlaySnd(Sound.Category.FX, "zbomb");
                                                        }
                                                        else
                                                        {
                                                            Sound.PlaySnd(Sound.Category.FX, "zexplode");
                                                        }
                                                    }

                                                    QuakeManager.SetBright(0.5f);
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Crow behaviour. A mounted crow rides its owner's headTop and dismounts into takeoff in
        /// several cases. These are: it leaves its land, idle or turn animation, the owner has no
        /// mount point, the owner is grabbing, the owner moves faster than 1000 horizontally, or
        /// the owner is airborne faster than 1000 vertically. An unmounted crow leaves trail
        /// sprites in flight and launches on takeoff. Fall speed is capped at 1500.
        /// </summary>
        private void UpdateCrow(Character c, CharAnim charAnim, Character[] cArray, CharMeta charMeta)
        {
            if (Game1.netSession.IsClient() || Game1.netSession.IsHost())
            {
                clientOwned = 1f;
            }

            if (c.ai.mount)
            {
                if (charAnim.animName != charMeta.land_anim && charAnim.animName != charMeta.idle_anim && charAnim.animName != charMeta.turn_anim)
                {
                    c.ai.mount = false;
                    state = State.Airborne;
                }
                else
                {
                    if (cArray[c.ai.owner].charUpdate.headTop.X < 0 || cArray[c.ai.owner].charUpdate.charGrab.grabbing ||
                        cArray[c.ai.owner].charUpdate.traj.X > 1000f || cArray[c.ai.owner].charUpdate.traj.X < -1000f ||
                        (cArray[c.ai.owner].charUpdate.state == State.Airborne && (cArray[c.ai.owner].charUpdate.traj.Y > 1000f || cArray[c.ai.owner].charUpdate.traj.Y < -1000f)))
                    {
                        c.ai.mount = false;
                        state = State.Airborne;
                        charAnim.SetAnim(charMeta.takeoff_anim, this);
                    }
                    else
                    {
                        traj = new Vector2();
                        Vector2 preLoc = loc;
                        // Both loc and netLoc are pinned so the rider never interpolates. A jump
                        // of more than 50 units in one frame (2500 squared) throws it off, except
                        // during an incoming transition.
                        loc = netLoc = cArray[c.ai.owner].charUpdate.headTop;
                        Vector2 difLoc = loc - preLoc;
                        if (difLoc.LengthSquared() > 2500f) //if you get jostled badly, you get out
                        {
                            if (Game1.transMgr.inFrame <= 0)
                            {
                                c.ai.mount = false;
                                state = State.Airborne;
                                charAnim.SetAnim(charMeta.takeoff_anim, this);
                            }
                        }
                    }

                }
            }
            else
            {
                if (state == State.Airborne)
                {
                    crowFrame -= FMan.frameTime;
                    if (crowFrame < 0)
                    {
                        crowFrame = Rand.GetRandomFloat(0.01f, 0.1f);
                        Game1.spriteMan.AddSprite(40, loc + Rand.GetRandomVec2(-20f, 20f, -20f, 0), Rand.GetRandomVec2(-5f, 5f, 0f, 30f), 0f, 0, 0);
                    }
                }

                if (charAnim.animName == charMeta.takeoff_anim)
                {
                    state = State.Airborne;
                    // Launch is 50 units per second toward the facing side and 100 upward.
                    traj = new Vector2((face - 0.5f) * 100f, -100f);
                }
            }

            if (traj.Y > 1500f)
                traj.Y = 1500f;
        }

        /// <summary>
        /// Returns the index of the nearest existing non-ethereal enemy by squared distance, or -1
        /// if there is none. A character still inside etherealFrame is also skipped. On equal
        /// distance the first in array order is kept.
        /// </summary>
        public int GetClosestEnemy(Character me, Character[] c)
        {
            int retVal = -1;
            float distRec = 0f;
            for (int n = 0; n < c.Length; n++)
            {
                if (c[n].exists)
                    if (me.ID != c[n].ID)
                        if (me.team != c[n].team)
                            if (!c[n].charUpdate.ethereal)
                                if (c[n].charUpdate.etherealFrame <= 0f)
                                {
                                    float test = (me.charUpdate.loc - c[n].charUpdate.loc).LengthSquared();
                                    if (retVal == -1)
                                    {
                                        distRec = test;
                                        retVal = n;
                                    }
                                    else
                                    if (test < distRec)
                                    {
                                        distRec = test;
                                        retVal = n;
                                    }
                                }
            }
            return retVal;
        }

        /// <summary>
        /// Fires the secondary gun when keySec is held, or reloads when ammo is 0 or less. The four
        /// flags come from shootVec beyond ±0.3 and keep their names as they stand. up is Y &gt;
        /// 0.3, right is Y &lt; -0.3, left is X &lt; -0.3 and down is X &gt; 0.3. Grounded picks
        /// gun, gunu or gunuu. Airborne adds fgund and fgundd for the right flag.
        /// </summary>
        public void CheckSec(CharAnim charAnim, CharKeys charKeys, bool overRide)
        {
            bool up = false;
            bool left = false;
            bool right = false;
            bool down = false;
            if (charKeys.shootVec.Y > 0.3f)
            {
                up = true;
            }
            if (charKeys.shootVec.Y < -0.3f)
            {
                right = true;
            }
            if (charKeys.shootVec.X < -0.3f)
            {
                left = true;
            }
            if (charKeys.shootVec.X > 0.3f)
            {
                down = true;
            }
            if (ammo <= 0)
            {
                charInput.Reload(charAnim, this);
            }
            else
            {
                bool ret = false;
                if (charKeys.keySec)
                {
                    Game1.practice.SetKey(9, ID);
                    if (state == State.Grounded)
                    {
                        if (up)
                        {
                            if (down || left)
                            {
                                charAnim.SetAnim("gunu", this, overRide);
                                ret = true;
                            }
                            else
                            {
                                charAnim.SetAnim("gunuu", this, overRide);
                                ret = true;
                            }
                        }
                        else
                        {
                            charAnim.SetAnim("gun", this, overRide);
                            ret = true;
                        }
                    }
                    if (state == State.Airborne)
                    {
                        if (up)
                        {
                            if (down || left)
                            {
                                charAnim.SetAnim("fgunu", this, overRide);
                                ret = true;
                            }
                            else
                            {
                                charAnim.SetAnim("fgunuu", this, overRide);
                                ret = true;
                            }
                        }
                        else
                        {
                            if (right)
                            {
                                if (down || left)
                                {
                                    charAnim.SetAnim("fgund", this, overRide);
                                    ret = true;
                                }
                                else
                                {
                                    charAnim.SetAnim("fgundd", this, overRide);
                                    ret = true;
                                }
                            }
                            else
                            {
                                charAnim.SetAnim("fgun", this, overRide);
                                ret = true;
                            }
                        }
                    }
                }
                // A fired shot sets facing from the down and left flags, records lastSpecial as 2
                // and starts the smoke effect.
                if (ret)
                {
                    if (down)
                        face = 1;
                    if (left)
                        face = 0;
                    lastSpecial = 2;
                    charAnim.smokeMachineLife = 10;
                }

            }

        }

        public void Jump()
        {
            state = State.Airborne;
        }
        /// <summary>
        /// Wall-cling check. The side faced (-X for 0, +X for 1) is probed 40 units out at heights
        /// 25 and 55. If either probe is clear, the character leaves the wall in a flip. It
        /// wall-flips when rising; otherwise it gets a 30-unit push away from the wall.
        /// </summary>
        public void CheckWalled(Vector2 loc, Map map, CharAnim charAnim, CharMeta charMeta)
        {
            if (this.face == 0)
            {
                if (!TestCol(loc + new Vector2(-40f, -25f), map) || !TestCol(loc + new Vector2(-40f, -55f), map))
                {
                    charAnim.SetAnim(charMeta.flip_anim, this);
                    if (this.traj.Y < 0f)
                    {
                        charAnim.SetAnim(charMeta.wall_flip_anim, this);
                    }
                    else
                    {
                        this.traj.X = 30f;
                    }
                }
            }
            if (this.face == 1)
            {
                if (!TestCol(loc + new Vector2(40f, -25f), map) || !TestCol(loc + new Vector2(40f, -55f), map))
                {
                    charAnim.SetAnim(charMeta.flip_anim, this);
                    if (this.traj.Y < 0f)
                    {
                        charAnim.SetAnim(charMeta.wall_flip_anim, this);
                    }
                    else
                    {
                        this.traj.X = -30f;
                    }
                }
            }
        }

        /// <summary>
        /// Moves loc.X by traj.X plus colVal over this frame, in steps, rolling back to pLoc when a
        /// leading-edge probe hits. pLoc is advanced after each step, so a hit only undoes the last
        /// step. Dying characters do not move, and box characters have all horizontal velocity
        /// zeroed.
        /// </summary>
        private void xMove(Vector2 pLoc, Map map, CharAnim charAnim, CharMeta charMeta, CharKeys charKeys)
        {
            if (this.dyingFrame > 0f)
            {
                return;
            }

            if (charMeta.isBox)
            {
                this.traj.X = 0f;
                this.colVal = 0f;
            }

            if (this.traj.X > 2000f)
                this.traj.X = 2000f;
            if (this.traj.X < -2000f)
                this.traj.X = -2000f;
            // Velocity is clamped to ±2000 and split so each step uses at most 250 units per
            // second of speed. For example, 600 gives (int)2.4 → 2+1 = 3 steps at 200.
            float velX = this.traj.X + this.colVal;
            int dividend = (int)(velX / 250f);
            dividend = Math.Abs(dividend) + 1;
            velX = velX / dividend;
            // Half-width of the collision probe: 30, or 80 for giants, or the meta's own width
            // buffer when set.
            float bufferX = 30f;
            if (charMeta.isGiant)
            {
                bufferX = 80f;
            }

            if (charMeta.mapWidthBuffer > 0)
                bufferX = charMeta.mapWidthBuffer;

            float offsetY = -75f;
            for (int n = 0; n < dividend; n++)
            {
                if (velX > 0f)
                {
                    this.loc.X += velX * FMan.frameTime;
                    // Flying crows and nekos in hover or flight skip wall collision entirely.
                    if (!charMeta.isCrow || this.state != State.Airborne)
                    {
                        if (!charMeta.isNeko || (charAnim.animName != charMeta.hover_anim && charAnim.animName != charMeta.flight_anim))
                        {
                            if (TestCol(loc + new Vector2(bufferX, -20), map) || TestCol(loc + new Vector2(bufferX, offsetY), map))
                            {
                                this.loc.X = pLoc.X;
                                // A hit reaction striking a wall faster than 500 becomes a wall
                                // slam. The character is snapped 30 units into its tile column:
                                // pLoc.X 150 gives 2*64+30 = 158.
                                if (traj.X > 500f)
                                {
                                    if ((charAnim.animName == "jhit" || charAnim.animName == "jmid" || charAnim.animName == "jfall" || charAnim.animName == "spinhit"))
                                    {
                                        if (!this.dehealthified && map.GetCol(loc + new Vector2(40, -20)) != Map.Collision.Null)
                                        {
                                            charAnim.SetAnim(charMeta.wall_slam_anim, this);
                                        }
                                        this.loc.X = ((int)(pLoc.X / 64f) * 64 + 30);
                                        this.traj.Y = -50f;
                                        this.traj.X = 0;
                                    }
                                }
                                if (charAnim.animName == "jkatdart")
                                {
                                    charAnim.SetAnim("jkatwallslam", this);
                                    this.loc.X = ((int)(pLoc.X / 64f) * 64 + 30);
                                    this.traj.Y = 0;
                                    this.traj.X = 0;
                                }
                                if (charAnim.animName == charMeta.ceilrun_anim)
                                {
                                    charAnim.SetAnim(charMeta.ceildrop_anim, this);
                                    traj.Y = 0;
                                    traj.X = traj.X / 2f;
                                }
                                this.traj.X = 0f;
                                // Flying, wall-jumping, ceiling-running, or running with up held
                                // into a wall can start a wall cling. This needs both probes 10
                                // units further out to be solid and non-Null and a wall animation
                                // to exist. A grounded character is lifted off at -200.
                                if (charAnim.animName == charMeta.fly_anim || charAnim.animName == charMeta.wall_jump_anim || charAnim.animName == charMeta.ceilrun_anim
                                    || (charAnim.animName == charMeta.run_anim && charKeys.keyUp) || (charAnim.animName == charMeta.altRunStart_anim && charKeys.keyUp))
                                {
                                    if (TestCol(loc + new Vector2(bufferX + 10, -25), map) && TestCol(loc + new Vector2(bufferX + 10, -55), map)
                                        && charAnim.CheckAnim(charMeta.wall_anim) > -1)
                                    {
                                        if (map.GetCol(loc + new Vector2(bufferX + 10, -55)) != Map.Collision.Null && map.GetCol(loc + new Vector2(bufferX + 10, -25)) != Map.Collision.Null)
                                        {
                                            this.traj = new Vector2();
                                            if (this.state == State.Grounded)
                                            {
                                                this.state = State.Airborne;
                                                this.traj.Y = -200f;
                                            }
                                            this.face = 1;
                                            this.totalHang = 0;
                                            charAnim.SetAnim(charMeta.wall_anim, this);
                                            this.canGrabCancel = true;
                                            this.loc.X = ((int)(pLoc.X / 64f) * 64 + 30);
                                        }

                                    }
                                }

                            }
                        }
                    }
                }
                if (velX < 0f)
                {
                    this.loc.X += velX * FMan.frameTime;
                    if (!charMeta.isCrow || this.state != State.Airborne)
                    {
                        if (!charMeta.isNeko || (charAnim.animName != charMeta.hover_anim && charAnim.animName != charMeta.flight_anim))
                        {
                            // Mirror of the +X case. Snaps sit 30 units in from the column's right
                            // edge: pLoc.X 150 gives 128+64-30 = 162.
                            if (TestCol(loc + new Vector2(-bufferX, -20), map) || TestCol(loc + new Vector2(-bufferX, offsetY), map))
                            {
                                this.loc.X = pLoc.X;
                                if (traj.X < -500f)
                                {
                                    if ((charAnim.animName == "jhit" || charAnim.animName == "jmid" || charAnim.animName == "jfall" || charAnim.animName == "spinhit"))
                                    {
                                        if (!this.dehealthified && map.GetCol(loc + new Vector2(-40, -20)) != Map.Collision.Null)
                                        {
                                            charAnim.SetAnim(charMeta.wall_slam_anim, this);
                                        }
                                        this.traj.Y = -50f;
                                        this.loc.X = ((int)(pLoc.X / 64f) * 64 + 64f - 30);
                                        this.traj.X = 0;
                                    }
                                }
                                if (charAnim.animName == "jkatdart")
                                {
                                    charAnim.SetAnim("jkatwallslam", this);
                                    this.loc.X = ((int)(pLoc.X / 64f) * 64 + 64f - 30);
                                    this.traj.Y = 0;
                                    this.traj.X = 0;
                                }
                                if (charAnim.animName == charMeta.ceilrun_anim)
                                {
                                    charAnim.SetAnim(charMeta.ceildrop_anim, this);
                                    traj.Y = 0;
                                    traj.X = traj.X / 2f;
                                }
                                this.traj.X = 0f;
                                if (charAnim.animName == charMeta.fly_anim || charAnim.animName == charMeta.wall_jump_anim || charAnim.animName == charMeta.ceilrun_anim
                                    || (charAnim.animName == charMeta.run_anim && charKeys.keyUp) || (charAnim.animName == charMeta.altRunStart_anim && charKeys.keyUp))
                                {
                                    if (TestCol(loc + new Vector2(-(bufferX) - 10, -25), map) && TestCol(loc + new Vector2(-(bufferX) - 10, -55), map)
                                        && charAnim.CheckAnim(charMeta.wall_anim) > -1)
                                    {
                                        if (map.GetCol(loc + new Vector2(-(bufferX) - 10, -55)) != Map.Collision.Null && map.GetCol(loc + new Vector2(-(bufferX) - 10, -25)) != Map.Collision.Null)
                                        {
                                            this.traj = new Vector2();
                                            if (this.state == State.Grounded)
                                            {
                                                this.state = State.Airborne;
                                                this.traj.Y = -200f;
                                            }
                                            this.face = 0;
                                            this.totalHang = 0;
                                            charAnim.SetAnim(charMeta.wall_anim, this);
                                            this.canGrabCancel = true;
                                            this.loc.X = ((int)(pLoc.X / 64f) * 64f + 64f - 30);
                                        }

                                    }
                                }

                            }
                        }
                    }
                }
                // A grounded character that moved follows the floor down if it lies within 10
                // units.
                if ((this.loc.X != pLoc.X) && this.state == State.Grounded)
                {
                    if (TestCol(loc + new Vector2(0, 10), map))
                    {
                        this.loc.Y = map.GetMinY(loc + new Vector2(0f, 10f));
                    }
                }
                pLoc.X = this.loc.X;
                if (this.loc.X < 8)
                {
                    this.loc.X = 8;
                }
                if (this.loc.X > map.xSize * 64 - 8)
                {
                    this.loc.X = map.xSize * 64 - 8;
                }

            }
        }

        /// <summary>
        /// When the camera manager allows a global slowdown, that is applied and per-character
        /// slowing is skipped. Otherwise both this character and character n, when n is valid and
        /// exists, are slowed.
        /// </summary>
        public void TrySlow(int n, float val)
        {
            if (Game1.camMgr.CanSlowAll())
            {
                FMan.Slow(val);
                return;
            }
            Slow(val);
            if (n > -1)
                if (Game1.character[n].exists)
                    Game1.character[n].charUpdate.Slow(val);
        }

        /// <summary>
        /// Resolves touchdown. A dying character just becomes grounded. A set landAnim is played,
        /// and its groundsplode form kills and throws the grabber clear. A grabbed character
        /// slammed into the ground takes fall-height damage or is killed, and the grabber is thrown
        /// up. Hit reactions pick bounce, splode or hit-land, and anything else plays the land
        /// animation. Finally the character is snapped onto the floor surface.
        /// </summary>
        private void Land(CharAnim charAnim, CharMeta charMeta, Map map, int ID)
        {
            if (this.dyingFrame > 0f)
            {
                this.state = State.Grounded;
                return;
            }

            // NomNom and CrackingSkull arcade levels suppress every ground-splode kill below.
            bool arcadeNomNom = false;
            if (Game1.arcade.arcadeMode == global::IxdaRo.arcade.Arcade.ArcadeMode.Arcade)
            {
                if (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.NomNom
                    ||
                    Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.CrackingSkull)
                {
                    arcadeNomNom = true;
                }
            }


            // A player landing ends solo mode.
            if (ID < 2)
            {
                if (Game1.soloMgr.active)
                {
                    Game1.soloMgr.active = false;
                }
            }
            this.state = State.Grounded;
            if (landAnim != null)
            {
                bool killSuccess = false;
                if (landAnim == charMeta.groundsplode_anim)
                {
                    killSuccess = true;
                }
                charAnim.SetAnim(landAnim, this);
                if (killSuccess)
                {
                    if (!arcadeNomNom)
                    {
                        if (this.charGrab.grabbedByChar > -1)
                        {
                            Game1.spriteMan.KickBurst(loc, this.charGrab.grabbedByChar, ID);
                            // The grabber is thrown up at 0.4 of this character's fall speed, held
                            // between 700 and 1400 upward. A fall of 2000 gives -800; a fall of
                            // 1000 gives -400, which is raised to -700.
                            Game1.character[this.charGrab.grabbedByChar].charUpdate.traj = new Vector2(0f, this.traj.Y * -0.4f);
                            if (Game1.character[this.charGrab.grabbedByChar].charUpdate.traj.Y < -1400f)
                            {
                                Game1.character[this.charGrab.grabbedByChar].charUpdate.traj.Y = -1400f;
                            }
                            if (Game1.character[this.charGrab.grabbedByChar].charUpdate.traj.Y > -700f)
                            {
                                Game1.character[this.charGrab.grabbedByChar].charUpdate.traj.Y = -700f;
                            }
                            Game1.character[this.charGrab.grabbedByChar].charUpdate.airJuggleFrame = 0f;
                            Game1.character[this.charGrab.grabbedByChar].charUpdate.loc = this.loc;
                            Game1.character[this.charGrab.grabbedByChar].charAnim.SetAnim(Game1.character[this.charGrab.grabbedByChar].GetMeta().flip_anim, Game1.character[this.charGrab.grabbedByChar].charUpdate);
                            Game1.character[this.charGrab.grabbedByChar].charUpdate.etherealFrame = 0.2f;
                            Game1.character[this.charGrab.grabbedByChar].charUpdate.state = CharUpdate.State.Airborne;
                            Game1.character[this.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                            TrySlow(this.charGrab.grabbedByChar, 0.02f);
                            TrySlow(ID, 0.02f);
                            this.charGrab.grabbedByChar = -1;
                            Game1.killManager.doBits(0.8f);
                            charAnim.frame = 1.1f;
                            Game1.character[ID].effectivelyDead = true;
                            Game1.hud.ResetWaveDefeatedOkFrame();
                            this.ethereal = true;
                            Sound.PlaySnd(Sound.Category.FX, "crunch");
                            Sound.PlaySnd(Sound.Category.FX, "bass");
                            Sound.PlaySnd(Sound.Category.FX, "hit");
                            ScrollManager.scroll.Y += 30;
                        }
                        else
                        {
                            charAnim.frame = 0.95f;
                        }
                    }
                    else
                    {
                        charAnim.frame = 0.95f;
                    }
                }
                else
                {
                    charAnim.frame = 0.95f;
                }
            }
            else
            {
                this.cloudCharge = 0f;
                if (this.charGrab.grabbedByChar > -1)
                {
                    // Fall height while grabbed, from the min and max Y tracked in Update.
                    float dif = (charGrab.maxY - charGrab.minY);
                    Game1.spriteMan.KickBurst(loc, this.charGrab.grabbedByChar, ID);
                    if (dif > 200)
                    {
                        Game1.spriteMan.AddSprite(12, loc + new Vector2(32, -32), new Vector2(1, 0), 1f, 24, charGrab.grabbedByChar);
                        Game1.spriteMan.AddSprite(12, loc + new Vector2(-32, -32), new Vector2(-1, 0), 1f, 24, charGrab.grabbedByChar);
                    }
                    bool killSuccess = false;
                    if (!arcadeNomNom)
                    {

                        // Kill if the meta always ground-splodes, or if below a quarter of max hp
                        // with a splode animation available.
                        if (charMeta.autoGroundSplode || ((hp < (mhp / 4)) && charAnim.CheckAnim(charMeta.groundsplode_anim) > -1))
                        {
                            charAnim.SetAnim(charMeta.groundsplode_anim, this);
                            charAnim.frame = 1.1f;
                            TrySlow(this.charGrab.grabbedByChar, 0.02f);
                            TrySlow(ID, 0.02f);
                            Game1.character[ID].effectivelyDead = true;
                            Game1.hud.ResetWaveDefeatedOkFrame();
                            killSuccess = true;
                        }
                    }
                    if (!killSuccess)
                    {
                        // A slam that does not kill costs 5 hp, 15 more over 200 units of fall and
                        // 25 more over 400. A 450-unit fall costs 25 in total.
                        this.hp -= 5f;
                        if (dif > 200)
                        {
                            this.hp -= 10f;
                            TrySlow(this.charGrab.grabbedByChar, 0.02f);
                            TrySlow(ID, 0.02f);
                            Sound.PlaySnd(Sound.Category.FX, "crush");
                        }
                        if (dif > 400)
                        {
                            this.hp -= 10f;
                            TrySlow(this.charGrab.grabbedByChar, 0.04f);
                            TrySlow(ID, 0.04f);
                        }
                        charAnim.SetAnim("bounce", this);
                    }

                    // The grabber is also pushed 200 units per second toward this character's
                    // facing side.
                    Game1.character[this.charGrab.grabbedByChar].charUpdate.traj = new Vector2((this.face == 0 ? -1 : 1) * 200f, this.traj.Y * -0.4f);
                    if (Game1.character[this.charGrab.grabbedByChar].charUpdate.traj.Y < -1400f)
                    {
                        Game1.character[this.charGrab.grabbedByChar].charUpdate.traj.Y = -1400f;
                    }
                    if (Game1.character[this.charGrab.grabbedByChar].charUpdate.traj.Y > -700f)
                    {
                        Game1.character[this.charGrab.grabbedByChar].charUpdate.traj.Y = -700f;
                    }
                    Game1.character[this.charGrab.grabbedByChar].charUpdate.airJuggleFrame = 0f;
                    Game1.character[this.charGrab.grabbedByChar].charUpdate.loc = this.loc;
                    Game1.character[this.charGrab.grabbedByChar].charAnim.SetAnim(Game1.character[this.charGrab.grabbedByChar].GetMeta().flip_anim, Game1.character[this.charGrab.grabbedByChar].charUpdate);
                    Game1.character[this.charGrab.grabbedByChar].charUpdate.etherealFrame = 0.2f;
                    Game1.character[this.charGrab.grabbedByChar].charAnim.animName = "flipx";
                    Game1.character[this.charGrab.grabbedByChar].charUpdate.state = CharUpdate.State.Airborne;
                    Game1.character[this.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                    this.charGrab.grabbedByChar = -1;
                    Game1.killManager.doBits(0.8f);
                    this.ethereal = true;
                    Sound.PlaySnd(Sound.Category.FX, "crunch");
                    Sound.PlaySnd(Sound.Category.FX, "bass");
                    Sound.PlaySnd(Sound.Category.FX, "hit");
                    ScrollManager.scroll.Y += 30;
                }
                else
                if (charAnim.animName == "jhit" || charAnim.animName == "jmid" || charAnim.animName == "jfall" || charAnim.animName == "bounce" || charAnim.animName == "spinhit")
                {
                    // Hit reactions choose in order: ground-splode for an auto-splode character
                    // already down, or for a down character that was slammed. Otherwise bounce on
                    // a fall faster than 900 when a bounce animation exists, which becomes a
                    // splode if hp is below -mhp. Anything else plays the plain hit-land.
                    if (this.hp < 0f && charMeta.autoGroundSplode && !arcadeNomNom)
                    {
                        charAnim.SetAnim(charMeta.groundsplode_anim, this);
                        charAnim.frame = 0.95f;
                    }
                    else if (this.hp < 0f && this.slammedFrame > 0f && !arcadeNomNom)
                    {
                        charAnim.SetAnim(charMeta.groundsplode_anim, this);
                        charAnim.frame = 0.95f;
                        Sound.PlaySnd(Sound.Category.FX, "bass");
                        Sound.PlaySnd(Sound.Category.FX, "thud");
                        Sound.PlaySnd(Sound.Category.FX, "crunch");
                    }
                    else if (this.traj.Y > 900f && charAnim.CheckAnim("bounce") > -1)
                    {
                        charAnim.SetAnim("bounce", this);
                        Sound.PlaySnd(Sound.Category.FX, "bass");
                        Sound.PlaySnd(Sound.Category.FX, "thud");
                        Sound.PlaySnd(Sound.Category.FX, "crunch");
                        if (this.hp < -this.mhp)
                        {
                            if (charAnim.CheckAnim(charMeta.groundsplode_anim) > -1)
                            {
                                charAnim.SetAnim(charMeta.groundsplode_anim, this);
                                charAnim.frame = 0.95f;
                            }
                        }

                    }
                    else
                    {
                        charAnim.SetAnim(charMeta.hitland_anim, this);
                        Sound.PlaySnd(Sound.Category.FX, "bass");
                        Sound.PlaySnd(Sound.Category.FX, "thud");
                    }
                }
                else
                {
                    // Flying-landing characters keep their current key and frame across the
                    // animation change.
                    if (charMeta.isFlyingLanding)
                    {
                        int key = charAnim.GetKey();
                        float frame = charAnim.GetFrame();
                        charAnim.SetAnim(charMeta.land_anim, this);
                        charAnim.SetKey(key);
                        charAnim.SetFrame(frame);
                    }
                    else
                    {
                        charAnim.SetAnim(charMeta.land_anim, this);
                    }
                    Sound.PlaySnd(Sound.Category.FX, "land");
                }
            }
            // Snaps onto the floor top. If the point 10 units above is still solid, it snaps to
            // that cell's top instead.
            this.loc.Y = map.GetMinY(loc);
            if (map.TestCol(this.loc - new Vector2(0f, 10f)))
            {
                this.loc.Y = map.GetMinY(loc - new Vector2(0f, 10f));
            }
            slammedFrame = 0f;
        }

        private bool TestCol(Vector2 v, Map map)
        {
            return charCols.TestCol(v, map, false, false);
        }

        private bool TestCol(Vector2 v, Map map, bool falling, bool warping)
        {
            return charCols.TestCol(v, map, falling, warping);
        }

        /// <summary>
        /// Keeps the strongest slow requested, unless a global slowdown is allowed.
        /// </summary>
        internal void Slow(float val)
        {
            if (Game1.camMgr.CanSlowAll())
            {
                FMan.Slow(val);
                return;
            }
            if (val > this.slow)
                this.slow = val;
        }

        /// <summary>
        /// Starts a Welnovo-length warp (0.25) heading in -X.
        /// </summary>
        internal void ForceWarp()
        {
            this.warpFrame = 0.25f;
            this.warpVec.X = -1;
            this.warpVec.Y = 0;
        }

        /// <summary>
        /// Drops network smoothing so the displayed position jumps to the true one.
        /// </summary>
        internal void FixNetLoc()
        {
            this.netLoc = loc;
        }

        public enum Block
        {
            Normal,
            NoBlock,
            AllBlock
        }

        public enum Magictype
        {
            Jump,
            Attack,
            Strong,
            Grab
        }

        /// <summary>
        /// Grounded runs friction and floor snapping in Update; Airborne runs gravity, juggle
        /// steering and stepped vertical movement.
        /// </summary>
        public enum State
        {
            Grounded,
            Airborne
        }
    }

}
