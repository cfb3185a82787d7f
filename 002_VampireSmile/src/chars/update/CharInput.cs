/*
 * Turns one character's pressed keys into animation changes, facing, movement and a few world side
 * effects. InputToAnimation first runs a grounded or cancellable branch for jumps, attacks,
 * specials, grabs, shop and instrument checks, magic and scripted map spots. It then resolves
 * grabbed-victim outcomes driven by the captor's keys. Last comes one chain keyed on the current
 * animation name: idle, gun poses, dying, run family, airborne, and wall or ceiling states. The
 * facing helpers, the shotgun helpers gated by CanShotty, and StartGuitar share state through
 * CharUpdate fields (face, traj, loc, hp) and the Game1 managers.
 */
using IxdaRo.audio;
using IxdaRo.player;
using director;
using Microsoft.Xna.Framework;
using IxdaRo.maps;
using IxdaRo.levels;
using IxdaRo.achievements.cheevos;
using IxdaRo.director;
using IxdaRo.solo;
using IxdaRo.arcade;

namespace IxdaRo.chars.update
{
    /// <summary>
    /// Holds no fields of its own; every method reads and writes the Character, CharUpdate,
    /// CharKeys and CharAnim objects passed in, or global Game1 state.
    /// </summary>
    public class CharInput
    {
        /// <summary>
        /// Runs once per update for one character; cArray is searched for enemies and grab captors,
        /// while the shop and instrument checks loop over Game1.character instead.
        /// </summary>
        public void InputToAnimation(Map map, Character c, Character[] cArray, CharUpdate cUp)
        {
            CharAnim charAnim = c.charAnim;
            CharKeys charKeys = c.charKeys;
            CharMeta charMeta = c.GetMeta();

            // Snapshot of facing before any key handling; later comparisons against it decide
            // whether a turn animation is forced, and the wall states restore or invert it.
            int oldFace = cUp.face;

            // Only IDs 0 and 1 index the shop array; while that player's shop has positive alpha
            // every step below is skipped, including the secondaryFrame countdown and grab
            // resolution.
            if (cUp.ID < 2)
            {
                if (Game1.hud.shopMgr.shop[cUp.ID].alpha > 0f)
                    return;
            }

            // Counts down by frame time only while positive, so it can end slightly below zero:
            // 0.01 minus a 0.016 frame gives -0.006.
            if (cUp.secondaryFrame > 0f)
                cUp.secondaryFrame -= FMan.frameTime;

            // Entered for any idle, run, walk, jog or turn animation, or for any grounded
            // animation flagged as cancellable.
            if (c.charAnim.animName == charMeta.idle_anim || c.charAnim.animName == charMeta.idlet_anim ||
                c.charAnim.animName == charMeta.run_anim || c.charAnim.animName == charMeta.runstart_anim ||
                c.charAnim.animName == charMeta.runend_anim || c.charAnim.animName == charMeta.altRunStart_anim ||
                 c.charAnim.animName == charMeta.jog_anim || c.charAnim.animName == charMeta.walk_anim ||
                 c.charAnim.animName == charMeta.turn_anim || c.charAnim.animName == charMeta.altturn_anim || (cUp.state == CharUpdate.State.Grounded && charAnim.canCancel))
            {
                // Grabs are cleared before any new move is chosen from this grounded state.
                cUp.ClearGrabs();

                // For stop-before-attack characters, an action key pressed while running switches
                // to the run-end animation; the gate just below then refuses new moves while in
                // run-end, so the action is dropped this frame.
                if (charMeta.isstopbeforeattack)
                {
                    if (charKeys.keyJump || charKeys.keyAttack || charKeys.keyStrong)
                    {
                        if (c.charAnim.animName == charMeta.run_anim || c.charAnim.animName == charMeta.runstart_anim)
                        {
                            c.charAnim.SetAnim(charMeta.runend_anim, cUp);
                        }
                    }
                }

                // Bad guys in their turn animation, and stop-before-attack characters in run-end,
                // cannot start moves here; the scripted map checks below still run for them.
                if ((c.team != Character.Team.BadGuys || c.charAnim.animName != charMeta.turn_anim) &&
                    (!charMeta.isstopbeforeattack || c.charAnim.animName != charMeta.runend_anim))
                {
                    // Moves
                    if (charKeys.keyJump && !charMeta.alwaysRight)
                    {
                        // The keys run as separate checks, so jump, attack and one of secondary,
                        // strong or grab can each call SetAnim in one frame, with the later call
                        // made last.
                        UpdateFace(charKeys, cUp);
                        // Can't jump if we're always facing right - we're unturnable.
                        charAnim.SetAnim(charMeta.jump_anim, cUp);
                    }
                    if (charKeys.keyAttack)
                    {
                        // EnemyFace runs before UpdateFace so a held direction key overrides the
                        // automatic turn toward enemies.
                        EnemyFace(c, cArray);
                        UpdateFace(charKeys, cUp);

                        // A CheckAnim result above -1 is treated throughout as the character
                        // having that animation; the execution animation needs both that and a
                        // killable target, and otherwise the plain attack plays.
                        if (charAnim.CheckAnim(charMeta.exer_anim) > -1)
                        {
                            if (cUp.charGrab.CheckExeKillable(cUp, cArray))
                            {
                                charAnim.SetAnim(charMeta.exer_anim, cUp);
                                // The execution also starts a one-unit ethereal timer on this
                                // character.
                                cUp.etherealFrame = 1f;
                            }
                            else
                                charAnim.SetAnim(charMeta.attack_anim, cUp);
                        }
                        else
                            charAnim.SetAnim(charMeta.attack_anim, cUp);

                        // The practice key indices used in this file pair 0 with attack, 1 with
                        // strong or shotgun, 3 with grab, reload or chop, and Mod(10) with magic.
                        Game1.practice.SetKey(0, c.ID);
                    }

                    if (charKeys.keySec)
                    {
                        UpdateFace(charKeys, cUp);
                        // The secondary key takes priority over strong and grab, which are only
                        // checked when it is not pressed.
                        cUp.CheckSec(charAnim, charKeys, false);
                    }
                    else if (charKeys.keyStrong)
                    {
                        EnemyFace(c, cArray);
                        UpdateFace(charKeys, cUp);

                        // Special types 3 and 4 get the plain strong animation with no lastSpecial
                        // or smoke setup.
                        if (charMeta.special == 3 || charMeta.special == 4)
                        {
                            charAnim.SetAnim(charMeta.strong_anim, cUp);
                        }
                        else
                        {
                            cUp.lastSpecial = 1;
                            charAnim.smokeMachineLife = 10f;

                            // The kill variants are only considered when both exist; with a
                            // killable target a 0.5 coin toss picks between them, otherwise the
                            // plain strong animation plays.
                            if (charAnim.CheckAnim(charMeta.strong_kill_anim) > -1 && charAnim.CheckAnim(charMeta.strong_kill2_anim) > -1)
                            {
                                if (cUp.charGrab.CheckSawKillable(cUp, cArray))
                                {
                                    if (Rand.CoinToss(0.5f))
                                        charAnim.SetAnim(charMeta.strong_kill_anim, cUp);
                                    else
                                        charAnim.SetAnim(charMeta.strong_kill2_anim, cUp);
                                }
                                else
                                {
                                    charAnim.SetAnim(charMeta.strong_anim, cUp);
                                }
                            }
                            else
                            {
                                charAnim.SetAnim(charMeta.strong_anim, cUp);
                            }
                        }

                        Game1.practice.SetKey(1, c.ID);
                    }
                    else if (charKeys.keyGrab)
                    {
                        EnemyFace(c, cArray);
                        UpdateFace(charKeys, cUp);
                        charAnim.SetAnim(charMeta.grab_anim, cUp);
                        Game1.practice.SetKey(3, c.ID);

                        // Shopping
                        for (int i = 0; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists)
                            {
                                if (Game1.character[i].GetMeta().isShop)
                                {
                                    // The probe point sits 50 units ahead of the character and 70
                                    // up: face 0 gives an X offset of -50, face 1 gives +50. At
                                    // loc (400,300) facing right the probe is (450,230); a shop at
                                    // (480,300) accepts X in 410..550 and Y in 210..305, so the
                                    // shop opens.
                                    Vector2 guitarLoc = new Vector2(cUp.loc.X + (cUp.face - 0.5f) * 100f, cUp.loc.Y + -70f);
                                    if (guitarLoc.X > Game1.character[i].charUpdate.loc.X - 70f && guitarLoc.X < Game1.character[i].charUpdate.loc.X + 70f)
                                        if (guitarLoc.Y > Game1.character[i].charUpdate.loc.Y - 90f && guitarLoc.Y < Game1.character[i].charUpdate.loc.Y + 5f)
                                        {
                                            // Opening a shop also forces idle and clears both
                                            // direction keys so the character does not keep
                                            // moving; once that shop's alpha is positive, the
                                            // early return at the top stops all input handling.
                                            Game1.hud.shopMgr.InitShop(cUp.ID);
                                            charAnim.SetAnim(charMeta.idle_anim, cUp);
                                            charKeys.keyRight = false;
                                            charKeys.keyLeft = false;
                                        }
                                }

                                // Guitar swap
                                if (c.GetMeta().isWelnovo && Game1.character[i].GetMeta().isViolin || c.GetMeta().isDish && Game1.character[i].GetMeta().isGuitar)
                                {
                                    // The swap only happens while the level manager says the
                                    // guitar is not empty.
                                    if (!Game1.levelMgr.guitarEmpty)
                                    {
                                        Vector2 guitarLoc = new Vector2(cUp.loc.X + (cUp.face - 0.5f) * 100f, cUp.loc.Y + -70f);
                                        if (guitarLoc.X > Game1.character[i].charUpdate.loc.X - 70f && guitarLoc.X < Game1.character[i].charUpdate.loc.X + 70f)
                                            if (guitarLoc.Y > Game1.character[i].charUpdate.loc.Y - 90f && guitarLoc.Y < Game1.character[i].charUpdate.loc.Y + 5f)
                                            {
                                                // In a network game the client's player 1 only sends
                                                // a request; the host's player 0, or any player with
                                                // no session at all, performs the swap locally. A
                                                // client player 0 or host player 1 does nothing
                                                // here.
                                                if (Game1.netSession.IsClient() && c.ID == 1)
                                                {
                                                    Game1.netSession.netGame.SendGuitarRequest(Game1.netSession.session);
                                                }
                                                else if (Game1.netSession.IsHost() && c.ID == 0 || !Game1.netSession.IsHost() && !Game1.netSession.IsClient())
                                                {
                                                    // The character is placed exactly on the instrument;
                                                    // Dish faces right (1), every other matching
                                                    // character faces left (0).
                                                    cUp.loc = Game1.character[i].charUpdate.loc;

                                                    if (c.GetMeta().isDish)
                                                        cUp.face = 1;
                                                    else
                                                        cUp.face = 0;

                                                    // The solo is initialised from the instrument
                                                    // character's tag.
                                                    Game1.soloMgr.Init(SoloMgr.NameFromString(Game1.character[i].tag));

                                                    // Flip dish back over
                                                    if (Game1.levelMgr.currentTrack == LevelManager.COOP_CAMPAIGN)
                                                    {
                                                        // In the co-op campaign the partner (index 1 - c.ID,
                                                        // which assumes IDs 0 and 1) is snapped onto its own
                                                        // matching instrument as well.
                                                        Game1.character[1 - c.ID].charUpdate.charInput.StartGuitar(1 - c.ID);
                                                    }

                                                    // Only the host broadcasts the chosen instrument tag
                                                    // to the other side.
                                                    if (Game1.netSession.IsHost())
                                                    {
                                                        Game1.netSession.netGame.SendGuitar(Game1.netSession.session, Game1.character[i].tag);
                                                    }

                                                    // Direction keys are cleared so the held key does
                                                    // not walk the character off the instrument this
                                                    // frame.
                                                    charKeys.keyRight = false;
                                                    charKeys.keyLeft = false;
                                                }
                                            }
                                    }
                                }
                            }
                        }
                    }

                    #region MAGIC!
                    // Any magic key starts the same magic animation when mp is positive; mp itself
                    // is not reduced here.
                    if (charKeys.keyAttackMagic || charKeys.keyJumpMagic || charKeys.keyGrabMagic || charKeys.keyStrongMagic)
                    {
                        if (cUp.mp > 0)
                        {
                            Game1.practice.Mod(10, c.ID);
                            charAnim.SetAnim("magic", cUp);
                            cUp.magic = 0.1f;
                            cUp.ethereal = true;
                            cUp.magicOut = 0f;
                            Sound.PlaySnd(Sound.Category.FX, "gitmagic");

                            // The type is set by successive ifs, so when several magic keys are
                            // held the last matching one wins: Grab over Jump over Strong over
                            // Attack.
                            if (charKeys.keyAttackMagic) cUp.magicType = CharUpdate.Magictype.Attack;
                            if (charKeys.keyStrongMagic) cUp.magicType = CharUpdate.Magictype.Strong;
                            if (charKeys.keyJumpMagic) cUp.magicType = CharUpdate.Magictype.Jump;
                            if (charKeys.keyGrabMagic) cUp.magicType = CharUpdate.Magictype.Grab;
                        }
                    }
                    #endregion

                    // Only giant characters get an explicit turn animation when a move in this
                    // branch changed facing.
                    if (cUp.face != oldFace)
                    {
                        if (charMeta.isGiant)
                        {
                            c.charAnim.SetAnim(charMeta.turn_anim, cUp);
                        }
                    }
                }

                // Once the character is grounded in this branch past the script trigger X, the
                // scream animation, transition timer and sound start.
                if (Game1.gameMap.chairScreamMode && cUp.loc.X > Game1.gameMap.scriptTrigX)
                {
                    Sound.PlaySnd(Sound.Category.FX, "liegit");
                    charAnim.SetAnim("chairscream", cUp);
                    Game1.gameMap.CrazyTransitionInFrame = 3f;
                }

                // Holding up within 64 units of the trigger steers the character toward it at 300
                // units of trajectory until within 6. With the trigger at 1000, X 970 is below 994
                // so traj.X is +300; X 997 is inside the window so movement stops.
                if (Game1.gameMap.bedMode && charKeys.keyUp && cUp.loc.X > Game1.gameMap.scriptTrigX - 64f && cUp.loc.X < Game1.gameMap.scriptTrigX + 64f)
                {
                    if (cUp.loc.X < Game1.gameMap.scriptTrigX - 6f)
                    {
                        cUp.traj.X = 300f;
                    }
                    else if (cUp.loc.X > Game1.gameMap.scriptTrigX + 6f)
                    {
                        cUp.traj.X = -300f;
                    }
                    else
                    {
                        cUp.traj.X = 0f;

                        // Turning happens before the idle check, and the turn animation replaces
                        // idle, so lying down starts on a later frame once the character is idle
                        // again facing left.
                        if (cUp.face != 0)
                        {
                            charAnim.SetAnim(charMeta.turn_anim, cUp);
                            cUp.face = 0;
                        }

                        if (charAnim.animName == charMeta.idle_anim)
                        {
                            charAnim.SetAnim("lie", cUp);
                            Game1.gameMap.CrazyTransitionInFrame = 3f;
                            Sound.PlaySnd(Sound.Category.FX, "liegit");
                        }
                    }
                }

                // Same approach and centring as the bed spot, but the character must face right
                // (1) before sitting.
                if (Game1.gameMap.dentistChairMode && charKeys.keyUp && cUp.loc.X > Game1.gameMap.scriptTrigX - 64f && cUp.loc.X < Game1.gameMap.scriptTrigX + 64f)
                {
                    if (cUp.loc.X < Game1.gameMap.scriptTrigX - 6f)
                    {
                        cUp.traj.X = 300f;
                    }
                    else if (cUp.loc.X > Game1.gameMap.scriptTrigX + 6f)
                    {
                        cUp.traj.X = -300f;
                    }
                    else
                    {
                        cUp.traj.X = 0f;

                        if (cUp.face != 1)
                        {
                            charAnim.SetAnim(charMeta.turn_anim, cUp);
                            cUp.face = 1;
                        }

                        if (charAnim.animName == charMeta.idle_anim)
                        {
                            charAnim.SetAnim("armsit", cUp);
                            Sound.PlaySnd(Sound.Category.FX, "liegit");

                            // Only the zap-chair variant also starts a transition timer, with a
                            // shorter value of 2.
                            if (Game1.gameMap.zapchairmode)
                            {
                                Game1.gameMap.CrazyTransitionInFrame = 2f;
                            }
                        }
                    }
                }
            }
            #region GrabbedLogic
            // Runs for any character currently held and airborne, whether or not the grounded
            // branch ran; the captor's keys, not this character's, decide the outcome.
            if (cUp.charGrab.grabbedByChar > -1 && cUp.state == CharUpdate.State.Airborne)
            {
                Character captor = cArray[cUp.charGrab.grabbedByChar];

                // The captor's attack or grab only queues an outcome when the captor's
                // canGrabCancel flag is set.
                if (captor.charKeys.keyAttack && captor.charUpdate.canGrabCancel)
                {
                    cUp.charGrab.grabAttack = true;
                }

                if (captor.charKeys.keyGrab && captor.charUpdate.canGrabCancel)
                {
                    // A chop is only queued below a quarter of max hp: with mhp 100, hp must be
                    // under 25.
                    if (cUp.hp < cUp.mhp / 4f)
                        cUp.charGrab.grabChop = true;

                    // Arcade levels with the NomNom or CrackingSkull special cancel a just-queued
                    // chop.
                    if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
                    {
                        // nom nom, crack crack
                        if (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.NomNom ||
                            Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.CrackingSkull)
                        {
                            cUp.charGrab.grabChop = false;
                        }
                    }
                }

                // Queued outcomes wait until the victim's vertical trajectory is above -100, so
                // nothing resolves while it is still rising fast.
                if (cUp.charGrab.grabAttack && cUp.traj.Y > -100f)
                {
                    cUp.charGrab.grabAttack = false;

                    // The captor is moved onto the victim and forced into its air attack, and both
                    // start a 0.5 juggle.
                    captor.charUpdate.loc = cUp.loc;

                    captor.charAnim.SetAnim(captor.GetMeta().fatk_anim, captor.charUpdate, true);
                    captor.charUpdate.state = CharUpdate.State.Airborne;
                    captor.charUpdate.airJuggleFrame = 0.5f;

                    cUp.airJuggleFrame = 0.5f;

                    // Juggle targets are 80 units apart and 30 up; a victim facing 0 sends the
                    // captor 40 to its left and itself 40 to its right, and facing 1 mirrors this.
                    if (cUp.face == 0)
                    {
                        captor.charUpdate.airJuggleVec = cUp.loc + new Vector2(-40f, -30f);
                        cUp.airJuggleVec = cUp.loc + new Vector2(40f, -30f);
                    }
                    else
                    {
                        captor.charUpdate.airJuggleVec = cUp.loc + new Vector2(40f, -30f);
                        cUp.airJuggleVec = cUp.loc + new Vector2(-40f, -30f);
                    }

                    charAnim.SetAnim("jmid", cUp);

                    // Both sides of the grab are released, and the captor's canGrabCancel is
                    // cleared so it cannot trigger again until something else sets it.
                    captor.charUpdate.charGrab.grabbing = false;
                    cUp.charGrab.grabbedByChar = -1;

                    ScrollManager.zoom += 0.1f;
                    QuakeManager.SetQuake(0.2f);
                    QuakeManager.SetBright(0.2f);
                    Sound.PlaySnd(Sound.Category.FX, "hit");

                    captor.charUpdate.canGrabCancel = false;
                }

                if (cUp.charGrab.grabChop && cUp.traj.Y > -100f)
                {
                    cUp.charGrab.grabChop = false;

                    // The kill only fires when the victim is in one of the recognised grabbed
                    // animations; the chop animation itself is optional, since Doit is set even
                    // when CheckAnim finds no chop animation.
                    bool Doit = false;

                    if (charAnim.animName == charMeta.jkatgrabbed_anim)
                    {
                        if (charAnim.CheckAnim("katchop") > -1)
                            charAnim.SetAnim("katchop", cUp);

                        Doit = true;
                        // The practice key is credited to the captor's ID, not the victim's.
                        Game1.practice.SetKey(3, cUp.charGrab.grabbedByChar);
                    }
                    else if (charAnim.animName == charMeta.jkamgrabbed_anim)
                    {
                        if (charAnim.CheckAnim("kamchop") > -1)
                            charAnim.SetAnim("kamchop", cUp);

                        Doit = true;
                        Game1.practice.SetKey(3, cUp.charGrab.grabbedByChar);
                    }
                    else if (charAnim.animName == charMeta.dishgrabbed_anim ||
                        charAnim.animName == charMeta.dishhammergrabbed_anim || charAnim.animName == charMeta.dishhold2grabbed_anim ||
                        charAnim.animName == charMeta.dishbladegrabbed_anim || charAnim.animName == charMeta.dishkamagrabbed_anim ||
                        charAnim.animName == charMeta.dishsawgrabbed_anim)
                    {
                        if (charAnim.CheckAnim("izuna") > -1)
                            charAnim.SetAnim("izuna", cUp);

                        Doit = true;
                        Game1.practice.SetKey(3, cUp.charGrab.grabbedByChar);
                    }

                    if (Doit)
                    {
                        // The animation frame is set to 1 before the kill manager is told this
                        // character died.
                        charAnim.frame = 1f;
                        Game1.killManager.DoKill(c.ID);
                        QuakeManager.SetBright(0.2f);
                        Sound.PlaySnd(Sound.Category.FX, "hit");
                        Sound.PlaySnd(Sound.Category.FX, "crunch");
                    }
                }
            }
            else
            {
                // A queued grab attack is dropped once the character is no longer held airborne; a
                // queued chop is not cleared here.
                cUp.charGrab.grabAttack = false;
            }
            #endregion

