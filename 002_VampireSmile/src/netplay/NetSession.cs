/*
 * Drives one two-player network session through a polled state machine. Host, HostPrivate, Find,
 * QuickFind, Join and JoinInvite each start an asynchronous session call, keep its handle in
 * result and set state to the matching pending value. NetUpdate, run from Update or from the
 * ThreadedUpdate loop, polls that handle, finishes the call, attaches event handlers and moves to
 * Hosting or Client. While live, it tracks both gamertags and tears the session down when a player
 * disappears. The GamerLeft and SessionEnded handlers move the menus back to the lobby, main menu
 * or multiplayer screen and show a message.
 */
using System;
using Microsoft.Xna.Framework.Net;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using System.Text;
using System.Threading;
using IxdaRo.hud;
using IxdaRo.menu;
using IxdaRo.guidestuff;
using IxdaRo.menu.msgs;

namespace IxdaRo.netplay
{
    public class NetSession
    {
        /// <summary>
        /// Creating, Finding, QuickFinding, Joining and JoiningInvited mean an asynchronous call is
        /// pending in result. Hosting and Client mean a live session. None means idle, or that
        /// search results are ready.
        /// </summary>
        public enum State
        {
            None,
            Creating,
            Hosting,
            Finding,
            Joining,
            Client,
            JoiningInvited,
            QuickFinding,
        }
        public State state;

        public NetworkSession session;

        /// <summary>
        /// Handle of the most recent Begin call. NetUpdate chooses which End call gets it from
        /// state, so the two must always be set together.
        /// </summary>
        IAsyncResult result;
        /// <summary>
        /// Filled when a Find or QuickFind completes. It stays null until the first search
        /// finishes.
        /// </summary>
        public AvailableNetworkSessionCollection availableSessions;

        /// <summary>
        /// Slot 0 holds the host's gamertag and slot 1 the joiner's, whichever side this machine
        /// is. Null means that gamer has not been seen yet.
        /// </summary>
        public StringBuilder[] gamerTag;

        public NetGame netGame;
        public Thread netGameThread;

        /// <summary>
        /// True only while NetUpdate is running inside ThreadedUpdate, so other code can tell a
        /// poll is in progress.
        /// </summary>
        public bool netUpdateBusy;

        /// <summary>
        /// Both timers are reset to zero when hosting or quick-finding begins.
        /// </summary>
        public float createTimeOut = 0;
        public float timeOut = 0;

        /// <summary>
        /// Used to create a common ground for time in the game.  The host set this at the begining
        /// of a session.
        /// </summary>
        public long sessionStartTime = 0;

        public StringBuilder nullString = new StringBuilder("--");

        public NetSession()
        {
            gamerTag = new StringBuilder[2] { null, null };
            netGame = new NetGame();
        }

        /// <summary>
        /// Resets state first, so a failed dispose still leaves the object idle. A session that is
        /// already null or disposed is left alone.
        /// </summary>
        public void Dispose()
        {
            state = State.None;
            if (session != null && !session.IsDisposed)
            {
                try
                {
                    session.Dispose();
                    // Waits until the session reports it is disposed before dropping the
                    // reference.
                    while (!session.IsDisposed)
                    { }
                    session = null;
                    state = State.None;
                }
                catch (Exception e)
                {
                    // A failure is only reported as a message, and the session reference is kept.
                    Game1.menuMgr.messageMgr.AddMsg(WelnovoText.epicFail, new string[] { 
                        WelnovoText.couldNotDisposeNetworkSession, 
                        e.ToString().ToLower() }
                        );
                }
            }
        }

        public bool IsActive()
        {
            // True only for the two live states. Pending operations do not count.
            if (state == State.Hosting | state == State.Client)
            {
                return true;
            }

            return false;
        }

        public bool IsClient()
        {
            if (state == State.Client)
            {
                return true;
            }

            return false;
        }

