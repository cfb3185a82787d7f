/*
 * Runs a map's script: a list of parsed command lines executed in order, a few at a time, from the
 * per-frame Update. Init loads the lines and Reset rewinds them. Update calls ExecuteLine on
 * curLine and then advances it, and keeps going in the same frame until a command returns true or
 * sets wait. Commands change map, character, audio and camera state through the game's static
 * managers, and branch by moving curLine to a "#tag" line. In a net game, CanExecute lets the host
 * run a line and record its index through netScriptWriter, while a client runs such lines only
 * when netInduced is set. Branches, waits and a few spawns run only on the host or offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using System.IO;

using director;
using IxdaRo.chars;
using IxdaRo.director;
using IxdaRo.audio;
using IxdaRo.hud;
using IxdaRo.arcade;
using IxdaRo.world;
using IxdaRo.player;
using IxdaRo.gameRender;

namespace IxdaRo.maps.script
{
    /// <summary>
    /// Owns the script cursor, the map-local flags, the countdown and the net line queues for the
    /// current map, so one instance serves whichever map is loaded.
    /// </summary>
    public class ScriptManager
    {
        /// <summary>
        /// Parsed script lines. curLine and the line indexes recorded for the net game both point
        /// into this list, so they only match when host and client hold the same list.
        /// </summary>
        List<ScriptLine> scriptLine;
        /// <summary>
        /// Index of the line Update runs next. Update adds one after each ExecuteLine, so a command
        /// that subtracts one from it runs again next time, and a command that sets it to a tag's
        /// index resumes on the line after the tag.
        /// </summary>
        public int curLine;
        /// <summary>
        /// Time left before Update runs more lines, counted down by FMan.frameTime. It is set by
        /// "wait" (whole units), "tickwait" (tenths), "quirksylum" (0.05) and the polling waits
        /// (1).
        /// </summary>
        public float wait;
        /// <summary>
        /// While false, Update runs no lines. It is cleared by "end", by running past the last
        /// line, and by AdvanceToEnd when it finds no closing marker.
        /// </summary>
        public bool reading;
        /// <summary>
        /// Map-local string flags used by setflag, iftruegoto, iffalsegoto and flagwait. SetFlag
        /// keeps at most one copy of each, and Reset and Init empty the list.
        /// </summary>
        List<string> flags;

        /// <summary>
        /// Set by Init when the raw script holds a line exactly equal to "setmaptheme descent" or
        /// "startlift". Init and Reset only ever set it to true, never back to false.
        /// </summary>
        public bool resetNecessary;

        /// <summary>
        /// Collects the indexes of lines the host runs through CanExecute, for sending with
        /// WriteNetScript.
        /// </summary>
        NetScriptWriter netScriptWriter;
        /// <summary>
        /// Receives line indexes from the host through ReadNetScript and replays them in
        /// ClientProcess.
        /// </summary>
        NetScriptReader netScriptReader;

        /// <summary>
        /// Hash of the current map name built by SetHashTag, so net messages can be checked against
        /// the map they were meant for.
        /// </summary>
        short mapHash;

        /// <summary>
        /// Timer driven by "countdown" and "endcountdown". Its success and fail states feed
        /// ifcountdowngoto and ifcountfailgoto.
        /// </summary>
        public MapCountDown mapCountDown;

        /// <summary>
        /// Set by Init when any line begins with "addbucket zombie" or "addbucket ghoul". Like
        /// resetNecessary, nothing in this class sets it back to false.
        /// </summary>
        public bool mapHasZombiesInIt;

        /// <summary>
        /// Creates empty collections and helpers, so a fresh manager has no lines and reading stays
        /// false until Init runs.
        /// </summary>
        public ScriptManager()
        {
            scriptLine = new List<ScriptLine>();
            flags = new List<string>();
            netScriptWriter = new NetScriptWriter();
            netScriptReader = new NetScriptReader();
            mapCountDown = new MapCountDown();
        }

        /// <summary>
        /// Rewinds the loaded script to its first line without reloading it, and drops all map
        /// flags. When the list is empty, reading stays false and curLine and wait keep their old
        /// values. Global and uber flags held elsewhere are not touched.
        /// </summary>
        public void Reset()
        {
            reading = false;
            mapCountDown.Reset();
            if (scriptLine != null && scriptLine.Count>0)
            {
                curLine = 0;
                wait = 0;
                reading = true;
            }
            flags.Clear();
        }

        /// <summary>
        /// Replaces the script with lines read from the stream. Exactly 1024 strings are read every
        /// time, so the stream must hold that many length-prefixed strings, or
        /// BinaryReader.ReadString throws. Empty strings are skipped, so list indexes count only
        /// the non-empty lines. If all 1024 are empty, reading keeps its previous value, and
        /// Update's check on the line count is what keeps an empty script from running.
        /// </summary>
        public void Init(BinaryReader reader)
        {
            scriptLine.Clear();
            flags.Clear();
            wait = 0;
            curLine = 0;
            mapCountDown.Reset();

            for ( int i =0;i<1024;i++)
            {
                string s = reader.ReadString();
                if (s != null && s != "")
                {
                    scriptLine.Add(new ScriptLine(s));
                    reading = true;

                    // Whole-string comparison on the raw text: extra spaces or other casing will
                    // not set resetNecessary.
                    if (s == "setmaptheme descent")
                    {
                        resetNecessary = true;
                    }

                    if (s == "startlift")
                    {
                        resetNecessary = true;
                    }


                    // Prefix tests, so something like "addbucket zombie 100 200" counts, while any
                    // other monster name does not.
                    if (s.StartsWith("addbucket zombie") || s.StartsWith("addbucket ghoul"))
                    {
                        mapHasZombiesInIt = true;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a map-local flag once. Setting it again is a no-op, so GetFlag only tells whether a
        /// flag was ever set since the last Reset or Init.
        /// </summary>
        public void SetFlag(string s)
        {
            if (flags.Contains(s) == false)
                flags.Add(s);
        }

        /// <summary>
        /// True if SetFlag added this exact string since the last Reset or Init.
        /// </summary>
        public bool GetFlag(string s)
        {
            return flags.Contains(s);
        }

        /// <summary>
        /// Scans the whole script without running it and returns the first parameter of the first
        /// "desylum" line. It returns an empty string when there is none, so callers can find where
        /// that command would send the player.
        /// </summary>
        public string AutoDesylum()
        {
            int i;
            for (i = 0; i < scriptLine.Count; i++)
            {
                if (scriptLine[i].line[0] == "desylum")
                    return scriptLine[i].line[1];

            }
            return "";
        }

        /// <summary>
        /// Points curLine at the first "#tag" line whose name matches. Update then adds one, so the
        /// next line run is the one after the tag, and the tag line itself has no case in
        /// ExecuteLine. If no tag matches, it returns false and curLine is unchanged, so the script
        /// simply carries on after the jump command.
        /// </summary>
        bool GotoTag(string tag)
        {
            int i;
            for (i = 0; i < scriptLine.Count; i++)
            {
                if (scriptLine[i].line[0] == "#tag" && scriptLine[i].line[1] == tag)
                {
                    curLine = i;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Skips a conditional block: moves curLine forward one line at a time until the command
        /// word equals end, and returns true with curLine on that marker. Update's increment then
        /// starts on the line after it. It does not track nesting, so the first marker of that name
        /// closes the block. It works from curLine, not from the line index passed to ExecuteLine.
        /// </summary>
        bool AdvanceToEnd(string end)
        {
            bool exitLoop = false;
            while (!exitLoop)
            {
                curLine++;
                if (curLine >= scriptLine.Count) // Malformed counld mean we crash.
                    
                {
                    // No closing marker: the script stops, and the caller gets false, so it does
                    // not end the frame. Update's own end-of-list check then finishes the loop.
                    reading = false;
                    exitLoop = true;

                    return false;
                }
                else if (scriptLine[curLine].line[0] == end)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Decides whether a replicated command runs on this machine. Offline it always runs. On
        /// the host it runs and its index is queued for clients. On a client it runs only when
        /// netInduced is set, so a client's own pass over the script skips it. The host check comes
        /// first, so a host always records the line.
        /// </summary>
        bool CanExecute(int line, bool netInduced)
        {
            if (Game1.netSession.IsHost()) // In a game and we are host
            {
                netScriptWriter.AddLine(line);
                return true;
            }
            if (Game1.netSession.IsClient()) // In a game and we are a client
            {
                return netInduced;
            }
            return true; // Not in net game.
        }

        /// <summary>
        /// Entry point for a local pass over the script: the line runs as not net-induced, so
        /// replicated commands are skipped on a client, and the polling commands may rewind
        /// curLine.
        /// </summary>
        public bool ExecuteLine(int line)
        {
            return ExecuteLine(line, false);
        }

        /// <summary>
        /// Runs one script line and returns true when Update should stop running lines this frame.
        /// Commands guarded by CanExecute are replicated to clients, and commands guarded by
        /// IsClient run on host or offline without being sent. Commands with neither run on every
        /// machine each time the line is reached. netInduced marks a line replayed from the host;
        /// it also stops the polling commands from rewinding curLine.
        /// </summary>
        public bool ExecuteLine(int line, bool netInduced)
        {
            // True ends Update's loop for this frame after curLine is advanced. False lets the
            // next line run in the same frame.
            bool exitLoop = false;
            // Character slot returned by the spawn manager. Every spawn branch here treats a value
            // of -1 or below as "nothing spawned" and skips the follow-up setup.
            int mon = -1;
            
            // Dispatch on the command word. Markers such as "#tag", "#endif" and "#enddish", and
            // any unknown word, match no case, so they do nothing and return false.
            switch (scriptLine[line].line[0])
            {
                // Runs the block up to "#endif" only if every existing player character holds at
                // least one of the named item. On a client the block is always skipped. On the
                // host the inventory result is replaced by the global flag "netbead" plus the item
                // name in lower case. If the block is skipped and its end is found, the frame ends
                // there.
                case "#ifneeds":
                    bool gotitem = true;

                    for ( var i=0;i< Game1.GetPlayers(); i++)
                    {
                        if (Game1.character[i].exists && Game1.hud.invMgr.inv[i].GetItemCount(Game1.invCatalog.GetNameFromName(scriptLine[line].GetSParam(1))) <= 0)
                            gotitem = false;
                    }

                    if (Game1.netSession.IsClient())
                        gotitem = false;

                    if (Game1.netSession.IsHost())
                        gotitem = Game1.levelMgr.GetGlobalFlag("netbead" + scriptLine[line].GetSParam(1).ToLower());

                    if (gotitem == false)
                        if (AdvanceToEnd("#endif"))
                            exitLoop = true;

                        break;

                // Runs the block up to "#enddish" only when the global "dish" flag is set.
                // Otherwise the block is skipped, and the frame ends if its marker was found.
                case "#dish":
                    if (Game1.levelMgr.GetGlobalFlag("dish") == false)
                        if (AdvanceToEnd("#enddish"))
                            exitLoop = true;

                    break;

                // Co-op-only block ending at "#endcoop", kept when the global "coop" flag is set.
                case "#coop":
                    if (Game1.levelMgr.GetGlobalFlag("coop") == false)
                        if (AdvanceToEnd("#endcoop"))
                            exitLoop = true;

                    break;
                // Mirror of "#coop": its block up to "#endsolo" is skipped when the "coop" flag is
                // set.
                case "#solo":
                    if (Game1.levelMgr.GetGlobalFlag("coop") == true)
                        if (AdvanceToEnd("#endsolo"))
                            exitLoop = true;

                    break;
                // Block gated on the global "welnovo" flag. Note that its closing marker is
                // "#endyuki", not "#endwelnovo".
                case "#welnovo":
                    if (Game1.levelMgr.GetGlobalFlag("welnovo") == false)
                        if (AdvanceToEnd("#endyuki"))
                            exitLoop = true;

                    break;
                // Map-local flag, replicated so that a client's flag list matches the host's.
                case "setflag":
                    if (CanExecute(line, netInduced))
                        SetFlag(scriptLine[line].GetSParam(1));
                    break;

                // Global flag stored by the level manager, so it lasts beyond this map's Reset.
                case "setglobalflag":
                    if (CanExecute(line, netInduced))
                        Game1.levelMgr.SetGlobalFlag(scriptLine[line].GetSParam(1));
                    break;

                // Sets an uber flag through MainPlayer. It is read back by ifubertruegoto and
                // ifuberfalsegoto.
                case "setuberflag":
                    if (CanExecute(line, netInduced))
                        MainPlayer.SetUberFlag(scriptLine[line].GetSParam(1));
                    break;

                // Passes the phase as the string parameter. yukigetup below uses the numeric
                // overload.
                case "setyukiphase":
                    if (CanExecute(line, netInduced))
                        Game1.player.SetWelnovoPhase( scriptLine[line].GetSParam(1));
                    break;

                // Not replicated: every machine that reaches this line sets phase 1 and rebuilds
                // character 0 with fixed meta and definition indexes, a "getup" animation, face 1
                // and loadout 0.
                case "yukigetup":
                    Game1.player.SetWelnovoPhase(1);

                    Game1.character[0].charAnim.charMeta = 11;
                    Game1.character[0].charMeta = 11;
                    Game1.character[0].charAnim.charDef = 7;
                    Game1.character[0].cDef = 7;
                    Game1.character[0].charAnim.SetAnim("getup", Game1.character[0].charUpdate);
                    Game1.character[0].charUpdate.face =1;
                    Game1.character[0].loadOut = 0;
                    break;

                // Turns the map's arrows off until an "arrowson" line runs.
                case "arrowsoff":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.arrowsOff = true;
                    break;

                case "arrowson":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.arrowsOff = false;
                    break;

                // Sets face 0 on every existing character in slots 0 to 3, the same face value
                // imonster gives a monster standing to the right of character 0.
                case "faceleft":
                    for (int i = 0; i < 4; i++)
                    {
                        if (Game1.character[i].exists == true)
                            Game1.character[i].charUpdate.face = 0;
                    }
                    break;

                // Spawns a guitar monster chosen by the current campaign track, at parameters 2
                // and 3, with parameter 1 as its tag. Any track not listed spawns nothing.
                case "guitar":
                    switch (Game1.levelMgr.currentTrack)
                    {
                        case levels.LevelManager.WELNOVO_CAMPAIGN:
                            Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), 58, scriptLine[line].GetSParam(1));
                            break;
                        case levels.LevelManager.DISH_CAMPAIGN:
                            Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), 57, scriptLine[line].GetSParam(1));
                            break;
                        // Co-op spawns both monster types, 30 units either side of the given
                        // point: x 500 puts them at 470 and 530.
                        case levels.LevelManager.COOP_CAMPAIGN:
                            float offset = 30;
                            Game1.spawnMgr.SpawnMonster(new Vector2((float)scriptLine[line].GetIParam(2) - offset, (float)scriptLine[line].GetIParam(3)), 58, scriptLine[line].GetSParam(1));
                            Game1.spawnMgr.SpawnMonster(new Vector2((float)scriptLine[line].GetIParam(2) + offset, (float)scriptLine[line].GetIParam(3)), 57, scriptLine[line].GetSParam(1));
                            break;
                    }
                    break;

                // Stages a grab: spawns the named monster and a type-61 monster at the same point.
                // Setup runs only when both spawned; if only one did, it stays as a plain spawn.
                case "beatdown":
                    Vector2 loc = new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3));
                    int bully = Game1.spawnMgr.SpawnMonster(loc, SpawnManager.StringToMonster( scriptLine[line].GetSParam(1)), "");
                    int bullier = Game1.spawnMgr.SpawnMonster(loc, 61, "");
                    if (bully > -1 && bullier > -1)
                    {
                        Game1.character[bully].FloorMe(loc);
                        Game1.character[bullier].FloorMe(loc);
                        // The held monster plays the animation named in parameter 4, and the grab
                        // link points it at the grabbing monster's slot.
                        Game1.character[bully].charAnim.SetAnim(scriptLine[line].GetSParam(4), Game1.character[bully].charUpdate);
                        Game1.character[bully].charUpdate.charGrab.grabbedByChar = bullier;
                        Game1.character[bullier].charUpdate.charGrab.grabbing = true;
                        Game1.character[bully].charUpdate.charGrab.grabberLoc = new Vector2(-50, -50);
                        // A random face for the grabber, and the opposite face for the held one,
                        // since 1 minus 0 is 1 and 1 minus 1 is 0.
                        Game1.character[bullier].charUpdate.face = Rand.GetRandomInt(0, 2);
                        Game1.character[bully].charUpdate.face = 1 - Game1.character[bullier].charUpdate.face;
                    }
                    break;

                case "setdishphase":
                    if (CanExecute(line, netInduced))
                        Game1.player.SetDishPhase( scriptLine[line].GetSParam(1));
                    break;

                // Snaps character slots 0 and 1 to the floor at their current positions. Other
                // slots are not touched.
                case "ground":
                    if (CanExecute(line, netInduced))
                    {
                        int powerWalker;
                        for (powerWalker = 0; powerWalker < 2; powerWalker++)
                        {
                            if (Game1.character[powerWalker].exists == true)
                                Game1.character[powerWalker].FloorMe(Game1.character[powerWalker].charUpdate.loc);
                        }
                    }
                    break;

                // Sets the chase mode on the map and spawns a type-13 monster tagged "chase" at x
                // 0, level with character 0, then floors it and starts its chase animation.
                case "slavachase":
                    Game1.gameMap.slavachase = true;
                    int slsi = Game1.spawnMgr.SpawnMonster(new Vector2(0, Game1.character[0].charUpdate.loc.Y), 13, "chase");
                    if (slsi > -1)
                    {
                        Game1.character[slsi].FloorMe(Game1.character[slsi].charUpdate.loc);
                        Game1.character[slsi].charAnim.SetAnim("chase", Game1.character[slsi].charUpdate);
                    }
                    break;

                // Only slots 0 and 1 take part. Each existing one is floored, plays "desylum" and
                // gets 30 sprites spread along random lines crossing its position.
                case "facedown":
                    for (int walkahnow = 0; walkahnow < 2; walkahnow++)
                    {
                        if (Game1.character[walkahnow].exists == true)
                        {
                            Game1.character[walkahnow].FloorMe(Game1.character[walkahnow].charUpdate.loc);
                            Character chr = Game1.character[walkahnow];
                            chr.charAnim.SetAnim("desylum", chr.charUpdate);
                            for (int i = 0; i < 30; i++)
                            {
                                // The angle runs from 0 to about 2π, and the offset scales the
                                // unit vector by 600, so each sprite line is 1200 units long and
                                // centred on the character.
                                float toAng = Rand.GetRandomFloat(0, 6.28f);
                                Vector2 zapOffset = new Vector2((float)Math.Cos(toAng), (float)Math.Sin(toAng)) * 600;
                                Game1.spriteMan.AddSprite(59, new Vector2(Game1.character[walkahnow].charUpdate.loc.X, Game1.character[walkahnow].charUpdate.loc.Y) - zapOffset, new Vector2(Game1.character[walkahnow].charUpdate.loc.X, Game1.character[walkahnow].charUpdate.loc.Y) + zapOffset, 1, 0, walkahnow);
                                // Set again on every pass with the same values, so the result
                                // matches setting them once.
                                Game1.gameMap.electricInFrame = 1;
                                QuakeManager.SetBright( 0.5f);
                            }
                            Sound.PlaySnd(Sound.Category.FX, "zexplode");
                            FMan.slowFrame = 0.1f;
                        }
                    }
                    // The transition and the sound after the loop run even when neither slot 0 nor
                    // slot 1 exists.
                    Game1.gameMap.CrazyTransitionOutFrame = 1;
                    Sound.PlaySnd( Sound.Category.FX, "lieend");
                    break;

                case "larry":
                    if (CanExecute(line, netInduced))
                        Sound.PlayLarry();
                    break;

                case "moaner":
                    Game1.gameMap.moaner = true;
                    Game1.gameMap.moanframe = 0;
                    break;

                // Turns the music ramp on and stores its bounds from parameters 1 and 2 on the
                // map.
                case "musicramp":
                    Game1.gameMap.musicRamp = true;
                    Game1.gameMap.musicRampMin = scriptLine[line].GetIParam(1);
                    Game1.gameMap.musicRampMax = scriptLine[line].GetIParam(2);
                    break;

                // Adds a foreground character named by parameter 1 at parameters 2 and 3.
                // Parameter 4 is passed on to the foreground manager unchanged.
                case "foremonster":
                    Game1.gameMap.foregroundMgr.AddCharacter(scriptLine[line].GetSParam(1), new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), scriptLine[line].GetIParam(4));
                    break;

                // Fixed destination and entry point: map "prison1" at (100, 300), with no
                // parameters read.
                case "starttrans":
                    Game1.transMgr.DoTrans("prison1", new Vector2(100, 300));
                    break;

                // Polls until character 0 or 1 stands strictly between the X bounds in parameters
                // 1 and 2: with bounds 100 and 300, X 300 does not count. When one does and the
                // partner exists, the partner is moved onto it through ClickToLoc. Because the
                // partner lands at the same X, the second loop pass usually finds it in range too
                // and moves the first character onto it.
                case "xtrap":
                    if (CanExecute(line, netInduced))
                    {
                        bool inrange = false;
                        for (int i = 0; i < 2; i++)
                        {
                            if (Game1.character[i].exists == true)
                            {
                                float xtemp = Game1.character[i].charUpdate.loc.X;
                                if (xtemp > scriptLine[line].GetIParam(1) && xtemp < scriptLine[line].GetIParam(2))
                                {
                                    if (Game1.character[1 - i].exists == true)
                                    {
                                        ClickToLoc(i);
                                        // Only the host, and only when slot 0 triggered, sends the
                                        // extra click message.
                                        if (i == 0 && Game1.netSession.IsHost())
                                        {
                                            Game1.netSession.netGame.SendClickToHostLoc(Game1.netSession.session);
                                        }
                                    }
                                    inrange = true;
                                }
                            }
                        }
                        // Nobody in range: one is subtracted from curLine and Update's increment
                        // brings it back to this line, so the check runs again next frame. While
                        // it polls, the host passes CanExecute every frame, so it queues this line
                        // index every frame. A replayed line does not rewind.
                        if (inrange == false)
                        {
                            if (!netInduced)
                                curLine = curLine - 1;
                            exitLoop = true;
                        }
                    }
                    break;

                // Sets the map's skull farm mode, replicated to clients.
                case "skullfarm":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.skullFarm = true;
                    break;

                // Same polling as xtrap on the Y axis. The partner is placed on the character,
                // made airborne and given its flip animation directly instead of through
                // ClickToLoc, and no click message is sent.
                case "ytrap":
                    if (CanExecute(line, netInduced))
                    {
                        bool inrange = false;
                        for (int i = 0; i < 2; i++)
                        {
                            if (Game1.character[i].exists == true)
                            {
                                float ytemp = Game1.character[i].charUpdate.loc.Y;
                                if (ytemp > scriptLine[line].GetIParam(1) && ytemp < scriptLine[line].GetIParam(2))
                                {
                                    if (Game1.character[1 - i].exists == true)
                                    {
                                        Game1.character[1 - i].charUpdate.loc = Game1.character[i].charUpdate.loc;
                                        Game1.character[1 - i].charUpdate.state = CharUpdate.State.Airborne;
                                        Game1.character[1 - i].charAnim.SetAnim(Game1.character[1 - i].GetMeta().flip_anim, Game1.character[1 - i].charUpdate);
                                    }
                                    inrange = true;
                                }
                            }
                        }
                        if (inrange == false)
                        {
                            if (!netInduced)
                                curLine = curLine - 1;
                            exitLoop = true;
                        }
                    }
                    break;

                // Requires X strictly inside parameters 1 and 2 and Y strictly inside parameters 3
                // and 4 at the same time. Otherwise it polls and moves the partner like ytrap.
                case "xytrap":
                    if (CanExecute(line, netInduced))
                    {
                        bool inrange = false;
                        for (int i = 0; i < 2; i++)
                        {
                            if (Game1.character[i].exists == true)
                            {
                                float xtemp = Game1.character[i].charUpdate.loc.X;
                                if (xtemp > scriptLine[line].GetIParam(1) && xtemp < scriptLine[line].GetIParam(2))
                                {
                                    float ytemp = Game1.character[i].charUpdate.loc.Y;
                                    if (ytemp > scriptLine[line].GetIParam(3) && ytemp < scriptLine[line].GetIParam(4))
                                    {
                                        if (Game1.character[1 - i].exists == true)
                                        {
                                            Game1.character[1 - i].charUpdate.loc = Game1.character[i].charUpdate.loc;
                                            Game1.character[1 - i].charUpdate.state = CharUpdate.State.Airborne;
                                            Game1.character[1 - i].charAnim.SetAnim(Game1.character[1 - i].GetMeta().flip_anim, Game1.character[1 - i].charUpdate);
                                        }
                                        inrange = true;
                                    }
                                }
                            }
                        }
                        if (inrange == false)
                        {
                            if (!netInduced)
                                curLine = curLine - 1;
                            exitLoop = true;
                        }
                    }
                    break;

                // Map transition to parameter 1, entering at parameters 2 and 3, replicated to
                // clients.
                case "transmap":
                    if (CanExecute(line, netInduced))
                        Game1.transMgr.DoTrans(scriptLine[line].GetSParam(1), new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)));
                    break;

                // Segment index from parameter 1 on layer 2. open and close also set frame to 1,
                // while setopen and setclose change only the open flag.
                case "open":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().layer[2].segment[scriptLine[line].GetIParam(1)].open = true;
                        Game1.gameMap.CurMap().layer[2].segment[scriptLine[line].GetIParam(1)].frame = 1f;
                    }
                    break;

                case "close":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().layer[2].segment[scriptLine[line].GetIParam(1)].open = false;
                        Game1.gameMap.CurMap().layer[2].segment[scriptLine[line].GetIParam(1)].frame = 1f;
                    }
                    break;

                // Opens the segment on layer 2 without setting its frame, unlike "open".
                case "setopen":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().layer[2].segment[scriptLine[line].GetIParam(1)].open = true;
                    }
                    break;

                // Both spellings close the segment on layer 2 without setting its frame, unlike
                // "close".
                case "setclose":
                case "setclosed":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.CurMap().layer[2].segment[scriptLine[line].GetIParam(1)].open = false;
                    break;

                // Sets the map's alert mode on every machine that reaches this line.
                case "alert":
                    Game1.gameMap.alert = true;
                    break;

                // Places a dormant monster: floored, in its inactive animation, marked inactive,
                // and facing character 0. It wakes through "activate" or "quietactivate", which
                // match parameter 4 as its tag.
                case "imonster":
                    if (CanExecute(line, netInduced))
                    {
                        mon = Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), SpawnManager.StringToMonster( scriptLine[line].GetSParam(1)), scriptLine[line].GetSParam(4));
                        if (mon > -1)
                        {
                            Game1.character[mon].FloorMe(Game1.character[mon].charUpdate.loc);
                            Game1.character[mon].charAnim.SetAnim(Game1.character[mon].GetMeta().inactive_anim, Game1.character[mon].charUpdate);
                            Game1.character[mon].charUpdate.inactive = true;
                            if (Game1.character[mon].charUpdate.loc.X > Game1.character[0].charUpdate.loc.X)
                                Game1.character[mon].charUpdate.face = 0;
                            else
                                Game1.character[mon].charUpdate.face = 1;

                            // Later checks override earlier ones: alwaysRight forces face 1, and
                            // inactiveFaceCenter then replaces that with a face toward the map's
                            // middle.
                            if (Game1.character[mon].GetMeta().alwaysRight == true)
                                Game1.character[mon].charUpdate.face = 1;

                            if (Game1.character[mon].GetMeta().inactiveFaceCenter == true)
                            {
                                // Map centre is xSize times 64, halved: with xSize 40 it is 1280,
                                // so a monster at X 1500 gets face 0.
                                if (Game1.character[mon].charUpdate.loc.X > (Game1.gameMap.CurMap().xSize * 64) * 0.5f)
                                    Game1.character[mon].charUpdate.face = 0;
                                else
                                    Game1.character[mon].charUpdate.face = 1;
                            }
                        }
                    }
                    break;

                // Leaves the spawn to SpawnLockedMonster. Parameters mean the same as for
                // imonster.
                case "lmonster":
                    if (CanExecute(line, netInduced))
                        Game1.spawnMgr.SpawnLockedMonster(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), SpawnManager.StringToMonster( scriptLine[line].GetSParam(1)), scriptLine[line].GetSParam(4));
                    break;

                // Sets the map's no-splatter mode on every machine.
                case "nosplatter":
                    Game1.gameMap.nosplatter = true;
                    break;

                // Marks the spawned monster's reward as a pickup. Unlike gpickup, it is not
                // snapped to the floor.
                case "pickup":
                    if (CanExecute(line, netInduced))
                    {
                        mon = Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), SpawnManager.StringToMonster( scriptLine[line].GetSParam(1)), scriptLine[line].GetSParam(4));
                        if (mon > -1)
                        {
                            Game1.character[mon].reward = Character.Reward.Pickup;
                        }
                    }
                    break;

                // Sets the map's no-prize mode on every machine.
                case "noprize":
                    Game1.gameMap.noprize = true;
                    break;

                // Starts the crazy in-transition at frame 5 and drops the zoom to 0.01.
                case "crazyin":
                    Game1.gameMap.CrazyTransitionInFrame = 5;
                    ScrollManager.zoom = 0.01f;
                    break;

                // finaltrans and judgetrans differ only in the destination string stored with the
                // out-transition.
                case "finaltrans":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.dishTransOutFrame = 1f;
                        Game1.gameMap.dishTransOutDest = "final";
                    }
                    break;

                case "judgetrans":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.dishTransOutFrame = 1f;
                        Game1.gameMap.dishTransOutDest = "judge";
                    }
                    break;

                // Same as "pickup", and the monster is also snapped to the floor.
                case "gpickup":
                    if (CanExecute(line, netInduced))
                    {
                        mon = Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), SpawnManager.StringToMonster( scriptLine[line].GetSParam(1)), scriptLine[line].GetSParam(4));
                        if (mon > -1)
                        {
                            Game1.character[mon].reward = Character.Reward.Pickup;
                            Game1.character[mon].FloorMe(Game1.character[mon].charUpdate.loc);
                        }

                    }
                    break;

                // Floors the monster only when its screen X is at or beyond either screen edge. A
                // monster that appears on screen keeps whatever state the spawn gave it.
                case "monster":
                    if (CanExecute(line, netInduced))
                    {
                        mon = Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), SpawnManager.StringToMonster( scriptLine[line].GetSParam(1)), scriptLine[line].GetSParam(4));
                        if (mon > -1 && (ScrollManager.GetScreenLoc(Game1.character[mon].charUpdate.loc, 1).X <= 0 || ScrollManager.GetScreenLoc(Game1.character[mon].charUpdate.loc, 1).X >= ScrollManager.screenSize.X))
                            Game1.character[mon].FloorMe(Game1.character[mon].charUpdate.loc);
                    }
                    break;

                // Wakes up on arrival: no CanExecute, so the host or an offline game spawns it
                // without queuing the line, and a client skips it. It plays its activate
                // animation, faces character 0, and shows the boss toast only outside arcade mode
                // and when toast1 is set.
                case "amonster":
                    if (!Game1.netSession.IsClient())
                    {
                        mon = Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), SpawnManager.StringToMonster( scriptLine[line].GetSParam(1)), scriptLine[line].GetSParam(4));
                        if (mon > -1)
                        {
                            Game1.character[mon].charAnim.SetAnim(Game1.character[mon].GetMeta().activate_anim, Game1.character[mon].charUpdate);
                            if (Game1.character[mon].charUpdate.loc.X > Game1.character[0].charUpdate.loc.X)
                                Game1.character[mon].charUpdate.face = 0;
                            else
                                Game1.character[mon].charUpdate.face = 1;

                            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Off && Game1.character[mon].GetMeta().toast1 != null)
                                Game1.camMgr.bossToast.Init(Game1.character[mon].GetMeta().toast1, Game1.character[mon].GetMeta().toast2, mon);

                        }
                    }
                    break;

                // Stops the script for good until Reset or Init, and ends this frame's loop.
                case "end":
                    reading = false;
                    exitLoop = true;
                    break;

                // Hides or shows a segment by index on layer 2. The foreground variants below use
                // layer 3.
                case "hideseg":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().layer[2].segment[scriptLine[line].GetIParam(1)].hidden = true;
                    }
                    break;

                case "showseg":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().layer[2].segment[scriptLine[line].GetIParam(1)].hidden = false;
                    }
                    break;

                case "hideforeseg":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().layer[3].segment[scriptLine[line].GetIParam(1)].hidden = true;
                    }
                    break;

                case "showforeseg":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().layer[3].segment[scriptLine[line].GetIParam(1)].hidden = false;
                    }
                    break;

                // Clears the collision cell at column parameter 1, row parameter 2.
                case "killcol":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().collision[scriptLine[line].GetIParam(1), scriptLine[line].GetIParam(2)] = Map.Collision.None;
                    }
                    break;

                // Makes the collision cell at column parameter 1, row parameter 2 fully solid.
                case "setcol":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().collision[scriptLine[line].GetIParam(1), scriptLine[line].GetIParam(2)] = Map.Collision.Full;
                    }
                    break;

                // Clears one column of collision, rows parameter 2 through parameter 3 inclusive.
                // The parameters "5 2 4" clear rows 2, 3 and 4 of column 5, and a last row below
                // the first clears nothing.
                case "killycol":
                    if (CanExecute(line, netInduced))
                    {
                        int setterx = scriptLine[line].GetIParam(1);
                        int setter = scriptLine[line].GetIParam(2);
                        for (int j = setter; j < scriptLine[line].GetIParam(3) + 1; j++)
                        {
                            Game1.gameMap.CurMap().collision[setterx, j] = Map.Collision.None;
                        }
                    }
                    break;

                // Same inclusive row range as killycol, filled with full collision.
                case "setycol":
                    if (CanExecute(line, netInduced))
                    {
                        int setterx = scriptLine[line].GetIParam(1);
                        int setter = scriptLine[line].GetIParam(2);
                        for (int j = setter; j < scriptLine[line].GetIParam(3) + 1; j++)
                        {
                            Game1.gameMap.CurMap().collision[setterx, j] = Map.Collision.Full;
                        }
                    }
                    break;

                // Marks the cell at column parameter 1, row parameter 2 as pipe collision.
                case "setpipe":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.CurMap().collision[scriptLine[line].GetIParam(1), scriptLine[line].GetIParam(2)] = Map.Collision.Pipe;
                    }
                    break;
                // All goto variants run only on host or offline and are not queued, so on a client
                // they do nothing. A missing tag leaves curLine alone and the script falls
                // through.
                case "ifubertruegoto":
                    if (!Game1.netSession.IsClient())
                    {
                        if (MainPlayer.GetUberFlag(scriptLine[line].GetSParam(1)) == true)
                            GotoTag(scriptLine[line].GetSParam(2));
                    }
                    break;
                case "ifuberfalsegoto":
                    if (!Game1.netSession.IsClient())
                    {
                        if (MainPlayer.GetUberFlag(scriptLine[line].GetSParam(1)) == false)
                            GotoTag(scriptLine[line].GetSParam(2));
                    }
                    break;
                case "ifglobaltruegoto":
                    if (!Game1.netSession.IsClient())
                    {
                        if (Game1.levelMgr.GetGlobalFlag(scriptLine[line].GetSParam(1)) == true)
                            GotoTag(scriptLine[line].GetSParam(2));
                    }
                    break;
                case "ifglobalfalsegoto":
                    if (!Game1.netSession.IsClient())
                    {
                        if (Game1.levelMgr.GetGlobalFlag(scriptLine[line].GetSParam(1)) == false)
                            GotoTag(scriptLine[line].GetSParam(2));
                    }
                    break;
                case "iftruegoto":
                    if (!Game1.netSession.IsClient())
                    {
                        if (GetFlag(scriptLine[line].GetSParam(1)) == true)
                            GotoTag(scriptLine[line].GetSParam(2));
                    }
                    break;
                // Jumps to the tag in parameter 1, not 2, when the countdown reports success.
                case "ifcountdowngoto":
                    if (!Game1.netSession.IsClient())
                    {
                        if (mapCountDown.GetSuccess())
                        {
                            GotoTag(scriptLine[line].GetSParam(1));
                        }
                    }
                    break;
                // Jumps to the tag in parameter 1 when the countdown reports failure.
                case "ifcountfailgoto":
                    if (!Game1.netSession.IsClient())
                    {
                        if (mapCountDown.GetFail())
                        {
                            GotoTag(scriptLine[line].GetSParam(1));
                        }
                    }
                    break;
                case "iffalsegoto":
                    if (!Game1.netSession.IsClient())
                    {
                        if (GetFlag(scriptLine[line].GetSParam(1)) == false)
                            GotoTag(scriptLine[line].GetSParam(2));
                    }
                    break;
                // Jumps to the tag in parameter 1 with no condition, host or offline only.
                case "goto":
                    if (!Game1.netSession.IsClient())
                    {
                        GotoTag(scriptLine[line].GetSParam(1));
                    }
                    break;
                // Runs the HUD pickup handler for the item named in parameter 1, with true as its
                // second argument.
                case "use":
                    if (CanExecute(line, netInduced))
                        Game1.hud.DoPickups(scriptLine[line].GetSParam(1), true);
                    break;

                // Arms the chair-scream trigger at X parameter 1, with the map and world to send
                // the player to in parameters 2 and 3.
                case "cscream":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.chairScreamMode = true;
                        Game1.gameMap.scriptTrigX = scriptLine[line].GetIParam(1);
                        Game1.gameMap.scriptDestMap = scriptLine[line].GetSParam(2);
                        Game1.gameMap.scriptDestWorld = scriptLine[line].GetSParam(3);
                    }
                    break;

                // Stores the map and world used by the other scripted triggers without arming any
                // trigger.
                case "setscriptdest":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.scriptDestMap = scriptLine[line].GetSParam(1);
                        Game1.gameMap.scriptDestWorld = scriptLine[line].GetSParam(2);
                    }
                    break;

                // Scans every slot, not only monster slots. Any existing BadGuys character with hp
                // above -1 is set to -1, and ones already at or below it are left alone.
                case "killmonsters":
                    if (CanExecute(line, netInduced))
                    {
                        for (int i = 0; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists == true && Game1.character[i].team == Character.Team.BadGuys)
                            {
                                if (Game1.character[i].charUpdate.hp>-1)
                                    Game1.character[i].charUpdate.hp = -1f;
                            }
                        }
                    }
                    break;

                // Wakes every existing character whose tag equals parameter 1. The idle animation
                // is set before the activate one, and the character turns toward character 0. Host
                // or offline only and not queued. Unlike amonster, the boss toast is not limited
                // by arcade mode.
                case "activate":
                    if (!Game1.netSession.IsClient())
                    {
                        for (int i = 0; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists == true)
                            {
                                if (Game1.character[i].tag != null)
                                {
                                    if (Game1.character[i].tag == scriptLine[line].GetSParam(1))
                                    {
                                        Game1.character[i].charUpdate.inactive = false;
                                        Game1.character[i].charAnim.SetAnim(Game1.character[i].GetMeta().idle_anim, Game1.character[i].charUpdate);
                                        Game1.character[i].charAnim.SetAnim(Game1.character[i].GetMeta().activate_anim, Game1.character[i].charUpdate);

                                        if (Game1.character[i].charUpdate.loc.X > Game1.character[0].charUpdate.loc.X)
                                            Game1.character[i].charUpdate.face = 0;
                                        else
                                            Game1.character[i].charUpdate.face = 1;

                                        Game1.character[i].charUpdate.nomusic = false;

                                        if (Game1.character[i].GetMeta().toast1 != null)
                                            Game1.camMgr.bossToast.Init(Game1.character[i].GetMeta().toast1, Game1.character[i].GetMeta().toast2, i);
                                    }
                                }
                            }
                        }
                    }
                    break;

                // Switches red lights on. normallights switches them off again, along with blue
                // lights.
                case "redlights":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.redlights = true;
                    break;

                // Parameter is a percentage: 25 becomes 0.25 before it reaches SetQuirk, and the
                // division is in floating point.
                case "quirk":
                    float quirk = scriptLine[line].GetIParam(1);
                    quirk = quirk / 100;
                    QuakeManager.SetQuirk( quirk);
                    break;

                case "normallights":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.redlights = false;
                        Game1.gameMap.actuallyBlueLights = false;
                    }
                    break;

                // Replicated variant of activate: the same wake-up and facing, but nomusic is left
                // as it was and no boss toast appears.
                case "quietactivate":
                    if (CanExecute(line, netInduced))
                    {
                        for (int i = 0; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists == true)
                            {
                                if (Game1.character[i].tag != null)
                                {
                                    if (Game1.character[i].tag == scriptLine[line].GetSParam(1))
                                    {
                                        Game1.character[i].charUpdate.inactive = false;
                                        Game1.character[i].charAnim.SetAnim(Game1.character[i].GetMeta().idle_anim, Game1.character[i].charUpdate);
                                        Game1.character[i].charAnim.SetAnim(Game1.character[i].GetMeta().activate_anim, Game1.character[i].charUpdate);

                                        if (Game1.character[i].charUpdate.loc.X > Game1.character[0].charUpdate.loc.X)
                                            Game1.character[i].charUpdate.face = 0;
                                        else
                                            Game1.character[i].charUpdate.face = 1;
                                    }
                                }
                            }
                        }
                    }
                    break;

                // Fills the first free slot from index 4 upward with a chair placed parameter 1
                // units to the side of character 0. The inner break leaves only the slot loop, and
                // if no slot is free nothing is created.
                case "chair":
                    {
                        for (int i = 4; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists == false)
                            {
                                Game1.character[i].Init(6, Game1.character[0].charUpdate.loc + new Vector2(scriptLine[line].GetIParam(1), 0), 12, -1, Character.Team.GoodGuys, -1);
                                Game1.character[i].charUpdate.state = CharUpdate.State.Grounded;
                                Game1.character[i].charAnim.SetAnim("chaironly", Game1.character[i].charUpdate);
                                Game1.character[i].charUpdate.face = 0;
                                break;
                            }
                        }
                    }
                    break;

                // Skipped when character 0 already uses the Gown_Knife meta. Otherwise the knife
                // goes into the first free slot from 4 at absolute X parameter 1, level with
                // character 0.
                case "knife":
                    if (Game1.character[0].charMeta != CharMeta.Gown_Knife)
                    {
                        for (int i = 4; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists == false)
                            {
                                Game1.character[i].Init(6, new Vector2(scriptLine[line].GetIParam(1), Game1.character[0].charUpdate.loc.Y), 84, -1, Character.Team.GoodGuys, -1);
                                Game1.character[i].charUpdate.state = CharUpdate.State.Grounded;
                                Game1.character[i].charAnim.SetAnim("knifeonly", Game1.character[i].charUpdate, true);
                                Game1.character[i].charUpdate.face = 0;
                                break;
                            }
                        }
                    }
                    break;

                // Sets a small quirk and a wait of 0.05, then ends the frame, so the next line
                // runs once the wait runs out.
                case "quirksylum":
                    QuakeManager.SetQuirk( 0.1f);
                    wait = 0.05f;
                    exitLoop = true;
                    break;

                // Removes every character not on the GoodGuys team, rebuilds character 0 for the
                // asylum and loads the map in parameter 1. Phase picks the meta: below 6 gives 10,
                // 6 to 12 gives 22, 13 and up gives 85. Phase 7, for example, gives meta 22 and
                // the "armasylum" animation.
                case "asylum":
                    {
                        for (int i = 0; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists == true && Game1.character[i].team != Character.Team.GoodGuys)
                            {
                                Game1.character[i].exists = false;
                            }
                        }
                        Character chr = Game1.character[0];
                        chr.charAnim.charMeta = 10;
                        chr.charMeta = 10;
                        if (Game1.player.welnovoPhase >= 6)
                        {
                            chr.charAnim.charMeta = 22;
                            chr.charMeta = 22;
                        }
                        if (Game1.player.welnovoPhase >= 13)
                        {
                            chr.charAnim.charMeta = 85;
                            chr.charMeta = 85;
                        }
                        chr.charAnim.charDef = 6;
                        chr.cDef = 6;
                        chr.FloorMe(chr.charUpdate.loc);
                        if (Game1.player.welnovoPhase >= 6)
                            chr.charAnim.SetAnim("armasylum", chr.charUpdate, true);
                        else
                            chr.charAnim.SetAnim("asylum", chr.charUpdate, true);
                        Game1.gameMap.CrazyTransitionInFrame = 0;
                        Game1.gameMap.CrazyTransitionOutFrame = 1;
                        Sound.PlaySnd(Sound.Category.FX, "lieend");
                        Game1.gameMap.SetMap(scriptLine[line].GetSParam(1));
                        break;
                    }


                // Spawns a type-51 monster tagged "uslava" at X parameter 1, level with character
                // 0, grounded, facing 0 and playing "unawares".
                case "uslava":
                    if (CanExecute(line, netInduced))
                    {
                        int slv = Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(1), Game1.character[0].charUpdate.loc.Y), 51, "uslava");
                        if (slv > -1)
                        {
                            Game1.character[slv].charUpdate.state = CharUpdate.State.Grounded;
                            Game1.character[slv].charUpdate.face = 0;
                            Game1.character[slv].charAnim.SetAnim("unawares", Game1.character[slv].charUpdate);
                        }
                    }
                    break;

                // asylum's steps with a fourth tier: phase 14 and up gives meta 86. It also sets
                // the current world to "asylum" before SetMap, and resets the sprite manager after
                // it.
                case "wasylum":
                    for (int i = 0; i < Game1.character.Length; i++)
                    {
                        if (Game1.character[i].exists == true && Game1.character[i].team != Character.Team.GoodGuys)
                        {
                            Game1.character[i].exists = false;
                        }
                    }
                    Character chrw = Game1.character[0];
                    chrw.charAnim.charMeta = 10;
                    chrw.charMeta = 10;
                    if (Game1.player.welnovoPhase >= 6)
                    {
                        chrw.charAnim.charMeta = 22;
                        chrw.charMeta = 22;
                    }
                    if (Game1.player.welnovoPhase >= 13)
                    {
                        chrw.charAnim.charMeta = 85;
                        chrw.charMeta = 85;
                    }
                    if (Game1.player.welnovoPhase >= 14)
                    {
                        chrw.charAnim.charMeta = 86;
                        chrw.charMeta = 86;
                    }
                    chrw.charAnim.charDef = 6;
                    chrw.cDef = 6;
                    chrw.FloorMe(chrw.charUpdate.loc);
                    if (Game1.player.welnovoPhase >= 6)
                        chrw.charAnim.SetAnim("armasylum", chrw.charUpdate, true);
                    else
                        chrw.charAnim.SetAnim("asylum", chrw.charUpdate, true);
                    Game1.gameMap.CrazyTransitionInFrame = 0;
                    Game1.gameMap.CrazyTransitionOutFrame = 1;
                    Sound.PlaySnd(Sound.Category.FX, "lieend");
                    WorldManager.curWorld = "asylum";
                    Game1.gameMap.SetMap(scriptLine[line].GetSParam(1));
                    Game1.spriteMan.Reset();
                    break;

                // Sets the map's character lock. unlockchars clears it.
                case "lockchars":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.lockCharMode = true;
                    break;

                case "unlockchars":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.lockCharMode = false;
                    break;

                case "nekotoasty":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.nekoToasty = true;
                    break;

                case "goryoon":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.goryoMode = true;
                    break;

                case "goryooff":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.goryoMode = false;
                    break;

                // Spawns the named monster only to read its textures and definition for gibs. The
                // gibs are two arms, one pair of legs and one head, with 128 wall blood marks
                // around it, and then the monster is removed at once.
                case "scatter":
                    if (CanExecute(line, netInduced))
                    {
                        int victim = Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), SpawnManager.StringToMonster( scriptLine[line].GetSParam(1)), "");
                        if (victim > -1)
                        {
                            for (int i = 0; i < 2; i++)
                                Game1.spriteMan.AddGib(Game1.character[victim].charUpdate.loc + Rand.GetRandomVec2(-100, 100, -2, 20), Rand.GetRandomInt(0, 2), Game1.character[victim].GetMeta().headTex, Game1.character[victim].GetMeta().legsTex, Game1.character[victim].GetMeta().torsoTex, Game1.character[victim].GetMeta().weapTex, Game1.character[victim].cDef, "armland", Rand.GetRandomInt(0, 2), 0.35f, Game1.gameMap.CurMap(), victim);
                            Game1.spriteMan.AddGib(Game1.character[victim].charUpdate.loc + Rand.GetRandomVec2(-100, 100, -2, 20), Rand.GetRandomInt(0, 2), Game1.character[victim].GetMeta().headTex, Game1.character[victim].GetMeta().legsTex, Game1.character[victim].GetMeta().torsoTex, Game1.character[victim].GetMeta().weapTex, Game1.character[victim].cDef, "splitlegsland", Rand.GetRandomInt(4, 6), 0.35f, Game1.gameMap.CurMap(), victim);
                            Game1.spriteMan.AddGib(Game1.character[victim].charUpdate.loc + Rand.GetRandomVec2(-100, 100, -2, 20), Rand.GetRandomInt(0, 2), Game1.character[victim].GetMeta().headTex, Game1.character[victim].GetMeta().legsTex, Game1.character[victim].GetMeta().torsoTex, Game1.character[victim].GetMeta().weapTex, Game1.character[victim].cDef, "headland", Rand.GetRandomInt(0, 2), 0.35f, Game1.gameMap.CurMap(), victim);

                            for (int i = 0; i < 128; i++)
                                Game1.spriteMan.AddWallblood( Game1.character[victim].charUpdate.loc + Rand.GetRandomVec2(-200, 200, -400, 0),true);

                            Game1.character[victim].exists = false;

                        }
                    }
                    break;
                // Removes all characters not on the GoodGuys team and turns character 0 back into
                // its normal form. Below phase 4 it uses meta 78. From phase 4 the meta follows
                // the weapon in character 0's current loadout slot. It then resets the warp
                // frames, plays "desylum" and loads the map in parameter 1.
                case "desylum":
                    for (int i = 0; i < Game1.character.Length; i++)
                    {
                        if (Game1.character[i].exists == true && Game1.character[i].team != Character.Team.GoodGuys)
                        {
                            Game1.character[i].exists = false;
                        }
                    }
                    Character chrx = Game1.character[0];
                    if (Game1.player.welnovoPhase < 4)
                    {
                        chrx.charAnim.charMeta = 78;
                        chrx.charMeta = 78;
                    }
                    else
                        switch (Game1.gamePlayerMgr.gamePlayer[0].loadOut[chrx.loadOut].weapon[chrx.weapIdx])
                        {
                            case InvCatalog.InvItemName.Conviction: chrx.charAnim.charMeta = 0; chrx.charMeta = 0; break;
                            case InvCatalog.InvItemName.Kamakazi: chrx.charAnim.charMeta = 2; chrx.charMeta = 2; break;
                            case InvCatalog.InvItemName.CloudSword: chrx.charAnim.charMeta = 25; chrx.charMeta = 25; break;
                            case InvCatalog.InvItemName.Painkiller: chrx.charAnim.charMeta = 46; chrx.charMeta = 46; break;
                            case InvCatalog.InvItemName.Claws: chrx.charAnim.charMeta = 78; chrx.charMeta = 78; break;
                            default: 
                                if (Game1.player.welnovoPhase >= 4)
                                {
                                    chrx.charAnim.charMeta = 0;
                                    chrx.charMeta = 0;
                                }
                                else
                                {
                                    chrx.charAnim.charMeta = 78;
                                    chrx.charMeta = 78;
                                }
                                break;
                        }
                    chrx.charAnim.charDef = 0;
                    chrx.cDef = 0;
                    chrx.charUpdate.warpFrame = 0;
                    chrx.FloorMe(chrx.charUpdate.loc);
                    chrx.charAnim.SetAnim("desylum", chrx.charUpdate);
                    Game1.gameMap.trapWarpFrame = 0;
                    Game1.gameMap.CrazyTransitionInFrame = 0;
                    Game1.gameMap.CrazyTransitionOutFrame = 1;
                    Sound.PlaySnd(Sound.Category.FX, "lieend");
                    Game1.gameMap.SetMap(scriptLine[line].GetSParam(1));
                    break;
                case "chairsylum":
                    {
                        for (int i = 0; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists == true && Game1.character[i].team != Character.Team.GoodGuys)
                            {
                                Game1.character[i].exists = false;
                            }
                        }
                        Character chr = Game1.character[0];
                        chr.charAnim.charMeta = 22;
                        chr.charMeta = 22;
                        chr.charAnim.charDef = 6;
                        chr.cDef = 6;
                        chr.FloorMe(chr.charUpdate.loc);
                        chr.charAnim.SetAnim("armsit2", chr.charUpdate, true);
                        Game1.gameMap.CrazyTransitionInFrame = 0;
                        Game1.gameMap.CrazyTransitionOutFrame = 1;
                        Sound.PlaySnd(Sound.Category.FX, "lieend");
                        Game1.gameMap.SetMap(scriptLine[line].GetSParam(1));
                        break;
                    }

                // Not replicated by line index: host and offline games end the level themselves,
                // and the host then sends a dedicated end-level message, so a client ends it only
                // when that message arrives.
                case "endlevel":
                    if (!Game1.netSession.IsClient())
                        Game1.hud.EndLevel();
                    if (Game1.netSession.IsHost()) // In a game and we are host
                    {
                        Game1.netSession.netGame.SendEndLevel(Game1.netSession.session);
                    }
                    break;
                // Opens the tutorial named in parameter 1 and ends this frame's loop when it runs.
                // A client's own pass does neither.
                case "tut":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.hud.DoTut(scriptLine[line].GetSParam(1));
                        exitLoop = true;
                    }
                    break;

                // Like desylum without the phase check: the weapon alone picks character 0's meta,
                // and unknown weapons give 0. Slot 4 is taken over unconditionally for the
                // "stabbed" partner, 80 units ahead.
                case "stabbedend":
                    {
                        for (int i = 0; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists == true && Game1.character[i].team != Character.Team.GoodGuys)
                            {
                                Game1.character[i].exists = false;
                            }
                        }
                        Character chr = Game1.character[0];
                        switch (Game1.gamePlayerMgr.gamePlayer[0].loadOut[chr.loadOut].weapon[chr.weapIdx])
                        {
                            case InvCatalog.InvItemName.Conviction: chr.charAnim.charMeta = 0; chr.charMeta = 0; break;
                            case InvCatalog.InvItemName.Kamakazi: chr.charAnim.charMeta = 2; chr.charMeta = 2; break;
                            case InvCatalog.InvItemName.CloudSword: chr.charAnim.charMeta = 25; chr.charMeta = 25; break;
                            case InvCatalog.InvItemName.Painkiller: chr.charAnim.charMeta = 46; chr.charMeta = 46; break;
                            case InvCatalog.InvItemName.Claws: chr.charAnim.charMeta = 78; chr.charMeta = 78; break;
                            default: chr.charAnim.charMeta = 0; chr.charMeta = 0; break;
                        }

                        chr.charAnim.charDef = 0;
                        chr.cDef = 0;
                        chr.charUpdate.warpFrame = 0;
                        chr.FloorMe(chr.charUpdate.loc);
                        chr.charAnim.SetAnim("stabber", chr.charUpdate);
                        Game1.character[4].Init(3, chr.charUpdate.loc + new Vector2(80,0), 5, -1, Character.Team.GoodGuys, 10, "dish");
                        Game1.character[4].charUpdate.face = 0;
                        Game1.character[4].charAnim.SetAnim("stabbed",Game1.character[4].charUpdate);
                        Game1.character[4].charUpdate.state = CharUpdate.State.Grounded;
                        Game1.gameMap.trapWarpFrame = 0;
                        Game1.gameMap.CrazyTransitionInFrame = 0;
                        Game1.gameMap.CrazyTransitionOutFrame = 1;
                        Sound.PlaySnd(Sound.Category.FX, "lieend");
                        // The current map and world are saved before SetMap and written back as
                        // the entry point afterwards, so they replace anything SetMap leaves in
                        // those fields.
                        string tmpMap = Game1.gameMap.curMap;
                        string tmpWorld = WorldManager.curWorld;
                        WorldManager.curWorld = scriptLine[line].GetSParam(2);
                        Game1.gameMap.SetMap(scriptLine[line].GetSParam(1));
                        Game1.transMgr.enterMap = tmpMap;
                        Game1.transMgr.enterWorld = tmpWorld;
                        QuakeManager.SetBright( 0.5f);
                        FMan.slowFrame = 0.01f;
                        Sound.PlaySnd(Sound.Category.FX, "lieend");

                        break;
                    }

                // Arms the chair trigger like cscream but through the map's dentist chair mode.
                // zapchair is the same with zapchairmode set to true.
                case "dentistchair":
                    Game1.gameMap.dentistChairMode = true;
                    Game1.gameMap.scriptTrigX = scriptLine[line].GetIParam(1);
                    Game1.gameMap.scriptDestMap = scriptLine[line].GetSParam(2);
                    Game1.gameMap.scriptDestWorld = scriptLine[line].GetSParam(3);
                    Game1.gameMap.zapchairmode = false;
                    break;

                case "zapchair":
                    Game1.gameMap.dentistChairMode = true;
                    Game1.gameMap.scriptTrigX = scriptLine[line].GetIParam(1);
                    Game1.gameMap.scriptDestMap = scriptLine[line].GetSParam(2);
                    Game1.gameMap.scriptDestWorld = scriptLine[line].GetSParam(3);
                    Game1.gameMap.zapchairmode = true;
                    break;

                // Arms the bed trigger at X parameter 1, sending the player to the map and world
                // in parameters 2 and 3.
                case "bed":
                    Game1.gameMap.bedMode = true;
                    Game1.gameMap.scriptTrigX = scriptLine[line].GetIParam(1);
                    Game1.gameMap.scriptDestMap = scriptLine[line].GetSParam(2);
                    Game1.gameMap.scriptDestWorld = scriptLine[line].GetSParam(3);
                    break;
                // Hands the map named in parameter 1 to the map's CacheMap.
                case "cache":
                    Game1.gameMap.CacheMap(scriptLine[line].GetSParam(1));
                    break;
                // The fog, haze, glows, blood, drips, ashes, strobe and rain switches run on every
                // machine. Only strobe has an off command.
                case "fog":
                    Game1.gameMap.fog = true;
                    GameRender.fogRender.Reset(); //reset the fog
                    break;
                case "haze":
                    Game1.gameMap.haze = true;
                    break;
                case "halfhaze":
                    Game1.gameMap.halfhaze = true;
                    break;
                case "glows":
                    Game1.gameMap.glows = true;
                    break;

                case "wallblood":
                    Game1.gameMap.wallBlood = true;
                    break;
                case "drips":
                    Game1.gameMap.drips = true;
                    break;
                case "ashes":
                    Game1.gameMap.ashes = true;
                    break;
                case "strobe":
                    Game1.gameMap.strobe = true;
                    break;
                case "nostrobe":
                    Game1.gameMap.strobe = false;
                    break;
                case "rain":
                    Game1.gameMap.rain = true;
                    break;
                // Pauses for parameter 1 whole units of FMan.frameTime. "wait 2" sets wait to 2.
                // Host or offline only, so a client's own pass runs straight past it.
                case "wait":
                    if (!Game1.netSession.IsClient())
                    {
                        wait = scriptLine[line].GetIParam(1);
                        exitLoop = true;
                    }
                    break;

                // Tenths: "tickwait 15" sets wait to 1.5.
                case "tickwait":
                    if (!Game1.netSession.IsClient())
                    {
                        wait = scriptLine[line].GetIParam(1) / 10f;
                        exitLoop = true;
                    }
                    break;

                // Spawns a type-13 monster tagged "slava" 200 units to the right of character 0
                // and 800 above it, airborne in its pounce animation, facing 0, with nomusic set.
                case "slavapounce":
                    {
                        int pnc = Game1.spawnMgr.SpawnMonster(new Vector2(Game1.character[0].charUpdate.loc.X + 200, Game1.character[0].charUpdate.loc.Y - 800), 13, "slava");
                        if (pnc > -1)
                        {
                            Game1.character[pnc].charAnim.SetAnim("pounce", Game1.character[pnc].charUpdate);
                            Game1.character[pnc].charUpdate.face = 0;
                            Game1.character[pnc].charUpdate.state = CharUpdate.State.Airborne;
                            Game1.character[pnc].charUpdate.nomusic = true;
                        }
                    }
                    break;

                // Checks every slot's meta, including slots whose exists flag is false. Each Chef
                // is floored if it is not grounded, then plays "leave".
                case "chefleave":
                    for (int i = 0; i < Game1.character.Length; i++)
                    {
                        if (Game1.character[i].charMeta == CharMeta.Chef)
                        {
                            if (Game1.character[i].charUpdate.state != CharUpdate.State.Grounded)
                                Game1.character[i].FloorMe(Game1.character[i].charUpdate.loc);

                            Game1.character[i].charAnim.SetAnim("leave", Game1.character[i].charUpdate);
                        }
                    }
                    break;

                // The file path is built as "scene/data/" plus parameter 1 plus ".zcx". It runs on
                // every machine and ends the frame.
                case "comic":
                case "scene":
                    Game1.sceneMgr.Play("scene/data/" + scriptLine[line].GetSParam(1) + ".zcx");
                    exitLoop = true;
                    break;

                // Spawns a type-26 monster and then a type-52 one at its position, floors both and
                // sets up a grab link like beatdown's. The second spawn happens only if the first
                // succeeded, and the link is built only if both did.
                case "raven":
                    {
                        int rvn = Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(1), Game1.character[0].charUpdate.loc.Y), 26, "");
                        if (rvn > -1)
                        {
                            int liv = Game1.spawnMgr.SpawnMonster(Game1.character[rvn].charUpdate.loc, 52, "");
                            if (liv > -1)
                            {
                                Game1.character[liv].FloorMe(Game1.character[liv].charUpdate.loc);
                                Game1.character[rvn].FloorMe(Game1.character[rvn].charUpdate.loc);
                                Game1.character[rvn].charUpdate.spawnFrame = 0;
                                Game1.character[liv].charAnim.SetAnim("blast", Game1.character[liv].charUpdate, true);
                                Game1.character[liv].charUpdate.charGrab.grabbedByChar = rvn;
                                Game1.character[rvn].charUpdate.charGrab.grabbing = true;
                                Game1.character[liv].charUpdate.charGrab.grabberLoc = new Vector2(-50, -50);
                            }
                        }
                        break;
                    }

                // Sets the map's firstExe mode on every machine.
                case "firstexe":
                    Game1.gameMap.firstExe = true;
                    break;
                // Replicated scene change through TransPlay, with the same path building as
                // "scene", ending the frame when it runs.
                case "transcomic":
                case "transscene":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.sceneMgr.TransPlay("scene/data/" + scriptLine[line].GetSParam(1) + ".zcx");
                        exitLoop = true;
                    }
                    break;

                // Stores a horizontal bound on the map. noxmax and noxmin store -1 in its place.
                case "xmax":
                    Game1.gameMap.xmax = scriptLine[line].GetIParam(1);
                    break;

                case "xmin":
                    Game1.gameMap.xmin = scriptLine[line].GetIParam(1);
                    break;

                case "noxmax":
                    Game1.gameMap.xmax = -1;
                    break;

                case "noxmin":
                    Game1.gameMap.xmin = -1;
                    break;

                // Maps the theme name to a ThemeType. An unknown name is only printed, and the
                // theme stays as it was. descent also sets the descent frame to 4, clears
                // guitarEmpty and plays a crank sound. ascent sets the descent frame to 0.
                case "setmaptheme":
                    switch (scriptLine[line].GetSParam(1))
                    {
                        case "marble": Game1.gameMap.theme.theme = Themes.ThemeType.Marble; break;
                        case "asylum": Game1.gameMap.theme.theme = Themes.ThemeType.Asylum; break;
                        case "prison": Game1.gameMap.theme.theme = Themes.ThemeType.Prison; break;
                        case "prisonout": Game1.gameMap.theme.theme = Themes.ThemeType.PrisonOut; break;
                        case "escape": Game1.gameMap.theme.theme = Themes.ThemeType.Escape; break;
                        case "escapeout": Game1.gameMap.theme.theme = Themes.ThemeType.EscapeOut; break;
                        case "moon": Game1.gameMap.theme.theme = Themes.ThemeType.Moon; break;
                        case "moondark": Game1.gameMap.theme.theme = Themes.ThemeType.MoonDark; break;
                        case "dark": Game1.gameMap.theme.theme = Themes.ThemeType.Dark; break;
                        case "descent":
                            Game1.gameMap.theme.theme = Themes.ThemeType.Descent;
                            Game1.gameMap.descentFrame = 4.0f;
                            Game1.levelMgr.guitarEmpty = false;
                            Sound.PlaySnd(Sound.Category.FX, "shuttlecrank");
                            break;
                        case "ascent":
                            Game1.gameMap.theme.theme = Themes.ThemeType.Ascent;
                            Game1.gameMap.descentFrame = 0;
                            break;
                        case "swamp": Game1.gameMap.theme.theme = Themes.ThemeType.Swamp; break;
                        case "tank": Game1.gameMap.theme.theme = Themes.ThemeType.Tank; break;
                        case "tankbrite": Game1.gameMap.theme.theme = Themes.ThemeType.TankBrite; break;
                        case "moondoors": Game1.gameMap.theme.theme = Themes.ThemeType.Moondoors; break;
                        case "marblemoon": Game1.gameMap.theme.theme = Themes.ThemeType.MarbleMoon; break;
                        case "elite": Game1.gameMap.theme.theme = Themes.ThemeType.Elite; break;
                        case "rush": Game1.gameMap.theme.theme = Themes.ThemeType.Rush; break;
                        case "elitedark": Game1.gameMap.theme.theme = Themes.ThemeType.EliteDark; break;
                        case "judge": Game1.gameMap.theme.theme = Themes.ThemeType.Judge; break;
                        case "elitedarkquiet": Game1.gameMap.theme.theme = Themes.ThemeType.EliteDarkQuiet; break;
                        case "lift": Game1.gameMap.theme.theme = Themes.ThemeType.Lift; break;
                        case "aqua": case "aquarium": Game1.gameMap.theme.theme = Themes.ThemeType.Aquarium; break;
                        case "fishlessaquarium": case "fishlessaqua": Game1.gameMap.theme.theme = Themes.ThemeType.FishlessAquarium; break;
                        case "elitelobby": Game1.gameMap.theme.theme = Themes.ThemeType.EliteLobby; break;
                        case "maproom": Game1.gameMap.theme.theme = Themes.ThemeType.MapRoom; break;
                        case "cache": Game1.gameMap.theme.theme = Themes.ThemeType.Cache; break;
                        case "lobby": Game1.gameMap.theme.theme = Themes.ThemeType.Lobby; break;
                        case "church": Game1.gameMap.theme.theme = Themes.ThemeType.Church; break;
                        case "lobbychute": Game1.gameMap.theme.theme = Themes.ThemeType.LobbyChute; break;
                        case "closet": Game1.gameMap.theme.theme = Themes.ThemeType.Closet; break;
                        case "gearcloset": Game1.gameMap.theme.theme = Themes.ThemeType.GearCloset; break;
                        case "terror": Game1.gameMap.theme.theme = Themes.ThemeType.Terror; break;
                        case "dish": Game1.gameMap.theme.theme = Themes.ThemeType.Dish; break;
                        case "final": Game1.gameMap.theme.theme = Themes.ThemeType.Final; break;
                        case "crypt": Game1.gameMap.theme.theme = Themes.ThemeType.Crypt; break;
                        case "bigcloset": Game1.gameMap.theme.theme = Themes.ThemeType.BigCloset; break;
                        default: Printf.WriteLine( "Unrecognized theme: " + scriptLine[line].GetSParam(1)); break;
                    }

                    // pTheme holds the theme from the last setmaptheme. Comparing with it plays
                    // the lobby exit or enter sound only when the theme actually changes.
                    if (Game1.gameMap.theme.pTheme != Game1.gameMap.theme.theme)
                    {
                        if (Game1.gameMap.theme.pTheme == Themes.ThemeType.Lobby)
                        {
                            Sound.ExitLobby();
                        }
                        if (Game1.gameMap.theme.theme == Themes.ThemeType.Lobby)
                        {
                            Sound.EnterLobby();
                        }
                    }

                    // Dish and Final themes remove every existing character whose meta marks it as
                    // a neko or a crow.
                    switch (Game1.gameMap.theme.theme)
                    {
                        case Themes.ThemeType.Dish:
                        case Themes.ThemeType.Final:
                            for (int i = 0; i < Game1.character.Length; i++)
                                if (Game1.character[i].exists == true)
                                {
                                    if (Game1.character[i].GetMeta().isNeko == true || Game1.character[i].GetMeta().isCrow == true)
                                        Game1.character[i].exists = false;
                                }
                            break;
                    }

                    // Recorded last, so the comparison above always sees the previous theme.
                    Game1.gameMap.theme.pTheme = Game1.gameMap.theme.theme;
                    break;

                // Stores parameter 1 as the map's fake ceiling, replicated to clients.
                case "fakeceiling":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.fakeCeiling = scriptLine[line].GetIParam(1);
                    break;

                // Sets the animation in parameter 2 on the first existing character whose tag
                // equals parameter 1. The break stops after that one, so any later characters with
                // the same tag keep their animation.
                case "setanim":
                    if (CanExecute(line, netInduced))
                    {
                        for (int i = 0; i < Game1.character.Length; i++)
                        {
                            if (Game1.character[i].exists == true)
                            {
                                if (Game1.character[i].tag == scriptLine[line].GetSParam(1))
                                {
                                    Game1.character[i].charAnim.SetAnim(scriptLine[line].GetSParam(2), Game1.character[i].charUpdate, true);
                                    break;
                                }
                            }
                        }
                    }
                    break;

                // Sets the map's flag for blue lights. normallights clears it.
                case "bluelights":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.actuallyBlueLights = true;
                    break;

                // Turns slippy walls on for the map, with no command here to turn them off.
                case "slippywalls":
                    Game1.gameMap.slippyWalls = true;
                    break;

                // Arms the warp trap at X parameter 1.
                case "warptrap":
                    Game1.gameMap.warpTrap = true;
                    Game1.gameMap.warpTrapX = scriptLine[line].GetIParam(1);
                    break;

                // Spawns a type-33 character at parameters 1 and 2, floored and marked inactive.
                case "shop":
                    if (CanExecute(line, netInduced))
                    {
                        int sh = Game1.spawnMgr.SpawnMonster(new Vector2(scriptLine[line].GetIParam(1), scriptLine[line].GetIParam(2)), 33, "");
                        if (sh > -1)
                        {
                            Game1.character[sh].FloorMe(Game1.character[sh].charUpdate.loc);
                            Game1.character[sh].charUpdate.inactive = true;
                        }
                    }
                    break;

                // Only the liftBlack switch is behind CanExecute. The frame reset runs on every
                // machine, including a client's own pass.
                case "blackenlift":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.liftBlack = true;
                    Game1.gameMap.liftBlackFrame = 0;
                    break;
                // Sets the dragon-ready state. startlift clears it again.
                case "dragonready":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.dragonReady = true;
                    break;

                // Starts the lift: clears dragon-ready and the blackout, sets the lift frame to
                // 4.5 and the speed to 0, and plays the start sound.
                case "startlift":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.dragonReady = false;
                        Game1.gameMap.liftOn = true;
                        Game1.gameMap.liftFrame = 4.5f;
                        Game1.gameMap.liftSpeed = 0;
                        Game1.gameMap.liftBlack = false;
                        Game1.gameMap.liftBlackFrame = 0;
                        Sound.PlaySnd(Sound.Category.FX, "liftstart");
                    }
                    break;

                // Starts the map countdown with parameter 1, replicated. Its outcome is read by
                // ifcountdowngoto and ifcountfailgoto.
                case "countdown":
                    if (CanExecute(line, netInduced))
                        mapCountDown.Start(scriptLine[line].GetIParam(1));
                    break;

                case "endcountdown":
                    if (CanExecute(line, netInduced))
                        mapCountDown.EndCountDown();
                    break;

                // Either spelling turns on both sensor sides. The right and left commands below
                // turn on one side each.
                case "greensensors":
                case "greensensor":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.rightgreensensors = true;
                        Game1.gameMap.leftgreensensors = true;
                    }
                    break;

                case "rightgreensensors":
                case "rightgreensensor":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.rightgreensensors = true;
                    break;

                case "leftgreensensors":
                case "leftgreensensor":
                    if (CanExecute(line, netInduced))
                        Game1.gameMap.leftgreensensors = true;
                    break;

                // Sets the map's fading black screen on every machine. blackscreen sets the plain
                // black screen.
                case "fadingblackscreen":
                    Game1.gameMap.fadingblackscreen = true;
                    break;

                case "blackscreen":
                    Game1.gameMap.blackscreen = true;
                    break;


                // Starts the spawn bucket with parameter 1. makebucket passes false as the second
                // argument and the fixed variants pass true. Host or offline only.
                case "makebucket":
                    if (!Game1.netSession.IsClient())
                        Game1.gameMap.bucket.Init(scriptLine[line].GetIParam(1), false);
                    break;
                case "fixedbucket":
                case "fixbucket":
                    if (!Game1.netSession.IsClient())
                        Game1.gameMap.bucket.Init(scriptLine[line].GetIParam(1), true);
                    break;

                // Queues a monster type, named by parameter 1, at parameters 2 and 3 in the
                // bucket. These lines are also what Init checks for zombies and ghouls.
                case "addbucket":
                    if (!Game1.netSession.IsClient())
                        Game1.gameMap.bucket.AddItem(new Vector2(scriptLine[line].GetIParam(2), scriptLine[line].GetIParam(3)), SpawnManager.StringToMonster( scriptLine[line].GetSParam(1)));
                    break; 

                // The stored level is 20 below the given value: "water 600" sets waterLev to 580.
                case "water":
                    Game1.gameMap.water = true;
                    Game1.gameMap.waterLev = scriptLine[line].GetIParam(1) - 20;
                    break;

                // Points the map's door focus at segment parameter 1, restarts its frame at 1 and
                // plays the swing sound.
                case "doorfocus":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.doorFocus = scriptLine[line].GetIParam(1);
                        Game1.gameMap.doorFocusFrame = 1f;
                        Sound.PlaySnd(Sound.Category.FX, "swing");
                    }
                    break;

                // The open or close sound follows the segment's open state on layer 2 at the
                // moment this runs, so the line belongs after the open or close command it goes
                // with.
                case "stonedoorfocus":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.doorFocus = scriptLine[line].GetIParam(1);
                        Game1.gameMap.doorFocusFrame = 1f;
                        if (Game1.gameMap.CurMap().layer[2].segment[Game1.gameMap.doorFocus].open == true)
                            Sound.PlaySnd(Sound.Category.FX, "stoneopen");
                        else
                            Sound.PlaySnd(Sound.Category.FX, "stoneclose");
                        Sound.PlaySnd(Sound.Category.FX, "swing");
                    }
                    break;
                // Same as stonedoorfocus with metal sounds.
                case "metaldoorfocus":
                    if (CanExecute(line, netInduced))
                    {
                        Game1.gameMap.doorFocus = scriptLine[line].GetIParam(1);
                        Game1.gameMap.doorFocusFrame = 1f;
                        if (Game1.gameMap.CurMap().layer[2].segment[Game1.gameMap.doorFocus].open == true)
                            Sound.PlaySnd(Sound.Category.FX, "metalopen");
                        else
                            Sound.PlaySnd(Sound.Category.FX, "metalclose");
                        Sound.PlaySnd(Sound.Category.FX, "swing");
                    }
                    break;

                // Holds the script on this line every frame until the bucket reports done. No wait
                // is set, so the bucket is checked every frame.
                case "bucketwait":
                    if (!Game1.netSession.IsClient())
                    {
                        if (Game1.gameMap.bucket.IsDone() == false)
                        {
                            //If we read this line we wait.
                            if (!netInduced)
                                curLine = curLine - 1;
                            exitLoop = true;
                        }
                    }
                    break;

                // While a scene plays, the line is rewound and wait is set to 1. The check then
                // repeats only after that wait has counted down, not every frame.
                case "scenewait":
                    if (!Game1.netSession.IsClient())
                    {
                        if (Game1.sceneMgr.playing == true)
                        {
                            if (!netInduced)
                                curLine = curLine - 1;
                            exitLoop = true;
                            wait = 1;
                        }
                    }
                    break;

                // Holds until the map flag in parameter 1 is set, checking again after each wait
                // of 1.
                case "flagwait":
                    if (!Game1.netSession.IsClient())
                    {
                        if (GetFlag(scriptLine[line].GetSParam(1)) == false)
                        {
                            if (!netInduced)
                                curLine = curLine - 1;
                            exitLoop = true;
                            wait = 1;
                        }
                    }
                    break;

                // Ends the spawn bucket, host or offline only.
                case "killbucket":
                    if (Game1.netSession.IsClient() == false)
                        Game1.gameMap.bucket.KillBucket();
                    break;
                // Places 64 blood marks near the bottom middle of the map: X centred on half the
                // width, Y from the map's bottom edge moved up by between 100 and 600.
                case "bloodyback":
                    if (CanExecute(line, netInduced))
                    {
                        for (int i = 0; i < 64; i++)
                            Game1.spriteMan.AddWallblood(new Vector2((Game1.gameMap.CurMap().xSize * 64) * 0.5f, (Game1.gameMap.CurMap().ySize * 64)) + Rand.GetRandomVec2(-600, 600, -600, -100));
                    }
                    break;
            }
            return exitLoop;
        }

        /// <summary>
        /// Moves the other of characters 0 and 1 onto character i, so i must be 0 or 1. The moved
        /// character is always made airborne. It plays its flip animation if i was airborne and its
        /// idle animation if i was not.
        /// </summary>
        public static void ClickToLoc(int i)
        {
            Game1.character[1 - i].charUpdate.loc = Game1.character[i].charUpdate.loc;
            if (Game1.character[i].charUpdate.state == CharUpdate.State.Airborne)
            {
                Game1.character[1 - i].charUpdate.state = CharUpdate.State.Airborne;
                Game1.character[1 - i].charAnim.SetAnim(Game1.character[1 - i].GetMeta().flip_anim, Game1.character[1 - i].charUpdate);
            }
            else
            {
                Game1.character[1 - i].charUpdate.state = CharUpdate.State.Airborne;
                Game1.character[1 - i].charAnim.SetAnim(Game1.character[1 - i].GetMeta().idle_anim, Game1.character[1 - i].charUpdate);
            }

        }

        /// <summary>
        /// Per-frame driver. Nothing runs, not even the countdown, during the lich freakout, while
        /// the uber death frame is at 1 or more, or while a net game is in panic. Otherwise, lines
        /// run back to back in the same frame until one returns true, a wait is set or the script
        /// ends.
        /// </summary>
        public void Update()
        {
            if (Game1.gameMap.lichFreakoutMode == true) return;
            if (MainPlayer.uberDyingFrame >= 1f) return;
            if (Game1.netSession.IsHost() || Game1.netSession.IsClient()) // In a net game
            {
                if (Game1.netSession.netGame.IsPanic() == true)
                    return;
            }

            mapCountDown.Update();
            bool exitLoop = false;
            if (scriptLine.Count > 0)
                if (reading == true)
                    while (!exitLoop)
                    {
                        // The frame that spends the wait runs no lines. If frameTime is 0.016, a
                        // wait of 1 lasts about 63 frames before the next line runs.
                        if (wait > 0)
                        {
                            // While the arcade intro is active, the wait is held and does not
                            // count down.
                            if (Game1.hud.arcadeIn.IsActive())
                                break;
                            wait -= FMan.frameTime;
                            break;
                        }
                        else
                        {
                            // ExecuteLine always receives the current index, and the increment
                            // after it is what the rewinding commands and GotoTag rely on.
                            exitLoop = ExecuteLine(curLine);
                            curLine++;
                            if (curLine >= scriptLine.Count)
                            {
                                reading = false;
                                exitLoop = true;
                            }
                        }
                    }

        }

        /// <summary>
        /// Lets netScriptReader replay the host's queued lines on this manager. Those are the calls
        /// that reach ExecuteLine with netInduced set.
        /// </summary>
        internal void ClientProcess()
        {
            netScriptReader.Process(this);
        }

        /// <summary>
        /// Passes an incoming packet to netScriptReader, which keeps this manager as the target.
        /// </summary>
        internal void ReadNetScript(PacketReader reader)
        {
            netScriptReader.NetRead(reader, this);
        }

        /// <summary>
        /// Writes the host's queued line indexes into the packet and returns what NetWrite reports.
        /// </summary>
        internal bool WriteNetScript(PacketWriter writer)
        {
            return netScriptWriter.NetWrite(writer);
        }

        /// <summary>
        /// Builds a 16-bit check value from the current map name: each character's low byte times
        /// its position times 256, summed modulo Int16.MaxValue. For "ab", 'a' at position 0 adds 0
        /// and 'b' adds 98 × 1 × 256 = 25088, giving 25088. The result stays between 0 and 32766,
        /// so the cast to short keeps it.
        /// </summary>
        internal void SetHashTag()
        {
            long myNum = 0;
            for (int i = 0; i < Game1.gameMap.curMap.Length; i++)
            {
                myNum = (myNum + (byte)Game1.gameMap.curMap[i] * i * 256) % Int16.MaxValue;
            }
            mapHash = (short)myNum;
        }

        /// <summary>
        /// True when a received tag equals the hash from the last SetHashTag call.
        /// </summary>
        internal bool CheckHashTagMatch(short checkTag)
        {
            return mapHash == checkTag;
        }

        /// <summary>
        /// Removes every character in slot 4 and above and ends the bucket, with a sword sound and
        /// a flash, then moves curLine to the "nekotoasty" tag. Update resumes after that tag only
        /// while reading is true, and if the tag is missing curLine stays where it was.
        /// </summary>
        internal void ClickNekoToasty()
        {
            for (int i = 4; i < Game1.character.Length; i++)
            {
                if (Game1.character[i].exists == true)
                    Game1.character[i].exists = false;
            }
            Game1.gameMap.bucket.KillBucket();
            IxdaRo.audio.Sound.PlaySnd(Sound.Category.FX, "sword1");
            Game1.gameMap.nekoToastyFrame = 0;
            QuakeManager.SetBright( 0.5f);
            GotoTag("nekotoasty");
        }

        /// <summary>
        /// Returns the hash stored by the last SetHashTag call.
        /// </summary>
        internal short GetHashTag()
        {
            return mapHash;
        }
    }
}
