/*
 * Holds one game character as a bundle of parts (rendering, per-frame update state, animation,
 * input/AI keys, hit boxes, combo, physics, AI and network update), all keyed by the same ID and
 * pointing into the shared Game1.charDef and Game1.charMeta tables through cDef and charMeta. Init
 * resets that state for a new spawn. It scales health by difficulty, team and player count, and
 * places the character on the ground when needed. Update runs once per frame and may scale the
 * shared FMan.frameTime for this character, restoring it before it returns. It then routes
 * grabbing characters to GrabbingUpdate, and others through charUpdate, charAnim, charPhysics and
 * hit boxes. Draw and CalculateShadows pick a lerp target keyframe the same way the update does.
 * KillMe gives kill rewards to the character in slot 0 or 1 that landed the last hit.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using xCharEdit;
using xCharEdit.Character;
using IxdaRo.maps;
using IxdaRo.debug;
using IxdaRo.achievements.cheevos;
using IxdaRo.sprites;
using IxdaRo.levels;
using IxdaRo.arcade;


namespace IxdaRo.chars
{
    public class Character
    {
        /// <summary>
        /// What KillMe does when this character dies; only Pickup has handling there, reading item
        /// names out of tag.
        /// </summary>
        public enum Reward
        {
            None,
            Pickup,
            Health,
            Gold
        }
        /// <summary>
        /// Decides difficulty health scaling in Init, the hit-box height in CheckHit, whose frame
        /// time is changed in Update, and who leaves gibs when dying.
        /// </summary>
        public enum Team
        {
            GoodGuys,
            BadGuys
        }

        // Models
        public CharRender charRender;       // Welnovo Rendering
        /// <summary>
        /// The update state object holds hp/mhp, position (loc and netLoc), trajectory, grab state
        /// and the many per-spawn timers that Init resets.
        /// </summary>
        public CharUpdate charUpdate;       // Update Physics
        public CharAnim charAnim;           // Animations
        public CharKeys charKeys;           // Controls - joypads and AI
        /// <summary>
        /// Looks up the behavior record by the charMeta index on every call, so changing charMeta
        /// changes every later result.
        /// </summary>
        public CharMeta GetMeta()
        {
            return Game1.charMeta[charMeta];
        }

        /// <summary>
        /// Indexes Game1.charDef; animations, keyframes and hit frames are all read through this
        /// index.
        /// </summary>
        public int cDef = 0;                // Which definition (size and color palette) of character
        public int charMeta = 0;            // Which behavior of character
        /// <summary>
        /// Refreshed from the current frame by UpdateRects, and used by CheckHit for giant
        /// characters only.
        /// </summary>
        public CharRect charRect;           // Hit detection boxes
        public ComboProfile comboProfile;
        public CharPhysics charPhysics;
        public ai.AI ai;

        /// <summary>
        /// Passed to the AI, update, animation and net parts at construction. IDs 0 and 1 are the
        /// only ones checked against the shop and inventory panels in Update.
        /// </summary>
        public int ID;                      // ID for multiplayer fun times
        /// <summary>
        /// Stays null for untagged spawns. When set, it stops the off-screen ground drop in Init,
        /// names the script flag raised in KillMe, and holds the item names for a Pickup reward.
        /// </summary>
        public string tag;
        /// <summary>
        /// Becomes true only at the end of Init, and goes back to false if a ground search falls
        /// past Y 50000.
        /// </summary>
        public bool exists=false;
       
        public CharNetUpdate netUpdate;

        /// <summary>
        /// Cleared on each Init.
        /// </summary>
        public bool effectivelyDead = false;
        /// <summary>
        /// Reset to None in Init; read only by KillMe.
        /// </summary>
        public Reward reward = Reward.None;
        public int loadOut = 0;             // An Enemy's weapon loadout
        public int weapIdx = 0;              // AI decides to use a Primary, Secondary, or None weapon. If they can't use the weapon they've chosen, they use a NONE weapon
        public Team team = Team.GoodGuys;

        /// <summary>
        /// Builds every part once for this ID; the AI starts with type -1. The character does not
        /// exist until Init is called, so one Character object can be respawned again and again
        /// with Init.
        /// </summary>
        public Character(int ID)
        {
            this.ID = ID;
            ai = new ai.AI(-1, ID);
            exists = false;
            charRender = new CharRender();
            charKeys = new CharKeys();
            charUpdate = new CharUpdate(ID);
            charRect = new CharRect();
            comboProfile = new ComboProfile();
            charPhysics = new CharPhysics();
            charAnim = new CharAnim(ID);

            netUpdate = new CharNetUpdate(ID);
        }

        /// <summary>
        /// If a Juggernaut and is either:
        ///     Just Zombified.
        ///     Zombified and "Kick and Mashable" - i.e. SlamGrab
        ///     
        /// Else if not Juggernaut:
        ///     Zombified. (Else Special Juggernaut qualifiers are N/A)
        ///     They are in vulnerable katgrabbed state. Catch-and-Release/CannotEscape animations won't work till they are.
        /// 
        /// </summary>
        /// <returns></returns>
        public bool GetGrabbable()
        {
            return GetGrabbable(false);
        }
        /// <summary>
        /// Checks run in order and the first match wins: unaware is grabbable even while ethereal,
        /// and ethereal blocks everything else. Juggernauts are grabbable only when grounded, with
        /// both grabbed animations present, and also dead, inside the vulnerability timer, or
        /// quick-grabbable. For other characters, dummy true returns false. Otherwise grounded
        /// characters need both ground grabbed animations and airborne ones need both jump grabbed
        /// animations. Any other state returns false.
        /// </summary>
        public bool GetGrabbable(bool dummy)
        {
            // CheckAnim results above -1 are treated below as the named animation being present in
            // this character's definition.
            CharMeta meta = Game1.charMeta[charMeta];

            // Unaware
            if (meta.isunaware) { return true; }

            // Ethereal
            if (charUpdate.ethereal) { return false; }

            if (meta.isJuggernaut)
            {
                // You're just dying.
                if (charUpdate.state == CharUpdate.State.Grounded
                    && (charUpdate.hp <= 0 || charUpdate.giantVulnTimer > 0 || meta.isQuickGrabbable)
                    && (charAnim.CheckAnim(meta.katgrabbed_anim) > -1) && (charAnim.CheckAnim(meta.kamgrabbed_anim) > -1))
                {
                    return true;
                }
                return false;
            }

            // Reached only by non-juggernauts, so dummy never changes a juggernaut's answer.
            if (dummy) { return false; }

            if ((charUpdate.state == CharUpdate.State.Grounded) && (charAnim.CheckAnim(meta.katgrabbed_anim) > -1) && (charAnim.CheckAnim(meta.kamgrabbed_anim) > -1))
            {
                return true;
            }
            if ((charUpdate.state == CharUpdate.State.Airborne) && (charAnim.CheckAnim(meta.jkatgrabbed_anim) > -1) && (charAnim.CheckAnim(meta.jkamgrabbed_anim) > -1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A saw kill needs low health, not being ethereal, not already playing a saw kill, and
        /// both saw kill animations present.
        /// </summary>
        public bool GetSawable()
        {
            if (GetMeta().autoGroundSplode)
            {
                return false;
            }

            // The health threshold depends on the sawer flag. With mhp 100, a sawer becomes
            // sawable at hp 50 or less and anyone else at hp 25 or less.
            if (GetMeta().isSawer)
            {
                if(charUpdate.hp > charUpdate.mhp/2)
                    return false;
            }
            else
            {
                if (charUpdate.hp > (charUpdate.mhp / 4))
                    return false;
            }

            if (charUpdate.ethereal)
            {
                return false;
            }
            // Excludes characters already mid saw kill, so a second saw kill cannot start on top
            // of the first.
            if (charAnim.animName != "sawkill" && charAnim.animName != "sawkill2")
            {
                if (charAnim.CheckAnim("sawkill") > -1 && charAnim.CheckAnim("sawkill2") > -1)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Some loading a character does takes place here. Instead of initializing a character in level load, we "set it free" in it's place. This allows us to trigger in.
        /// </summary>
        /// <param name="cDef"></param>
        /// <param name="loc"></param>
        /// <param name="charMeta"></param>
        /// <param name="inputIdx"></param>
        /// <param name="team"></param>
        /// <param name="ai">AI type</param>
        public void Init(int cDef, Vector2 loc, int charMeta, int inputIdx, Team team, int ai = -1)
        {
            Init(cDef, loc, charMeta, inputIdx, team, ai, null);
        }
        /// <summary>
        /// Initialises a character for a new spawn. Order matters: meta and team are stored first
        /// because GetMeta and the health scaling below read them. charAnim.Init runs before any
        /// SetAnim. exists turns true before the zombie and off-screen ground searches, which may
        /// clear it again.
        /// </summary>
        public void Init(int cDef, Vector2 loc, int charMeta, int inputIdx, Team team, int ai, string tag)
        {
            this.cDef = cDef;
            this.charMeta = charMeta;
            this.team = team;
            this.ai.type = ai;

            this.ai.mount = false;
            this.ai.frame = 0;

            this.tag = tag;
            // Starts from the meta's base health; the branches below multiply mhp and then copy it
            // into hp.
            charUpdate.hp = Game1.charMeta[charMeta].mHP;
            charUpdate.mhp = Game1.charMeta[charMeta].mHP;


            // Hypno characters get extra health that shrinks with difficulty, and they use render
            // machine 2. With mHP 100 on Easy: mhp 130 and hp 130. Difficulty values outside the
            // switch leave mhp unchanged.
            if (GetMeta().ishypno)
            {
                int difficulty = IxdaRo.player.GameSettings.difficulty;
                switch (difficulty)
                {
                    case IxdaRo.player.GameSettings.DIFFICULTY_PRETTYPRINCESS: charUpdate.mhp *= 1.5f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_EASY: charUpdate.mhp *= 1.3f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_NORMAL: charUpdate.mhp *= 1.2f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_NINJA: charUpdate.mhp *= 1.1f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_SAMURAI: charUpdate.mhp *= 1.0f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_SPEEDRUN: charUpdate.mhp *= 1.0f; break;
                }

                charUpdate.hp = charUpdate.mhp;
                this.charRender.machine = 2;
            }
            // Some Bosses have tweaked health.
            else if (Game1.charMeta[charMeta].isBoss)
            {
                int difficulty = IxdaRo.player.GameSettings.difficulty;

                switch (difficulty)
                {
                    case IxdaRo.player.GameSettings.DIFFICULTY_NINJA:
                    {
                        charUpdate.mhp *= 1.2f; 
                        charUpdate.hp = charUpdate.mhp;
                        break;
                    }
                    case IxdaRo.player.GameSettings.DIFFICULTY_SAMURAI:
                    {
                        charUpdate.mhp *= 1.5f;
                        charUpdate.hp = charUpdate.mhp;
                        break;
                    }
                }
                if (Game1.GetPlayers() == 2)
                {
                    charUpdate.mhp *= 1.5f;
                    charUpdate.hp = charUpdate.mhp;
                }
            }
            else if (team == Team.BadGuys)
            {
                switch (IxdaRo.player.GameSettings.difficulty)
                {
                    case IxdaRo.player.GameSettings.DIFFICULTY_PRETTYPRINCESS: charUpdate.mhp *= 0.5f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_EASY: charUpdate.mhp *= 0.6f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_NORMAL: charUpdate.mhp *= 0.7f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_NINJA: charUpdate.mhp *= 0.8f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_SAMURAI: charUpdate.mhp *= 0.9f; break;
                    case IxdaRo.player.GameSettings.DIFFICULTY_SPEEDRUN: charUpdate.mhp *= 0.8f; break;
                }
                charUpdate.hp = charUpdate.mhp;
            }
            

            // Characters with a suicide animation get a 50% chance of being flagged suicidal on
            // each spawn; the flag is cleared first so a previous spawn's result never carries
            // over.
            charUpdate.isSuicidal = false;
            if (this.GetMeta().suicide_anim != "")
            {
                if (Rand.CoinToss(0.5f))
                {
                    charUpdate.isSuicidal = true;
                }
            }
            
            charRender.charShadows.vis = false;
            effectivelyDead = false;
            // Each spawn refills ammo to ammoMax and clears grab links, so a respawned character
            // is not still tied to its last grabber.
            charUpdate.ammo = charUpdate.ammoMax;
            charUpdate.charGrab.grabbedByChar = -1;         // Ensure we're not being grabbed. That wouldn't make sense now would it?
            charUpdate.charGrab.grabbing = false;
            charUpdate.inactive = false;
            charUpdate.airJuggleFrame = -1;
            charUpdate.isHalfed = false;
            charUpdate.cloudCharge = 0;
            charUpdate.locked = false;
            reward = Reward.None;

            // Mechanics
            charUpdate.magic = 0;
            charUpdate.magicOut = 0;
            charUpdate.slammedFrame = 0;
            charUpdate.zapCharged = 0;
            charUpdate.spawnFrame = 1;
            charUpdate.fire = 0;
            // Magic points are reset to 3/3 here; SetUpgradeMagic is what sets them from upgrades.
            charUpdate.mmp = charUpdate.mp = 3;
            charUpdate.nomusic = false;

            charRect.baseSize = new Vector2(0, 0);
            charUpdate.healthRegen = 0;

            charUpdate.giantShrugDamage = 0;

            charUpdate.giantVulnTimer = 0;

            charUpdate.drippy = 0;
            charUpdate.thermop = 0;
            if (Game1.charMeta[charMeta].isThermop)
            {
                // Takes hp as scaled by the branches above, before the two-player multiplier
                // applied further down.
                charUpdate.thermop = charUpdate.hp;
            }

            // The kill counters for health and magic drops are reset per spawn; KillMe counts them
            // down on whoever lands the killing hit.
            charUpdate.ResetKillstoHealth(this);
            charUpdate.ResetKillstoMagic(this);

            charUpdate.bodyStain = 0;
            charUpdate.specialStain = 0;
            charUpdate.weaponStain = 0;
            charUpdate.chainsawStain = 0;
            charUpdate.reviveFrame = 0;

            if (GetMeta().isInvalid)
            {
                // Spawning an invalid-flagged character starts the map's invalid intro phase.
                Game1.gameMap.invalidPhase = GameMap.InvalidPhase.Intro;
            }

            charAnim.Init(cDef, charMeta, ID);
            charPhysics.Init(this);
            charUpdate.loc = loc;                           // Position
            charUpdate.traj = new Vector2(0, 0);            // no let's set your speed to 0.
            // Starts airborne with zero speed, so it either falls or is grounded by one of the
            // searches below.
            charUpdate.state = CharUpdate.State.Airborne;    // Just to make sure collision is working
            charUpdate.warpFrame = 0;                       // No warps allowed!
            charUpdate.dyingFrame = 0;
            charUpdate.dehealthified = false;
            charUpdate.lastSpecial = 0;

            charKeys.idx = inputIdx;                          // Which idx does this player correspond to.

            // The fly animation is always set first; if the definition has a spawn animation, it
            // replaces the fly animation.
            charAnim.SetAnim(Game1.charMeta[charMeta].fly_anim, charUpdate, true);      // Change to some sort of airborne animation

            if (charAnim.CheckAnim(Game1.charMeta[charMeta].spawn_anim) > -1)
            {
                charAnim.SetAnim(Game1.charMeta[charMeta].spawn_anim, charUpdate, true);
            }

            exists = true;

            // MetaStuff

            if (Game1.charMeta[charMeta].isZombie && !Game1.charMeta[charMeta].isJuggernaut && !Game1.charMeta[charMeta].nogroundzombie)
            {
                bool yesGround = false;
                while (!yesGround)
                {
                    charUpdate.loc.Y += 16;
                    if (Game1.gameMap.CurMap().TestCol(charUpdate.loc))
                    {
                        charUpdate.loc.Y = Game1.gameMap.CurMap().GetMinY(charUpdate.loc);
                        charUpdate.state = CharUpdate.State.Grounded;
                        yesGround = true;
                        break;
                    }

                    if (charUpdate.loc.Y > 50000)
                    {
                        yesGround = true;
                        exists = false;
                    }
                }
            }
        
            // Untagged non-boss spawns whose given location is more than 100 pixels past either
            // screen edge are dropped to the ground in offline play only. Ceiling, CeilingFall and
            // CeilingRise tiles are stepped through rather than landed on. This check uses the loc
            // argument, not the position after the zombie drop.
            if (!Game1.charMeta[charMeta].isBoss && charUpdate.inactive == false && tag ==  null)
            {
                // The position is turned into screen space with layer 1 and compared against the
                // screen width plus a 100 pixel margin on each side.
                Vector2 screenLoc = global::director.ScrollManager.GetScreenLoc(loc, 1);
                if (screenLoc.X > global::director.ScrollManager.screenSize.X +100 || screenLoc.X < -100)
                {
                    if (!Game1.netSession.IsHost() && !Game1.netSession.IsClient())
                    {
                        bool yesGround = false;
                        while (!yesGround)
                        {
                            charUpdate.loc.Y += 16;
                            if (Game1.gameMap.CurMap().GetCol(charUpdate.loc) != Map.Collision.Ceiling && Game1.gameMap.CurMap().GetCol(charUpdate.loc) != Map.Collision.CeilingFall && Game1.gameMap.CurMap().GetCol(charUpdate.loc) != Map.Collision.CeilingRise)
                            {
                                if (Game1.gameMap.CurMap().TestCol(charUpdate.loc))
                                {
                                    charUpdate.loc.Y = Game1.gameMap.CurMap().GetMinY(charUpdate.loc);
                                    charUpdate.state = CharUpdate.State.Grounded;
                                    charAnim.SetAnim(Game1.charMeta[charMeta].idle_anim, charUpdate);
                                    yesGround = true;
                                    break;
                                }
                            }

                            if (charUpdate.loc.Y > 50000)
                            {
                                yesGround = true;
                                exists = false;
                            }
                        }
                    }
                }
            }

            // Violins and guitars are floored from the given spawn point and show the empty amp
            // animation when the level says the guitar is empty.
            if (GetMeta().isViolin || GetMeta().isGuitar)
            {
                FloorMe(loc);
                if (Game1.levelMgr.guitarEmpty)
                {
                    charAnim.SetAnim("ampempty", charUpdate);
                }
            }

            if (GetMeta().isPuppet)
            {
                if (Game1.gameMap.isPuppeteer)
                {
                    // Puppets take one of four finger positions by ID; for example ID 6 takes
                    // fingerVec[2].
                    int fingerID = ID % 4;
                    charUpdate.loc = Game1.gameMap.fingerVec[fingerID];
                }
            }

            // Burn-entry characters start with fire 0.5.
            if (GetMeta().burnentry)
            {
                charUpdate.fire = 0.5f;
            }

            // Applies to every bad-guy team member. A non-boss enemy with mHP 100 on Normal
            // becomes 70 above and 105 here with two players.
            if (team == Team.BadGuys)
            {
                if (Game1.GetPlayers() == 2)
                {
                    charUpdate.mhp *= 1.5f;
                    charUpdate.hp = charUpdate.mhp;
                }
            }

            // Ayatollah
            if (charMeta == CharMeta.WelnovoNPC)
            {
                charUpdate.face = 1;
            }
        }

            
        public CharUpdate GetCharUpdate()
        {
            return charUpdate;
        }
        
        public CharAnim GetCharAnim()
        {
            return charAnim;
        }

        /// <summary>
        /// Walks loc down in steps of 16 until TestCol (with these flags) reports a hit, then snaps
        /// to GetMinY, stores the position, switches to idle and grounds the character. If the walk
        /// passes the map height (ySize * 64), it returns and leaves the character's position,
        /// animation and state unchanged. loc is a Vector2 value, so the caller's copy is not
        /// moved.
        /// </summary>
        public void FloorMe(Vector2 loc)
        {
            Map curMap = Game1.gameMap.CurMap();

            while (!curMap.TestCol(loc, false, false, true))
            {
                loc.Y += 16;
                if (loc.Y > (curMap.ySize * 64)) return;
            }

            loc.Y = curMap.GetMinY(loc);
            charUpdate.loc = loc;
            charAnim.SetAnim(Game1.charMeta[charMeta].idle_anim, charUpdate);
            charUpdate.state = CharUpdate.State.Grounded;
        }

        public void SetMeta()
        {
        }

        /// <summary>
        /// Max health is 90 plus 10 per level of upgrade 0; level 3 gives 120. fill also sets
        /// current health to the new maximum.
        /// </summary>
        public void SetUpgradeHealth(bool fill)
        {
            charUpdate.mhp = 90 + (Game1.gamePlayerMgr.GamePlayer(ID).upgrades[0].lev * 10);
            if(fill) charUpdate.hp = charUpdate.mhp;
        }
        /// <summary>
        /// Max magic equals the level of upgrade 1 directly; fill refills current magic.
        /// </summary>
        public void SetUpgradeMagic(bool fill)
        {
            charUpdate.mmp = Game1.gamePlayerMgr.GamePlayer(ID).upgrades[1].lev;
            if (fill) charUpdate.mp = charUpdate.mmp;
        }


        /// <summary>
        /// Per-frame update. The shared FMan.frameTime may be scaled for this character, and every
        /// path that scales it puts oldFrameTime back before returning. A change that adds a new
        /// return after the scaling must restore it too, or the change leaks into every later
        /// character and system this frame.
        /// </summary>
        public void Update(Map map, SpriteManager spriteMan, Character[] c)
        {
            // These early exits run before oldFrameTime is captured and leave frame time
            // untouched; while the psycho TV is showing, crows and neko are frozen.
            if (DebugManager.hideChars)
            {
                return;
            }

            if (Game1.gameMap.theme.theme == Themes.ThemeType.EscapeOut)
            {
                return;
            }

            if(Game1.gameMap.psychoTVAlpha > 0)
            {
                if (GetMeta().isCrow || GetMeta().isNeko)
                {
                    return;
                }
            }

            // Any bad guy that updates starts the flower counter if it is not already running.
            if (team == Team.BadGuys && GameState.flowerFrame <= 0)
            {
                GameState.flowerFrame = 1;
            }
            float oldFrameTime = FMan.frameTime;

            // In lich freakout mode bosses are frozen. Good guys and grabbed enemies run at
            // freakoutFreeTime, and other enemies run 1.25 times faster: 0.016 divided by 0.8
            // gives 0.02.
            if (Game1.gameMap.lichFreakoutMode)
            {
                if (GetMeta().isBoss)
                {
                    return;
                }
                if (team == Team.GoodGuys || (team == Team.BadGuys && charUpdate.charGrab.grabbedByChar > -1))
                {
                    FMan.frameTime = FMan.freakoutFreeTime;
                }
                else
                {
                    FMan.frameTime /= 0.8f;
                }
            }

            // On arcade levels with the Slow special, good guys and grabbed characters have their
            // frame time multiplied by slowVal.
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
            {
                if (team == Team.GoodGuys || charUpdate.charGrab.grabbedByChar > -1)
                {
                    if (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.Slow)
                    {
                        FMan.frameTime *= Game1.arcade.slowVal;
                    }
                }
            }

            // A slowed character runs at a tenth of normal speed, and the slow timer is drained by
            // that reduced time. With frameTime 0.016, slow drops by 0.0016 per frame.
            if (charUpdate.slow > 0)
            {
                FMan.frameTime /= 10;
                charUpdate.slow -= FMan.frameTime;
            }

            // Ensure everyone is back to normal after level-clearing
            if (Game1.hud.IsEndLevel() || Game1.hud.IsArcadeIn() )
            {
                // After a level ends or during the arcade intro, only input/AI keys keep updating;
                // physics and animation stop.
                charKeys.Update(ai, c, this);

                FMan.frameTime = oldFrameTime;
                return;
            }

            // Grab links are checked before combos and input, so the rest of the frame sees
            // current grabbing and grabbedByChar values.
            charUpdate.charGrab.CheckGrabbing(c, ID);


            comboProfile.Update();

            bool skip = false;
            // Slots 0 and 1 ignore input while their shop or inventory panel is visible; any
            // exception from these lookups is caught, leaving skip as it stood.
            if (ID<2)
            {
                try
                {
                if (Game1.hud.shopMgr.shop[ID].alpha > 0) skip = true;
                if (Game1.hud.invMgr.inv[ID].alpha > 0) skip = true;
                }
                catch
                {
                }
            }

            if (!skip )
            {
                charKeys.Update(this.ai, c, this);
            }

            // While grabbing or grabbed, any pending warp is cancelled and warpRecover is kept at
            // least 0.5.
            if(charUpdate.charGrab.grabbing || charUpdate.charGrab.grabbedByChar > -1)
            {
                if(charUpdate.warpFrame > 0)
                {
                    charUpdate.warpFrame = 0;
                }

                if(charUpdate.warpRecover < 0.5f)
                {
                    charUpdate.warpRecover = 0.5f;
                }
            }

            
            // Before welnovo phase 6 the special machine is forced off and cleared. From phase 6
            // on, machine 0 is raised to 1 and the smoke machine life and frame timers count down
            // by frame time.
            if (Game1.charMeta[charMeta].isWelnovo)
            {
                if (Game1.player.welnovoPhase < 6)
                {
                    this.charRender.machine = 0;
                    charUpdate.lastSpecial = 0;
                }
                else
                {
                    if (Game1.charMeta[charMeta].isWelnovo && this.charRender.machine == 0)
                    {
                        this.charRender.machine = 1;
                    }
                    
                    if (charAnim.smokeMachineLife > 0)
                    {
                        if(charAnim.smokeMachineFrame > 0)
                        {
                            charAnim.smokeMachineFrame -= FMan.frameTime;
                        }
                        charAnim.smokeMachineLife -= FMan.frameTime;
                    }
                }
            }
            

            // A grabbing character runs only the grab update this frame. Animation, physics,
            // hit-box refresh and the dying check below are all skipped.
            if (charUpdate.charGrab.grabbing)
            {
                // Allow grabber update for duration of grab, continue
                charUpdate.GrabbingUpdate(map, this, c);
                FMan.frameTime = oldFrameTime;
                return;
            }

            
            // The key index is clamped through FixKeyFrame before the keyframe is read. charUpdate
            // and charAnim update only when both the animation and the keyframe exist.
            Animation   a = Game1.charDef[charAnim.charDef].GetAnimation(charAnim.anim);
            if (a != null)
            {
                charAnim.SetKey(Game1.charDef[cDef].GetAnimation(charAnim.anim).FixKeyFrame(charAnim.GetKey()));
                KeyFrame kf = a.GetKeyFrame(charAnim.GetKey());
                if (kf != null)
                {
                    // Updates charUpdate, explosions, charAnim, spriteManager, map
                    charUpdate.Update(map, this, c, spriteMan);
                    charAnim.charMeta = this.charMeta;
                    charAnim.Update(this, spriteMan, map);
                }
            }
            // If no definition animation - let's make a guess!
            else
            {
                // With no such animation in the definition, the character falls back to the fly or
                // idle animation by state, so the next frame has something valid to play.
                if (charUpdate.state == CharUpdate.State.Airborne)
                {
                    charAnim.SetAnim(GetMeta().fly_anim, charUpdate, true);      // Change to some sort of airborne animation
                }
                else
                {
                    charAnim.SetAnim(GetMeta().idle_anim, charUpdate, true);
                }
            }

            // Physics for non-grabbing characters. Offline (neither host nor client), FixNetLoc
            // runs first, and physics then works from netLoc.
            if (!charUpdate.charGrab.grabbing)
            {
                if (Game1.netSession.IsHost() == false && Game1.netSession.IsClient() == false)
                {
                    charUpdate.FixNetLoc();
                }

                if (Game1.charDef[cDef].GetAnimation(charAnim.anim) != null) charAnim.SetKey(Game1.charDef[cDef].GetAnimation(charAnim.anim).FixKeyFrame(charAnim.GetKey()));     //Keyframe fix
                Animation a2 = Game1.charDef[charAnim.charDef].GetAnimation(charAnim.anim);
                if (a2 != null)
                {
                    KeyFrame kf = a2.GetKeyFrame(charAnim.GetKey());

                    if (kf != null)
                    {
                        // Let's you do weird stuff like dual keyframes lerps
                        if (kf.lerp)
                        {
                            // A lerp keyframe blends toward the next one. The target wraps to key
                            // 0 when the next index is past the end, null, or has no duration.
                            // With 4 keyframes and current key 3, the next index 4 is not below 4,
                            // so key 0's frame is used. Non-lerp frames pass -1 for no blend
                            // target.
                            int keyID = charAnim.GetKey() + 1;
                            // Looping prevention?
                            if (keyID >= Game1.charDef[cDef].GetAnimation(charAnim.anim).getKeyFrameArray().Length)
                            {
                                keyID = 0;
                            }
                            else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID) == null)
                            {
                                keyID = 0;
                            }
                            else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).duration <= 0)
                            {
                                keyID = 0;
                            }

                            charPhysics.Update(this, charUpdate.netLoc, charUpdate.face, charAnim.GetCurFrame(), Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).frameRef);
                        }
                        else
                        {
                            charPhysics.Update(this, charUpdate.netLoc, charUpdate.face, charAnim.GetCurFrame(), -1);
                        }
                    }
                }
                // If they're missing a rock-solid animation, we need to try to place them somewhere COMPATIBLE
                else
                {
                    if (charUpdate.state == CharUpdate.State.Airborne)
                    {
                        charAnim.SetAnim(GetMeta().fly_anim, charUpdate, true);      // Change to some sort of airborne animation
                    }
                    else
                    {
                        charAnim.SetAnim(GetMeta().idle_anim, charUpdate, true);
                    }
                }
            }

            // A grabbed character also gets grabber-driven physics after its own.
            if (charUpdate.charGrab.grabbedByChar > -1)
            {
                charPhysics.UpdateGrabberPhysics(this);
            }
            
            // Out of bounds prevention
            if (charUpdate.loc.X > 200000 || charUpdate.loc.X < -200000)
            {
                charUpdate.loc.X = 160;
                charUpdate.traj.X = 0;
            }

                // On a dying frame, non-good-guys leave gibs facing the opposite way (1 - face)
                // and run KillMe. dyingFrame then becomes 3 for everyone, and hit boxes are not
                // refreshed that frame.
                if (charUpdate.dyingFrame >= 1)
                {
                    if (team != Team.GoodGuys)
                    {
                        spriteMan.AddGib(charUpdate.loc, 1 - charUpdate.face, GetMeta().headTex, GetMeta().torsoTex, GetMeta().legsTex, GetMeta().weapTex, cDef, charAnim.animName, charAnim.GetKey(), 0.35f, map, ID);
                        KillMe();      // ID dies w/ sprite
                    }

                    charUpdate.dyingFrame = 3;
                }
                else
                {
                    UpdateRects();
                }
                FMan.frameTime = oldFrameTime;
           
        }

        /// <summary>
        /// Handles everything that happens when this character is killed. It raises the tag's
        /// script flag unless MainPlayer.uberDyingFrame is 1 or more, discharges stored zap, checks
        /// two achievements, gives kill rewards to slot 0 or 1 when that slot landed the last hit,
        /// and drops a Pickup reward.
        /// </summary>
        public void KillMe()
        {
            if (MainPlayer.uberDyingFrame < 1)
            {
                if (tag != null)
                {
                    Game1.gameMap.CurMap().scriptMgr.SetFlag(tag);
                }
            }

            if (charUpdate.zapCharged > 0)
            {
                charUpdate.DischargeZap(this, true);
            }

            CharMeta meta = GetMeta();

            SpriteManager spriteMan = Game1.spriteMan;
            // Killing a SquidFace or a Box unlocks its part of the GetAllAchievables achievement,
            // once, for the killer in slot 0 or 1 who holds the achievables bead.
            if (this.charMeta == CharMeta.SquidFace && charUpdate.lastHitBy > -1 && charUpdate.lastHitBy < 2)
            {
                if (Game1.beadMgr.beads[charUpdate.lastHitBy].HasBead(player.InvCatalog.InvItemName.AchievablesBead))
                {
                    GetAllAchievables achieve = (GetAllAchievables)Game1.achievementMgr.playerAchievements[charUpdate.lastHitBy].achievementList[(int)achievements.PlayerAchievements.AchievementName.GetAllAchievables];
                    if (!achieve.killSquid)
                    {
                        achieve.killSquid = true; achieve.Unlock(false);
                    }
                }
            }

            if (this.charMeta == CharMeta.Box && charUpdate.lastHitBy > -1 && charUpdate.lastHitBy < 2)
            {
                if (Game1.beadMgr.beads[charUpdate.lastHitBy].HasBead(player.InvCatalog.InvItemName.AchievablesBead))
                {
                    GetAllAchievables achieve = (GetAllAchievables)Game1.achievementMgr.playerAchievements[charUpdate.lastHitBy].achievementList[(int)achievements.PlayerAchievements.AchievementName.GetAllAchievables];
                    if (!achieve.openPresents)
                    {
                        achieve.openPresents = true; achieve.Unlock(false);
                    }
                }
            }

            // KILLS
            if (!Game1.gameMap.lichFreakoutMode && Game1.levelMgr.currentTrack != LevelManager.WELNOVO_PRACTICE &&
                Game1.levelMgr.currentTrack != LevelManager.DISH_PRACTICE && !meta.isNoGold &&
                (charUpdate.lastHitBy > -1 && charUpdate.lastHitBy < 2) && !Game1.gameMap.noprize &&
                Game1.gameMap.theme.theme != Themes.ThemeType.Asylum)
            {
                // Each qualifying kill counts down the killer's health and magic counters,
                // stopping at 0.
                if (Game1.character[charUpdate.lastHitBy].charUpdate.killsToHealth > 0)
                {
                    Game1.character[charUpdate.lastHitBy].charUpdate.killsToHealth--;

                }
                if (Game1.character[charUpdate.lastHitBy].charUpdate.killsToMagic > 0)
                {
                    Game1.character[charUpdate.lastHitBy].charUpdate.killsToMagic--;
                }

                // Surprise hp restore on killing cyborg / zombie
                if (meta.isCyborg || meta.isZombie || meta.isJuicyRobot)
                {
                    if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Off && Game1.gameMap.theme.theme != Themes.ThemeType.Dish)
                    {
                        spriteMan.AddSprite(68, charUpdate.loc + new Vector2(0, -40), new Vector2(0, 0), charUpdate.mhp * 0.1f, 0, charUpdate.lastHitBy);
                    }
                }

                // Blitz Out if in Blitz Mode!
                if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
                {
                    // Blitz adds 2 to blitzFrame with a cap of 120; TurboBlitz adds 1 with a cap
                    // of 60.
                    if (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.Blitz)
                    {
                        Game1.arcade.blitzFrame += 2;
                        if (Game1.arcade.blitzFrame > 120)
                        {
                            Game1.arcade.blitzFrame = 120;
                        }
                    }
                    else if (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].arcadeSpecial == Level.ArcadeSpecial.TurboBlitz)
                    {
                        Game1.arcade.blitzFrame += 1;
                        if (Game1.arcade.blitzFrame > 60)
                        {
                            Game1.arcade.blitzFrame = 60;
                        }
                    }
                }

                // Spawn new kill Notifs
                if (Game1.character[charUpdate.lastHitBy].charUpdate.killsToHealth <= 0 && !meta.isBoss)
                {
                    spriteMan.AddSprite(73, charUpdate.loc + new Vector2(0, -40), new Vector2(0, 0), 5, 0, charUpdate.lastHitBy);
                    Game1.character[charUpdate.lastHitBy].charUpdate.ResetKillstoHealth(Game1.character[charUpdate.lastHitBy]);
                }
                // && binds tighter than ||, so this is true at 0, or on skull-farm maps whenever
                // the counter is under 10. The magic counter resets only when a bead actually
                // spawns.
                if (Game1.character[charUpdate.lastHitBy].charUpdate.killsToMagic <= 0 || Game1.character[charUpdate.lastHitBy].charUpdate.killsToMagic < 10 && Game1.gameMap.skullFarm)
                {
                    bool beadIsAvailable = true;

                    // Beads are off on arcade levels with no magic. Otherwise they depend on story
                    // progress: dish phase 4 when character 0 is Dish, else welnovo phase 9.
                    if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
                    {
                        if (Game1.levelMgr.levels[LevelManager.ARCADE][Game1.levelMgr.currentLevel].magic == Level.ArcadeMagic.None)
                        {
                            beadIsAvailable = false;
                        }
                    }
                    else if (Game1.character[0].GetMeta().isDish)
                    {
                        if (Game1.player.dishPhase < 4)
                        {
                            beadIsAvailable = false;
                        }
                    }
                    else
                    {
                        if (Game1.player.welnovoPhase < 9)
                        {
                            beadIsAvailable = false;
                        }
                    }

                    if (beadIsAvailable && !meta.isBoss)
                    {
                        spriteMan.AddSprite(75, charUpdate.loc + new Vector2(0, -40), Rand.GetRandomVec2(-100, 100, -100, 100), 1f, 0, charUpdate.lastHitBy);
                        Game1.character[charUpdate.lastHitBy].charUpdate.ResetKillstoMagic(Game1.character[charUpdate.lastHitBy]);
                    }
                }
            }



            // Only Pickup is acted on, and it needs a non-null tag. Clients return without
            // spawning the sprite. A tag such as "a-b" is split at the first dash into two item
            // names; without a dash, one name is used with -1 as the second. Hosts also send the
            // sprite position to the session.
            if (reward != Reward.None)
            {
                switch (reward)
                {
                    case Reward.Pickup:
                        {
                            if (Game1.netSession.IsClient()) return;
                            if (tag.Contains("-"))
                            {
                                int dashIdx = tag.IndexOf('-');
                                spriteMan.AddSprite(47, charUpdate.loc, new Vector2(0, 0), 0, (int)Game1.invCatalog.GetNameFromName(tag.Substring(0, dashIdx)), (int)Game1.invCatalog.GetNameFromName(tag.Substring(dashIdx + 1, tag.Length - dashIdx - 1)));
                            }
                            else
                            {
                                spriteMan.AddSprite(47, charUpdate.loc, new Vector2(0, 0), 0, (int)Game1.invCatalog.GetNameFromName(tag), -1);
                            }
                            if (Game1.netSession.IsHost())
                                Game1.netSession.netGame.SendPickupSprite(Game1.netSession.session, charUpdate.loc);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Refreshes hit boxes from the current frame at scale 0.35, the same factor Draw applies
        /// to depth and gibs use. Giants on a lerp keyframe pass the next keyframe's frame, wrapped
        /// to 0 the same way as in Update.
        /// </summary>
        public void UpdateRects()
        {
            CharMeta meta = GetMeta();
            if (meta.isGiant)
            {
                if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(charAnim.GetKey()).lerp)
                {
                    int keyID = charAnim.GetKey() + 1;
                    // Looping prevention?
                    if (keyID >= Game1.charDef[cDef].GetAnimation(charAnim.anim).getKeyFrameArray().Length)
                    {
                        keyID = 0;
                    }
                    else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID) == null)
                    {
                        keyID = 0;
                    }
                    else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).duration <= 0)
                    {
                        keyID = 0;
                    }
                    charRect.UpdateRects(charUpdate.loc, 0.35f, charUpdate.face, charAnim.GetCurFrame(), this, ID, Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).frameRef);
                    return;
                }
                charRect.UpdateRects(charUpdate.loc, 0.35f, charUpdate.face, charAnim.GetCurFrame(), this, ID);
            }
            else
            {
                charRect.UpdateRects(charUpdate.loc, 0.35f, charUpdate.face, charAnim.GetCurFrame(), this, ID);
            }

        }

        /// <summary>
        /// Returns how a point hits this character. Giants use the rect test, and a result of 2 on
        /// metal-leg giants counts as MetalLegs. Others use a box around loc, 10 below and up to
        /// 100 (good guys) or 90/120 (bad guys, narrow/wide) above. Bounds are strict: a narrow bad
        /// guy at (500,300) is hit for X in (470,530) and Y in (210,310).
        /// </summary>
        public CharRect.RectHitType CheckHit(Vector2 hit, bool wide)
        {
            // Cheap but simple - 
            if (Game1.charMeta[charMeta].isGiant)
            {
                int result = charRect.CheckHit(hit, wide);
                if (result > -1)
                {
                    if (result == 2 && this.GetMeta().isMetalLegs)
                    {
                        return CharRect.RectHitType.MetalLegs;
                    }
                    else
                    {
                        return CharRect.RectHitType.Normal;
                    }
                }
                else
                {
                    // Juggernauts have a small inner hitbox
                    if (GetMeta().isInnerRect)
                    {
                        float xWide = (wide) ? 50 : 50;
                        Vector2 size = charUpdate.loc;
                        if (hit.X > size.X - xWide && hit.X < size.X + xWide && hit.Y < size.Y + 10 && hit.Y > size.Y - 120)
                        {
                            return CharRect.RectHitType.Normal;
                        }
                    }
                    return CharRect.RectHitType.None;
                }
            }
            else
            {
                float xWide = (wide) ? 50 : 30;
                float up = (team == Team.GoodGuys) ? 100 : (wide) ? 120 : 90;
                Vector2 size = charUpdate.loc;

                if (hit.X > size.X - xWide && hit.X < size.X + xWide && hit.Y < size.Y + 10 && hit.Y > size.Y - up)
                {
                    return CharRect.RectHitType.Normal;
                }
            }
            return CharRect.RectHitType.None;
        }
        /// <summary>
        /// Grabbing characters cast no shadow here. Grabbed ones pass the grabber's definition and
        /// meta with no blend target, and others pass the lerp target frame found the same way as
        /// in Update.
        /// </summary>
        public void CalculateShadows()
        {
            if (DebugManager.hideChars)
            {
                return;
            }

            if (charUpdate.charGrab.grabbing)
            {
                return;
            }
            if (charUpdate.charGrab.grabbedByChar > -1)
            {
                charRender.charShadows.CalculateShadows(charUpdate.netLoc, charUpdate.face, charAnim.GetCurFrame(), Game1.charDef[cDef], Game1.charMeta[charMeta], Game1.charDef[Game1.character[charUpdate.charGrab.grabbedByChar].cDef], Game1.charMeta[Game1.character[charUpdate.charGrab.grabbedByChar].charMeta], charUpdate, this, -1);
                return;
            }

            if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(charAnim.GetKey()).lerp)
            {
                int keyID = charAnim.GetKey() + 1;
                // Looping prevention?
                if (keyID >= Game1.charDef[cDef].GetAnimation(charAnim.anim).getKeyFrameArray().Length)
                {
                    keyID = 0;
                }
                else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID) == null)
                {
                    keyID = 0;
                }
                else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).duration <= 0)
                {
                    keyID = 0;
                }
                charRender.charShadows.CalculateShadows(charUpdate.netLoc, charUpdate.face, charAnim.GetCurFrame(), Game1.charDef[cDef], Game1.charMeta[charMeta], null, null, charUpdate, this, Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).frameRef);
                return;
            }
            charRender.charShadows.CalculateShadows(charUpdate.netLoc, charUpdate.face, charAnim.GetCurFrame(), Game1.charDef[cDef], Game1.charMeta[charMeta], null, null, charUpdate, this, -1);

        }
        /// <summary>
        /// Draws the character at netLoc, which is copied from loc in offline play, so online and
        /// offline use the same field. Grabbing characters are skipped here, and violins/guitars
        /// are hidden during a solo. lastSpecial, when non-zero, overrides the render machine.
        /// Grabbed characters take the grabber's melee and are drawn with the grabber's definition
        /// and meta.
        /// </summary>
        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite, bool grabberOnly)
        {
            if (DebugManager.hideChars)
            {
                return;
            }

            if (charUpdate.charGrab.grabbing)
            {
                return;
            }

            if (GetMeta().isViolin || GetMeta().isGuitar)
            {
                if (Game1.soloMgr.active) { return; }
            }

            if (charUpdate.lastSpecial != 0)
            {
                this.charRender.machine = charUpdate.lastSpecial;
            }

            if (charUpdate.charGrab.grabbedByChar > -1)
            {
                charRender.melee = Game1.character[charUpdate.charGrab.grabbedByChar].charRender.melee;
            }
            else
            {
                charRender.melee = Game1.charMeta[charMeta].special;
            }

            // Clamps the key before any keyframe lookup below, so GetKeyFrame receives a fixed
            // index.
            charAnim.SetKey(Game1.charDef[cDef].GetAnimation(charAnim.anim).FixKeyFrame(charAnim.GetKey()));     //Keyframe fix

            
            if (Game1.netSession.IsHost() == false && Game1.netSession.IsClient() == false)
            {
                charUpdate.netLoc = charUpdate.loc;
            }

            Vector2 screenLoc = global::director.ScrollManager.GetScreenLoc(charUpdate.netLoc, 1);
            // Depth is layer 0's canned depth times 0.35.
            float screenDepth = global::director.ScrollManager.cannedDepth[0] * 0.35f;
            if (charUpdate.charGrab.grabbedByChar > -1)
            {
                if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(charAnim.GetKey()).lerp)
                {
                    int keyID = charAnim.GetKey() + 1;
                    // Looping prevention?
                    if (keyID >= Game1.charDef[cDef].GetAnimation(charAnim.anim).getKeyFrameArray().Length)
                    {
                        keyID = 0;
                    }
                    else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID) == null)
                    {
                        keyID = 0;
                    }
                    else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).duration <= 0)
                    {
                        keyID = 0;
                    }

                    charRender.DrawCharacter(sprite, screenLoc, screenDepth, charUpdate.face, charAnim.GetCurFrame(), Game1.charDef[cDef], Game1.charMeta[charMeta], Game1.charDef[Game1.character[charUpdate.charGrab.grabbedByChar].cDef], Game1.charMeta[Game1.character[charUpdate.charGrab.grabbedByChar].charMeta], charUpdate, this, Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).frameRef, grabberOnly);
                }
                else
                {
                    charRender.DrawCharacter(sprite, screenLoc, screenDepth, charUpdate.face, charAnim.GetCurFrame(), Game1.charDef[cDef], Game1.charMeta[charMeta], Game1.charDef[Game1.character[charUpdate.charGrab.grabbedByChar].cDef], Game1.charMeta[Game1.character[charUpdate.charGrab.grabbedByChar].charMeta], charUpdate, this, -1, grabberOnly);
                }
            }
            else
            {
                if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(charAnim.GetKey()).lerp)
                {
                    int keyID = charAnim.GetKey() + 1;
                    // Looping prevention?
                    if (keyID >= Game1.charDef[cDef].GetAnimation(charAnim.anim).getKeyFrameArray().Length)
                    {
                        keyID = 0;
                    }
                    else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID) == null)
                    {
                        keyID = 0;
                    }
                    else if (Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).duration <= 0)
                    {
                        keyID = 0;
                    }

                    charRender.DrawCharacter(sprite, screenLoc, screenDepth, charUpdate.face, charAnim.GetCurFrame(), Game1.charDef[cDef], Game1.charMeta[charMeta], null, null, charUpdate, this, Game1.charDef[cDef].GetAnimation(charAnim.anim).GetKeyFrame(keyID).frameRef, grabberOnly);
                }
                else
                {
                    // This overload takes no blend target and no grabberOnly flag.
                    charRender.DrawCharacter(sprite, screenLoc, screenDepth, charUpdate.face, charAnim.GetCurFrame(), Game1.charDef[cDef], Game1.charMeta[charMeta], charUpdate, this);
                }
            }

            // Gib Emitter Testing
            if (charAnim.charTrigs.hasGibSpray)
            {
                if (charAnim.charTrigs.sprayType == CharTrigs.SprayType.Flame ||
                    charAnim.charTrigs.sprayType == CharTrigs.SprayType.NullFlame ||
                    charAnim.charTrigs.sprayType == CharTrigs.SprayType.DragonFlame ||
                    charAnim.charTrigs.sprayType == CharTrigs.SprayType.NullDragonFlame)
                {
                    charAnim.charTrigs.DrawFlameSpray(sprite);
                    return;
                }

                if (charAnim.charTrigs.sprayType == CharTrigs.SprayType.SquirtGun)
                {
                    charAnim.charTrigs.DrawSquirtGun(sprite, false);
                }
            }
        }

        /// <summary>
        /// Execution is possible only for non-zombie, non-ethereal characters not already playing
        /// the meta's exe animation, "exe2" or "exe3". They also need the exe animation present or
        /// the turnexetograb flag.
        /// </summary>
        internal bool GetExeable()
        {
            if (GetMeta().isZombie)
            {
                return false;
            }

            if (charUpdate.ethereal)
            {
                return false;
            }
            if (charAnim.animName != GetMeta().exe_anim && charAnim.animName != "exe2" && charAnim.animName != "exe3")
            {
                if (charAnim.CheckAnim(GetMeta().exe_anim) > -1)
                {
                    return true;
                }

                if(GetMeta().turnexetograb)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Draws through the same charShadows object that CalculateShadows passes the current frame
        /// to.
        /// </summary>
        internal void DrawShadows(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite)
        {
            charRender.charShadows.DrawShadows(sprite);
        }
    }
}
