/*
 * Plays back one character's keyframe animation and runs the effects tied to each frame. Update
 * gates on screen transitions and script waits, advances a fractional frame counter, and steps the
 * key through the current Animation's keyframes, handing each finished keyframe to CharScript.
 * When the keyframes run out, the script decides what comes next; if it picks nothing, EndAnim
 * chooses a follow-up animation. SetAnim is the one entry point for starting an animation: it
 * resolves alias names, resets per-animation state on the CharUpdate, and runs keyframe 0's script
 * at once. UpdateThreadables runs each tick to drive timed effects through CharTrigs.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

using IxdaRo.sprites;
using xCharEdit.Character;
using IxdaRo.maps;
using IxdaRo.audio;

namespace IxdaRo.chars
{
    /// <summary>
    /// Holds one character's playback position (anim index, key, frame) plus timers for the effect
    /// emitters, all driven through the global Game1.charDef and Game1.charMeta tables.
    /// </summary>
    public class CharAnim
    {
        /// <summary>
        /// Index into the current CharDef's animation array, as returned by CheckAnim; animName is
        /// kept alongside it for name comparisons in EndAnim and SetAnim.
        /// </summary>
        public int anim;
        public string animName;
        /// <summary>
        /// frame is progress through the current keyframe in duration units and carries its
        /// remainder into the next key; key is the keyframe index.
        /// </summary>
        public int frameIdx;
        public float frame;
        int key;
        /// <summary>
        /// Playback multiplier reset to 1 by SetAnim; scripts and the switch-anim bonus in SetAnim
        /// may raise it afterwards.
        /// </summary>
        public float speedFac;
        /// <summary>
        /// Indexes into Game1.charDef and Game1.charMeta; EndAnim's scripted scene branches rewrite
        /// both together with the Character's own copies.
        /// </summary>
        public int charDef;
        public CharTrigs charTrigs;
        public CharScript charScript;
        public int charMeta;
        /// <summary>
        /// Cleared whenever an animation starts or GotoFrame jumps; set only from outside this
        /// class.
        /// </summary>
        public bool canCancel;

        /// <summary>
        /// Gate and lifetime for machine smoke in UpdateThreadables; smokePlayFrame limits the idle
        /// sound to one play per unit of frameTime.
        /// </summary>
        public float smokeMachineFrame;
        public float smokeMachineLife;
        public float smokePlayFrame;

        /// <summary>
        /// Countdown timers in frameTime units. sparkFrame is shared by the ghost-smoke and
        /// robot-spark branches, so a character matching both drains it twice per tick.
        /// </summary>
        float sparkFrame;
        float streamFrame;
        float laserFrame;

        public int GetKey()
        {
            return key;
        }

        /// <summary>
        /// The ID is passed only to CharTrigs; every other field keeps its default until Init runs.
        /// </summary>
        public CharAnim(int ID)
        {
            speedFac = 1;
            charTrigs = new CharTrigs(ID);
            charScript = new CharScript();
        }

        /// <summary>
        /// Resets playback to animation 0, key 0, clears the stream, spark and smoke timers, and
        /// reinitialises script and trigger state so the object can be reused for another
        /// character.
        /// </summary>
        public void Init(int charDef, int cMeta, int ID)
        {
            this.charDef = charDef;
            this.charMeta = cMeta;

            sparkFrame = 0;
            streamFrame = 0;

            smokeMachineFrame = 0;
            smokeMachineLife = 0;
            smokePlayFrame = 0;

            frameIdx = 0;
            frame = 0;
            key = 0;
            anim = 0;
            charScript.Init();
            charTrigs.Init();
        }
        /// <summary>
        /// Draws giblets only while a gib spray is active and its type is blood, giant blood or
        /// weapon spray; any other spray type draws nothing here.
        /// </summary>
        public void DrawCharGiblets(SpriteBatch sprite, bool thresh)
        {
            if (charTrigs.hasGibSpray)
            {
                if(charTrigs.sprayType == CharTrigs.SprayType.Blood ||
                    charTrigs.sprayType == CharTrigs.SprayType.Giantblood ||
                    charTrigs.sprayType == CharTrigs.SprayType.WeaponSpray)
                    charTrigs.DrawGiblets(sprite, thresh);
            }
        }

        /// <summary>
        /// One tick of playback. Key 0's script runs when SetAnim starts the animation, and every
        /// later keyframe's script runs when that keyframe finishes, so each script fires once per
        /// pass.
        /// </summary>
        public void Update(Character c, SpriteManager spriteMan, Map map)
        {
            // While a transition is fading out, playback stops unless it is a warp; during the
            // fade-in it stops only in networked play (host or client).
            if ((Game1.transMgr.outFrame > 0) && (Game1.transMgr.direction != TransitionManager.TransitionDirection.Warp))
                return;
            if (Game1.transMgr.inFrame > 0)
                if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
                    return;

            CharUpdate charUpdate = c.charUpdate;
            CharKeys charKeys = c.charKeys;
            CharMeta meta = Game1.charMeta[c.charMeta];

            // Pending script gotos are applied before the current animation is read, so a jump
            // requested last tick takes effect now.
            charScript.UpdateGotos(c);

            Animation curAnim = Game1.charDef[charDef].GetAnimation(anim);
            KeyFrame curKeyF;
            KeyFrame curKeyFT;
            // An animation index missing from the CharDef falls back to animation 0 from its
            // start, so playback never works on a null Animation.
            if (curAnim == null)
            {
                curAnim = Game1.charDef[charDef].GetAnimation(0);
                key = 0;
                animName = curAnim.name;
                frame = 0;
            }
            // curKeyF keeps the keyframe current at tick start for scripts; curKeyFT moves to the
            // next keyframe when this one ends.
            curKeyF = curAnim.GetKeyFrame(key);
            curKeyFT = curAnim.GetKeyFrame(key);

            // A script wait freezes the whole animation, timers included, until it counts down.
            if (c.charUpdate.wait > 0)
            {
                c.charUpdate.wait -= FMan.frameTime;
                return;
            }

            // handle chariot stuff
            float fSpeedFac = speedFac;
            // Speeder metas play faster as health drops: ability = 1 - hp/mhp clamped to [0,1],
            // adding up to 0.5 for big speeders and 0.2 otherwise. At full health nothing is
            // added; at hp 0 a big speeder plays at speedFac + 0.5. The bonus is skipped while the
            // character is grabbed.
            if (meta.isSpeeder || meta.isBigSpeeder)
            {
                if (c.charUpdate.charGrab.grabbedByChar < 0)
                {
                    float ability;
                    ability = 1 - (c.charUpdate.hp / c.charUpdate.mhp);
                    if (ability < 0)
                        ability = 0;
                    if (ability > 1)
                        ability = 1;

                    if (meta.isBigSpeeder)
                        fSpeedFac += ability * 0.5f;
                    else
                        fSpeedFac += ability * 0.2f;
                }
            }

            // frame updating...            
            frame += FMan.frameTime * 30 * fSpeedFac;

            bool keyFrameEnded = false;
            // lastKey is -1 when the tick starts on key 0, which stops the end-of-keyframe script
            // below from firing a second time for key 0.
            int lastKey = key - 1;

            // While grabbed, the grabber's anchor follows the current frame; the face is flipped
            // (1 - face) as in the other trigger calls.
            if (charUpdate.charGrab.grabbedByChar > -1)
                charTrigs.UpdateGrabberLoc(charUpdate.loc, 0.35f, 1 - charUpdate.face, c, charDef, GetCurFrame());

            streamFrame -= FMan.frameTime;

            // Safety net if the animation index went invalid: switch to the meta's idle with
            // overRide so the switch happens even if the name matches.
            if (Game1.charDef[c.cDef].GetAnimation(c.charAnim.anim) == null)
                SetAnim(c.GetMeta().idle_anim, c.charUpdate, true);

            UpdateThreadables(c);
            // While dying, frame is clamped to the keyframe's duration, holding the pose instead
            // of moving on.
            if (frame > curKeyFT.duration)
            {
                if (charUpdate.dyingFrame > 0)
                {
                    frame = curKeyFT.duration;
                }
                else
                {
                    keyFrameEnded = true;
                    // Triggers for the keyframe that just ended fire before key moves, using its
                    // frame reference.
                    charTrigs.UpdateTrigs(charUpdate.loc, 0.35f, charUpdate.face, GetCurFrame(), c, spriteMan, c.ID, map);

                    // Subtracting the duration rather than zeroing keeps the overshoot. At frame
                    // 3.2 with duration 3, the next key starts at 0.2.
                    frame -= curKeyFT.duration;
                    key++;
                    // The next keyframe is fetched before key wraps to 0, so if GetKeyFrame yields
                    // null past the last key or for an empty slot, the null branch below handles
                    // the end of the animation.
                    curKeyFT = curAnim.GetKeyFrame(key);

                    if (key >= curAnim.getKeyFrameArray().Length)
                        key = 0;

                    if (curKeyFT != null)
                        charTrigs.CheckHasGibs(c.cDef, GetCurFrame());
                }
            }
            // End of the keyframes. The last keyframe's script picks what comes next; if DoScript
            // returns false, EndAnim chooses the follow-up.
            if (curKeyFT == null)
            {
                // Ethereal is cleared before the script and put back only when the script stayed
                // on the same animation and jumped to a non-zero key, which is a loop within it.
                bool eth = c.charUpdate.ethereal;
                int tempAnimIndex = anim;
                c.charUpdate.ethereal = false;
                key = 0;
                frame = 0;
                if (!charScript.DoScript(curKeyF, this, charUpdate, this.charMeta, charKeys, c.ID))
                    EndAnim(charUpdate, charKeys);
                else
                {
                    if ((key != 0 && anim == tempAnimIndex))
                        c.charUpdate.ethereal = eth;
                }
                // Gotos set by the end script are dropped here, so they do not carry over to the
                // next tick.
                charScript.ClearGotos();
                // A dying character is put back to the key before the one current at tick start,
                // so a death pose is not replaced by the loop restart.
                if (charUpdate.dyingFrame > 0)
                    key = lastKey;
                charTrigs.CheckHasGibs(c.cDef, GetCurFrame());
            }
            else
            {
                if (lastKey > -1)
                {
                    // Runs the finished keyframe's script. If that script starts dying (dyingFrame
                    // goes from ≤0 to ≥1), key steps back to lastKey to hold the previous pose.
                    if (keyFrameEnded)
                    {
                        float dyFrame = charUpdate.dyingFrame;
                        charScript.DoScript(curKeyF, this, charUpdate, this.charMeta, charKeys, c.ID);
                        if (charUpdate.dyingFrame >= 1 && dyFrame <= 0)
                            key = lastKey;
                    }
                }
            }
        }

        /// <summary>
        /// Runs each tick's frame-tied effects (streams, drips, lasers, giblets, sparks, smoke)
        /// through CharTrigs, passing the current frame reference and, for lerp keyframes, the next
        /// one.
        /// </summary>
        public void UpdateThreadables(Character c)
        {
            // Stays -1 unless the current keyframe is flagged lerp; then it is the next key's
            // frameRef, falling back to key 0 past the end, on a null slot, or on a keyframe with
            // duration ≤ 0.
            int nextFrameRef = -1;
            CharMeta meta = c.GetMeta();
            CharUpdate charUpdate = c.charUpdate;
            if (Game1.charDef[c.cDef].GetAnimation(c.charAnim.anim).GetKeyFrame(c.charAnim.GetKey()).lerp)
            {
                int nKey = (c.charAnim.GetKey() + 1);
                if (nKey >= Game1.charDef[c.cDef].GetAnimation(c.charAnim.anim).getKeyFrameArray().Length)
                    nKey = 0;
                else if (Game1.charDef[c.cDef].GetAnimation(c.charAnim.anim).GetKeyFrame(nKey) == null)
                    nKey = 0;
                else if (Game1.charDef[c.cDef].GetAnimation(c.charAnim.anim).GetKeyFrame(nKey).duration <= 0)
                    nKey = 0;

                nextFrameRef = Game1.charDef[c.cDef].GetAnimation(c.charAnim.anim).GetKeyFrame(nKey).frameRef;
            }
            // Streams and drips are checked every 0.02 frameTime. streamOffset moves forward by a
            // random 0.1–0.5 each time and wraps by subtracting 6.28, so it stays below that
            // bound.
            if (streamFrame < 0)
            {
                charTrigs.streamOffset += Rand.GetRandomFloat(0.1f, 0.5f);
                if (charTrigs.streamOffset > 6.28f)
                    charTrigs.streamOffset -= 6.28f;
                streamFrame = 0.02f;
                charTrigs.CheckStream(charUpdate.loc, 0.35f, 1 - charUpdate.face, c, charDef, GetCurFrame(), nextFrameRef);
                if (c.charUpdate.drippy > 0)
                {
                    charTrigs.CheckDrips(charUpdate.loc, 0.35f, 1 - charUpdate.face, c, charDef, GetCurFrame(), nextFrameRef);
                }
            }

            if (c.GetMeta().isNeko || c.GetMeta().isCrow)
            {
                // Fires lasers at most once per 0.2 frameTime, and only while rVec is longer than
                // 0.3. Comparing LengthSquared with 0.3² avoids a square root.
                if ((laserFrame <= 0) && (c.charKeys.rVec.LengthSquared() > 0.3f * 0.3f))
                {
                    charTrigs.CheckLasers(charUpdate.loc, 0.35f, 1 - charUpdate.face, c, charDef, GetCurFrame(), nextFrameRef);
                    laserFrame = 0.2f;
                }
                laserFrame -= FMan.frameTime;
            }

            // Robots never spray giblets; the flag is forced off before the giblet update reads
            // it.
            if (meta.isRobot)
                charTrigs.hasGibSpray = false;

            if (charTrigs.hasGibSpray)
                charTrigs.UpdateGiblets(charDef, GetCurFrame(), 0.35f, charUpdate.loc, 1 - charUpdate.face, nextFrameRef, c);

            if (meta.isDish)
            {
                charTrigs.CheckHeadTop(charUpdate.loc, 0.35f, 1 - charUpdate.face, c, charDef, GetCurFrame(), nextFrameRef);
            }
            if (meta.isGhost)
            {
                sparkFrame -= FMan.frameTime;
                if (sparkFrame < 0)
                {
                    // Ghost smoke fires at random gaps of up to 0.1 frameTime.
                    sparkFrame = Rand.GetRandomFloat(0, 0.1f);

                    charTrigs.CheckGhostSmoke(charUpdate.loc, 0.35f, 1 - charUpdate.face, c, charDef, GetCurFrame());
                }
            }
            // juicybot, robot, cyborg
            if (meta.isRobot || meta.isCyborg || meta.isJuicyRobot)
            {
                // Juggernauts spark once dead or while giantVulnTimer runs; other robot types
                // spark below a quarter of max health, e.g. hp under 25 when mhp is 100.
                bool doHandle = false;
                if (meta.isJuggernaut)
                {
                    if ((c.charUpdate.hp <= 0) || (c.charUpdate.giantVulnTimer > 0))
                        doHandle = true;
                }
                else
                {
                    if (c.charUpdate.hp < (c.charUpdate.mhp / 4))
                        doHandle = true;
                }
                if (doHandle)
                {
                    // sp keeps the timer value before this tick's decrement, so the burst check
                    // below can tell whether it crossed a step.
                    float sp = sparkFrame;
                    sparkFrame -= FMan.frameTime;
                    if (sparkFrame < 0)
                    {
                        sparkFrame = Rand.GetRandomFloat(0, 0.2f);
                        charTrigs.CheckSparks(charUpdate.loc, 0.35f, 1 - charUpdate.face, c, charDef, GetCurFrame());
                    }

                    // Casting to int after scaling by 40 splits the timer into 0.025 steps; a
                    // burst fires whenever the timer crosses a step. For example, 0.051 → 0.049
                    // gives 2 → 1. The burst only happens for airborne, dehealthified characters
                    // that are neither robot nor juicy robot, which here leaves cyborgs.
                    if ((int)(sp * 40) !=
                        (int)(sparkFrame * 40) && c.charUpdate.dehealthified && !meta.isRobot && !meta.isJuicyRobot && c.charUpdate.state == CharUpdate.State.Airborne)
                        for (int i = 0; i < 5; i++)
                            Game1.spriteMan.AddSprite((int)SpriteManager.Index.Spark, 
                                c.charUpdate.loc + Rand.GetRandomVec2(-50.0f, 50.0f, -80.0f, -40.0f),
                                Rand.GetRandomVec2(-100.0f, 100.0f, -100.0f, 100.0f),
                                Rand.GetRandomFloat(2, 3), Rand.CoinToss(0.5f) ? (int)(Sprite.Color.Blue) : (int)(Sprite.Color.White));
                }
            }

            // Machine smoke emits only while it has life left and its gap timer has run out. The
            // gap resets to 0.05–0.1 only when CheckMachineSmoke reports that it emitted.
            if (smokeMachineLife > 0 && smokeMachineFrame <= 0)
            {
                if (charTrigs.CheckMachineSmoke(charUpdate.loc, 0.35f, 1 - charUpdate.face, c, charDef, GetCurFrame()))
                {
                    smokeMachineFrame = Rand.GetRandomFloat(0.05f, 0.1f);
                    // The idle sound plays at most once per unit of frameTime, because
                    // smokePlayFrame counts down from 1 below.
                    if (smokePlayFrame <= 0)
                    {
                        Sound.PlaySnd(Sound.Category.FX, "chainidle");
                        smokePlayFrame = 1;
                    }
                }
            }

            if (smokePlayFrame > 0)
            {
                smokePlayFrame -= FMan.frameTime;
            }
        }
        /// <summary>
        /// Advances playback without a Character: no transition gates, waits, speed bonus, triggers
        /// or dying hold, and scripts go through DoNullScript. The current animation and keyframe
        /// must exist, because nothing here checks for null.
        /// </summary>
        public void NullUpdate(CharDef charDef)
        {
            Animation curAnim = charDef.GetAnimation(anim);
            KeyFrame curKeyF = curAnim.GetKeyFrame(key);
            KeyFrame curKeyFT = curAnim.GetKeyFrame(key);

            // frame updating...
            frame += FMan.frameTime * 30 * speedFac;

            bool keyFrameEnded = false;
            int lastKey = key - 1;

            streamFrame -= FMan.frameTime;

            // Same end-of-keyframe step as Update: keep the overshoot and fetch the next keyframe
            // before wrapping.
            if (frame > curKeyFT.duration)
            {
                keyFrameEnded = true;
                frame -= curKeyFT.duration;
                key++;
                curKeyFT = curAnim.GetKeyFrame(key);

                if (key >= curAnim.getKeyFrameArray().Length)
                    key = 0;
            }
            if (curKeyFT == null)
            {
                key = 0;
                frame = 0;
                charScript.DoNullScript(curKeyF);
            }
            else
            {
                // As in Update, key 0's script is skipped here; a null curKeyFT above runs the
                // last keyframe's script once and restarts at key 0.
                if (lastKey > -1)
                {
                    if (keyFrameEnded)
                    {
                        charScript.DoNullScript(curKeyF);
                    }
                }
            }
        }


        /// <summary>
        /// Jumps to key i at its start. Pending gotos are cleared first so an earlier request
        /// cannot override this jump. The key is not checked; SetKey is the checked way to set it.
        /// </summary>
        public void GotoFrame(int i)
        {
            charScript.ClearGotos();

            key = i;
            frame = 0;
            canCancel = false;
        }

        /// <summary>
        /// Sets a jump trajectory from the meta: horizontal speed from the held direction (left
        /// wins if both are held, and none keeps the old X) and a vertical speed of jump × 1.2
        /// upward. For example, jump 500 gives traj.Y -600.
        /// </summary>
        public void JoyJump(CharKeys charKeys, CharUpdate charUpdate)
        {
            CharMeta meta = Game1.charMeta[this.charMeta];
            if (charKeys.keyRight)
                charUpdate.traj.X = meta.speed;
            if (charKeys.keyLeft)
                charUpdate.traj.X = -meta.speed;
            charUpdate.traj.Y = -meta.jump;

            charUpdate.state = CharUpdate.State.Airborne;
            charUpdate.traj.Y *= 1.2f;
        }
        /// <summary>
        /// Chooses the follow-up when an animation finishes without its script picking one.
        /// Branches are checked in order and the first match on animName wins; names that match no
        /// branch leave the animation as it is.
        /// </summary>
        void EndAnim(CharUpdate charUpdate, CharKeys charKeys)
        {
            CharMeta meta = Game1.charMeta[this.charMeta];
            // A run-start chains into walk, jog or run depending on which movement key is held.
            if (animName == meta.runstart_anim || animName == meta.altRunStart_anim)
            {
                if (charKeys.keyWalk)
                    SetAnim(meta.walk_anim, charUpdate);
                else if (charKeys.keyJog)
                    SetAnim(meta.jog_anim, charUpdate);
                else
                    SetAnim(meta.run_anim, charUpdate);
            }
            else if (animName == meta.fturn_anim)
            {
                if (meta.isNeko || meta.isCrow)
                    SetAnim(meta.hover_anim, charUpdate);
                else
                    SetAnim(meta.fly_anim, charUpdate);
            }
            else if (animName == meta.runend_anim)
            {
                SetAnim(meta.idle_anim, charUpdate);
            }
            else if (animName == meta.land_anim)
            {
                SetAnim(meta.idle_anim, charUpdate);
            }
            else if (animName == meta.jump_anim)
            {
                // The jump animation switches to flying and only then applies the jump trajectory,
                // so the launch happens at the end of the wind-up.
                SetAnim(meta.fly_anim, charUpdate);
                JoyJump(charKeys, charUpdate);
            }
            else if (animName == meta.hit_anim)
            {
                SetAnim(meta.idle_anim, charUpdate);
            }
            else if (animName == meta.takeoff_anim)
            {
                SetAnim(meta.hover_anim, charUpdate);
            }
            else if (animName == meta.launch_anim)
            {
                SetAnim(meta.flight_anim, charUpdate);
            }
            else if (animName == meta.turn_anim || animName == meta.altturn_anim)
            {
                // After a turn, holding the direction now faced goes into run-start (or run if the
                // CharDef has no run-start). Otherwise, three SetAnim calls run in turn; each runs
                // its keyframe 0 script, and the last name the CharDef actually has is the one
                // left playing.
                if (charUpdate.face == 1 && charKeys.keyRight)
                {
                    if (CheckAnim(meta.runstart_anim) > -1)
                        SetAnim(meta.runstart_anim, charUpdate);
                    else
                        SetAnim(meta.run_anim, charUpdate);
                }
                else if (charUpdate.face == 0 && charKeys.keyLeft)
                {
                    if (CheckAnim(meta.runstart_anim) > -1)
                        SetAnim(meta.runstart_anim, charUpdate);
                    else
                        SetAnim(meta.run_anim, charUpdate);
                }
                else
                {
                    SetAnim(meta.idle_anim, charUpdate);
                    SetAnim(meta.run_anim, charUpdate);
                    SetAnim(meta.runend_anim, charUpdate);
                }
            }
            else if (animName == "lie")
            {
                // Scene change: move to the map's script destination, drop every existing
                // character not on the GoodGuys team, then swap this character's meta and def in
                // both this object and the Character so that SetAnim looks up the new CharDef.
                IxdaRo.world.WorldManager.curWorld = Game1.gameMap.scriptDestWorld;
                Game1.gameMap.SetMap(Game1.gameMap.scriptDestMap);
                for (int i = 0; i < Game1.character.Length; i++)
                {
                    if (Game1.character[i].exists && Game1.character[i].team != Character.Team.GoodGuys)
                        Game1.character[i].exists = false;
                }
                charMeta = Game1.character[charUpdate.ID].charMeta = CharMeta.Gown_Crawl;
                charDef = Game1.character[charUpdate.ID].cDef = 6;

                SetAnim("liefall", charUpdate);
                // Resets the map's transition counters so the new scene's transition starts fresh.
                Game1.gameMap.CrazyTransitionInFrame = 0;
                Game1.gameMap.CrazyTransitionOutFrame = 1;

                Sound.PlaySnd(Sound.Category.FX, "lieend");
            }
            else if (animName == "rockout")
            {              
                // Tells the solo manager the run is finished, then returns to idle.
                Game1.soloMgr.Finish();
                SetAnim(meta.idle_anim, charUpdate);
            }
            else if (animName == "armsit")
            {
                IxdaRo.world.WorldManager.curWorld = Game1.gameMap.scriptDestWorld;
                Game1.gameMap.SetMap(Game1.gameMap.scriptDestMap);
                for (int i = 0; i < Game1.character.Length; i++)
                {
                    if (Game1.character[i].exists && Game1.character[i].team != Character.Team.GoodGuys)
                        Game1.character[i].exists = false;
                }
                charMeta = Game1.character[charUpdate.ID].charMeta = CharMeta.Welnovo_Katana;
                charDef = Game1.character[charUpdate.ID].cDef = 0;

                // overRide forces the restart even if the name already matches animName.
                SetAnim("armsit2", charUpdate, true);
                Game1.gameMap.CrazyTransitionInFrame = 0;
                Game1.gameMap.CrazyTransitionOutFrame = 1;

                Sound.PlaySnd(Sound.Category.FX, "lieend");
            }
            else if (animName == "handoff")
            {
                IxdaRo.world.WorldManager.curWorld = Game1.gameMap.scriptDestWorld;
                Game1.gameMap.SetMap(Game1.gameMap.scriptDestMap);
                // Unlike the other scene branches, this one also resets the sprite manager before
                // the new map is used.
                Game1.spriteMan.Reset();
                for (int i = 0; i < Game1.character.Length; i++)
                {
                    if (Game1.character[i].exists && Game1.character[i].team != Character.Team.GoodGuys)
                        Game1.character[i].exists = false;
                }
                charMeta = Game1.character[charUpdate.ID].charMeta = CharMeta.Gown_Arm;
                charDef = Game1.character[charUpdate.ID].cDef = 6;

                SetAnim("armgetup", charUpdate);
                Game1.gameMap.CrazyTransitionInFrame = 0;
                Game1.gameMap.CrazyTransitionOutFrame = 1;

                Sound.PlaySnd(Sound.Category.FX, "lieend");
            }
            else if (animName == "chairscream")
            {
                IxdaRo.world.WorldManager.curWorld = Game1.gameMap.scriptDestWorld;
                // Sets a global flag before the map loads; this is the only scene branch that
                // skips removing the non-GoodGuys characters.
                Game1.levelMgr.SetGlobalFlag("scream");
                Game1.gameMap.SetMap(Game1.gameMap.scriptDestMap);
                charMeta = Game1.character[charUpdate.ID].charMeta = CharMeta.Welnovo_Claws;
                charDef = Game1.character[charUpdate.ID].cDef = 0;

                SetAnim("screamup", charUpdate);
                Game1.gameMap.CrazyTransitionInFrame = 0;
                Game1.gameMap.CrazyTransitionOutFrame = 1;

                Sound.PlaySnd(Sound.Category.FX, "slash1");
                Sound.PlaySnd(Sound.Category.FX, "chunk");
                Sound.PlaySnd(Sound.Category.FX, "crunch");
                Sound.PlaySnd(Sound.Category.FX, "crush");
                Sound.PlaySnd(Sound.Category.FX, "lieend");

                // Scatters 128 wall-blood sprites up to 500 units to either side and 300 units
                // above the character.
                for (int i = 0; i < 128; i++)
                    Game1.spriteMan.AddWallblood(Game1.character[charUpdate.ID].charUpdate.loc + Rand.GetRandomVec2(-500.0f, 500.0f, -300, 0), true);
                
                // Spawns a monster 250 units to the right; SpawnMonster returns -1 on failure, and
                // then the setup is skipped.
                int newChar = Game1.spawnMgr.SpawnMonster(Game1.character[charUpdate.ID].charUpdate.loc + new Vector2(250.0f, 0.0f), 0);
                if (newChar > -1)
                {
                    Game1.character[newChar].charUpdate.face = 0;
                    Game1.character[newChar].charUpdate.state = CharUpdate.State.Grounded;

                    Game1.character[newChar].charAnim.SetAnim("exe2", Game1.character[newChar].charUpdate);
                }

                // Five rounds of four gib types, each placed at a random offset, with random
                // counts and variants passed through to AddGib.
                for (int i = 0; i < 5; i++)
                {
                    // gibs fly around
                    Game1.spriteMan.AddGib(Game1.character[charUpdate.ID].charUpdate.loc + Rand.GetRandomVec2(-500.0f, 500.0f, 16, 48), 
                        Rand.GetRandomInt(0, 2), 1, 1, 1, 1, 1, "topland", Rand.GetRandomInt(1, 4), 0.35f, Game1.gameMap.CurMap(), -1);
                    Game1.spriteMan.AddGib(Game1.character[charUpdate.ID].charUpdate.loc + Rand.GetRandomVec2(-500.0f, 500.0f, 16, 48),
                        Rand.GetRandomInt(0, 2), 1, 1, 1, 1, 1, "bottomland", Rand.GetRandomInt(1, 4), 0.35f, Game1.gameMap.CurMap(), -1);
                    Game1.spriteMan.AddGib(Game1.character[charUpdate.ID].charUpdate.loc + Rand.GetRandomVec2(-500.0f, 500.0f, 16, 48),
                        Rand.GetRandomInt(0, 2), 1, 1, 1, 1, 1, "splitlegsland", Rand.GetRandomInt(4, 6), 0.35f, Game1.gameMap.CurMap(), -1);
                    Game1.spriteMan.AddGib(Game1.character[charUpdate.ID].charUpdate.loc + Rand.GetRandomVec2(-500.0f, 500.0f, 16, 48),
                        Rand.GetRandomInt(0, 2), 1, 1, 1, 1, 1, "armland", Rand.GetRandomInt(0, 2), 0.35f, Game1.gameMap.CurMap(), -1);
                }
            }
            else if (animName == "jmid")
            {
                // The jump-mid animation leads into the fall animation; when the fall ends, a
                // grounded character is set airborne.
                SetAnim("jfall", charUpdate);
            }
            else if (animName == "jfall")
            {
                if (charUpdate.state == CharUpdate.State.Grounded)
                    charUpdate.state = CharUpdate.State.Airborne;
            }
            else if (animName == meta.inactive_anim)
            {
                // When the inactive animation finishes, the character is left ethereal; SetAnim
                // clears this again on the next animation change.
                charUpdate.ethereal = true;
            }
        }
        /// <summary>
        /// Frame reference of the current keyframe; the current animation and keyframe must both
        /// exist.
        /// </summary>
        public int GetCurFrame()
        {
            int temp = Game1.charDef[charDef].GetAnimation(anim).GetKeyFrame(key).frameRef;
            return temp;
        }

        /// <summary>
        /// Starts an animation without forcing; a request for the name already playing does
        /// nothing.
        /// </summary>
        public void SetAnim(string newAnim, CharUpdate charUpdate)
        {
            SetAnim(newAnim, charUpdate, false);
        }
        public void SetAnim(string newAnim, CharUpdate charUpdate, bool overRide)
        {
            // Alias names map to this meta's real animation names. For runstart, a one-shot
            // override stored in charUpdate.runStartAnim wins and is consumed.
            switch (newAnim)
            {
                case "run":
                    newAnim = Game1.charMeta[this.charMeta].run_anim;
                    break;
                case "runstart":
                    newAnim = Game1.charMeta[this.charMeta].runstart_anim;
                    if (charUpdate.runStartAnim != null)
                    {
                        newAnim = charUpdate.runStartAnim;
                        charUpdate.runStartAnim = null;
                    }
                    break;
                case "runend":
                    newAnim = Game1.charMeta[this.charMeta].runend_anim;
                    break;
                case "switch":
                    newAnim = Game1.charMeta[this.charMeta].switch_anim;
                    break;
                case "fswitch":
                    newAnim = Game1.charMeta[this.charMeta].fswitch_anim;
                    break;
                case "idle":
                    newAnim = Game1.charMeta[this.charMeta].idle_anim;
                    break;
                case "hit":
                    newAnim = Game1.charMeta[this.charMeta].hit_anim;
                    break;
                case "idlet":
                    newAnim = Game1.charMeta[this.charMeta].idlet_anim;
                    break;
                case "attack":
                    newAnim = Game1.charMeta[this.charMeta].attack_anim;
                    break;
                case "strong":
                    newAnim = Game1.charMeta[this.charMeta].strong_anim;
                    break;
                case "dying":
                    newAnim = Game1.charMeta[this.charMeta].dying_anim;
                    break;
                case "fly":
                    newAnim = Game1.charMeta[this.charMeta].fly_anim;
                    break;
                case "flip":
                    newAnim = Game1.charMeta[this.charMeta].flip_anim;
                    break;
                case "jump":
                    newAnim = Game1.charMeta[this.charMeta].jump_anim;
                    break;
                case "land":
                    newAnim = Game1.charMeta[this.charMeta].land_anim;
                    break;
            }

            // handle alternate run
            if (newAnim == Game1.charMeta[this.charMeta].turn_anim)
            {
                if (charUpdate.altRunStart)
                {
                    newAnim = Game1.charMeta[this.charMeta].altturn_anim;
                    charUpdate.altRunStart = false;
                }
            }
            else if (newAnim == Game1.charMeta[this.charMeta].runstart_anim)
            {
                if (charUpdate.altRunStart)
                {
                    newAnim = Game1.charMeta[this.charMeta].altRunStart_anim;
                    charUpdate.altRunStart = false;
                }
            }
            else if (newAnim == Game1.charMeta[this.charMeta].walk_anim)
            {
                if (charUpdate.altRunStart)
                {
                    newAnim = Game1.charMeta[this.charMeta].altRunStart_anim;
                    charUpdate.altRunStart = false;
                }
            }

            // handle setting the anim
            if (newAnim != animName || overRide)
            {
                if (charUpdate != null)
                {
                    if (charUpdate.landAnim != null)
                        charUpdate.landAnim = null;
                    if (charUpdate.runStartAnim != null)
                        charUpdate.runStartAnim = null;

                    // altRunStart goes back to the meta's default on every change, so any
                    // alternate swap applies only to the next request.
                    if (Game1.charMeta[this.charMeta].altdefault)
                        charUpdate.altRunStart = true;
                    else
                        charUpdate.altRunStart = false;

                    // A request for idle while hp is negative becomes the dying animation, if the
                    // CharDef has one.
                    if (newAnim == Game1.charMeta[this.charMeta].idle_anim ||
                        newAnim == Game1.charMeta[this.charMeta].idlet_anim)
                    {
                        if (charUpdate.hp < 0)
                            if (CheckAnim(Game1.charMeta[this.charMeta].dying_anim) > -1)
                                newAnim = Game1.charMeta[this.charMeta].dying_anim;
                    }
                }

                int tempAnim = CheckAnim(newAnim);
                if (tempAnim > -1)
                {
                    // Per-animation state (speed, wait, gotos, cancel window, and the floating,
                    // ethereal, charge, magic, block and grab-input flags) resets before the new
                    // animation's first script can set it again.
                    speedFac = 1;
                    if (charUpdate != null)
                        charUpdate.wait = 0;
                    charScript.ClearGotos();
                    canCancel = false;

                    if (charUpdate != null)
                    {
                        charUpdate.floating = false;
                        charUpdate.ethereal = false;
                        charUpdate.wcharge = 0;
                        charUpdate.magic = 0;

                        charUpdate.block = CharUpdate.Block.Normal;
                        charUpdate.getsAllGrabInput = false;
                        charUpdate.getsExeGrabInput = false;
                    }

                    anim = tempAnim;
                    animName = newAnim;
                    frame = 0;
                    key = 0;

                    if (charUpdate != null)
                    {
                        // Keyframe 0's script runs immediately, because Update only runs a
                        // keyframe's script once that keyframe has been passed. It takes its meta
                        // index from the Character, not from this object.
                        charScript.DoScript(Game1.charDef[charDef].GetAnimation(anim).GetKeyFrame(0), this, charUpdate, Game1.character[charUpdate.ID].charMeta, Game1.character[charUpdate.ID].charKeys, charUpdate.ID);
                        charTrigs.CheckHasGibs(charDef, Game1.charDef[charDef].GetAnimation(anim).GetKeyFrame(key).frameRef);
                        if (charUpdate.ID < 2) // player...
                        {
                            if (animName == Game1.charMeta[this.charMeta].switch_anim ||
                                animName == Game1.charMeta[this.charMeta].fswitch_anim)
                            {
                                // The switch bonus is applied after the script, so a CatBead
                                // raises any speedFac below 2 up to 2 and leaves higher values
                                // alone.
                                if (Game1.beadMgr.beads[charUpdate.ID].HasBead(IxdaRo.player.InvCatalog.InvItemName.CatBead))
                                    if (speedFac < 2)
                                        speedFac = 2;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the key and, if the animation exists, falls back to key 0 when that keyframe is
        /// null or has duration ≤ 0. frame is not reset.
        /// </summary>
        public void SetKey(int key)
        {
            this.key = key;
            if (Game1.charDef[charDef].GetAnimation(anim) != null)
            {
                if (Game1.charDef[charDef].GetAnimation(anim).GetKeyFrame(key) == null)
                    this.key = 0;
                else if (Game1.charDef[charDef].GetAnimation(anim).GetKeyFrame(key).duration <= 0)
                    this.key = 0;
            }
        }

        public float GetFrame()
        {
            return frame;
        }

        public void SetFrame(float frame)
        {
            this.frame = frame;
        }

        /// <summary>
        /// Linear search by name through the CharDef's animations, skipping null slots. It returns
        /// the first matching index, or -1 if none matches.
        /// </summary>
        public int CheckAnim(string name)
        {
            for (int i = 0; i < Game1.charDef[charDef].GetAnimationArray().Length; i++)
            {
                Animation ptrAnim = Game1.charDef[charDef].GetAnimation(i);
                if (ptrAnim != null)
                    if (ptrAnim.name == name)
                        return i;
            }
            return -1;
        }
    }
}