            // The idle animations start movement; the right check runs first and the left check
            // second, so with both held the character ends facing left unless it is always-right.
            if (c.charAnim.animName == charMeta.idle_anim || c.charAnim.animName == charMeta.idlet_anim)
            {
                bool AltRunStart = cUp.altRunStart;

                if (charKeys.keyRight)
                {
                    cUp.face = 1;

                    // A per-character runStartAnim, when set, overrides walk, jog and run
                    // selection.
                    if (cUp.runStartAnim != null)
                    {
                        c.charAnim.SetAnim(cUp.runStartAnim, cUp);
                    }
                    else if (charKeys.keyWalk)
                    {
                        charAnim.SetAnim(charMeta.walk_anim, cUp);
                    }
                    else if (charKeys.keyJog)
                    {
                        charAnim.SetAnim(charMeta.jog_anim, cUp);
                    }
                    else if (charAnim.CheckAnim(charMeta.runstart_anim) > -1)
                        charAnim.SetAnim(charMeta.runstart_anim, cUp);
                    else
                        charAnim.SetAnim(charMeta.run_anim, cUp);
                }
                if (charKeys.keyLeft && !charMeta.alwaysRight)
                {
                    cUp.face = 0;

                    if (cUp.runStartAnim != null)
                    {
                        c.charAnim.SetAnim(cUp.runStartAnim, cUp);
                    }
                    else if (charKeys.keyWalk)
                    {
                        charAnim.SetAnim(charMeta.walk_anim, cUp);
                    }
                    else if (charKeys.keyJog)
                    {
                        charAnim.SetAnim(charMeta.jog_anim, cUp);
                    }
                    else if (charAnim.CheckAnim(charMeta.runstart_anim) > -1)
                        charAnim.SetAnim(charMeta.runstart_anim, cUp);
                    else
                        charAnim.SetAnim(charMeta.run_anim, cUp);
                }
                // The altRunStart value read before the SetAnim calls is written back before the
                // forced turn animation.
                if (oldFace != cUp.face)
                {
                    cUp.altRunStart = AltRunStart;

                    charAnim.SetAnim(charMeta.turn_anim, cUp, true);
                }

                // Negative hp in idle switches to the dying animation, which the dying branch
                // below can recover from.
                if (cUp.hp < 0f)
                    charAnim.SetAnim(charMeta.dying_anim, cUp);

                #region Suicide Guy
                // Triggers once below half max hp (under 50 with mhp 100); the flag is cleared and
                // the method returns immediately.
                if (cUp.isSuicidal && cUp.hp < cUp.mhp / 2f)
                {
                    charAnim.SetAnim(charMeta.suicide_anim, cUp, true);
                    cUp.isSuicidal = false;
                    return;
                }
                #endregion
            }
            else if (c.charAnim.animName == "gun" || c.charAnim.animName == "gunu" || c.charAnim.animName == "gunuu")
            {
                // The shotgun key returns even when CanShotty refuses, so reload is not checked in
                // that frame.
                if (charKeys.keyShotty)
                {
                    DoShotty(charKeys, charAnim, cUp, c);
                    Game1.practice.SetKey(1, c.ID);
                    return;
                }
                if (charKeys.keyReload)
                {
                    Reload(charAnim, cUp);
                    Game1.practice.SetKey(3, c.ID);
                    return;
                }
            }
            else if (c.charAnim.animName == "fgun" || c.charAnim.animName == "fgunu" || c.charAnim.animName == "fgunuu" ||
                c.charAnim.animName == "fgund" || c.charAnim.animName == "fgundd")
            {
                if (charKeys.keyShotty)
                {
                    DoFShotty(charKeys, charAnim, cUp, c);
                    Game1.practice.SetKey(1, c.ID);
                    return;
                }
                if (charKeys.keyReload)
                {
                    Reload(charAnim, cUp);
                    Game1.practice.SetKey(3, c.ID);
                    return;
                }
            }
            else if (c.charAnim.animName == charMeta.jkatgrabbed_anim)
            {
                if (cUp.floating)
                    return;
            }
            else if (c.charAnim.animName == charMeta.dying_anim)
            {
                // Hp regains 0.1 per unit of frame time while dying; from -0.5 it takes 5 units to
                // pass zero, at which point hp is set to 5 and the character returns to idle.
                cUp.hp += FMan.frameTime * 0.1f;

                if (cUp.hp > 0f)
                {
                    cUp.hp = 5f;
                    charAnim.SetAnim(charMeta.idle_anim, cUp);
                    return;
                }
            }
            else if (c.charAnim.animName == charMeta.run_anim || c.charAnim.animName == charMeta.runstart_anim ||
                c.charAnim.animName == charMeta.runend_anim || c.charAnim.animName == charMeta.altRunStart_anim ||
               c.charAnim.animName == charMeta.jog_anim || c.charAnim.animName == charMeta.turn_anim || c.charAnim.animName == charMeta.altturn_anim ||
               c.charAnim.animName == charMeta.walk_anim)
            {
                // Speeds are fractions of the character's speed: with speed 800, walk gives 200,
                // jog 400, a turn slide 80 for giants or about 266.7 otherwise, and the full run
                // 800.
                if (charKeys.keyRight)
                {
                    if (charKeys.keyWalk)
                    {
                        cUp.traj.X = charMeta.speed / 4f;

                        // Walk and jog only replace the animation outside turn, alt-turn and
                        // alt-run-start, so those play out while the new speed already applies.
                        if (c.charAnim.animName != charMeta.turn_anim && c.charAnim.animName != charMeta.altRunStart_anim
                            && c.charAnim.animName != charMeta.altturn_anim)
                            c.charAnim.SetAnim(charMeta.walk_anim, cUp);
                    }
                    else if (charKeys.keyJog)
                    {
                        cUp.traj.X = charMeta.speed / 2f;

                        if (c.charAnim.animName != charMeta.turn_anim && c.charAnim.animName != charMeta.altRunStart_anim
                            && c.charAnim.animName != charMeta.altturn_anim)
                            c.charAnim.SetAnim(charMeta.jog_anim, cUp);
                    }
                    else if (c.charAnim.animName == charMeta.turn_anim)
                    {
                        // Orochi slides DACK TA FURTURHR BEFORE HE CAN RUN DIS
                        if (charMeta.isGiant)
                            cUp.traj.X = charMeta.speed / 10f;
                        else
                            cUp.traj.X = charMeta.speed / 3f;
                    }
                    else if (!charMeta.isstopbeforeattack || c.charAnim.animName != charMeta.runend_anim)
                    {
                        // Run-start is only set when not already in a run, turn or alt-start
                        // animation, so holding the key does not restart it every frame.
                        if (c.charAnim.animName != charMeta.runstart_anim && c.charAnim.animName != charMeta.run_anim && c.charAnim.animName != charMeta.turn_anim
                            && c.charAnim.animName != charMeta.altturn_anim && c.charAnim.animName != charMeta.altRunStart_anim)
                        {
                            c.charAnim.SetAnim(charMeta.runstart_anim, cUp);
                        }

                        cUp.traj.X = charMeta.speed;
                    }

                    cUp.face = 1;
                }
                else if (charKeys.keyLeft)
                {
                    // The left side has no separate turn-animation case, so holding left during a
                    // turn takes the full-speed path below.
                    if (charKeys.keyWalk)
                    {
                        cUp.traj.X = (-charMeta.speed) / 4f;

                        if (c.charAnim.animName != charMeta.turn_anim && c.charAnim.animName != charMeta.altRunStart_anim
                            && c.charAnim.animName != charMeta.altturn_anim)
                            c.charAnim.SetAnim(charMeta.walk_anim, cUp);
                    }
                    else if (charKeys.keyJog)
                    {
                        cUp.traj.X = (-charMeta.speed) / 2f;

                        if (c.charAnim.animName != charMeta.turn_anim && c.charAnim.animName != charMeta.altRunStart_anim
                            && c.charAnim.animName != charMeta.altturn_anim)
                            c.charAnim.SetAnim(charMeta.jog_anim, cUp);
                    }
                    else if (!charMeta.isstopbeforeattack || c.charAnim.animName != charMeta.runend_anim)
                    {
                        if (c.charAnim.animName != charMeta.runstart_anim && c.charAnim.animName != charMeta.run_anim && c.charAnim.animName != charMeta.turn_anim
                            && c.charAnim.animName != charMeta.altturn_anim && c.charAnim.animName != charMeta.altRunStart_anim)
                        {
                            c.charAnim.SetAnim(charMeta.runstart_anim, cUp);
                        }

                        cUp.traj.X = -charMeta.speed;
                    }

                    cUp.face = 0;
                }
                else
                {
                    // With no direction held outside a turn, run and alt-run-start go to run-end;
                    // every other animation, including walk, jog and run-start, drops straight to
                    // idle.
                    if (c.charAnim.animName != charMeta.turn_anim && c.charAnim.animName != charMeta.altturn_anim)
                    {
                        if (c.charAnim.animName == charMeta.run_anim || c.charAnim.animName == charMeta.altRunStart_anim)
                            charAnim.SetAnim(charMeta.runend_anim, cUp);

                        if (charAnim.animName != charMeta.runend_anim)
                            charAnim.SetAnim(charMeta.idle_anim, cUp);
                    }
                }

                // Any facing change here forces the turn animation.
                if (oldFace != cUp.face)
                {
                    charAnim.SetAnim(charMeta.turn_anim, cUp, true);
                }
            }
            #region Flipping ouuutttt
            else if (c.charAnim.animName == charMeta.fly_anim || c.charAnim.animName == charMeta.flip_anim || c.charAnim.animName == charMeta.wall_jump_anim ||
                c.charAnim.animName == charMeta.fturn_anim || (c.charAnim.animName == charMeta.jump_anim && cUp.state == CharUpdate.State.Airborne && c.team == Character.Team.GoodGuys) ||
                (cUp.state == CharUpdate.State.Airborne && charAnim.canCancel))
            {
                // During a wall jump the stick does not steer and grabs are not cleared.
                if (c.charAnim.animName != charMeta.wall_jump_anim)
                {
                    cUp.ClearGrabs();

                    // Stick left/right
                    if (charKeys.keyRight)
                    {
                        cUp.face = 1;

                        // Air steering adds 500 per unit of frame time until speed is reached and
                        // may overshoot by one step: with speed 600, traj 595 plus an 8 step gives
                        // 603.
                        if (cUp.traj.X < charMeta.speed)
                            cUp.traj.X += 500f * FMan.frameTime;
                    }
                    else if (charKeys.keyLeft)
                    {
                        cUp.face = 0;

                        if (cUp.traj.X > -charMeta.speed)
                            cUp.traj.X += -500f * FMan.frameTime;
                    }

                    // Gradual jump turn-around
                    if (cUp.face != oldFace && c.charAnim.CheckAnim(charMeta.fturn_anim) > -1)
                    {
                        c.charAnim.SetAnim(charMeta.fturn_anim, cUp);
                    }
                }

                // Hang time is reset on every frame spent in these airborne states.
                cUp.totalHang = 0f;

                // A double jump needs a negative ai.type and an unused canDoubleJump, which is
                // consumed here.
                if (charKeys.keyJump && c.ai.type < 0)
                {
                    if (cUp.canDoubleJump)
                    {
                        charAnim.SetAnim(charMeta.flip_anim, cUp);
                        charAnim.JoyJump(charKeys, cUp);
                        cUp.canDoubleJump = false;

                        // Players 0 and 1 holding the achievables bead get the double-jump part of
                        // that achievement marked and unlocked once.
                        if (c.ID < 2 && Game1.beadMgr.beads[c.ID].HasBead(IxdaRo.player.InvCatalog.InvItemName.AchievablesBead))
                        {
                            GetAllAchievables getAll = (GetAllAchievables)Game1.achievementMgr.playerAchievements[c.ID].achievementList[(int)achievements.PlayerAchievements.AchievementName.GetAllAchievables];

                            if (getAll.doubleJump == false)
                            {
                                getAll.doubleJump = true;
                                getAll.Unlock(false);
                            }
                        }
                    }
                }

                // An air attack does not return, so secondary, strong or grab may still override
                // it in the same frame.
                if (charKeys.keyAttack)
                {
                    EnemyFace(c, cArray);
                    charAnim.SetAnim(charMeta.fatk_anim, cUp);
                    UpdateFace(charKeys, cUp);
                    if (c.ID < 2) cUp.JuggleStick(c.ID, false);
                    Game1.practice.SetKey(0, c.ID);
                }

                // Secondary, strong and grab each end processing for the frame.
                if (charKeys.keySec)
                {
                    cUp.CheckSec(charAnim, charKeys, false);
                    return;
                }
                else if (charKeys.keyStrong)
                {
                    // The air strong animation plays for every special type; only types other than
                    // 3 and 4 also set lastSpecial and the smoke timer.
                    if (charMeta.special == 3 || charMeta.special == 4)
                    {
                        EnemyFace(c, cArray);
                        charAnim.SetAnim(charMeta.fstrong_anim, cUp);
                        UpdateFace(charKeys, cUp);
                    }
                    else
                    {
                        EnemyFace(c, cArray);
                        cUp.lastSpecial = 1;
                        charAnim.SetAnim(charMeta.fstrong_anim, cUp);
                        charAnim.smokeMachineLife = 10f;
                        UpdateFace(charKeys, cUp);
                    }
                    Game1.practice.SetKey(1, c.ID);
                    return;
                }
                else if (charKeys.keyGrab)
                {
                    EnemyFace(c, cArray);
                    UpdateFace(charKeys, cUp);
                    charAnim.SetAnim(charMeta.jgrab_anim, cUp);
                    if (c.ID < 2) cUp.JuggleStick(c.ID, false);
                    Game1.practice.SetKey(3, c.ID);
                    return;
                }
            }
            #endregion
            #region Walled
            else if (c.charAnim.animName == charMeta.wall_anim)
            {
                // Checks run in sequence, so jump then up leaves wall run as the last SetAnim;
                // jumping clears trajectory and keeps the old facing.
                if (charKeys.keyJump)
                {
                    cUp.traj = Vector2.Zero;
                    charAnim.SetAnim(charMeta.wall_jump_anim, cUp);
                    cUp.face = oldFace;
                }
                if (charKeys.keyUp)
                {
                    charAnim.SetAnim(charMeta.wall_run_anim, cUp);
                }
                if (charKeys.keyDown)
                {
                    charAnim.SetAnim(charMeta.wall_slide_anim, cUp);
                }
                // A wall attack faces away from the wall side (1 - oldFace); without an attack
                // CheckWalled runs.
                if (charKeys.keyAttack)
                {
                    charAnim.SetAnim(charMeta.wallatk_anim, cUp);
                    cUp.face = 1 - oldFace;
                }
                else
                    cUp.CheckWalled(cUp.loc, map, charAnim, charMeta);
            }
            else if (c.charAnim.animName == charMeta.wall_run_anim)
            {
                // Wall running sets a fixed upward trajectory each frame before lift and ceiling
                // adjustments.
                cUp.traj.Y = -420f;

                if (Game1.gameMap.liftOn)
                {
                    // Somewhat faster lift

                    if (cUp.loc.Y > 1000f)
                        cUp.traj.Y += Game1.gameMap.liftSpeed * 1f * 60f;
                    else if (cUp.loc.Y > 900f)
                        cUp.traj.Y += Game1.gameMap.liftSpeed * (1f * 60f + (1000f - cUp.loc.Y) / 100f * 50f);
                    else
                        cUp.traj.Y += Game1.gameMap.liftSpeed * 1.8333334f * 60f;

                    // A forced jump triggers above the 900 line or once the upward trajectory
                    // falls under 100.
                    if (cUp.loc.Y < 900f || cUp.traj.Y > -100f)
                    {
                        // If we're above 900, just leap off
                        charKeys.keyJump = true;
                    }
                }
                // A fake ceiling, when set above -1, and slippy walls above Y 550 also force a
                // leap off the wall.
                if (Game1.gameMap.fakeCeiling > -1f && cUp.loc.Y < Game1.gameMap.fakeCeiling)
                {
                    charKeys.keyJump = true;
                }
                if (Game1.gameMap.slippyWalls && cUp.loc.Y < 550f)
                {
                    charKeys.keyJump = true;
                }

                // Jumping keeps the old facing; releasing up returns to clinging on the wall.
                if (charKeys.keyJump)
                {
                    charAnim.SetAnim(charMeta.wall_jump_anim, cUp);
                    cUp.face = oldFace;
                }
                else if (!charKeys.keyUp)
                {
                    charAnim.SetAnim(charMeta.wall_anim, cUp);
                }

                if (charKeys.keyAttack || charKeys.keyStrong || charKeys.keyGrab)
                {
                    charAnim.SetAnim(charMeta.wallatk_anim, cUp);
                    cUp.face = 1 - oldFace;
                }
                else
                    cUp.CheckWalled(cUp.loc, map, charAnim, charMeta);

                // Still running upward, a solid tile 85 units above snaps the character 80 below
                // that tile's max Y; pressing away from the facing direction starts a ceiling run,
                // otherwise it leaps off.
                if (c.charAnim.animName == charMeta.wall_run_anim)
                {
                    if (map.TestCol(cUp.loc + new Vector2(0, -85), true))
                    {
                        cUp.loc.Y = map.GetMaxY(cUp.loc + new Vector2(0, -85)) + 80;

                        if ((charKeys.keyLeft && cUp.face == 1) || (charKeys.keyRight && cUp.face == 0))
                            c.charAnim.SetAnim(charMeta.ceilrun_anim, cUp);
                        else
                            charAnim.SetAnim(charMeta.wall_jump_anim, cUp);

                        return;
                    }
                }
            }
            else if (c.charAnim.animName == charMeta.wall_slide_anim)
            {
                // Sliding accelerates downward by 800 per unit of frame time until trajectory
                // reaches 50, with possible overshoot of one step.
                if (cUp.traj.Y < 50)
                {
                    cUp.traj.Y += FMan.frameTime * 800f;
                }

                if (charKeys.keyJump)
                {
                    charAnim.SetAnim(charMeta.wall_jump_anim, cUp);
                }
                if (!charKeys.keyDown)
                {
                    charAnim.SetAnim(charMeta.wall_anim, cUp);
                }
                // The wall attack flips facing, then launches at (face - 0.5) * 1600, which is
                // ±800 horizontally, with 200 downward.
                if (charKeys.keyAttack || charKeys.keyStrong || charKeys.keyGrab)
                {
                    cUp.face = 1 - cUp.face;
                    charAnim.SetAnim(charMeta.wallatk_anim, cUp);
                    cUp.traj.X = (cUp.face - 0.5f) * 1600f;
                    cUp.traj.Y = 200f;
                }
                else
                    cUp.CheckWalled(cUp.loc, map, charAnim, charMeta);
            }
            else if (c.charAnim.animName == charMeta.ceilrun_anim)
            {
                // Jumping drops from the ceiling with 500 downward and half the horizontal
                // trajectory.
                if (charKeys.keyJump)
                {
                    c.charAnim.SetAnim(charMeta.ceildrop_anim, cUp);
                    cUp.traj.Y = 500;
                    cUp.traj.X /= 2;
                }
                else if (charKeys.keyAttack || charKeys.keyStrong || charKeys.keyGrab)
                {
                    // Attacking only flips facing and plays the ceiling attack if the character
                    // has one; otherwise nothing changes this frame.
                    if (c.charAnim.CheckAnim(charMeta.ceilatk_anim) > -1)
                    {
                        cUp.face = 1 - cUp.face;
                        c.charAnim.SetAnim(charMeta.ceilatk_anim, cUp);
                    }
                }
                else
                {
                    // The ceiling is probed 85 units above; a tile whose collision reads as Null
                    // drops the character even though TestCol reported a hit.
                    if (map.TestCol(cUp.loc + new Vector2(0, -85), true))
                    {
                        if (map.GetCol(cUp.loc + new Vector2(0, -85)) == Map.Collision.Null)
                        {
                            c.charAnim.SetAnim(charMeta.ceildrop_anim, cUp);
                            cUp.traj.Y = 0;
                            cUp.traj.X /= 2;
                        }
                        else
                        {
                            cUp.loc.Y = map.GetMaxY(cUp.loc + new Vector2(0, -85)) + 80;
                            cUp.traj.Y = 0;

                            // Running continues only while pressing opposite to the facing; the
                            // trajectory is (face - 0.5) * speed * -2.8, so with speed 500 facing
                            // 1 it is -700, facing 0 it is +700.
                            if ((charKeys.keyLeft && cUp.face == 1) || (charKeys.keyRight && cUp.face == 0))
                            {
                                cUp.traj.X = (cUp.face - 0.5f) * charMeta.speed * -2.8f;
                            }
                            else
                            {
                                c.charAnim.SetAnim(charMeta.ceildrop_anim, cUp);
                                cUp.traj.Y = 0;
                                cUp.traj.X /= 2;
                            }

                            // Edge probes 30 units ahead in the direction of travel, 81 up, drop
                            // the character when no ceiling remains there.
                            if (cUp.traj.X < 0f)
                            {
                                if (!map.TestCol(cUp.loc + new Vector2(-30, -81), true))
                                {
                                    c.charAnim.SetAnim(charMeta.ceildrop_anim, cUp);
                                    cUp.traj.Y = 0;
                                    cUp.traj.X /= 2;
                                    return;
                                }
                            }
                            else if (cUp.traj.X > 0f)
                            {
                                if (!map.TestCol(cUp.loc + new Vector2(30, -81), true))
                                {
                                    c.charAnim.SetAnim(charMeta.ceildrop_anim, cUp);
                                    cUp.traj.Y = 0;
                                    cUp.traj.X /= 2;
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        c.charAnim.SetAnim(charMeta.ceildrop_anim, cUp);
                        cUp.traj.Y = 0;
                        cUp.traj.X /= 2;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Puts the character with this ID onto its matching instrument (Dish with a guitar,
        /// Welnovo with a violin) and sets its facing; with several matches the last one in the
        /// array wins. The solo is not started here.
        /// </summary>
        public void StartGuitar(int ID)
        {
            for (int i = 0; i < Game1.character.Length; i++)
            {
                if (Game1.character[i].exists)
                    if (Game1.character[i].GetMeta().isViolin || Game1.character[i].GetMeta().isGuitar)
                        if (Game1.character[ID].GetMeta().isDish && Game1.character[i].GetMeta().isGuitar || Game1.character[ID].GetMeta().isWelnovo && Game1.character[i].GetMeta().isViolin)
                        {
                            Game1.character[ID].charUpdate.loc = Game1.character[i].charUpdate.loc;

                            if (Game1.character[ID].GetMeta().isDish)
                                Game1.character[ID].charUpdate.face = 1;
                            else
                                Game1.character[ID].charUpdate.face = 0;
                        }
            }
        }

        /// <summary>
        /// Only good guys auto-turn. Another existing, non-ethereal character on a different team
        /// counts as near; if at least one is near and none lies ahead in the facing direction,
        /// facing flips. Facing 1 at X 500 with enemies at 300 and 420 turns to face 0. The self
        /// check compares the array index with c.ID.
        /// </summary>
        private void EnemyFace(Character c, Character[] cArray)
        {
            if (c.team == Character.Team.GoodGuys)
            {
                bool PlayerInFront = false;
                bool PlayerNear = false;

                for (int j = 0; j < cArray.Length; j++)
                    if (cArray[j].exists && j != c.ID)
                        if (cArray[j].team != c.team)
                            if (!cArray[j].charUpdate.ethereal)
                            {
                                PlayerNear = true;

                                if (c.charUpdate.face == 1)
                                {
                                    if (cArray[j].charUpdate.loc.X > c.charUpdate.loc.X)
                                    {
                                        PlayerInFront = true;
                                    }
                                }
                                else if (c.charUpdate.face == 0)
                                {
                                    if (cArray[j].charUpdate.loc.X < c.charUpdate.loc.X)
                                    {
                                        PlayerInFront = true;
                                    }
                                }
                            }

                if (PlayerNear && !PlayerInFront)
                {
                    if (c.charUpdate.face == 1)
                        c.charUpdate.face = 0;
                    else
                        c.charUpdate.face = 1;
                }
            }
        }

        /// <summary>
        /// Right is applied last, so with both keys held the result is facing right (1); with
        /// neither held facing is unchanged.
        /// </summary>
        public void UpdateFace(CharKeys charKeys, CharUpdate cUp)
        {
            if (charKeys.keyLeft) cUp.face = 0;
            if (charKeys.keyRight) cUp.face = 1;
        }


        #region Gun Shit
        /// <summary>
        /// Grounded characters get the standing reload animation; any other state uses the air
        /// reload.
        /// </summary>
        public void Reload(CharAnim charAnim, CharUpdate cUp)
        {
            if (cUp.state == CharUpdate.State.Grounded)
            {
                charAnim.SetAnim("reload", cUp);
            }
            else
            {
                charAnim.SetAnim("freload", cUp);
            }
        }


        /// <summary>
        /// Up takes priority over down; diagonals set facing, straight up or down keep it, and with
        /// no vertical key the left key, applied last, wins when both directions are held.
        /// </summary>
        public void DoFShotty(CharKeys charKeys, CharAnim charAnim, CharUpdate cUp, Character c)
        {
            if (!CanShotty(c))
                return;

            if (charKeys.keyRight && charKeys.keyUp)
            {
                cUp.face = 1;
                charAnim.SetAnim("fshottyu", cUp);
            }
            else if (charKeys.keyLeft && charKeys.keyUp)
            {
                cUp.face = 0;
                charAnim.SetAnim("fshottyu", cUp);
            }
            else if (charKeys.keyUp)
            {
                charAnim.SetAnim("fshottyuu", cUp);
            }
            else if (charKeys.keyRight && charKeys.keyDown)
            {
                cUp.face = 1;
                charAnim.SetAnim("fshottyd", cUp);
            }
            else if (charKeys.keyLeft && charKeys.keyDown)
            {
                cUp.face = 0;
                charAnim.SetAnim("fshottyd", cUp);
            }
            else if (charKeys.keyDown)
            {
                charAnim.SetAnim("fshottydd", cUp);
            }
            else
            {
                if (charKeys.keyRight) cUp.face = 1;
                if (charKeys.keyLeft) cUp.face = 0;
                charAnim.SetAnim("fshotty", cUp);
            }
        }

        /// <summary>
        /// Arcade mode allows the shotgun only on levels whose gun mode is Shotty. Otherwise Dish
        /// needs phase 9 now or a recorded highest phase of 9; Welnovo needs phase 14, or phase 6
        /// plus a highest of 14 (phase 7 with highest 14 passes, phase 5 with highest 20 fails).
        /// Any other character is refused.
        /// </summary>
        private bool CanShotty(Character c)
        {
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
            {
                if (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].gunMode == Level.GunMode.Shotty)
                    return true;
            }
            else
            {
                if (c.GetMeta().isDish)
                {
                    if (Game1.player.dishPhase >= 9)
                        return true;
                    else
                    {
                        if (Game1.gamePlayerMgr.gamePlayer[c.ID].highestDishPhase >= 9)
                            return true;
                    }
                }
                else if (c.GetMeta().isWelnovo)
                {
                    if (Game1.player.welnovoPhase >= 14)
                        return true;
                    else
                    {
                        if (Game1.player.welnovoPhase >= 6 && Game1.gamePlayerMgr.gamePlayer[c.ID].highestWelnovoPhase >= 14)
                            return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// The grounded shotgun has no downward aims; up-diagonals set facing, straight up keeps
        /// it, and otherwise the direction keys set facing with left winning when both are held.
        /// </summary>
        public void DoShotty(CharKeys charKeys, CharAnim charAnim, CharUpdate cUp, Character c)
        {
            if (!CanShotty(c))
                return;

            if (charKeys.keyRight && charKeys.keyUp)
            {
                cUp.face = 1;
                charAnim.SetAnim("shottyu", cUp);
            }
            else if (charKeys.keyLeft && charKeys.keyUp)
            {
                cUp.face = 0;
                charAnim.SetAnim("shottyu", cUp);
            }
            else if (charKeys.keyUp)
            {
                charAnim.SetAnim("shottyuu", cUp);
            }
            else
            {
                if (charKeys.keyRight) cUp.face = 1;
                if (charKeys.keyLeft) cUp.face = 0;
                charAnim.SetAnim("shotty", cUp);
            }
        }
        #endregion
    }
}