        public bool IsHost()
        {
            if (state == State.Hosting)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Drops any old session and clears both tags, then asks for a session that holds at most
        /// two gamers. Only the main player's signed-in profile is included.
        /// </summary>
        public void Host()
        {
            Dispose();
            // Reset gamer tag data.
            gamerTag[0] = null;
            gamerTag[1] = null;
            NetworkSessionProperties sessionProperties = new NetworkSessionProperties();
            List<SignedInGamer> localGamers = new List<SignedInGamer>();

            localGamers.Add(GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[0]));              

            // The arguments are maximum gamers 2 and private slots 0, so either slot is open to
            // matchmaking.
            result = NetworkSession.BeginCreate(NetworkSessionType.PlayerMatch, (IEnumerable<SignedInGamer>)localGamers, 2, 0, sessionProperties, null, null);
            state = State.Creating;
            createTimeOut = 0;
        }

        public void HostPrivate()
        {
            Dispose();
            // Reset gamer tag data.
            gamerTag[0] = null;
            gamerTag[1] = null;
            List<SignedInGamer> localGamers = new List<SignedInGamer>();
            localGamers.Add(GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[0]));

            NetworkSessionProperties sessionProperties = new NetworkSessionProperties();
            // One private slot reserves one of the two places for an invited gamer.
            result = NetworkSession.BeginCreate(NetworkSessionType.PlayerMatch, (IEnumerable<SignedInGamer>)localGamers, 2, 1, sessionProperties, null, null);
            state = State.Creating;
            createTimeOut = 0;
        }

        public void Find()
        {
            Dispose();
            List<SignedInGamer> localGamers = new List<SignedInGamer>();
            localGamers.Add(GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[0]));

