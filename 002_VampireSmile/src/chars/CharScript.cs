/*
 * Turns per-keyframe animation script commands into game-state changes for one character, and
 * buffers attack-style button input so that a script can redirect the animation to a chosen frame.
 * A keyframe's command list goes to DoScript, which hands each command to ExecuteCommand in order
 * and stops at the first one that reports a frame jump. The Set*Goto commands fill the gotos
 * table, and UpdateGotos later reads that table together with the last pressed button to jump
 * frames and record practice keys. Some map-wide commands pass through CanExecute, so in a
 * networked session only the host runs them from the local script and relays them to clients.
 */
using Microsoft.Xna.Framework;
using IxdaRo.achievements.cheevos;
using IxdaRo.arcade;
using IxdaRo.audio;
using IxdaRo.chars.script;
using IxdaRo.director;
using IxdaRo.maps;
using IxdaRo.menu;
using IxdaRo.player;
using xCharEdit;

namespace IxdaRo.chars
{
    public class CharScript
    {
        /// <summary>
        /// Target keyframe for each GotoKey, indexed by the enum's numeric value, for example
        /// gotos[(int)GotoKey.Saw] is gotos[4]. A value of -1 means no target is set, and
        /// UpdateGotos ignores that slot.
        /// </summary>
        public int[] gotos = new int[16];

        /// <summary>
        /// Most recent button choice seen by UpdateGotos. It is never reset there, so a press stays
        /// buffered across frames until ClearGotos or Init sets it back to None.
        /// </summary>
        public GotoKey lastKey;

        /// <summary>
        /// Every slot starts at -1, so a fresh script has no pending redirects until a Set*Goto
        /// command fills one.
        /// </summary>
        public CharScript()
        {
            for (int i = 0; i < gotos.Length; i++)
            {
                gotos[i] = -1;
            }
        }

        /// <summary>
        /// Call this once per update after the character's keys are read. It maps held buttons to a
        /// GotoKey, and when that key's slot holds a target it may turn the character, records
        /// practice keys, and jumps the animation. Nothing here clears the slots or lastKey, so the
        /// jump repeats on every call until something clears them.
        /// </summary>
        public void UpdateGotos(Character c)
        {
            CharKeys charKeys = c.charKeys;
            CharAnim charAnim = c.charAnim;
            CharUpdate charUpdate = c.charUpdate;
            // The checks run from lowest to highest priority, and each later match overwrites
            // lastKey. Jump beats Grab, Grab beats Sec, and any strong combination beats any
            // attack combination. For example, attack and strong held together end as Saw.
            if (charKeys.keyAttack)
            {
                lastKey = GotoKey.Attack;
            }
            // Attack held with keyDown selects Upper and attack held with keyUp selects Lower,
            // exactly as written. The strong pairs below follow the same pattern.
            if (charKeys.keyAttack && charKeys.keyDown)
            {
                lastKey = GotoKey.Upper;
            }
            if (charKeys.keyAttack && charKeys.keyUp)
            {
                lastKey = GotoKey.Lower;
            }
            if (charKeys.keyStrong)
            {
                lastKey = GotoKey.Saw;
            }
            if (charKeys.keyStrong && charKeys.keyDown)
            {
                lastKey = GotoKey.SawUpper;
            }
            if (charKeys.keyStrong && charKeys.keyUp)
            {
                lastKey = GotoKey.SawLower;
            }
            if (charKeys.keySec)
            {
                lastKey = GotoKey.Sec;
            }
            if (charKeys.keyGrab)
            {
                lastKey = GotoKey.Grab;
            }
            if (charKeys.keyJump)
            {
                lastKey = GotoKey.Jump;
            }
            // Zero is GotoKey.None. The key has to be both pending and mapped to a target, which
            // is any value above -1.
            if (lastKey != 0 && gotos[(int)lastKey] > -1)
            {
                // Only a character that is free and not giant may turn here. If left and right are
                // both held, right wins because it is checked last.
                if (c.charUpdate.charGrab.grabbedByChar < 0 && !c.GetMeta().isGiant)
                {
                    if (charKeys.keyLeft)
                    {
                        charUpdate.face = 0;
                    }
                    if (charKeys.keyRight)
                    {
                        charUpdate.face = 1;
                    }
                }
                // While grabbed, practice keys are credited to the grabber's ID instead of this
                // character's ID.
                int pID = (c.charUpdate.charGrab.grabbedByChar <= -1) ? c.ID : c.charUpdate.charGrab.grabbedByChar;
                switch (lastKey)
                {
                    // A directional saw press records the direction code only when that direction
                    // has its own target, different from the plain Saw slot 4. The base code is
                    // always recorded. For example, after SetSawAnyGoto alone, gotos[4] equals
                    // gotos[5] and only code 1 is recorded.
                    case GotoKey.SawUpper:
                        if (gotos[4] != gotos[5])
                            Game1.practice.SetKey(4, pID);
                        Game1.practice.SetKey(1, pID);
                        break;
                    case GotoKey.SawLower:
                        if (gotos[4] != gotos[6])
                            Game1.practice.SetKey(5, pID);
                        Game1.practice.SetKey(1, pID);
                        break;
                    // Same rule for attacks, compared against the plain Attack slot 1. Direction
                    // codes 4 and 5 match the codes that IfDownGoto and IfUpGoto record.
                    case GotoKey.Upper:
                        if (gotos[1] != gotos[2])
                            Game1.practice.SetKey(4, pID);
                        Game1.practice.SetKey(0, pID);
                        break;
                    case GotoKey.Lower:
                        if (gotos[1] != gotos[3])
                            Game1.practice.SetKey(5, pID);
                        Game1.practice.SetKey(0, pID);
                        break;
                    case GotoKey.Attack:
                        Game1.practice.SetKey(0, pID);
                        break;
                    case GotoKey.Grab:
                        Game1.practice.SetKey(3, pID);
                        break;
                    case GotoKey.Saw:
                        Game1.practice.SetKey(1, pID);
                        break;
                    // Jump has no case here, so a jump redirect records no practice key.
                    case GotoKey.Sec:
                        Game1.practice.SetKey(9, pID);
                        break;
                }
                // The jump uses the slot of whichever key won the priority checks above.
                charAnim.GotoFrame(gotos[(int)lastKey]);
            }
        }

        /// <summary>
        /// Resets the buffered key and every goto slot to the constructor's state. ExecuteCommand
        /// reaches this through the ClearGotos command, and Init reaches it too.
        /// </summary>
        public void ClearGotos()
        {
            lastKey = GotoKey.None;
            for (int i = 0; i < gotos.Length; i++)
            {
                gotos[i] = -1;
            }
        }

