// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSession (LIVE network sessions), which MonoGame does not have.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public enum NetworkSessionType
    {
        PlayerMatch,
    }

    public enum NetworkSessionState
    {
        Lobby,
        Playing,
        Ended,
    }

    /// <summary>
    /// One session shared by the session objects that created or joined it in this process (each object
    /// is one machine's view: its own gamers are local, the others remote). Guarded by NetworkSession.Sync.
    /// </summary>
    internal sealed class SessionHub
    {
        /// <summary>The sessions that BeginFind can find: created in this process and not ended.</summary>
        internal static readonly List<SessionHub> Open = new List<SessionHub>();

        internal NetworkSessionType Type;
        internal int MaxGamers;
        internal int PrivateGamerSlots;
        internal NetworkSessionState State = NetworkSessionState.Lobby;
        internal readonly List<NetworkSession> Views = new List<NetworkSession>();
        internal NetworkSession HostView;
        internal string HostGamertag;
        internal int NextGamerId;

        internal int GamerCount
        {
            get
            {
                int count = 0;
                foreach (NetworkSession view in Views)
                {
                    count += view.LocalGamers.Count;
                }
                return count;
            }
        }

        /// <summary>Slots that gamers may join by search (private slots are kept for invited gamers).</summary>
        internal int OpenPublicGamerSlots
        {
            get { return MaxGamers - PrivateGamerSlots - GamerCount; }
        }
    }

    /// <summary>
    /// A network session on this machine: Create makes one hosted by the local gamers, BeginFind lists
    /// the sessions created in this process that have room, BeginJoin adds the searching gamers to one.
    /// Packets sent by a LocalNetworkGamer reach the recipient's session object; events are raised by Update.
    /// </summary>
    public sealed class NetworkSession : IDisposable
    {
        internal static readonly object Sync = new object();

        private static EventHandler<InviteAcceptedEventArgs> inviteAccepted;

        private readonly SessionHub hub;
        private readonly List<NetworkGamer> allGamers = new List<NetworkGamer>();
        private readonly List<NetworkGamer> remoteGamers = new List<NetworkGamer>();
        private readonly List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        private readonly Queue<Action> pendingEvents = new Queue<Action>();

        private NetworkSession(SessionHub hub)
        {
            this.hub = hub;
            AllGamers = new GamerCollection<NetworkGamer>(allGamers);
            RemoteGamers = new GamerCollection<NetworkGamer>(remoteGamers);
            LocalGamers = new GamerCollection<LocalNetworkGamer>(localGamers);
        }

        public GamerCollection<NetworkGamer> AllGamers { get; }

        public GamerCollection<NetworkGamer> RemoteGamers { get; }

        public GamerCollection<LocalNetworkGamer> LocalGamers { get; }

        public bool IsDisposed { get; private set; }

        public bool IsHost
        {
            get
            {
                lock (Sync)
                {
                    return hub.HostView == this;
                }
            }
        }

        public NetworkSessionState SessionState
        {
            get
            {
                lock (Sync)
                {
                    return hub.State;
                }
            }
        }

        public event EventHandler<GameStartedEventArgs> GameStarted;

        public event EventHandler<GamerJoinedEventArgs> GamerJoined;

        public event EventHandler<GamerLeftEventArgs> GamerLeft;

        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        /// <summary>Raised when a gamer of this machine accepts a LIVE game invitation; there are none without LIVE.</summary>
        public static event EventHandler<InviteAcceptedEventArgs> InviteAccepted
        {
            add
            {
                lock (Sync)
                {
                    inviteAccepted += value;
                }
            }
            remove
            {
                lock (Sync)
                {
                    inviteAccepted -= value;
                }
            }
        }

        public static NetworkSession Create(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties)
        {
            List<SignedInGamer> gamers = CheckGamers(localGamers);
            if (maxGamers < gamers.Count || maxGamers < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(maxGamers), "The session must have room for its local gamers.");
            }
            if (privateGamerSlots < 0 || privateGamerSlots > maxGamers)
            {
                throw new ArgumentOutOfRangeException(nameof(privateGamerSlots));
            }
            SessionHub hub = new SessionHub();
            hub.Type = sessionType;
            hub.MaxGamers = maxGamers;
            hub.PrivateGamerSlots = privateGamerSlots;
            hub.HostGamertag = gamers[0].Gamertag;
            lock (Sync)
            {
                NetworkSession session = Attach(hub, gamers);
                hub.HostView = session;
                SessionHub.Open.Add(hub);
                return session;
            }
        }

        public static IAsyncResult BeginCreate(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, int maxGamers, int privateGamerSlots, NetworkSessionProperties sessionProperties, AsyncCallback callback, object asyncState)
        {
            return CompletedOperation.Run(delegate
            {
                return Create(sessionType, localGamers, maxGamers, privateGamerSlots, sessionProperties);
            }, callback, asyncState);
        }

        public static NetworkSession EndCreate(IAsyncResult result)
        {
            return CompletedOperation.End<NetworkSession>(result);
        }

        /// <summary>Finds the sessions of this type, still in their lobby, with room for the searching gamers.</summary>
        public static IAsyncResult BeginFind(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, NetworkSessionProperties searchProperties, AsyncCallback callback, object asyncState)
        {
            return CompletedOperation.Run(delegate
            {
                List<SignedInGamer> gamers = CheckGamers(localGamers);
                List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
                lock (Sync)
                {
                    foreach (SessionHub hub in SessionHub.Open)
                    {
                        if (hub.Type == sessionType && hub.State == NetworkSessionState.Lobby && hub.OpenPublicGamerSlots >= gamers.Count)
                        {
                            found.Add(new AvailableNetworkSession(hub, gamers));
                        }
                    }
                }
                return new AvailableNetworkSessionCollection(found);
            }, callback, asyncState);
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            return CompletedOperation.End<AvailableNetworkSessionCollection>(result);
        }

        /// <summary>Adds the gamers that found the session to it.</summary>
        public static IAsyncResult BeginJoin(AvailableNetworkSession availableSession, AsyncCallback callback, object asyncState)
        {
            return CompletedOperation.Run(delegate
            {
                if (availableSession == null)
                {
                    throw new ArgumentNullException(nameof(availableSession));
                }
                lock (Sync)
                {
                    SessionHub hub = availableSession.Hub;
                    if (hub.State == NetworkSessionState.Ended || !SessionHub.Open.Contains(hub))
                    {
                        throw new InvalidOperationException("The session is no longer available.");
                    }
                    if (hub.OpenPublicGamerSlots < availableSession.LocalGamers.Count)
                    {
                        throw new InvalidOperationException("The session is full.");
                    }
                    return Attach(hub, availableSession.LocalGamers);
                }
            }, callback, asyncState);
        }

        public static NetworkSession EndJoin(IAsyncResult result)
        {
            return CompletedOperation.End<NetworkSession>(result);
        }

        /// <summary>Joins the session that the gamers were invited to; without LIVE no invitation is ever accepted.</summary>
        public static IAsyncResult BeginJoinInvited(IEnumerable<SignedInGamer> localGamers, AsyncCallback callback, object asyncState)
        {
            return CompletedOperation.Run(delegate
            {
                CheckGamers(localGamers);
                throw new InvalidOperationException("No game invitation has been accepted on this machine.");
            }, callback, asyncState);
        }

        public static NetworkSession EndJoinInvited(IAsyncResult result)
        {
            return CompletedOperation.End<NetworkSession>(result);
        }

        /// <summary>The host starts the game: every session object goes to Playing and raises GameStarted.</summary>
        public void StartGame()
        {
            lock (Sync)
            {
                CheckHost("start the game");
                if (hub.State != NetworkSessionState.Lobby)
                {
                    throw new InvalidOperationException("The game can only start from the lobby.");
                }
                hub.State = NetworkSessionState.Playing;
                foreach (NetworkSession view in hub.Views)
                {
                    NetworkSession target = view;
                    target.pendingEvents.Enqueue(delegate
                    {
                        EventHandler<GameStartedEventArgs> handler = target.GameStarted;
                        if (handler != null)
                        {
                            handler(target, new GameStartedEventArgs());
                        }
                    });
                }
            }
        }

        /// <summary>The host ends the game: back to the lobby; the gamers' leaderboard writes are kept.</summary>
        public void EndGame()
        {
            lock (Sync)
            {
                CheckHost("end the game");
                if (hub.State != NetworkSessionState.Playing)
                {
                    throw new InvalidOperationException("No game is being played.");
                }
                hub.State = NetworkSessionState.Lobby;
                foreach (NetworkSession view in hub.Views)
                {
                    foreach (LocalNetworkGamer gamer in view.localGamers)
                    {
                        gamer.LeaderboardWriter.Commit();
                    }
                }
            }
        }

        /// <summary>Raises the events of what happened to the session since the last Update.</summary>
        public void Update()
        {
            List<Action> raise;
            lock (Sync)
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(nameof(NetworkSession));
                }
                raise = new List<Action>(pendingEvents);
                pendingEvents.Clear();
            }
            foreach (Action action in raise)
            {
                action();
            }
        }

        /// <summary>
        /// Leaves the session: the gamers' leaderboard writes are kept, the others see them leave; when the
        /// host leaves, the session ends for everyone.
        /// </summary>
        public void Dispose()
        {
            lock (Sync)
            {
                if (IsDisposed)
                {
                    return;
                }
                IsDisposed = true;
                foreach (LocalNetworkGamer gamer in localGamers)
                {
                    gamer.LeaderboardWriter.Commit();
                }
                hub.Views.Remove(this);
                bool hostLeft = hub.HostView == this;
                if (hostLeft)
                {
                    hub.State = NetworkSessionState.Ended;
                    SessionHub.Open.Remove(hub);
                }
                foreach (NetworkSession view in hub.Views)
                {
                    foreach (LocalNetworkGamer gamer in localGamers)
                    {
                        view.RemoveGamer(gamer.Id);
                    }
                    if (hostLeft)
                    {
                        NetworkSession target = view;
                        target.pendingEvents.Enqueue(delegate
                        {
                            EventHandler<NetworkSessionEndedEventArgs> handler = target.SessionEnded;
                            if (handler != null)
                            {
                                handler(target, new NetworkSessionEndedEventArgs(NetworkSessionEndReason.HostEndedSession));
                            }
                        });
                    }
                }
            }
        }

        /// <summary>Puts the packet in the inbox of the recipient's own session object, from the sender as that object sees it.</summary>
        internal void Deliver(LocalNetworkGamer from, NetworkGamer recipient, byte[] packet)
        {
            lock (Sync)
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(nameof(NetworkSession));
                }
                foreach (NetworkSession view in hub.Views)
                {
                    foreach (LocalNetworkGamer gamer in view.localGamers)
                    {
                        if (gamer.Id == recipient.Id)
                        {
                            gamer.Receive(packet, view.FindGamer(from.Id));
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>Makes the session object of these gamers in the hub; the others learn of them by GamerJoined. Under Sync.</summary>
        private static NetworkSession Attach(SessionHub hub, List<SignedInGamer> gamers)
        {
            NetworkSession session = new NetworkSession(hub);
            foreach (NetworkSession view in hub.Views)
            {
                foreach (LocalNetworkGamer gamer in view.localGamers)
                {
                    session.AddGamer(new NetworkGamer(session, gamer.Id, gamer.Gamertag));
                }
            }
            foreach (SignedInGamer signedIn in gamers)
            {
                int id = hub.NextGamerId++;
                session.AddGamer(new LocalNetworkGamer(session, id, signedIn));
                foreach (NetworkSession view in hub.Views)
                {
                    view.AddGamer(new NetworkGamer(view, id, signedIn.Gamertag));
                }
            }
            hub.Views.Add(session);
            return session;
        }

        private void AddGamer(NetworkGamer gamer)
        {
            allGamers.Add(gamer);
            LocalNetworkGamer local = gamer as LocalNetworkGamer;
            if (local != null)
            {
                localGamers.Add(local);
            }
            else
            {
                remoteGamers.Add(gamer);
            }
            pendingEvents.Enqueue(delegate
            {
                EventHandler<GamerJoinedEventArgs> handler = GamerJoined;
                if (handler != null)
                {
                    handler(this, new GamerJoinedEventArgs(gamer));
                }
            });
        }

        private void RemoveGamer(int id)
        {
            NetworkGamer gamer = FindGamer(id);
            if (gamer == null)
            {
                return;
            }
            allGamers.Remove(gamer);
            remoteGamers.Remove(gamer);
            pendingEvents.Enqueue(delegate
            {
                EventHandler<GamerLeftEventArgs> handler = GamerLeft;
                if (handler != null)
                {
                    handler(this, new GamerLeftEventArgs(gamer));
                }
            });
        }

        private NetworkGamer FindGamer(int id)
        {
            foreach (NetworkGamer gamer in allGamers)
            {
                if (gamer.Id == id)
                {
                    return gamer;
                }
            }
            return null;
        }

        private void CheckHost(string what)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(NetworkSession));
            }
            if (hub.HostView != this)
            {
                throw new InvalidOperationException("Only the host can " + what + ".");
            }
        }

        private static List<SignedInGamer> CheckGamers(IEnumerable<SignedInGamer> localGamers)
        {
            if (localGamers == null)
            {
                throw new ArgumentNullException(nameof(localGamers));
            }
            List<SignedInGamer> gamers = new List<SignedInGamer>();
            foreach (SignedInGamer gamer in localGamers)
            {
                if (gamer == null)
                {
                    throw new ArgumentException("A local gamer is not signed in.", nameof(localGamers));
                }
                gamers.Add(gamer);
            }
            if (gamers.Count == 0)
            {
                throw new ArgumentException("A session needs at least one local gamer.", nameof(localGamers));
            }
            return gamers;
        }
    }
}