            NetworkSessionProperties searchProperties = new NetworkSessionProperties();
            // Only starts the search. The results arrive in availableSessions when NetUpdate sees
            // the call complete.
            result = NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, (IEnumerable<SignedInGamer>)localGamers, searchProperties, null, null);
            state = State.Finding;
        }

        public void QuickFind()
        {
            // Same search as Find, but NetUpdate falls back to hosting when nothing is found.
            timeOut = 0;
            Dispose();
            NetworkSessionProperties searchProperties = new NetworkSessionProperties();
            List<SignedInGamer> localGamers = new List<SignedInGamer>();

            localGamers.Add(GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[0]));
            result = NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, (IEnumerable<SignedInGamer>)localGamers, searchProperties, null, null);
            state = State.QuickFinding;
        }

        /// <summary>
        /// False both before any search has finished and when a search found nothing.
        /// </summary>
        public bool GetSessionsAvailable()
        {
            if (availableSessions != null && availableSessions.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does not dispose an existing session before joining, unlike the host and find paths.
        /// </summary>
        public void Join(AvailableNetworkSession session)
        {
            result = NetworkSession.BeginJoin(session, null, null);                      
            state = State.Joining;
        }

        /// <summary>
        /// Polls roughly every 20 ms until the game signals exit. The 20 ms sleep caps this at
        /// about 50 polls a second.
        /// </summary>
        public void ThreadedUpdate()
        {
            while (!Game1.mustExit)
            {
                netUpdateBusy = true;
                NetUpdate();
                netUpdateBusy = false;
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Returns a new builder with the first remote gamer's tag, or an empty one when there is
        /// no session or no remote gamer.
        /// </summary>
        internal StringBuilder GetRemoteGamerName()
        {
            if (session != null && session.RemoteGamers.Count > 0)
            {
                return new StringBuilder(session.RemoteGamers[0].Gamertag);
            }
            return new StringBuilder("");            
        }

        internal StringBuilder GetLocalGamerName()
        {
            if (session != null && session.LocalGamers.Count > 0)
            {
                return new StringBuilder(session.LocalGamers[0].Gamertag);
            }
            return new StringBuilder("");            
        }     

        /// <summary>
        /// Runs one tick of the session pump, then advances the state machine. Any exception is
        /// written out and swallowed, so a failing tick does not end the polling loop.
        /// </summary>
        private void NetUpdate()
        {
            try
            {
                if (session != null)
                {
                    // The session's own update runs under a lock on the session object. If it was
                    // disposed elsewhere, the reference is cleared instead.
                    lock (session)
                    {
                        if (session.IsDisposed)
                        {
                            session = null;
                        }
                        else
                        {
                            session.Update();
                        }
                    }
                }

                // Each pending state does nothing until its call reports completion, so the same
                // state is checked again on later ticks.
                switch (state)
                {
                    case State.Creating:
                        {
                            if (result.IsCompleted)
                            {
                                // The host subscribes to GamerLeft, because it cares about the
                                // joiner leaving. The host does not subscribe to SessionEnded.
                                session = NetworkSession.EndCreate(result);
                                SetSimulatedLoss();
                                session.GamerLeft += session_GamerLeft;
                                session.GameStarted += session_GameStarted;
                                state = State.Hosting;

                                // Reset gamer tag data.
                                gamerTag[0] = null;
                                // Tags are cleared again so the Hosting case fills them from the
                                // new session.
                                gamerTag[1] = null;
                            }
                            break;
                        }
                    case State.Finding:
                        {
                            if (result.IsCompleted)
                            {
                                // Moving to None signals that the search is over. Callers then
                                // read availableSessions through GetSessionsAvailable.
                                availableSessions = NetworkSession.EndFind(result);
                                state = State.None;
                            }
                            break;
                        }
                    case State.QuickFinding:
                        {
                            if (result.IsCompleted)
                            {
                                availableSessions = NetworkSession.EndFind(result);
                                // With zero results, Host() disposes, starts a create and moves
                                // the state to Creating. A quick match with nobody waiting
                                // therefore becomes a hosted game.
                                if (availableSessions.Count > 0)
                                {
                                    state = State.None;
                                }
                                else
                                {
                                    Host();
                                } 
                            }
                            break;
                        }
                    case State.Joining:
                        {
                            if (result.IsCompleted)
                            {
                                try
                                {
                                    // A client subscribes to SessionEnded rather than GamerLeft,
                                    // since losing the host ends its session.
                                    session = NetworkSession.EndJoin(result);
                                    SetSimulatedLoss();
                                    session.SessionEnded += session_SessionEnded;
                                    session.GameStarted += session_GameStarted;
                                    state = State.Client;

                                    // Reset gamer tag data.
                                    gamerTag[0] = null;
                                    gamerTag[1] = null;
                                    // Copy player settings over.
                                    Game1.gamePlayerMgr.CopyPlayer(0, 1);
                                }
                                catch (Exception)
                                {
                                    // Completing the join throws when the lobby is full or gone.
                                    // The search results are disposed, the user is told, and the
                                    // state returns to idle.
                                    if (availableSessions != null)
                                    {
                                        availableSessions.Dispose();
                                    }

                                    Game1.menuMgr.messageMgr.AddMsg(WelnovoText.joinFail, 
                                        new string[] { WelnovoText.couldNotJoinSession, WelnovoText.lobbyFullOrUnavailable });
                                    state = State.None;
                                }
                            }
                            break;
                        }
                    case State.JoiningInvited:
                        {
                            if (result.IsCompleted)
                            {
                                try
                                {
                                    // Same completion as a normal join, but for an accepted
                                    // invite.
                                    session = NetworkSession.EndJoinInvited(result);
                                    session.SessionEnded += session_SessionEnded;
                                    session.GameStarted += session_GameStarted;
                                    state = State.Client;

                                    // Reset gamer tag data.
                                    gamerTag[0] = null;
                                    gamerTag[1] = null;
                                    // Copy player settings over.
                                    Game1.gamePlayerMgr.CopyPlayer(0, 1);
                                }
                                catch (Exception)
                                {
                                    Game1.menuMgr.messageMgr.AddMsg(WelnovoText.joinFail,
                                     new string[] { WelnovoText.couldNotJoinSession, WelnovoText.lobbyFullOrUnavailable });
                                    state = State.None;
                                }
                            }
                            break;
                        }
                    // Host view: the local gamer fills slot 0 and the remote gamer fills slot 1.
                    // Slot 1 is cleared again when the remote gamer list becomes empty.
                    case State.Hosting:
                        // Find remote gamer.
                        if (gamerTag[1] == null)
                        {
                            // Found remote gamer.
                            if (session.RemoteGamers.Count > 0)
                            {
                                gamerTag[1] = new StringBuilder(session.RemoteGamers[0].Gamertag);
                            }
                        }
                        else
                        {
                            // Remote gamer left.
                            if (session.RemoteGamers.Count == 0)
                            {
                                gamerTag[1] = null;
                            }
                        }
                        // Find local gamer.
                        if (gamerTag[0] == null && session.LocalGamers.Count > 0)
                        {
                            gamerTag[0] = new StringBuilder(session.LocalGamers[0].Gamertag);
                        }

                        // Aww, the host ended the session.
                        if (session.LocalGamers.Count == 0)
                        {
                            // Having no local gamers means the host's own profile left the
                            // session. The session is dropped, save slot 0 is reloaded with errors
                            // ignored, and the main menu is shown.
                            state = State.None;
                            Dispose();
                            try
                            {
                                Game1.storageMgr.storage[0].Read(0);
                            }
                            catch { }
                            
                            Game1.menuMgr.SetLevel(MenuManager.LevelTitle.MainMenu);
                            Game1.menuMgr.messageMgr.AddMsg(WelnovoText.gameEnded
                                , new string[] {   
                                WelnovoText.disconnectedFromXboxLive, "",
                                WelnovoText.returningToMain1,
                                WelnovoText.returningToMain2}, true, true
                                );
                        }

                        break;
                    // Client view: the remote host fills slot 0 and the local gamer fills slot 1,
                    // the mirror of the Hosting case, so the slots mean the same on both machines.
                    case State.Client:
                        // Find remote gamer.
                        if (gamerTag[0] == null)
                        {
                            // Found remote gamer.
                            if (session.RemoteGamers.Count > 0)
                            {
                                gamerTag[0] = new StringBuilder(session.RemoteGamers[0].Gamertag);
                            }
                        }
                        else
                        {
                            // Remote gamer left.
                            if (session.RemoteGamers.Count == 0)
                            {
                                gamerTag[0] = null;
                            }
                        }
                        // Find local gamer.
                        if (gamerTag[1] == null && session.LocalGamers.Count > 0)
                        {
                            gamerTag[1] = new StringBuilder(session.LocalGamers[0].Gamertag);
                        }

                        // Connection was lost maybe?
                        if (session.AllGamers.Count < 2)
                        {
                            // Fewer than two gamers means the pair is broken. The session is
                            // dropped and save slot 0 is reloaded, with no error guard here.
                            state = State.None;
                            Dispose();
                            Game1.storageMgr.storage[0].Read(0);
                        }

                        break;
                }
            }
            catch (Exception e)
            {
                Printf.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Returns whole seconds since sessionStartTime. The float result is clamped to
        /// int.MaxValue before the cast so it cannot overflow.
        /// </summary>
        public int GetTimeDif()
        {
            // 10 million ticks == 1 second in microsoft's world
            long thisTimeTicks = DateTime.UtcNow.Ticks - sessionStartTime;
            // Example: 25,000,000 ticks gives 2.5 seconds, which the cast truncates to 2. If
            // sessionStartTime is still 0, the difference is the whole UtcNow tick count, about
            // 6.3e10 seconds, so the clamp applies.
            float thisTime = thisTimeTicks / 10000000f;
            if (thisTime > int.MaxValue)
            {
                thisTime = int.MaxValue;
            }
            return (int)thisTime;
        }

        private void SetSimulatedLoss()
        {
        }

        /// <summary>
        /// NetUpdate runs first, so a session that went live or was torn down this call is already
        /// reflected before netGame is updated.
        /// </summary>
        public void Update()
        {
            NetUpdate();
            if (IsHost() | IsClient())
            {
                netGame.Update(session);
            }
        }

        #region Event Handling Code

        // Event handler for the local player choosing to start the game.
        void session_GameStarted(object sender, GameStartedEventArgs e)
        {
            // store the start time...
            sessionStartTime = DateTime.UtcNow.Ticks;
        }

        // Event handler for some player leaving the session.
        void session_GamerLeft(object sender, GamerLeftEventArgs e)
        {
            // Any solo guitar playback is stopped before the menus change.
            EndGuitarAndStuff();

            // While the host sits in its lobby, a leaving gamer needs no message or menu change.
            // The Hosting poll clears the tag instead.
            if ((int)GameState.state == (int)GameState.State.Menu)
            {
                if (Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostLobby].active)
                {
                    return;
                }
            }

            // With no session or no gamers left, the whole session is treated as gone and the main
            // menu is shown. Otherwise the host goes back to its lobby.
            bool cancelSesh = false;
            if (session == null)
            {
                cancelSesh = true;
            }
            else if (session.AllGamers.Count == 0)
            {
                cancelSesh = true;
            }

            if (cancelSesh)
            {
                Game1.menuMgr.messageMgr.AddMsg(WelnovoText.gameEnded,
                    new string[] {   
                                WelnovoText.disconnectedFromXboxLive, "",
                                WelnovoText.returningToMain1, 
                                WelnovoText.returningToMain2}, true, false
                    );
            }
            else
            {
                Game1.menuMgr.messageMgr.AddMsg(WelnovoText.disconnectedFromGame,
                    new string[] { WelnovoText.returningYouToLobby }, true, false, 1);
            }

            // Both branches reset the scene and start an "in" transition from frame 1. Leaving
            // gameplay also switches GameState back to Menu.
            if ((int)GameState.state == (int)GameState.State.Menu)
            {
                if (Game1.menuMgr.pauseMode)
                {
                    Game1.menuMgr.pauseMode = false;
                }

                Game1.menuMgr.ResetScene(1);
                if (cancelSesh)
                {
                    Game1.menuMgr.SetLevel(MenuManager.LevelTitle.MainMenu);
                }
                else
                {
                    Game1.menuMgr.SetLevel(MenuManager.LevelTitle.HostLobby);
                }
                Game1.menuMgr.transMode = MenuManager.TransitionMode.In;
                Game1.menuMgr.transFrame = 1f;
            }
            else
            {
                GameState.state = GameState.State.Menu;

                Game1.menuMgr.ResetScene(1);
                Game1.menuMgr.pauseMode = false;

                if (cancelSesh)
                {
                    Game1.menuMgr.SetLevel(MenuManager.LevelTitle.MainMenu);
                }
                else
                {
                    Game1.menuMgr.SetLevel(MenuManager.LevelTitle.HostLobby);
                }
                Game1.menuMgr.transMode = MenuManager.TransitionMode.In;
                Game1.menuMgr.transFrame = 1f;
            }

            // if the session is still active, end the game
            // so we go back to the init state
            if (session != null && session.SessionState == NetworkSessionState.Playing)
            {
                // A session still in the playing state is returned to its lobby state, so a new
                // game can start without recreating it.
                session.EndGame();
            }
        }

        /// <summary>
        /// Only acts when the solo manager is active.
        /// </summary>
        private void EndGuitarAndStuff()
        {
            if (Game1.soloMgr.active)
            {
                Game1.soloMgr.guitarMgr.Stop();
            }

        }

        // Event handler for the session ending. the session is toast
        void session_SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            EndGuitarAndStuff();

            if ((int)GameState.state == (int)GameState.State.Menu)
            {
                // A client waiting in the host lobby screen just returns to the multiplayer type
                // menu, with no message.
                if (Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostLobby].active)
                {
                    Game1.menuMgr.SetLevel(MenuManager.LevelTitle.MultiplayerType);
                    return;
                }
            }

            SignedInGamer singedInGamer = GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[0]);

            if (singedInGamer != null)
            {
                bool singedIn = singedInGamer.IsSignedInToLive;
            }

            // The host ending the session gets its own wording. Every other reason is reported as
            // a lost remote connection.
            switch (e.EndReason)
            {
                case NetworkSessionEndReason.HostEndedSession:
                    Game1.menuMgr.messageMgr.AddMsg(WelnovoText.gameEnded,
                        new string[] {   
                                WelnovoText.hostLeft1, WelnovoText.hostLeft2, "", 
                                WelnovoText.returningToMultiplayer1, 
                                WelnovoText.returningToMultiplayer2}, true, true, 1
                        );
                    break;
                default:
                    Game1.menuMgr.messageMgr.AddMsg(WelnovoText.gameEnded,
                        new string[] {
                            WelnovoText.remoteConnectionLost1, WelnovoText.remoteConnectionLost2, "", 
                            WelnovoText.returningToMultiplayer1, 
                            WelnovoText.returningToMultiplayer2}, true, true, 1
                        );
                    break;
            }

            // From a menu, the scene is reset only if the game was paused. From gameplay, the
            // state is forced to Menu and the scene is always reset.
            if ((int)GameState.state == (int)GameState.State.Menu)
            {
                if (Game1.menuMgr.pauseMode)
                {
                    Game1.menuMgr.pauseMode = false;
                    Game1.menuMgr.ResetScene(1);
                }

                Game1.menuMgr.SetLevel(MenuManager.LevelTitle.MultiplayerType);
                Game1.menuMgr.transMode = MenuManager.TransitionMode.In;
                Game1.menuMgr.transFrame = 1f;
            }
            else
            {
                GameState.state = GameState.State.Menu;

                Game1.menuMgr.ResetScene(1);
                Game1.menuMgr.pauseMode = false;

                Game1.menuMgr.SetLevel(MenuManager.LevelTitle.MultiplayerType);
                Game1.menuMgr.transMode = MenuManager.TransitionMode.In;
                Game1.menuMgr.transFrame = 1f;
            }
        }

        #endregion

        #region Private helper methods

        // If both players in a networked session are signed in and ready to go
        internal bool IsReadyToLaunch()
        {
            // True only when hosting with exactly two gamers in the session.
            if (state == State.Hosting && session != null
                && session.AllGamers.Count == 2)
            {
                return true;
            }
            return false;
        }

        internal void JoinInvite(InviteAcceptedEventArgs inviteArgs)
        {
            try
            {
                // Any current session is disposed and waited on, but the reference and state are
                // not cleared here.
                if (session != null && !session.IsDisposed)
                {
                    session.Dispose();
                    while (!session.IsDisposed)
                    { }
                }
                
                List<SignedInGamer> localGamers = new List<SignedInGamer>();
                localGamers.Add(inviteArgs.Gamer);
                // Joins with the gamer who accepted the invite, not the main player. NetUpdate
                // finishes the join under JoiningInvited, and pending messages are cleared.
                result = NetworkSession.BeginJoinInvited(localGamers, null, null);
                state = State.JoiningInvited;
                Game1.menuMgr.messageMgr.Kill();
            }
            catch (Exception) 
            {
                Game1.menuMgr.messageMgr.AddMsg(WelnovoText.joinFail, new string[] { WelnovoText.couldNotJoinSession, WelnovoText.lobbyFullOrUnavailable }, true, false);
            }
        }
        #endregion



    }
}