        /// <summary>
        /// Reduced runner for keyframes whose character takes no scripted actions. It plays sounds
        /// and sets quakes and skips every other command. It returns true when the keyframe held at
        /// least one non-null command, even if none of them had an effect.
        /// </summary>
        public bool DoNullScript(xCharEdit.Character.KeyFrame k)
        {
            bool frameJumped = false;
            bool result = false;
            for (int i = 0; i < k.GetScriptCommandArray().Length; i++)
            {
                ScriptCommand scriptCommand = k.GetScriptCommand(i);
                if (scriptCommand != null)
                {
                    result = true;
                    switch (scriptCommand.command)
                    {
                        case ScriptCommandParser.Command.Play:
                            Sound.PlaySnd(Sound.Category.FX, scriptCommand.sParam);
                            break;
                        case ScriptCommandParser.Command.Quake:
                            // The integer parameter is in tenths, so a parameter of 5 gives a
                            // quake strength of 0.5.
                            QuakeManager.SetQuake((float)scriptCommand.iParam / 10f);
                            break;
                    }
                }
                if (frameJumped)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gate for commands that change shared map state. The host relays the command with the
        /// character ID and also runs it. A client runs it only when netInduced is true. An offline
        /// game always runs it. Because DoScript passes false, a client skips these commands when
        /// they come from its own scripts.
        /// </summary>
        private bool CanExecute(ScriptCommand s, int ID, bool netInduced)
        {
            if (Game1.netSession.IsHost())
            {
                Game1.netSession.netGame.SendCharScript(Game1.netSession.session, s, ID);
                return true;
            }
            if (Game1.netSession.IsClient())
            {
                return netInduced;
            }
            return true;
        }

        /// <summary>
        /// Applies one script command to the character in slot ID, using the given anim, update,
        /// keys and meta index. It returns true only for commands that jump the frame and flag it:
        /// GotoFrame, the If...Goto family except IfDuelFailGoto and IfEdgeGoto. DoScript uses that
        /// result to stop processing the rest of the keyframe.
        /// </summary>
        public bool ExecuteCommand(ScriptCommand s, CharAnim charAnim, CharUpdate charUpdate, int charMeta, CharKeys charKeys,
            int ID, bool netInduced)
        {
            bool frameJumped = false;
            switch (s.command)
            {
                // Runs only offline and only when this character's meta is a boss. Character slots
                // from 4 upward are scanned for another existing boss.
                case ScriptCommandParser.Command.BossKill:
                    if (!Game1.netSession.IsHost() && !Game1.netSession.IsClient() && Game1.charMeta[charMeta].isBoss)
                    {
                        bool otherBossAlive = false;
                        for (int i = 4; i < Game1.character.Length; i++)
                        {
                            if (i != ID && Game1.character[i].exists && Game1.character[i].GetMeta().isBoss)
                            {
                                otherBossAlive = true;
                            }
                        }
                        // When this is the last boss, every other non-boss character from slot 4
                        // upward is removed before the bucket is told about the boss kill, and the
                        // wave is ended. When another boss remains, the wave UI calls still run,
                        // but no characters are removed.
                        if (!otherBossAlive)
                        {
                            for (int j = 4; j < Game1.character.Length; j++)
                            {
                                if (j != ID && !Game1.character[j].GetMeta().isBoss && Game1.character[j].exists)
                                {
                                    Game1.character[j].exists = false;
                                }
                            }
                            Game1.gameMap.bucket.BossKillBucket();
                            Game1.hud.ResetWaveDefeatedOkFrame();
                            Game1.hud.DefeatWave();
                        }
                        else
                        {
                            Game1.hud.ResetWaveDefeatedOkFrame();
                            Game1.hud.DefeatWave();
                        }
                    }
                    break;
                // These five kill variants share the credit logic and differ only in the per-kind
                // call made on the killer's game player.
                case ScriptCommandParser.Command.CleanKilled:
                case ScriptCommandParser.Command.RendKilled:
                case ScriptCommandParser.Command.SmashKilled:
                case ScriptCommandParser.Command.SlasherKilled:
                case ScriptCommandParser.Command.BlastKilled:
                    // lastHitBy has to be a valid game player index. -1 means no attacker is
                    // recorded, and the command does nothing.
                    if (charUpdate.lastHitBy > -1 && charUpdate.lastHitBy < Game1.gamePlayerMgr.gamePlayer.Length)
                    {
                        // Achievement progress is kept only for the first two indices, and only
                        // until the achievement unlocks. The counter increases once per kill and
                        // Unlock(false) is then called on it.
                        if (charUpdate.lastHitBy < 2 && !Game1.achievementMgr.playerAchievements[charUpdate.lastHitBy].achievementList[
                            (int)achievements.PlayerAchievements.AchievementName.Separate100Dudes].unlocked)
                        {
                            var separate100Dudes =
                                (Separate100Dudes)
                                    Game1.achievementMgr.playerAchievements[charUpdate.lastHitBy].achievementList[(int)achievements.PlayerAchievements.AchievementName.Separate100Dudes];
                            separate100Dudes.dudesChopped++;
                            separate100Dudes.Unlock(false);
                        }
                        // The victim is marked effectively dead whether or not the killer's game
                        // player is active. Hit credit and kill-type credit need the killer to be
                        // active.
                        Game1.character[ID].effectivelyDead = true;
                        Game1.hud.ResetWaveDefeatedOkFrame();
                        if (Game1.gamePlayerMgr.gamePlayer[charUpdate.lastHitBy].active)
                        {
                            Game1.gamePlayerMgr.gamePlayer[charUpdate.lastHitBy].DoHit(s.iParam, true);
                            switch (s.command)
                            {
                                case ScriptCommandParser.Command.RendKilled:
                                    Game1.gamePlayerMgr.gamePlayer[charUpdate.lastHitBy].DoRendKill();
                                    break;
                                case ScriptCommandParser.Command.SlasherKilled:
                                    Game1.gamePlayerMgr.gamePlayer[charUpdate.lastHitBy].DoSlasherKill();
                                    break;
                                case ScriptCommandParser.Command.SmashKilled:
                                    Game1.gamePlayerMgr.gamePlayer[charUpdate.lastHitBy].DoSmashKill();
                                    break;
                                case ScriptCommandParser.Command.CleanKilled:
                                    Game1.gamePlayerMgr.gamePlayer[charUpdate.lastHitBy].DoCleanKill();
                                    break;
                                case ScriptCommandParser.Command.BlastKilled:
                                    Game1.gamePlayerMgr.gamePlayer[charUpdate.lastHitBy].DoBlastKill();
                                    break;
                            }
                        }
                    }
                    break;
                // Forces hp to at most minus a quarter of max hp. With mhp 100, hp 40 becomes -25,
                // while hp -60 is left unchanged. The flag is set in both cases.
                case ScriptCommandParser.Command.DeHealthify:
                    if (charUpdate.hp > charUpdate.mhp / -4f)
                    {
                        charUpdate.hp = charUpdate.mhp / -4f;
                    }
                    charUpdate.dehealthified = true;
                    break;
                case ScriptCommandParser.Command.JoyJump:
                    charAnim.JoyJump(charKeys, charUpdate);
                    break;
                case ScriptCommandParser.Command.SetAnim:
                    charAnim.SetAnim(s.sParam, charUpdate);
                    break;
                // Unconditional jump, so DoScript skips the rest of this keyframe's commands.
                case ScriptCommandParser.Command.GotoFrame:
                    charAnim.GotoFrame(s.iParam);
                    frameJumped = true;
                    break;
                // JudgeRise, Engied, LiftStop, LiftFree, LiftSmash and CeilingSmash go through
                // CanExecute so the host and clients agree on map state.
                case ScriptCommandParser.Command.JudgeRise:
                    if (CanExecute(s, ID, netInduced))
                    {
                        Game1.gameMap.CurMap().scriptMgr.SetFlag("judgerise");
                    }
                    break;
                // Reads keys from the global character slot, not from the charKeys argument. Right
                // wins when both directions are held.
                case ScriptCommandParser.Command.JoyTurn:
                    if (Game1.character[ID].charKeys.keyLeft)
                    {
                        charUpdate.face = 0;
                    }
                    if (Game1.character[ID].charKeys.keyRight)
                    {
                        charUpdate.face = 1;
                    }
                    break;
                // Removes every existing character marked inactive, not only this one.
                case ScriptCommandParser.Command.KillInactives:
                    for (int k = 0; k < Game1.character.Length; k++)
                    {
                        if (Game1.character[k].exists && Game1.character[k].charUpdate.inactive)
                        {
                            Game1.character[k].exists = false;
                        }
                    }
                    break;
                // Switches to the meta's hit-landing animation only when the character is on the
                // ground.
                case ScriptCommandParser.Command.GroundCheck:
                    if (charUpdate.state == CharUpdate.State.Grounded)
                    {
                        charAnim.SetAnim(Game1.charMeta[charMeta].hitland_anim, charUpdate);
                    }
                    break;
                // Fewer than three duel rounds means failure: the frame jumps and hp is floored at
                // 5 so the character survives the fail branch. This case does not report a frame
                // jump, so commands after it on the keyframe still run.
                case ScriptCommandParser.Command.IfDuelFailGoto:
                    if (charUpdate.charGrab.duelCount < 3)
                    {
                        charAnim.GotoFrame(s.iParam);
                        if (Game1.character[ID].charUpdate.hp < 5f)
                        {
                            Game1.character[ID].charUpdate.hp = 5f;
                        }
                    }
                    else if (charUpdate.charGrab.grabbedByChar > -1 && charUpdate.charGrab.grabbedByChar < 2 &&
                             !Game1.achievementMgr.playerAchievements[charUpdate.charGrab.grabbedByChar].achievementList[(int)achievements.PlayerAchievements.AchievementName.ChainsawDuels].unlocked)
                    {
                        var chainsawDuels = (ChainsawDuels) Game1.achievementMgr
                            .playerAchievements[charUpdate.charGrab.grabbedByChar].achievementList[(int)achievements.PlayerAchievements.AchievementName.ChainsawDuels];
                        chainsawDuels.duelsWon++;
                        chainsawDuels.Unlock(false);
                    }
                    break;
                case ScriptCommandParser.Command.Engied:
                    // The engied flag makes this fire once per map state. Later Engied commands do
                    // nothing until something clears the flag.
                    if (CanExecute(s, ID, netInduced) && !Game1.gameMap.engied)
                    {
                        Game1.gameMap.CurMap().scriptMgr.SetFlag("engied");
                        Game1.gameMap.engied = true;
                        Game1.gameMap.engiedFrame = 0;
                    }
                    break;
                // Turns toward the AI's current target. When both X positions are equal the facing
                // is left as it was.
                case ScriptCommandParser.Command.TargFace:
                    if (Game1.character[ID].ai != null && Game1.character[ID].ai.targ > -1)
                    {
                        if (charUpdate.loc.X > Game1.character[Game1.character[ID].ai.targ].charUpdate.loc.X)
                        {
                            charUpdate.face = 0;
                        }
                        if (charUpdate.loc.X < Game1.character[Game1.character[ID].ai.targ].charUpdate.loc.X)
                        {
                            charUpdate.face = 1;
                        }
                    }
                    break;
                case ScriptCommandParser.Command.GroundWarp:
                    {
                        // Picks a random X at least 128 units inside each map edge, using xSize
                        // times 64 as the map width. For xSize 20 that range is 128 to 1152. The
                        // test point sits 8 units above the current Y.
                        Vector2 warpLoc = new Vector2(Rand.GetRandomFloat(128f, (Game1.gameMap.CurMap().xSize * 64f) - 128f),
                            charUpdate.loc.Y - 8f);
                        // If the test point is blocked nothing moves. Otherwise only X changes, Y
                        // stays the same, and the character then faces its target when it has one.
                        if (!Game1.gameMap.CurMap().TestCol(warpLoc))
                        {
                            charUpdate.loc = new Vector2(warpLoc.X, charUpdate.loc.Y);
                            if (Game1.character[ID].ai != null && Game1.character[ID].ai.targ > -1)
                            {
                                if (charUpdate.loc.X > Game1.character[Game1.character[ID].ai.targ].charUpdate.loc.X)
                                {
                                    charUpdate.face = 0;
                                }
                                if (charUpdate.loc.X < Game1.character[Game1.character[ID].ai.targ].charUpdate.loc.X)
                                {
                                    charUpdate.face = 1;
                                }
                            }
                        }
                        break;
                    }
                case ScriptCommandParser.Command.SpecialStain:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.StainSpecial(0);
                    }
                    break;
                case ScriptCommandParser.Command.DeInit:
                    Game1.character[ID].exists = false;
                    break;
                case ScriptCommandParser.Command.LiftStop:
                    if (CanExecute(s, ID, netInduced))
                    {
                        Game1.gameMap.liftStopMode = true;
                        QuakeManager.SetQuake(0.5f);
                        Sound.PlaySnd(Sound.Category.FX, "liftstop");
                    }
                    break;
                case ScriptCommandParser.Command.LiftFree:
                    if (CanExecute(s, ID, netInduced))
                    {
                        Game1.gameMap.liftStopMode = false;
                        QuakeManager.SetQuake(0.2f);
                        Sound.PlaySnd(Sound.Category.FX, "liftstart");
                    }
                    break;
                case ScriptCommandParser.Command.LiftSmash:
                    if (CanExecute(s, ID, netInduced))
                    {
                        Game1.gameMap.SmashWindow(charUpdate.loc);
                    }
                    break;
                case ScriptCommandParser.Command.CeilingSmash:
                    if (CanExecute(s, ID, netInduced))
                    {
                        Game1.gameMap.SmashCeiling(charUpdate.loc);
                    }
                    break;
                // Both variants need an AI with a target. ShoulderWarp always tries to warp.
                // RandomShoulderWarp tries only on a 25 percent coin toss or when the target's Y
                // is smaller than this character's.
                case ScriptCommandParser.Command.ShoulderWarp:
                case ScriptCommandParser.Command.RandomShoulderWarp:
                    {
                        int targ = Game1.character[ID].ai.targ;
                        if (targ > -1)
                        {
                            if (((s.command == ScriptCommandParser.Command.RandomShoulderWarp) &&
                                 (Rand.CoinToss(0.25f) ||
                                  (Game1.character[targ].charUpdate.loc.Y < charUpdate.loc.Y))) ||
                                (s.command == ScriptCommandParser.Command.ShoulderWarp))
                            {
                                if (Game1.character[targ].exists)
                                {
                                    // The candidate point is within 100 units of the target
                                    // horizontally and 150 to 200 units above it, since the Y
                                    // offset is negative.
                                    Vector2 warpLoc = Game1.character[targ].charUpdate.loc +
                                                      Rand.GetRandomVec2(-100f, 100f, -200f, -150f);
                                    Map map = Game1.gameMap.CurMap();
                                    // The candidate must be free at its centre, 50 units to either
                                    // side, and 50 units to either side 80 units higher. It must
                                    // also lie more than 64 units from the top and left edges and
                                    // inside xSize times 64 on the right.
                                    if (!map.TestCol(warpLoc) &&
                                        !map.TestCol(warpLoc + new Vector2(-50f, 0f)) &&
                                        !map.TestCol(warpLoc + new Vector2(50f, 0f)) &&
                                        !map.TestCol(warpLoc + new Vector2(-50f, -80f)) &&
                                        !map.TestCol(warpLoc + new Vector2(50f, -80f)) &&
                                        (warpLoc.Y > 64f) &&
                                        (warpLoc.X > 64f) &&
                                        (warpLoc.X < (map.xSize*64f)))
                                    {
                                        // On success the character is placed there as airborne
                                        // with an upward speed of -20. A failed check leaves it
                                        // where it was, with no retry.
                                        charUpdate.loc = warpLoc;
                                        charUpdate.state = CharUpdate.State.Airborne;
                                        charUpdate.traj.Y = -20f;
                                    }
                                }
                            }
                        }
                        break;
                    }
                // Ends any air juggle at once and sets the juggle-break timer to 0.5.
                case ScriptCommandParser.Command.BreakJuggle:
                    charUpdate.airJuggleFrame = 0f;
                    charUpdate.breakJuggleFrame = 0.5f;
                    break;
                case ScriptCommandParser.Command.IfNoSawGoto:
                    if (!charKeys.IsSawDown)
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                    }
                    break;
                case ScriptCommandParser.Command.IfDyingGoto:
                    if (charUpdate.hp < 0f)
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                    }
                    break;
                // Only slots 0 and 1 are checked, and only those on a different team. Closeness is
                // purely horizontal, strictly within 200 units, and vertical distance is ignored.
                case ScriptCommandParser.Command.IfCloseGoto:
                    {
                        bool enemyClose = false;
                        for (int m = 0; m < 2; m++)
                        {
                            if (Game1.character[m].exists && (Game1.character[m].team != Game1.character[ID].team))
                            {
                                Vector2 offset = Game1.character[m].charUpdate.loc - charUpdate.loc;
                                if ((offset.X > -200f) && (offset.X < 200f))
                                {
                                    enemyClose = true;
                                }
                            }
                        }
                        if (enemyClose)
                        {
                            charAnim.GotoFrame(s.iParam);
                            frameJumped = true;
                        }
                        break;
                    }
                case ScriptCommandParser.Command.IfNotDyingGoto:
                    if (charUpdate.hp >= 0f)
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                    }
                    break;
                case ScriptCommandParser.Command.SetRunStartAnim:
                    charUpdate.runStartAnim = s.sParam;
                    break;
                case ScriptCommandParser.Command.SetAltRunStart:
                    charUpdate.altRunStart = true;
                    break;
                case ScriptCommandParser.Command.SetNAltRunStart:
                    charUpdate.altRunStart = false;
                    break;
                case ScriptCommandParser.Command.CryptRocks:
                    Game1.spriteMan.AddSprite(93, charUpdate.loc, new Vector2(), 0f, 0, ID);
                    break;
                case ScriptCommandParser.Command.MoonRocks:
                    Game1.spriteMan.AddSprite(90, charUpdate.loc, new Vector2(), 0f, 0, ID);
                    break;
                // Applies only to characters with ID 0 or 1. Any of three tests sends the
                // animation to the parameter frame. It may call GotoFrame more than once with the
                // same target, and it never reports a frame jump, so later commands on the
                // keyframe still run.
                case ScriptCommandParser.Command.IfEdgeGoto:
                    {
                        if (charUpdate.ID >= 2)
                            break;
                        Map map = Game1.gameMap.CurMap();
                        // Standing on a Rise or Fall collision cell counts as an edge.
                        switch (map.GetCol(charUpdate.loc))
                        {
                            case Map.Collision.Rise:
                            case Map.Collision.Fall:
                                charAnim.GotoFrame(s.iParam);
                                break;
                        }
                        // An edge also counts when the point 16 units right and 16 below, or 16
                        // left and 16 below, has no collision.
                        if ((map.GetCol(charUpdate.loc + new Vector2(16f, 16f)) == Map.Collision.None) ||
                            (map.GetCol(charUpdate.loc + new Vector2(-16f, 16f)) == Map.Collision.None))
                        {
                            charAnim.GotoFrame(s.iParam);
                        }
                        // In two-player mode the other player is slot 1 - ID. It triggers the jump
                        // when it faces the opposite way and stands strictly within 50 units
                        // horizontally and 20 units vertically.
                        if (Game1.camMgr.twoPlayers)
                        {
                            var offset = Game1.character[1 - charUpdate.ID].charUpdate.loc - charUpdate.loc;
                            if ((Game1.character[(1 - charUpdate.ID)].charUpdate.face != charUpdate.face) &&
                                ((offset.Y > -20f) &&
                                 (offset.Y < 20f)) &&
                                ((offset.X > -50f) &&
                                 (offset.X < 50f)))
                            {
                                charAnim.GotoFrame(s.iParam);
                            }
                        }
                        break;
                    }
                // Healthy means hp is at least a quarter of max. With mhp 100, hp 25 jumps and hp
                // 24.9 does not.
                case ScriptCommandParser.Command.IfHealthyGoto:
                    if (charUpdate.hp >= (charUpdate.mhp/4f))
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                    }
                    break;
                // IfR25Goto, IfR50Goto and IfR75Goto jump with chance 0.25, 0.5 and 0.75 from
                // Rand.CoinToss.
                case ScriptCommandParser.Command.IfR25Goto:
                    if (Rand.CoinToss(0.25f))
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                    }
                    break;
                case ScriptCommandParser.Command.IfR50Goto:
                    if (Rand.CoinToss(0.5f))
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                    }
                    break;
                case ScriptCommandParser.Command.IfR75Goto:
                    if (Rand.CoinToss(0.75f))
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                    }
                    break;
                // True for any vertical speed above -100. That covers falling, resting, and slow
                // upward motion, but not a fast rise.
                case ScriptCommandParser.Command.IfFallGoto:
                    if (charUpdate.traj.Y > -100f)
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                    }
                    break;
                case ScriptCommandParser.Command.JuggleStick:
                    charUpdate.JuggleStick(ID, false);
                    break;
                // face uses 0 and 1, so 1 - face flips it.
                case ScriptCommandParser.Command.AboutFace:
                    charUpdate.face = 1 - charUpdate.face;
                    break;
                // IfUpGoto and IfDownGoto record practice codes 5 and 4 under this character's own
                // ID, the same codes UpdateGotos uses for Lower and Upper.
                case ScriptCommandParser.Command.IfUpGoto:
                    if (charKeys.keyUp)
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                        Game1.practice.SetKey(5, ID);
                    }
                    break;
                case ScriptCommandParser.Command.IfDownGoto:
                    if (charKeys.keyDown)
                    {
                        charAnim.GotoFrame(s.iParam);
                        frameJumped = true;
                        Game1.practice.SetKey(4, ID);
                    }
                    break;
                case ScriptCommandParser.Command.ClearGotos:
                    ClearGotos();
                    break;
                case ScriptCommandParser.Command.Float:
                    charUpdate.floating = true;
                    break;
                case ScriptCommandParser.Command.Unfloat:
                    charUpdate.floating = false;
                    break;
                // Parameter in tenths: 25 gives a wcharge of 2.5.
                case ScriptCommandParser.Command.WCharge:
                    charUpdate.wcharge = s.iParam/10f;
                    break;
                // Jump height is scaled by 1.2 and by a factor that falls to zero near the meta's
                // fake ceiling. The ceiling applies only when it is above 0 and the character is
                // above it, meaning Y is smaller.
                case ScriptCommandParser.Command.SetJump:
                    {
                        var single = 1f;
                        if (((Game1.charMeta[charMeta].fakeCeiling > 0f) &&
                             (charUpdate.loc.Y < Game1.charMeta[charMeta].fakeCeiling)))
                        {
                            // The factor rises linearly from 0 at 200 units past the ceiling to 1
                            // at the ceiling. With ceiling 1000 and Y 900 it is (900 - 800) / 200
                            // = 0.5, so a parameter of 600 gives traj.Y = -600 * 1.2 * 0.5 = -360.
                            // A Y of 800 or less gives 0.
                            single = (charUpdate.loc.Y - (Game1.charMeta[charMeta].fakeCeiling - 200f))/200f;
                            if (single < 0f)
                            {
                                single = 0f;
                            }
                        }
                        charUpdate.traj.Y = -1f*s.iParam;
                        charUpdate.state = CharUpdate.State.Airborne;
                        charUpdate.traj.Y *= (1.2f*single);
                        break;
                    }
                // Downward speed is the parameter times 1.2. For example 300 gives 360. Any
                // running air juggle is cancelled.
                case ScriptCommandParser.Command.SetFall:
                    charUpdate.traj.Y = s.iParam;
                    charUpdate.traj.Y *= 1.2f;
                    if (charUpdate.airJuggleFrame > 0f)
                    {
                        charUpdate.airJuggleFrame = 0f;
                    }
                    break;
                // SetGrabGoto and SetJumpGoto fill the Grab slot 10 and the Jump slot 11.
                case ScriptCommandParser.Command.SetGrabGoto:
                    gotos[10] = s.iParam;
                    break;
                case ScriptCommandParser.Command.SetJumpGoto:
                    gotos[11] = s.iParam;
                    break;
                // Any sets Attack, Upper and Lower together. A following SetUpperGoto or
                // SetLowerGoto can then override a single direction, which is what UpdateGotos'
                // equality checks detect.
                case ScriptCommandParser.Command.SetAnyGoto:
                    gotos[1] = s.iParam;
                    gotos[2] = s.iParam;
                    gotos[3] = s.iParam;
                    break;
                case ScriptCommandParser.Command.SetAtkGoto:
                    gotos[1] = s.iParam;
                    break;
                case ScriptCommandParser.Command.SetLowerGoto:
                    gotos[3] = s.iParam;
                    break;
                case ScriptCommandParser.Command.SetUpperGoto:
                    gotos[2] = s.iParam;
                    break;
                // The saw and strong command names write the same Saw, SawUpper and SawLower slots
                // 4 to 6.
                case ScriptCommandParser.Command.SetSawAnyGoto:
                case ScriptCommandParser.Command.SetStrongAnyGoto:
                    gotos[4] = s.iParam;
                    gotos[5] = s.iParam;
                    gotos[6] = s.iParam;
                    break;
                case ScriptCommandParser.Command.SetSawUpperGoto:
                case ScriptCommandParser.Command.SetStrongUpperGoto:
                    gotos[5] = s.iParam;
                    break;
                case ScriptCommandParser.Command.SetSawLowerGoto:
                case ScriptCommandParser.Command.SetStrongLowerGoto:
                    gotos[6] = s.iParam;
                    break;
                // Sec targets fill slots 7 to 9. UpdateGotos only ever selects GotoKey.Sec from
                // the keys, so it reads slot 7.
                case ScriptCommandParser.Command.SetSecAnyGoto:
                    gotos[7] = s.iParam;
                    gotos[8] = s.iParam;
                    gotos[9] = s.iParam;
                    break;
                case ScriptCommandParser.Command.SetSecUpperGoto:
                    gotos[8] = s.iParam;
                    break;
                case ScriptCommandParser.Command.SetSecLowerGoto:
                    gotos[9] = s.iParam;
                    break;
                // Slide moves forward at the parameter speed and Backup moves backward. The sign
                // follows face, where 1 is toward positive X.
                case ScriptCommandParser.Command.Slide:
                    if (charUpdate.face == 1)
                    {
                        charUpdate.traj.X = s.iParam;
                    }
                    else
                    {
                        charUpdate.traj.X = -s.iParam;
                    }
                    break;
                case ScriptCommandParser.Command.Backup:
                    if (charUpdate.face == 1)
                    {
                        charUpdate.traj.X = -s.iParam;
                    }
                    else
                    {
                        charUpdate.traj.X = s.iParam;
                    }
                    break;
                // SetGrabber, SetGroundedGrabber, RSetGrabber, SetAirGrabber, ShowGrabber,
                // ShowGrabberHit and ShowAirGrabber all release the grab. Each sets the grabber's
                // animation, ends its grabbing, syncs its net location, and clears grabbedByChar
                // last, because every earlier line indexes through it.
                case ScriptCommandParser.Command.SetGrabber:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charAnim.SetAnim(s.sParam,
                            Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate);
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.etherealFrame = 1f;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.FixNetLoc();
                        charUpdate.charGrab.grabbedByChar = -1;
                    }
                    break;
                // Like SetGrabber, but the grabber is also placed at this character's position.
                case ScriptCommandParser.Command.SetGroundedGrabber:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charAnim.SetAnim(s.sParam,
                            Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate);
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.etherealFrame = 1f;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.loc = charUpdate.loc;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.FixNetLoc();
                        charUpdate.charGrab.grabbedByChar = -1;
                    }
                    break;
                // Like SetGrabber, but the grabber's facing is flipped before its new animation
                // starts.
                case ScriptCommandParser.Command.RSetGrabber:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.face = 1 -
                                                                                             Game1.character[
                                                                                                 charUpdate.charGrab
                                                                                                     .grabbedByChar]
                                                                                                 .charUpdate.face;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charAnim.SetAnim(s.sParam,
                            Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate);
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.etherealFrame = 1f;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.FixNetLoc();
                        charUpdate.charGrab.grabbedByChar = -1;
                    }
                    break;
                // The grabber is placed at this character's position and made airborne with its
                // current speed kept.
                case ScriptCommandParser.Command.SetAirGrabber:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charAnim.SetAnim(s.sParam,
                            Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate);
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.etherealFrame = 1f;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.state =
                            CharUpdate.State.Airborne;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.loc = charUpdate.loc;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.FixNetLoc();
                        charUpdate.charGrab.grabbedByChar = -1;
                    }
                    break;
                // The grabber returns to its meta's idle animation with etherealFrame 1.
                case ScriptCommandParser.Command.ShowGrabber:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charAnim.SetAnim(Game1.character[charUpdate.charGrab.grabbedByChar].GetMeta().idle_anim,
                            Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate);
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.etherealFrame = 1f;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.FixNetLoc();
                        charUpdate.charGrab.grabbedByChar = -1;
                    }
                    break;
                // Unlike ShowGrabber, this sets etherealFrame to -1 and clears ethereal, so the
                // grabber is solid straight away.
                case ScriptCommandParser.Command.ShowGrabberHit:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charAnim.SetAnim(Game1.character[charUpdate.charGrab.grabbedByChar].GetMeta().idle_anim,
                            Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate);
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.etherealFrame = -1f;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.ethereal = false;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.FixNetLoc();
                        charUpdate.charGrab.grabbedByChar = -1;
                    }
                    break;
                // The grabber flies with zero speed at the trigger position, which GetSafeVec
                // adjusts near walls, and faces the way the animation trigger says. GetSafeVec
                // runs before grabbedByChar is cleared because it reads the grabber through that
                // index.
                case ScriptCommandParser.Command.ShowAirGrabber:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charAnim.SetAnim(Game1.charMeta[
                            Game1.character[charUpdate.charGrab.grabbedByChar].charMeta].fly_anim,
                            Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate);
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.etherealFrame = 1f;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.state =
                            CharUpdate.State.Airborne;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.traj.X = 0f;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.traj.Y = 0f;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.loc =
                            GetSafeVec(charUpdate, charAnim);
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.FixNetLoc();
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.face =
                            charAnim.charTrigs.grabberFace;
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                        charUpdate.charGrab.grabbedByChar = -1;
                    }
                    break;
                case ScriptCommandParser.Command.Ethereal:
                    charUpdate.ethereal = true;
                    break;
                case ScriptCommandParser.Command.Solid:
                    charUpdate.ethereal = false;
                    break;
                // Removes every existing KnifeOnly character, not just one.
                case ScriptCommandParser.Command.GetKnife:
                    {
                        for (int n = 0; n < Game1.character.Length; n++)
                        {
                            if (Game1.character[n].exists && (Game1.character[n].charMeta == CharMeta.KnifeOnly))
                            {
                                Game1.character[n].exists = false;
                            }
                        }
                        break;
                    }
                case ScriptCommandParser.Command.StabbedEnd:
                    Game1.gameMap.CurMap().scriptMgr.SetFlag("stabbedend");
                    break;
                case ScriptCommandParser.Command.RavenEnd:
                    Game1.gameMap.CurMap().scriptMgr.SetFlag("ravenend");
                    break;
                // Raises dyingFrame to at least 0.1 and never lowers a larger value.
                case ScriptCommandParser.Command.KillMe:
                    if (charUpdate.dyingFrame < 0.1f)
                    {
                        charUpdate.dyingFrame = 0.1f;
                    }
                    break;
                // Parameter in hundredths: 150 gives a quirk strength of 1.5.
                case ScriptCommandParser.Command.Quirk:
                    {
                        float quirkPower = s.iParam/100f;
                        QuakeManager.SetQuirk(quirkPower);
                        break;
                    }
                // Same floor as KillMe, and an airborne character is also set floating.
                case ScriptCommandParser.Command.KillMeNow:
                    if (charUpdate.dyingFrame < 0.1f)
                    {
                        charUpdate.dyingFrame = 0.1f;
                    }
                    if (charUpdate.state == CharUpdate.State.Airborne)
                    {
                        charUpdate.floating = true;
                    }
                    break;
                case ScriptCommandParser.Command.CheckSec:
                    charUpdate.CheckSec(charAnim, charKeys, false);
                    break;
                // Runs CheckSec in its override mode. If the buffered key is any saw variant, it
                // then triggers DoFShotty when airborne or DoShotty when grounded.
                case ScriptCommandParser.Command.OverSec:
                    charUpdate.CheckSec(charAnim, charKeys, true);
                    if ((lastKey == GotoKey.Saw) || (lastKey == GotoKey.SawUpper) || (lastKey == GotoKey.SawLower))
                    {
                        if (charUpdate.state == CharUpdate.State.Airborne)
                        {
                            charUpdate.charInput.DoFShotty(charKeys, charAnim, charUpdate, Game1.character[ID]);
                        }
                        else
                        {
                            charUpdate.charInput.DoShotty(charKeys, charAnim, charUpdate, Game1.character[ID]);
                        }
                    }
                    break;
                // lastSpecial is 1 after SetSawSpecial and 2 after SetGunSpecial. Both values are
                // copied onto the grabber. HealthSap reads a non-zero value to also stain the
                // grabber's chainsaw.
                case ScriptCommandParser.Command.SetSawSpecial:
                    charUpdate.lastSpecial = 1;
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.lastSpecial = charUpdate.lastSpecial;
                    }
                    break;
                case ScriptCommandParser.Command.SetGunSpecial:
                    charUpdate.lastSpecial = 2;
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.lastSpecial = charUpdate.lastSpecial;
                    }
                    break;
                // Pushes 400 units away from the way the character faces and 900 upward.
                case ScriptCommandParser.Command.WallJump:
                    if (charUpdate.face == 1)
                    {
                        charUpdate.traj.X = -400f;
                    }
                    else
                    {
                        charUpdate.traj.X = 400f;
                    }
                    charUpdate.traj.Y = -900f;
                    break;
                case ScriptCommandParser.Command.SetLandAnim:
                    charUpdate.landAnim = s.sParam;
                    break;
                // Once hp is negative, dyingFrame is raised to at least 1. A larger dyingFrame is
                // left alone.
                case ScriptCommandParser.Command.DeathCheck:
                    if ((charUpdate.hp < 0f) && (charUpdate.dyingFrame < 1f))
                    {
                        charUpdate.dyingFrame = 1f;
                    }
                    break;
                // While grabbed, the grabber's charge rises by 0.15 per command up to 5, with a
                // sound when it starts from 0 or below. The break skips the self-charge logic
                // below.
                case ScriptCommandParser.Command.CloudCharge:
                    {
                        if (charUpdate.charGrab.grabbedByChar > -1)
                        {
                            float cloudCharge =
                                Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.cloudCharge;
                            if (cloudCharge <= 0f)
                            {
                                Sound.PlaySnd(Sound.Category.FX, "zcharge");
                            }
                            Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.cloudCharge += 0.15f;
                            if (Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.cloudCharge > 5f)
                            {
                                Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.cloudCharge = 5f;
                            }
                            break;
                        }
                        float prevCloudCharge = charUpdate.cloudCharge;
                        // Under 5 the charge rises by 0.15 and is capped at 5, so it reaches the
                        // 2.25 and 4.5 sound thresholds after about 15 and 30 calls from 0. At 5
                        // or more it creeps up by 0.01.
                        if (charUpdate.cloudCharge >= 5f)
                        {
                            charUpdate.cloudCharge += 0.01f;
                        }
                        else
                        {
                            charUpdate.cloudCharge += 0.15f;
                            if (charUpdate.cloudCharge > 5f)
                            {
                                charUpdate.cloudCharge = 5f;
                            }
                        }
                        // Each threshold sound plays only on the call that crosses it, because it
                        // compares the value before the step with the value after it.
                        if ((prevCloudCharge <= 0f) && (charUpdate.state == CharUpdate.State.Grounded))
                        {
                            Sound.PlaySnd(Sound.Category.FX, "zcharge1");
                        }
                        if ((prevCloudCharge < 2.25f) && (charUpdate.cloudCharge >= 2.25f))
                        {
                            Sound.PlaySnd(Sound.Category.FX, "zcharge2");
                        }
                        if ((prevCloudCharge < 4.5f) && (charUpdate.cloudCharge >= 4.5f))
                        {
                            Sound.PlaySnd(Sound.Category.FX, "zcharge3");
                        }
                        // After about ten creeping calls at full charge the value passes 5.1. The
                        // loop sound then plays and the charge drops back to 5, so the loop sound
                        // repeats on that cycle.
                        if (charUpdate.cloudCharge > 5.1f)
                        {
                            Sound.PlaySnd(Sound.Category.FX, "zchargeloop");
                            charUpdate.cloudCharge = 5f;
                        }
                        break;
                    }
                // Resets the grabber's charge while grabbed, otherwise this character's own
                // charge.
                case ScriptCommandParser.Command.Decharge:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.cloudCharge = 0f;
                    }
                    else
                    {
                        charUpdate.cloudCharge = 0f;
                    }
                    break;
                // Parameter in hundredths: 150 gives an animation speed factor of 1.5.
                case ScriptCommandParser.Command.SpeedFac:
                    charAnim.speedFac = s.iParam/100f;
                    break;
                // Metas with special 3 or 4 use their switch animations instead of idle or fly.
                case ScriptCommandParser.Command.GunIdle:
                    if ((Game1.charMeta[charMeta].special == 3) || (Game1.charMeta[charMeta].special == 4))
                    {
                        charAnim.SetAnim(Game1.charMeta[charMeta].switch_anim, charUpdate);
                    }
                    else
                    {
                        charAnim.SetAnim(Game1.charMeta[charMeta].idle_anim, charUpdate);
                    }
                    break;
                case ScriptCommandParser.Command.GunFly:
                    if ((Game1.charMeta[charMeta].special == 3) || (Game1.charMeta[charMeta].special == 4))
                    {
                        charAnim.SetAnim(Game1.charMeta[charMeta].fswitch_anim, charUpdate);
                    }
                    else
                    {
                        charAnim.SetAnim(Game1.charMeta[charMeta].fly_anim, charUpdate);
                    }
                    break;
                // Every existing bad guy whose hp is above -1 is set to exactly -1, and no
                // animation is changed.
                case ScriptCommandParser.Command.KillMonsters:
                    {
                        for (int i = 0; i < Game1.character.Length; i++)
                        {
                            if ((Game1.character[i].exists &&
                                 (Game1.character[i].team == Character.Team.BadGuys)) &&
                                (Game1.character[i].charUpdate.hp > -1f))
                            {
                                Game1.character[i].charUpdate.hp = -1f;
                            }
                        }
                        break;
                    }
                case ScriptCommandParser.Command.Killfx:
                    Game1.killManager.DoKill(charUpdate.ID);
                    break;
                case ScriptCommandParser.Command.Hitfx:
                    Game1.killManager.doBits(0.8f);
                    break;
                // Parameter in hundredths, applied to this character and also to its grabber when
                // grabbed.
                case ScriptCommandParser.Command.Slow:
                    charUpdate.Slow(s.iParam/100f);
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.Slow(s.iParam/100f);
                    }
                    break;
                case ScriptCommandParser.Command.Play:
                    Sound.PlaySnd(Sound.Category.FX, s.sParam);
                    break;
                // Zoom is bumped by 0.2 only outside two-player mode.
                case ScriptCommandParser.Command.ZoomBump:
                    if (!Game1.camMgr.twoPlayers)
                    {
                        global::director.ScrollManager.zoom += 0.2f;
                    }
                    break;
                case ScriptCommandParser.Command.KeyTurn:
                    if (charKeys.keyLeft)
                    {
                        charUpdate.face = 0;
                    }
                    if (charKeys.keyRight)
                    {
                        charUpdate.face = 1;
                    }
                    break;
                case ScriptCommandParser.Command.Vox:
                    Sound.PlayVox(charMeta, s.sParam);
                    break;
                case ScriptCommandParser.Command.GVox:
                    if (charUpdate.charGrab.grabbedByChar > -1)
                    {
                        Sound.PlayVox(Game1.character[charUpdate.charGrab.grabbedByChar].charMeta, s.sParam);
                    }
                    break;
                case ScriptCommandParser.Command.CanCancel:
                    charAnim.canCancel = true;
                    break;
                case ScriptCommandParser.Command.Quake:
                    QuakeManager.SetQuake(s.iParam/10f);
                    break;
                case ScriptCommandParser.Command.NoBlock:
                    charUpdate.block = CharUpdate.Block.NoBlock;
                    break;
                case ScriptCommandParser.Command.AllBlock:
                    charUpdate.block = CharUpdate.Block.AllBlock;
                    break;
                case ScriptCommandParser.Command.GetsExeGrab:
                    charUpdate.getsExeGrabInput = true;
                    break;
                case ScriptCommandParser.Command.GetsAllGrab:
                    charUpdate.getsAllGrabInput = true;
                    break;
                case ScriptCommandParser.Command.Reload:
                    charUpdate.ammo = charUpdate.ammoMax;
                    break;
                // Every existing good guy in slots 0 to 3 is given -1 hp, the "jhit" animation,
                // and an upward launch of -100.
                case ScriptCommandParser.Command.WelnovoDies:
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (Game1.character[i].exists && (Game1.character[i].team == Character.Team.GoodGuys))
                            {
                                Game1.character[i].charUpdate.hp = -1f;
                                Game1.character[i].charAnim.SetAnim("jhit", Game1.character[i].charUpdate);
                                Game1.character[i].charUpdate.traj = new Vector2(0f, -100f);
                                Game1.character[i].charUpdate.state = CharUpdate.State.Airborne;
                            }
                        }
                        MainPlayer.uberDyingFrame = 1f;
                        Game1.hud.PickupDeath();
                        // Arcade mode shows the arcade death menu. Any other mode falls through to
                        // the normal one. In both cases the menu's alpha starts at 0.
                        if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
                        {
                            Game1.menuMgr.SetLevel(MenuManager.LevelTitle.ArcadeYouAreDead);
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ArcadeYouAreDead].alpha = 0f;
                            break;
                        }
                        Game1.menuMgr.SetLevel(MenuManager.LevelTitle.YouAreDead);
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.YouAreDead].alpha = 0f;
                        break;
                    }
                // Counts existing bad guys from slot 4 upward, which includes this character when
                // it is one. A count above one sets the wait to 15.
                case ScriptCommandParser.Command.WaitIfNotAlone:
                    {
                        int badGuyCount = 0;
                        for (int i = 4; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists &&
                                (Game1.character[i].team == Character.Team.BadGuys))
                            {
                                badGuyCount++;
                            }
                        }
                        if (badGuyCount > 1)
                        {
                            charUpdate.wait = 15f;
                        }
                        break;
                    }
                // Shared map counter capped at 3. The third grab sets the map flag. Earlier grabs
                // skip two keyframes ahead of the current key. Once the counter reaches 3 the
                // command does nothing.
                case ScriptCommandParser.Command.HypnoGrabbed:
                    if (Game1.gameMap.hypnograbbed < 3)
                    {
                        Game1.gameMap.hypnograbbed++;
                        if (Game1.gameMap.hypnograbbed >= 3)
                        {
                            Game1.gameMap.CurMap().scriptMgr.SetFlag("hypnograbbed");
                        }
                        else
                        {
                            charAnim.GotoFrame(charAnim.GetKey() + 2);
                        }
                    }
                    break;
                case ScriptCommandParser.Command.WelnovoDeath:
                    Game1.gameMap.welnovoDeathFocus = true;
                    Game1.gameMap.welnovoDeathFrame = 0f;
                    break;
                // Switches slot 0 to the Welnovo_Katana meta, which is set on the character, its
                // animation and the local charMeta together. It also resets its weapon index and
                // loadout and equips Conviction in the first player's first loadout.
                case ScriptCommandParser.Command.SetKatPhase:
                    {
                        Game1.player.SetWelnovoPhase(4);
                        Game1.character[0].charRender.melee = 1;
                        Game1.character[0].charMeta = charMeta = Game1.character[0].charAnim.charMeta = CharMeta.Welnovo_Katana;
                        Game1.character[0].weapIdx = 0;
                        Game1.character[0].loadOut = 0;
                        Game1.gamePlayerMgr.gamePlayer[0].loadOut[0].weapon[0] = InvCatalog.InvItemName.Conviction;
                        break;
                    }
                case ScriptCommandParser.Command.HealthSap:
                    {
                        float damage = s.iParam;
                        // Difficulty scaling applies only when the grabber sits in slot 4 or
                        // above. On normal difficulty a parameter of 20 removes 14 hp. Otherwise
                        // the full parameter is removed.
                        if (charUpdate.charGrab.grabbedByChar >= 4)
                        {
                            switch (GameSettings.difficulty)
                            {
                                case GameSettings.DIFFICULTY_PRETTYPRINCESS:
                                    damage *= 0.1f;
                                    break;
                                case GameSettings.DIFFICULTY_EASY:
                                    damage *= 0.35f;
                                    break;
                                case GameSettings.DIFFICULTY_NORMAL:
                                    damage *= 0.7f;
                                    break;
                                case GameSettings.DIFFICULTY_NINJA:
                                    damage *= 1f;
                                    break;
                                case GameSettings.DIFFICULTY_SAMURAI:
                                    damage *= 1.5f;
                                    break;
                                case GameSettings.DIFFICULTY_SPEEDRUN:
                                    damage *= 1f;
                                    break;
                            }
                        }
                        charUpdate.hp -= damage;
                        // A grabber in slot 0 or 1 gets hit credit for the unscaled parameter and
                        // a weapon stain, with 2 used for robot metas and 0 otherwise.
                        if ((charUpdate.charGrab.grabbedByChar > -1) && (charUpdate.charGrab.grabbedByChar < 2))
                        {
                            Game1.gamePlayerMgr.gamePlayer[charUpdate.charGrab.grabbedByChar].DoHit(s.iParam, true);
                            Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.StainWeapon(Game1.charMeta[charMeta].isRobot ? 2 : 0);
                            if (charUpdate.lastSpecial != 0)
                            {
                                Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.StainChainsaw(Game1.charMeta[charMeta].isRobot ? 2 : 0);
                            }
                        }
                        // Only slots 0 and 1 can start the uber death. With one player, that
                        // player's death is enough. With two players, any existing good guy in
                        // either slot with hp at 0 or more prevents it.
                        if (((charUpdate.ID < 2) && (charUpdate.hp < 0f)))
                        {
                            bool allPlayersDead = true;
                            if (Game1.GetPlayers() == 2)
                            {
                                for (int i = 0; i < 2; i++)
                                {
                                    if (((Game1.character[i].team == Character.Team.GoodGuys) &&
                                         Game1.character[i].exists) && (Game1.character[i].charUpdate.hp >= 0f))
                                    {
                                        allPlayersDead = false;
                                    }
                                }
                            }
                            if (allPlayersDead)
                            {
                                Game1.killManager.DoUberDeath();
                            }
                        }
                        break;
                    }
            }
            return frameJumped;
        }

        /// <summary>
        /// Main per-keyframe runner. It returns true if the keyframe held any non-null command, and
        /// false for an empty one.
        /// </summary>
        public bool DoScript(xCharEdit.Character.KeyFrame k, CharAnim charAnim, CharUpdate charUpdate, int charMeta,
            CharKeys charKeys, int ID)
        {
            bool frameJumped = false;
            bool result = false;
            for (int i = 0; i < k.GetScriptCommandArray().Length; i++)
            {
                ScriptCommand scriptCommand = k.GetScriptCommand(i);
                if (scriptCommand != null)
                {
                    result = true;
                    frameJumped = ExecuteCommand(scriptCommand, charAnim, charUpdate, charMeta, charKeys, ID, false);
                }
                // Stopping here keeps commands that follow a jump from acting on the old keyframe.
                // Null entries never stop the loop.
                if (frameJumped)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gives the grabber's release point. If the trigger point has collision 30 units to either
        /// side, the grabber keeps its own current X and takes the trigger's Y. Otherwise the
        /// trigger point is used unchanged. It has to run while grabbedByChar still holds the
        /// grabber.
        /// </summary>
        private Vector2 GetSafeVec(CharUpdate charUpdate, CharAnim charAnim)
        {
            Vector2 grabberLoc = charAnim.charTrigs.grabberLoc;
            Map map = Game1.gameMap.CurMap();
            if (map.TestCol(grabberLoc + new Vector2(-30f, 0f)) || map.TestCol(grabberLoc + new Vector2(30f, 0f)))
            {
                return new Vector2(Game1.character[charUpdate.charGrab.grabbedByChar].charUpdate.loc.X,
                    grabberLoc.Y);
            }
            return grabberLoc;
        }

        /// <summary>
        /// Resets the script to a clean state by clearing every goto slot and the buffered key.
        /// </summary>
        internal void Init()
        {
            ClearGotos();
        }

        /// <summary>
        /// The numeric values are indices into gotos, and None is 0, which UpdateGotos treats as no
        /// pending key.
        /// </summary>
        public enum GotoKey
        {
            None,
            Attack,
            Upper,
            Lower,
            Saw,
            SawUpper,
            SawLower,
            Sec,
            SecUpper,
            SecLower,
            Grab,
            Jump
        }
    }
}
