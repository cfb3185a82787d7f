/*
 * Turns each frame's input into the key flags a Character acts on, whether they come from a local
 * pad, the other side of a net session, a grabbing character, a pet player or the AI. Update
 * clears the flags unless another machine drives the slot, then takes one path: mirror the
 * grabber, freeze during transitions, read the pad through melvelinPort, or delegate. Pad input is
 * gated by progression phase, arcade level rules and map theme before being fed to the combo
 * profile. SwitchCheck then toggles weapon or loadout and, when the weapon changes, swaps the
 * character's meta and plays a switch animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using IxdaRo.ai;
using IxdaRo.debug;
using IxdaRo.maps;

namespace IxdaRo.chars
{
    /// <summary>
    /// One instance per character. Other characters read its flags directly, as the grab mirroring
    /// in Update shows, so the values set here persist until the next ClearKeys.
    /// </summary>
    public class CharKeys
    {
        /// <summary>
        /// Stick directions use a 0.3 deadzone; keyUp comes from positive Y and keyDown from
        /// negative Y, so the stick sets at most one of each pair.
        /// </summary>
        public bool keyLeft;
        public bool keyRight;
        public bool keyUp;
        public bool keyDown;

        /// <summary>
        /// keyAttack, keyStrong, keyJump and keyGrab come from GetInputClicked, keySec from the Gun
        /// trigger passing 0.3, and keyShotty and keyReload reuse the StrongSaw and GrabCancel
        /// clicks for characters 0 and 1.
        /// </summary>
        public bool keyAttack;
        public bool keyStrong;
        public bool keyJump;
        public bool keyGrab;
        public bool keySec;
        public bool keyReload;
        public bool keyShotty;
        public bool keyWalk;
        public bool keyJog;
        /// <summary>
        /// The D-pad flags are written straight through the out parameters of GetInputDPad.
        /// </summary>
        public bool keyDLeft;
        public bool keyDRight;
        public bool keyDUp;
        public bool keyDDown;
        /// <summary>
        /// Set from GetInputDigital on StrongSaw, unlike keyStrong, which uses GetInputClicked on
        /// the same action.
        /// </summary>
        public bool IsSawDown;

        /// <summary>
        /// Set only while the Magic trigger passes 0.3 together with one of the four base action
        /// keys in the same frame.
        /// </summary>
        public bool keyJumpMagic;
        public bool keyAttackMagic;
        public bool keyGrabMagic;
        public bool keyStrongMagic;

        /// <summary>
        /// Roll direction from the WarpRoll stick for characters 0 and 1; it is zeroed by
        /// ClearKeys, by an active shop and by the psychoTVAlpha block.
        /// </summary>
        public Vector2 rVec;

        /// <summary>
        /// Pad index for this character; Update reads a pad only when the effective index is above
        /// -1, otherwise it goes to the pet or AI path.
        /// </summary>
        public int idx;

        /// <summary>
        /// When true, SwitchCheck toggles the weapon slot as if SwitchWeapons had been clicked.
        /// </summary>
        bool queueSwitch;

        /// <summary>
        /// Resets every input flag, including the D-pad, and rVec; shootVec, idx and queueSwitch
        /// keep their values.
        /// </summary>
        public void ClearKeys()
        {
            keyLeft = false;
            keyRight = false;
            keyUp = false;
            keyDown = false;

            keyDLeft = false;
            keyDRight = false;
            keyDUp = false;
            keyDDown = false;

            keyAttack = false;
            keyStrong = false;
            keyJump = false;
            keyGrab = false;
            keySec = false;

            keyAttackMagic = false;
            keyStrongMagic = false;
            keyGrabMagic = false;
            keyJumpMagic = false;

            keyReload = false;
            keyShotty = false;
            keyWalk = false;
            keyJog = false;

            IsSawDown = false;

            rVec = new Vector2();
        }

        /// <summary>
        /// Aim vector from GetInputAim relative to the character's screen position; it is refreshed
        /// only while the Gun trigger passes 0.3 and keeps its last value otherwise.
        /// </summary>
        public Vector2 shootVec;

        /// <summary>
        /// Runs once per character per frame. ai may be null for pad-driven characters, and c is
        /// passed on to any AI update.
        /// </summary>
        public void Update(IxdaRo.ai.AI ai, Character[] c, Character me)
        {
            // Character 0 with no AI gets a WelnovoPlayer instance, held only in this call's
            // parameter. The nested checks below then clear the keys except in four net cases
            // where the other machine drives the slot: host with character 1, client with
            // character 0, client with an unowned character 2 or above, and host with a
            // client-owned one. Those slots keep their previous flags.
            if (me.ID == 0 && ai == null)
                ai = new IxdaRo.ai.AI(AI.Job.WelnovoPlayer, me.ID);
            ////////////////////////
            if(!(Game1.netSession.IsHost() && me.ID == 1))
            if (!(Game1.netSession.IsClient() && me.ID == 0))
                if (!(Game1.netSession.IsClient() && me.ID >= 2 && me.charUpdate.clientOwned <= 0))
                    if(!(Game1.netSession.IsHost() && me.ID >= 2 && me.charUpdate.clientOwned > 0))
                        ClearKeys();

            // Meta is read once from the current charMeta index. SwitchCheck may change that index
            // later in this call, but the gating below keeps using this copy.
            CharMeta meta = Game1.charMeta[me.charMeta];
            //player being grabbed
            if (me.charUpdate.charGrab.grabbedByChar > -1 && !Game1.hud.IsEndLevel())
            {
                // dgi copies the grabber's action keys and directions, while exe copies only its
                // directions. With getsExeGrabInput set and mhp 100, hp 20 is under 100/4 and
                // gives dgi, while hp 60 gives exe.
                bool dgi = false;
                bool exe = false;
                if (me.charUpdate.getsExeGrabInput && me.charUpdate.hp < me.charUpdate.mhp / 4)
                {
                    dgi = true;
                }
                else if (me.charUpdate.getsAllGrabInput)
                {
                    dgi = true;
                }
                else if (me.charUpdate.getsExeGrabInput && me.charUpdate.hp > 0)
                {
                    exe = true;
                }
                // While a sawer is in the dueled animation, each frame the grabber's keyStrong is
                // set adds one to duelCount. It reads whatever the grabber's CharKeys holds now,
                // which is this frame's or last frame's input depending on which character updated
                // first.
                if (Game1.character[me.charUpdate.charGrab.grabbedByChar].charKeys.keyStrong)
                {
                    if (me.GetMeta().isSawer)
                    {
                        if (me.charAnim.animName == "dueled")
                        {
                            me.charUpdate.charGrab.duelCount++;
                        }
                    }
                }
                if (dgi || exe)
                {
                    Character gc = Game1.character[me.charUpdate.charGrab.grabbedByChar];
                    if (dgi)
                    {
                        //I'm copying exactly the keys this target own is pressing
                        keyStrong = gc.charKeys.keyStrong;
                        keyGrab = gc.charKeys.keyGrab;
                        keySec = gc.charKeys.keySec;
                        keyAttack = gc.charKeys.keyAttack;
                        keyJump = gc.charKeys.keyJump;
                    }

                    keyLeft = gc.charKeys.keyLeft;
                    keyRight = gc.charKeys.keyRight;
                    keyUp = gc.charKeys.keyUp;
                    keyDown = gc.charKeys.keyDown;
                }
                // Grabbed characters never read their own pad or AI; without dgi or exe their
                // flags stay as they were after the clearing step.
                return;
            }

            // Input is frozen while a transition fades out, the map locks characters, an overlay
            // scene transitions in, or a door has focus; only the jump below can get through.
            if (Game1.transMgr.outFrame > 0 || Game1.gameMap.lockCharMode || (Game1.sceneMgr.playing && Game1.sceneMgr.overlay && Game1.sceneMgr.transInFrame > 0) || Game1.gameMap.DoorFocus() > -1)
            {
                //lets them go back if they are trapped anywhere
                if (idx > -1 && MainPlayer.uberDyingFrame < 1 && me.charUpdate.dyingFrame <= 0 && Game1.sceneMgr.playing)
                {
                    // Uses this.idx rather than the remapped keyIdx, and only while a scene is
                    // playing and nobody is dying.
                    if (melvelinPort.GetInputClicked(this.idx, melvelinPort.InputAction.JumpAccept))
                    {
                        this.keyJump = true;
                    }
                }

                return;
            }

            // Matching the skipped ClearKeys above, slots driven from the other machine stop here
            // with their flags untouched.
            if (Game1.netSession.IsHost() && me.ID == 1)
            {
                //don't update for client
                return;
            }
            if (Game1.netSession.IsClient() && me.ID == 0)
            {
                return;
            }

            // On a client, character 1 is driven by the pad index stored on character 0's
            // CharKeys, so the client's local pad controls character 1.
            int keyIdx = this.idx;
            if(Game1.netSession.IsClient() && me.ID == 1)
            {
                keyIdx = Game1.character[0].charKeys.idx;
            }

            if (keyIdx > -1)
            {
                // Debug lackey mode hands the pad-driven character to a Lackey AI and resets
                // ai.type every frame. Holding PauseConfirm switches the mode off from the next
                // frame on.
                if (IxdaRo.debug.DebugManager.netLackeyMode)
                {
                    //lackey
                    if (ai == null)
                        ai = new IxdaRo.ai.AI(AI.Job.Lackey, me.ID);
                    ai.type = AI.Job.Lackey;
                    ai.Update(c);

                    if (melvelinPort.GetInputDigital(keyIdx, melvelinPort.InputAction.PauseConfirm))
                    {
                        IxdaRo.debug.DebugManager.netLackeyMode = false;
                    }
                    return;
                }
                // While MainPlayer.uberDyingFrame is 1 or more, this character is dying, a boss
                // toast shows or the death focus is on, no pad input is read and the cleared flags
                // stand.
                if (MainPlayer.uberDyingFrame < 1 && me.charUpdate.dyingFrame <= 0 && Game1.camMgr.bossToast.frame <= 0 && !Game1.gameMap.welnovoDeathFocus)
                {
                    Vector2 dVec = new Vector2();
                    Vector2 moveVec = melvelinPort.GetInputStick(
                        keyIdx, melvelinPort.InputAction.Move);
                    // With a 0.3 deadzone on each axis, stick (-0.5, 0.2) sets only keyLeft, and
                    // (0.4, -0.9) sets keyRight and keyDown.
                    if (moveVec.X < -0.3f)
                        this.keyLeft = true;
                    if (moveVec.X > 0.3f)
                        this.keyRight = true;
                    if (moveVec.Y < -0.3f)
                        this.keyDown = true;
                    if (moveVec.Y > 0.3f)
                        this.keyUp = true;

                    melvelinPort.GetInputDPad(keyIdx,
                        out this.keyDUp, out this.keyDDown,
                        out this.keyDLeft, out this.keyDRight);

                    // Besides the PauseConfirm click, a visible system guide or an active message
                    // also triggers the pause. It only acts during normal play, with no scene,
                    // arcade intro, end level or step play mode.
                    if (
                        melvelinPort.GetInputClicked(keyIdx,
                        melvelinPort.InputAction.PauseConfirm) ||
                        Guide.IsVisible || Game1.menuMgr.messageMgr.GetActive())
                    {
                        if (
DebugManager.playMode != IxdaRo.debug.DebugManager.PlayMode.Step &&
!(MainPlayer.uberDyingFrame >= 1) && !Game1.sceneMgr.playing && GameState.state == GameState.State.Playing &&
    !Game1.sceneMgr.playing && !Game1.hud.IsArcadeIn() && !Game1.hud.IsEndLevel())
                        {
                            // An active neko toasty takes the press instead of the pause menu
                            // opening.
                            if (Game1.gameMap.nekoToastyFrame > 0)
                            {
                                Game1.gameMap.CurMap().scriptMgr.ClickNekoToasty();
                            }
                            else
                            {
                                Game1.menuMgr.Pause(me.ID);
                            }
                        }
                        
                        
                    }

                    // The inventory opens only for characters 0 and 1, outside arcade, scenes,
                    // dying, tutorials, pickups, solo, eight-bit and step mode, the Church and
                    // Asylum themes, and an open shop.
                    if (
                        melvelinPort.GetInputClicked(
                        keyIdx, melvelinPort.InputAction.Inventory))
                    {
                        if (!DebugManager.stepMode && !eightbit.EightBitGame.enabled &&
                            !Game1.hud.PickupsActive() && !Game1.hud.GetIsTutActive() &&
                            !Game1.soloMgr.active && !(MainPlayer.uberDyingFrame >= 1) &&
                            !Game1.hud.IsEndLevel() && !Game1.sceneMgr.playing &&
                            me.ID < 2 && Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Off
                            && Game1.gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.Church
                            && Game1.gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.Asylum
                            && !Game1.hud.shopMgr.shop[me.ID].active)
                            Game1.hud.invMgr.Init(me.ID);
                    }
                    if (
                        melvelinPort.GetInputClicked(
                        keyIdx, melvelinPort.InputAction.Attack))
                    {
                        this.keyAttack = true;
                    }
                    if (
                        melvelinPort.GetInputClicked(
                        keyIdx, melvelinPort.InputAction.StrongSaw))
                    {
                        this.keyStrong = true;
                    }
                    // Held state of StrongSaw, read separately from the click that sets keyStrong.
                    if (
                        melvelinPort.GetInputDigital(
                        keyIdx, melvelinPort.InputAction.StrongSaw))
                    {
                        this.IsSawDown = true;
                    }
                    if (
                        melvelinPort.GetInputClicked(
                        keyIdx, melvelinPort.InputAction.JumpAccept))
                    {
                        this.keyJump = true;
                    }
                    if (
                        melvelinPort.GetInputClicked(
                        keyIdx, melvelinPort.InputAction.GrabCancel))
                    {
                        this.keyGrab = true;
                    }

                    // Only characters 0 and 1 get keyShotty, keyReload, rVec, keySec and magic
                    // input. The same clicks that set keyStrong and keyGrab also set keyShotty and
                    // keyReload.
                    if (me.ID < 2)
                    {
                        if (
                            melvelinPort.GetInputClicked(
                            keyIdx, melvelinPort.InputAction.StrongSaw))
                        {
                            this.keyShotty = true;
                        }
                        if (
                            melvelinPort.GetInputClicked(
                            keyIdx, melvelinPort.InputAction.GrabCancel))
                        {
                            this.keyReload = true;
                        }
                        this.rVec = melvelinPort.GetInputStick(
                            keyIdx, melvelinPort.InputAction.WarpRoll);
                        if (dVec.X != 0 || dVec.Y != 0)
                            this.rVec = dVec;
                        // A Gun trigger past 0.3 sets keySec and recomputes shootVec from the
                        // character's current screen location.
                        if (
                            melvelinPort.GetInputAnalog(keyIdx, melvelinPort.InputAction.Gun) > 0.3f)
                        {
                            this.keySec = true;
                            shootVec = melvelinPort.GetInputAim(keyIdx,
                            global::director.ScrollManager.GetScreenLoc(me.charUpdate.loc, 0));
                        }
                        if (
                            melvelinPort.GetInputAnalog(keyIdx,
                            melvelinPort.InputAction.Magic) > 0.3f)
                        {
                            //control magic
                            if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade)
                            {
                                // In arcade, any base key plus magic sets the single magic flag
                                // matching the level's magic type; on an Electric level, jump with
                                // magic sets keyAttackMagic, not keyJumpMagic.
                                if (this.keyAttack || this.keyJump || this.keyGrab || this.keyStrong)
                                {
                                    switch (Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][Game1.levelMgr.currentLevel].magic)
                                    {
                                        case IxdaRo.levels.Level.ArcadeMagic.Electric:
                                            this.keyAttackMagic = true;
                                            break;
                                        case IxdaRo.levels.Level.ArcadeMagic.Steel:
                                            this.keyStrongMagic = true;
                                            break;
                                        case IxdaRo.levels.Level.ArcadeMagic.Devouring:
                                            this.keyGrabMagic = true;
                                            break;
                                        case IxdaRo.levels.Level.ArcadeMagic.Holy:
                                            this.keyJumpMagic = true;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // Adventure magic unlocks by phase. Welnovo uses its highest phase
                                // instead of the current one once the current is 6 or more and the
                                // highest is 9 or more; Dish uses its highest once that is 4 or
                                // more.
                                int player_welnovoPhase = Game1.player.welnovoPhase;
                                int player_dishPhase = Game1.player.dishPhase;
                                if (meta.isWelnovo)
                                {
                                    if (player_welnovoPhase >= 6 && Game1.gamePlayerMgr.GamePlayer(me.ID).highestWelnovoPhase >= 9)
                                    {
                                        player_welnovoPhase = Game1.gamePlayerMgr.GamePlayer(me.ID).highestWelnovoPhase;
                                    }
                                }
                                else
                                {
                                    if (Game1.gamePlayerMgr.GamePlayer(me.ID).highestDishPhase >= 4)
                                    {
                                        player_dishPhase = Game1.gamePlayerMgr.GamePlayer(me.ID).highestDishPhase;
                                    }
                                }
                                // Thresholds for Dish and Welnovo are: attack 4 and 9, strong 6
                                // and 11, grab 8 and 13, jump 10 and 15. A Welnovo at current
                                // phase 7 with highest 12 counts as 12, so it gets attack and
                                // strong magic only.
                                if (keyAttack)
                                {
                                    if (meta.isDish && player_dishPhase >= 4)
                                        this.keyAttackMagic = true;
                                    if (meta.isWelnovo && player_welnovoPhase >= 9)
                                        this.keyAttackMagic = true;
                                }
                                if (keyJump)
                                {
                                    if (meta.isDish && player_dishPhase >= 10)
                                        this.keyJumpMagic = true;
                                    if (meta.isWelnovo && player_welnovoPhase >= 15)
                                        this.keyJumpMagic = true;
                                }
                                if (keyGrab)
                                {
                                    if (meta.isDish && player_dishPhase >= 8)
                                        this.keyGrabMagic = true;
                                    if (meta.isWelnovo && player_welnovoPhase >= 13)
                                        this.keyGrabMagic = true;
                                }
                                if (keyStrong)
                                {
                                    if (meta.isDish && player_dishPhase >= 6)
                                        this.keyStrongMagic = true;
                                    if (meta.isWelnovo && player_welnovoPhase >= 11)
                                        this.keyStrongMagic = true;
                                }
                            }
                        }

                        
                        // When this character's shop is active, the roll vector is discarded so no
                        // roll is taken.
                        if (Game1.hud.shopMgr.shop[me.ID].active)
                        {
                            this.rVec = new Vector2();
                        }
                    }

                    // During the cockit and fcockit animations, a saw press or a script whose last
                    // key was a saw variant cancels the gun input.
                    if (keyStrong || me.charAnim.charScript.lastKey == CharScript.GotoKey.Saw ||
                        me.charAnim.charScript.lastKey == CharScript.GotoKey.SawUpper ||
                        me.charAnim.charScript.lastKey == CharScript.GotoKey.SawLower)
                    {
                        if (me.charAnim.animName == "cockit" || me.charAnim.animName == "fcockit")
                        {
                            keySec = false;
                        }
                    }
                    // Arcade levels with gun mode None drop keySec. In adventure, keySec and
                    // keyStrong are gated by phase instead, after they were already used for the
                    // magic checks above.
                    if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade)
                    {
                        if (Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][Game1.levelMgr.currentLevel].gunMode == IxdaRo.levels.Level.GunMode.None)
                        {
                            keySec = false;
                        }
                    }
                    else
                    {
                        // This gating uses lower substitution thresholds than the magic checks:
                        // Welnovo takes its highest phase once the current is 6 or more and the
                        // highest 8 or more, and Dish once its highest is 3 or more.
                        int player_welnovoPhase = Game1.player.welnovoPhase;
                        int player_dishPhase = Game1.player.dishPhase;
                        if (meta.isWelnovo)
                        {
                            if (player_welnovoPhase >= 6 && Game1.gamePlayerMgr.GamePlayer(me.ID).highestWelnovoPhase >= 8)
                            {
                                player_welnovoPhase = Game1.gamePlayerMgr.GamePlayer(me.ID).highestWelnovoPhase;
                            }
                        }
                        else
                        {
                            if (Game1.gamePlayerMgr.GamePlayer(me.ID).highestDishPhase >= 3)
                            {
                                player_dishPhase = Game1.gamePlayerMgr.GamePlayer(me.ID).highestDishPhase;
                            }
                        }
                        // On the Welnovo campaign at Welnovo phase 0, the Dish phase is forced to
                        // 1, which keeps a Dish character's gun locked below.
                        if (Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN && Game1.player.welnovoPhase == 0)
                        {
                            player_dishPhase = 1;
                        }
                        // Welnovo needs phase 6 for the saw and 8 for the gun, Dish needs 3 for
                        // the gun, and the Asylum theme disables both for every character.
                        if (meta.isWelnovo && player_welnovoPhase < 6)
                        {
                            this.keyStrong = false;
                        }
                        if (meta.isWelnovo && player_welnovoPhase < 8)
                        {
                            this.keySec = false;
                        }

                        if (meta.isDish && player_dishPhase < 3)
                            this.keySec = false;

                        if (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Asylum)
                        { this.keySec = false; this.keyStrong = false; }
                    }
                    // keyUp feeds GotoKey.Lower and keyDown feeds GotoKey.Upper, with up checked
                    // first; with neither set, the plain Attack key is sent.
                    if (this.keyAttack)
                    {
                        if (this.keyUp)
                        {
                            me.comboProfile.DoKey(CharScript.GotoKey.Lower);
                        }
                        else if (this.keyDown)
                        {
                            me.comboProfile.DoKey(CharScript.GotoKey.Upper);
                        }
                        else
                            me.comboProfile.DoKey(CharScript.GotoKey.Attack);
                    }

                    // The saw variants use the same direction mapping: up gives SawLower, down
                    // gives SawUpper, otherwise Saw.
                    if (this.keyStrong)
                    {
                        if (this.keyUp)
                        {
                            me.comboProfile.DoKey(CharScript.GotoKey.SawLower);
                        }
                        else if (this.keyDown)
                        {
                            me.comboProfile.DoKey(CharScript.GotoKey.SawUpper);
                        }
                        else
                            me.comboProfile.DoKey(CharScript.GotoKey.Saw);
                    }

                    if (this.keyGrab)
                    {
                        me.comboProfile.DoKey(CharScript.GotoKey.Grab);
                    }

                    // Weapon and loadout switching runs only for characters 0 and 1, and only
                    // while both inventory panels are fully hidden, whichever player owns them.
                    if (me.ID < 2 && Game1.hud.invMgr.inv[0].alpha <= 0 && Game1.hud.invMgr.inv[1].alpha <= 0)
                    {
                        this.SwitchCheck(meta, keyIdx, me);
                    }

                    //Psycho on
                    if (Game1.gameMap.psychoTVAlpha > 0.1f && !eightbit.EightBitGame.enabled)
                    {
                        // While psychoTVAlpha is above 0.1 outside eight-bit mode, actions, magic
                        // and roll are zeroed after they were already fed to the combo profile
                        // this frame. The move and D-pad flags are left intact.
                        this.keyStrong = false;
                        this.keyJump = false;
                        this.rVec = new Vector2();
                        this.keyGrab = false;
                        this.keyAttack = false;
                        this.keySec = false;

                        this.keyAttackMagic = false;
                        this.keyJumpMagic = false;
                        this.keyGrabMagic = false;
                        this.keyStrongMagic = false;
                        return;
                    }
                }
            }
            else
            {
                // Without a pad, a pet-owned character gets its flags from the pet player.
                // Otherwise the AI runs, but only when ai.type is at or past Empty in enum order
                // and never on the two practice tracks, where the cleared keys stand.
                if(Game1.petPlayerMgr.GetOwned(me.ID))
                {
                    Game1.petPlayerMgr.GetPlayer(me.ID).SetCharKeys(me, this);
                }
                else
                {
                    if (Game1.levelMgr.currentTrack != IxdaRo.levels.LevelManager.WELNOVO_PRACTICE && Game1.levelMgr.currentTrack != IxdaRo.levels.LevelManager.DISH_PRACTICE)
                    {
                        if (ai.type >= AI.Job.Empty)
                            ai.Update(c);
                    }
                }
            }
        }
        /// <summary>
        /// Like ClearKeys, but it keeps keyLeft, keyRight, keyUp and keyDown, so movement survives
        /// while every other input is dropped.
        /// </summary>
        private void ClearNonMoveKeys()
        {
            this.keyDLeft = false;
            this.keyDRight = false;
            this.keyDUp = false;
            this.keyDDown = false;
            this.keyAttack = false;
            this.keyStrong = false;
            this.keyJump = false;
            this.keyGrab = false;
            this.keySec = false;
            this.keyAttackMagic = false;
            this.keyStrongMagic = false;
            this.keyGrabMagic = false;
            this.keyJumpMagic = false;
            this.keyReload = false;
            this.keyShotty = false;
            this.keyWalk = false;
            this.keyJog = false;
            this.IsSawDown = false;
            this.rVec = new Vector2();
        }

        /// <summary>
        /// Per-frame entry from Update, with force off so only input can trigger a switch.
        /// </summary>
        private void SwitchCheck(CharMeta charMeta, int tIdx, Character me)
        {
            SwitchCheck(charMeta, tIdx, me, false);
        }
        /// <summary>
        /// force skips both input toggles, yet still runs the hot potato step and always rebuilds
        /// the meta and plays the switch animation, even when the weapon is unchanged.
        /// </summary>
        public void SwitchCheck(CharMeta charMeta, int tIdx, Character me, bool force)
        {
            // The weapon is captured before any toggle so a change can be detected at the end.
            IxdaRo.player.InvCatalog.InvItemName prevWeap = Game1.gamePlayerMgr.GamePlayer(me.ID).loadOut[me.loadOut].weapon[me.weapIdx];

            // No switching happens in solo, during a scene or on the Escape themes; these return
            // before force is considered.
            if (Game1.soloMgr.active)
                return;
            if(Game1.sceneMgr.playing)
            {
                return;
            }
            if(Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Escape || Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.EscapeOut)
            {
                return;
            }
            bool locked1 = false;
            bool locked2 = false;
            int player_welnovoPhase = Game1.player.welnovoPhase;
            int player_dishPhase = Game1.player.dishPhase;
            // In adventure, locks apply only on the Welnovo campaign. Phase 0 locks loadouts,
            // phases 1 to 5 lock both, and from phase 6 both unlock once the highest Welnovo phase
            // is 7 or more. Other adventure tracks have no locks.
            if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Off)
            {
                //adv
                if (Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.WELNOVO_CAMPAIGN)
                {
                    switch (Game1.player.welnovoPhase)
                    {
                        case 0:
                            locked1 = true;
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            locked1 = true;
                            locked2 = true;
                            break;
                        default:
                            if (Game1.gamePlayerMgr.GamePlayer(me.ID).highestWelnovoPhase >= 7)
                            {
                            }
                            else
                            {
                                locked2 = true; locked1 = true;
                            }
                            break;
                    }
                }
            }
            else
            {
                if(Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade)
                {
                    // In arcade, an empty second slot in loadout 0 locks weapon switching; loadout
                    // switching is only offered outside arcade.
                    if (Game1.gamePlayerMgr.gamePlayer[me.ID].loadOut[0].weapon[1]
                        == IxdaRo.player.InvCatalog.InvItemName.None)
                    {
                        locked2 = true;
                    }
                }
            }

            //Weapon switch
            if (!force)
            {
                if (this.queueSwitch || melvelinPort.GetInputClicked(tIdx,
                melvelinPort.InputAction.SwitchWeapons))
                {
                    if (!locked2)
                    {
                        // weapIdx, like loadOut below, flips between 0 and 1 by subtracting from
                        // 1.
                        me.weapIdx = 1 - me.weapIdx;
                        Game1.hud.playerHUD[me.ID].SwitchWeaps();
                    }
                }
            }
            if(!force)
            if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Off)
            {

                if (!locked1 && melvelinPort.GetInputClicked(tIdx,
                    melvelinPort.InputAction.SwitchLoadouts))
                {
                    me.loadOut = 1 - me.loadOut;
                    Game1.hud.playerHUD[me.ID].SwitchLoadouts();
                    audio.Sound.PlaySnd(audio.Sound.Category.FX, "click1");
                }
            }
            //set switchWeap
            IxdaRo.player.InvCatalog.InvItemName switchWeap = Game1.gamePlayerMgr.GamePlayer(me.ID).loadOut[me.loadOut].weapon[me.weapIdx];

            // On hot potato levels, once the first counter passes 10 the weapon is forced to
            // switch, which undoes a manual switch made in the same frame. When the weapon item
            // changes, the two counters trade places, so [12, 3] becomes [3, 12]; if both slots
            // hold the same item, nothing trades.
            if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade &&
                    Game1.levelMgr.levels[IxdaRo.levels.LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == IxdaRo.levels.Level.ArcadeSpecial.HotPotato)
            {
                if (Game1.arcade.hotPotatoFrame[me.ID, 0] > 10)
                {
                    me.weapIdx = 1 - me.weapIdx;
                    Game1.hud.playerHUD[me.ID].SwitchWeaps();
                    switchWeap = Game1.gamePlayerMgr.GamePlayer(me.ID).loadOut[me.loadOut].weapon[me.weapIdx];
                }
                if (switchWeap != prevWeap)
                {
                    float swap = Game1.arcade.hotPotatoFrame[me.ID, 0];
                    Game1.arcade.hotPotatoFrame[me.ID, 0] = Game1.arcade.hotPotatoFrame[me.ID, 1];
                    Game1.arcade.hotPotatoFrame[me.ID, 1] = swap;
                }
            }

            // Families are tried in the order shown and the first matching flag wins. Only the
            // weapons listed for a family change charMeta; any other weapon keeps the current meta
            // but still resets the stain and plays the switch animation.
            if (switchWeap != prevWeap || force)
            {
                if (charMeta.isHatless)
                {
                    switch (switchWeap)
                    {
                        case IxdaRo.player.InvCatalog.InvItemName.ShiftBlade:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Dish_Hatless;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.MeatCleavers:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Dishc_Hatless;
                            break;
                    }
                }
                else if (charMeta.isMara)
                {
                    switch (switchWeap)
                    {
                        case IxdaRo.player.InvCatalog.InvItemName.Conviction:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Mara_Katana;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.CloudSword:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Mara_Cloud;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.Kamakazi:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Mara_Kama;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.Painkiller:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Mara_Syringe;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.Claws:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Mara_Claws;
                            break;
                    }
                }
                else if (charMeta.isWelnovo)
                {
                    switch (switchWeap)
                    {
                        case IxdaRo.player.InvCatalog.InvItemName.Conviction:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Welnovo_Katana;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.CloudSword:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Welnovo_Cloud;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.Kamakazi:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Welnovo_Kama;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.Painkiller:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Welnovo_Syringe;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.Claws:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Welnovo_Claws;
                            break;
                    }
                }
                else if (charMeta.isHargreaves)
                {
                    switch (switchWeap)
                    {
                        case IxdaRo.player.InvCatalog.InvItemName.ShiftBlade:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Hargreaves_Katana;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.MeatCleavers:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Hargreaves_Cleaver;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.ViolenceHammer:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Hargreaves_Hammer;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.TheGuillotine:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Hargreaves_Scissors;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.Dekkentozter:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Hargreaves_Toaster;
                            break;
                    }
                }
                else if (charMeta.isLoic)
                {
                    switch (switchWeap)
                    {
                        case IxdaRo.player.InvCatalog.InvItemName.ShiftBlade:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Loic_Katana;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.MeatCleavers:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Loic_Cleaver;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.ViolenceHammer:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Loic_Hammer;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.TheGuillotine:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Loic_Scissors;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.Dekkentozter:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Loic_Toaster;
                            break;
                    }
                }
                else if (charMeta.isDish)
                {
                    switch (switchWeap)
                    {
                        case IxdaRo.player.InvCatalog.InvItemName.ShiftBlade:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Dish;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.MeatCleavers:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Dish_Cleaver;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.ViolenceHammer:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Dish_Hammer;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.TheGuillotine:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Dish_Scissor;
                            break;
                        case IxdaRo.player.InvCatalog.InvItemName.Dekkentozter:
                            me.charMeta = me.charAnim.charMeta = CharMeta.Dish_Toaster;
                            break;
                    }
                }
                // Meta is read again after the swap so the switch animation comes from the new
                // meta; fswitch_anim is used whenever the character is not grounded.
                charMeta = me.GetMeta();
                me.charUpdate.weaponStain = 0;
                if (me.charUpdate.state == CharUpdate.State.Grounded)
                {
                    me.charAnim.SetAnim(charMeta.switch_anim, me.charUpdate);
                }
                else
                {
                    me.charAnim.SetAnim(charMeta.fswitch_anim, me.charUpdate);
                }
            }
        }
    }
}
