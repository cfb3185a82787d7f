// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkSession (LIVE network sessions), which MonoGame does not have.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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
    /// Where sessions are hosted and looked for: the address XNA_NET_ADDRESS (default 127.0.0.1) and the
    /// ports XNA_NET_PORT (default 28600) to XNA_NET_PORT + 7. A host listens on the first free one of
    /// these ports; a search asks each of them. Read at each Create and Find.
    /// </summary>
    internal static class SessionPorts
    {
        internal const int Count = 8;

        internal static IPAddress Address
        {
            get { return IPAddress.Parse(Environment.GetEnvironmentVariable("XNA_NET_ADDRESS") ?? "127.0.0.1"); }
        }

        internal static int First
        {
            get { return int.Parse(Environment.GetEnvironmentVariable("XNA_NET_PORT") ?? "28600"); }
        }
    }

    /// <summary>
    /// One TCP connection of a session between the host and another process. Each message is a kind byte
    /// and its fields (BinaryWriter encoding). Writes are made under NetworkSession.Sync.
    /// </summary>
    internal sealed class Link
    {
        /// <summary>Searcher to host; the host answers type, state, open public slots, host gamertag, and closes.</summary>
        internal const byte Find = 1;
        /// <summary>Joiner to host: its gamertags; the host answers accepted, then state and every gamer (id, gamertag), the joiner's last.</summary>
        internal const byte Join = 2;
        /// <summary>Host to the others: a gamer joined (id, gamertag).</summary>
        internal const byte Joined = 3;
        /// <summary>Host to the others: a gamer left (id).</summary>
        internal const byte Left = 4;
        /// <summary>Host to the others: the session state.</summary>
        internal const byte State = 5;
        /// <summary>Either way: sender id, recipient id, packet length and bytes. The host passes on what is not for its own gamers.</summary>
        internal const byte Data = 6;

        private readonly TcpClient client;
        internal readonly BinaryReader Reader;
        private readonly BinaryWriter writer;
        private bool closed;

        /// <summary>On the host: the ids of the gamers that joined through this connection.</summary>
        internal readonly List<int> GamerIds = new List<int>();

        internal Link(TcpClient client)
        {
            this.client = client;
            NetworkStream stream = client.GetStream();
            Reader = new BinaryReader(stream);
            writer = new BinaryWriter(new BufferedStream(stream));
        }

        /// <summary>Sends one message. A connection that fails is closed; its reader then sees the other side gone.</summary>
        internal void Send(Action<BinaryWriter> message)
        {
            lock (NetworkSession.Sync)
            {
                if (closed)
                {
                    return;
                }
                try
                {
                    message(writer);
                    writer.Flush();
                }
                catch (IOException)
                {
                    Close();
                }
            }
        }

        internal void Close()
        {
            lock (NetworkSession.Sync)
            {
                closed = true;
                client.Close();
            }
        }
    }

    /// <summary>
    /// A network session between processes of this machine. Create makes one hosted by the local gamers and
    /// listening on a TCP port; BeginFind asks the session ports for hosts still in their lobby with room;
    /// BeginJoin connects to one. The host tells the others of gamers, state and packets; what arrives is
    /// taken in by threads and becomes part of the session at Update, which raises the events.
    /// </summary>
    public sealed class NetworkSession : IDisposable
    {
        internal static readonly object Sync = new object();

        private static EventHandler<InviteAcceptedEventArgs> inviteAccepted;

        private readonly bool isHost;
        private NetworkSessionType type;
        private int maxGamers;
        private int privateGamerSlots;
        private NetworkSessionState state;
        private TcpListener listener;
        /// <summary>On the host: one per joined process; elsewhere: the one to the host.</summary>
        private readonly List<Link> links = new List<Link>();
        /// <summary>On the host: every gamer in the session as they join and leave, ahead of Update.</summary>
        private readonly List<NetworkGamer> members = new List<NetworkGamer>();
        private int nextGamerId;
        private readonly List<NetworkGamer> allGamers = new List<NetworkGamer>();
        private readonly List<NetworkGamer> remoteGamers = new List<NetworkGamer>();
        private readonly List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        private readonly Queue<Action> pending = new Queue<Action>();

        private NetworkSession(bool isHost, NetworkSessionState state)
        {
            this.isHost = isHost;
            this.state = state;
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
            get { return isHost; }
        }

        public NetworkSessionState SessionState
        {
            get
            {
                lock (Sync)
                {
                    return state;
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

        /// <summary>Opens a session hosted by the local gamers: it listens on the first free session port.</summary>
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
            NetworkSession session = new NetworkSession(true, NetworkSessionState.Lobby);
            session.type = sessionType;
            session.maxGamers = maxGamers;
            session.privateGamerSlots = privateGamerSlots;
            foreach (SignedInGamer signedIn in gamers)
            {
                LocalNetworkGamer gamer = new LocalNetworkGamer(session, session.nextGamerId++, signedIn);
                session.members.Add(gamer);
                session.Add(gamer);
                session.pending.Enqueue(delegate { session.Joined(gamer); });
            }
            session.listener = Listen();
            Start(session.Accept);
            return session;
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

        /// <summary>Asks every session port for its session; keeps those of this type, still in their lobby, with room for the searching gamers.</summary>
        public static IAsyncResult BeginFind(NetworkSessionType sessionType, IEnumerable<SignedInGamer> localGamers, NetworkSessionProperties searchProperties, AsyncCallback callback, object asyncState)
        {
            return CompletedOperation.Run(delegate
            {
                List<SignedInGamer> gamers = CheckGamers(localGamers);
                List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
                IPAddress address = SessionPorts.Address;
                int first = SessionPorts.First;
                for (int port = first; port < first + SessionPorts.Count; port++)
                {
                    try
                    {
                        using (TcpClient client = new TcpClient())
                        {
                            client.Connect(address, port);
                            Link link = new Link(client);
                            link.Send(delegate (BinaryWriter w) { w.Write(Link.Find); });
                            NetworkSessionType foundType = (NetworkSessionType)link.Reader.ReadByte();
                            NetworkSessionState foundState = (NetworkSessionState)link.Reader.ReadByte();
                            int openPublicGamerSlots = link.Reader.ReadInt32();
                            string hostGamertag = link.Reader.ReadString();
                            if (foundType == sessionType && foundState == NetworkSessionState.Lobby && openPublicGamerSlots >= gamers.Count)
                            {
                                found.Add(new AvailableNetworkSession(new IPEndPoint(address, port), hostGamertag, gamers));
                            }
                        }
                    }
                    catch (SocketException)
                    {
                        // No session on this port.
                    }
                    catch (IOException)
                    {
                        // The session closed while answering.
                    }
                }
                return new AvailableNetworkSessionCollection(found);
            }, callback, asyncState);
        }

        public static AvailableNetworkSessionCollection EndFind(IAsyncResult result)
        {
            return CompletedOperation.End<AvailableNetworkSessionCollection>(result);
        }

        /// <summary>Connects the gamers that found the session to its host, which adds them if the session still has room in its lobby.</summary>
        public static IAsyncResult BeginJoin(AvailableNetworkSession availableSession, AsyncCallback callback, object asyncState)
        {
            return CompletedOperation.Run(delegate
            {
                if (availableSession == null)
                {
                    throw new ArgumentNullException(nameof(availableSession));
                }
                List<SignedInGamer> gamers = availableSession.LocalGamers;
                TcpClient client = new TcpClient();
                client.Connect(availableSession.Host);
                Link link = new Link(client);
                link.Send(delegate (BinaryWriter w)
                {
                    w.Write(Link.Join);
                    w.Write(gamers.Count);
                    foreach (SignedInGamer gamer in gamers)
                    {
                        w.Write(NetworkGamer.NameOf(gamer));
                    }
                });
                if (!link.Reader.ReadBoolean())
                {
                    link.Close();
                    throw new InvalidOperationException("The session is full or no longer available.");
                }
                NetworkSession session = new NetworkSession(false, (NetworkSessionState)link.Reader.ReadByte());
                int count = link.Reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int id = link.Reader.ReadInt32();
                    string gamertag = link.Reader.ReadString();
                    int local = i - (count - gamers.Count);
                    NetworkGamer gamer = local >= 0 ? new LocalNetworkGamer(session, id, gamers[local]) : new NetworkGamer(session, id, gamertag);
                    session.Add(gamer);
                    session.pending.Enqueue(delegate { session.Joined(gamer); });
                }
                lock (Sync)
                {
                    session.links.Add(link);
                }
                Start(delegate { session.Receive(link); });
                return session;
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

        /// <summary>The host starts the game: the session is Playing; every process raises GameStarted at its next Update.</summary>
        public void StartGame()
        {
            lock (Sync)
            {
                CheckHost("start the game");
                if (state != NetworkSessionState.Lobby)
                {
                    throw new InvalidOperationException("The game can only start from the lobby.");
                }
                ChangeState(NetworkSessionState.Playing);
                pending.Enqueue(RaiseGameStarted);
            }
        }

        /// <summary>The host ends the game: back to the lobby; every process keeps its gamers' leaderboard writes.</summary>
        public void EndGame()
        {
            lock (Sync)
            {
                CheckHost("end the game");
                if (state != NetworkSessionState.Playing)
                {
                    throw new InvalidOperationException("No game is being played.");
                }
                ChangeState(NetworkSessionState.Lobby);
                CommitLeaderboards();
            }
        }

        /// <summary>Takes in what happened to the session since the last Update (gamers, state) and raises its events.</summary>
        public void Update()
        {
            List<Action> run;
            lock (Sync)
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(nameof(NetworkSession));
                }
                run = new List<Action>(pending);
                pending.Clear();
            }
            foreach (Action action in run)
            {
                action();
            }
        }

        /// <summary>
        /// Leaves the session: the gamers' leaderboard writes are kept and the connections close, so the others
        /// see these gamers leave; when the host leaves, the session ends for everyone.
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
                CommitLeaderboards();
                if (listener != null)
                {
                    listener.Stop();
                    state = NetworkSessionState.Ended;
                }
                foreach (Link link in links)
                {
                    link.Close();
                }
                links.Clear();
            }
        }

        /// <summary>Puts the packet in the inbox of the recipient if it is a gamer of this process, or sends it on towards it.</summary>
        internal void Deliver(int senderId, int recipientId, byte[] packet)
        {
            lock (Sync)
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(nameof(NetworkSession));
                }
                foreach (LocalNetworkGamer gamer in localGamers)
                {
                    if (gamer.Id == recipientId)
                    {
                        gamer.Receive(packet, senderId);
                        return;
                    }
                }
                foreach (Link link in links)
                {
                    if (!isHost || link.GamerIds.Contains(recipientId))
                    {
                        link.Send(delegate (BinaryWriter w)
                        {
                            w.Write(Link.Data);
                            w.Write(senderId);
                            w.Write(recipientId);
                            w.Write(packet.Length);
                            w.Write(packet);
                        });
                        return;
                    }
                }
            }
        }

        internal NetworkGamer FindGamer(int id)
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

        private static TcpListener Listen()
        {
            IPAddress address = SessionPorts.Address;
            int first = SessionPorts.First;
            for (int port = first; ; port++)
            {
                TcpListener candidate = new TcpListener(address, port);
                try
                {
                    candidate.Start();
                    return candidate;
                }
                catch (SocketException)
                {
                    if (port == first + SessionPorts.Count - 1)
                    {
                        throw;
                    }
                }
            }
        }

        private static void Start(ThreadStart work)
        {
            Thread thread = new Thread(work);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>The host's listening thread: each connection is served on its own thread.</summary>
        private void Accept()
        {
            try
            {
                while (true)
                {
                    Link link = new Link(listener.AcceptTcpClient());
                    Start(delegate { Serve(link); });
                }
            }
            catch (SocketException)
            {
                // Disposed: the listener stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>On the host: answers a search, or takes in the gamers that join and then reads what they send.</summary>
        private void Serve(Link link)
        {
            List<string> gamertags = new List<string>();
            try
            {
                if (link.Reader.ReadByte() == Link.Find)
                {
                    lock (Sync)
                    {
                        link.Send(delegate (BinaryWriter w)
                        {
                            w.Write((byte)type);
                            w.Write((byte)state);
                            w.Write(maxGamers - privateGamerSlots - members.Count);
                            w.Write(members[0].Gamertag);
                        });
                        link.Close();
                    }
                    return;
                }
                int count = link.Reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    gamertags.Add(link.Reader.ReadString());
                }
            }
            catch (IOException)
            {
                link.Close();
                return;
            }
            lock (Sync)
            {
                if (IsDisposed || state != NetworkSessionState.Lobby || maxGamers - privateGamerSlots - members.Count < gamertags.Count)
                {
                    link.Send(delegate (BinaryWriter w) { w.Write(false); });
                    link.Close();
                    return;
                }
                foreach (string gamertag in gamertags)
                {
                    NetworkGamer gamer = new NetworkGamer(this, nextGamerId++, gamertag);
                    foreach (Link other in links)
                    {
                        other.Send(delegate (BinaryWriter w)
                        {
                            w.Write(Link.Joined);
                            w.Write(gamer.Id);
                            w.Write(gamer.Gamertag);
                        });
                    }
                    members.Add(gamer);
                    link.GamerIds.Add(gamer.Id);
                    pending.Enqueue(delegate { Joined(gamer); });
                }
                link.Send(delegate (BinaryWriter w)
                {
                    w.Write(true);
                    w.Write((byte)state);
                    w.Write(members.Count);
                    foreach (NetworkGamer member in members)
                    {
                        w.Write(member.Id);
                        w.Write(member.Gamertag);
                    }
                });
                links.Add(link);
            }
            Receive(link);
        }

        /// <summary>Reads what comes over the connection until it closes; then its gamers have left.</summary>
        private void Receive(Link link)
        {
            try
            {
                while (true)
                {
                    byte kind = link.Reader.ReadByte();
                    if (kind == Link.Data)
                    {
                        int senderId = link.Reader.ReadInt32();
                        int recipientId = link.Reader.ReadInt32();
                        byte[] packet = link.Reader.ReadBytes(link.Reader.ReadInt32());
                        Deliver(senderId, recipientId, packet);
                    }
                    else if (kind == Link.Joined)
                    {
                        NetworkGamer gamer = new NetworkGamer(this, link.Reader.ReadInt32(), link.Reader.ReadString());
                        lock (Sync)
                        {
                            pending.Enqueue(delegate { Joined(gamer); });
                        }
                    }
                    else if (kind == Link.Left)
                    {
                        int id = link.Reader.ReadInt32();
                        lock (Sync)
                        {
                            pending.Enqueue(delegate { Remove(id); });
                        }
                    }
                    else if (kind == Link.State)
                    {
                        NetworkSessionState newState = (NetworkSessionState)link.Reader.ReadByte();
                        lock (Sync)
                        {
                            pending.Enqueue(delegate { HostChangedState(newState); });
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            lock (Sync)
            {
                link.Close();
                if (IsDisposed)
                {
                    return;
                }
                links.Remove(link);
                if (isHost)
                {
                    foreach (int id in link.GamerIds)
                    {
                        members.RemoveAll(delegate (NetworkGamer m) { return m.Id == id; });
                        foreach (Link other in links)
                        {
                            other.Send(delegate (BinaryWriter w)
                            {
                                w.Write(Link.Left);
                                w.Write(id);
                            });
                        }
                        pending.Enqueue(delegate { Remove(id); });
                    }
                }
                else
                {
                    pending.Enqueue(HostLeft);
                }
            }
        }

        /// <summary>On the host, under Sync: the new state, told to the other processes.</summary>
        private void ChangeState(NetworkSessionState newState)
        {
            state = newState;
            foreach (Link link in links)
            {
                link.Send(delegate (BinaryWriter w)
                {
                    w.Write(Link.State);
                    w.Write((byte)newState);
                });
            }
        }

        /// <summary>At Update, on a joined process: the host started or ended the game.</summary>
        private void HostChangedState(NetworkSessionState newState)
        {
            lock (Sync)
            {
                state = newState;
                if (newState == NetworkSessionState.Lobby)
                {
                    CommitLeaderboards();
                }
            }
            if (newState == NetworkSessionState.Playing)
            {
                RaiseGameStarted();
            }
        }

        /// <summary>At Update, on a joined process: the host's connection closed, so its gamers left and the session ended.</summary>
        private void HostLeft()
        {
            foreach (NetworkGamer gamer in new List<NetworkGamer>(remoteGamers))
            {
                Remove(gamer.Id);
            }
            lock (Sync)
            {
                state = NetworkSessionState.Ended;
            }
            EventHandler<NetworkSessionEndedEventArgs> handler = SessionEnded;
            if (handler != null)
            {
                handler(this, new NetworkSessionEndedEventArgs(NetworkSessionEndReason.HostEndedSession));
            }
        }

        private void RaiseGameStarted()
        {
            EventHandler<GameStartedEventArgs> handler = GameStarted;
            if (handler != null)
            {
                handler(this, new GameStartedEventArgs());
            }
        }

        /// <summary>The gamer is in the session from now.</summary>
        private void Add(NetworkGamer gamer)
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
        }

        /// <summary>At Update: the gamer is in the session; raises GamerJoined.</summary>
        private void Joined(NetworkGamer gamer)
        {
            if (!allGamers.Contains(gamer))
            {
                Add(gamer);
            }
            EventHandler<GamerJoinedEventArgs> handler = GamerJoined;
            if (handler != null)
            {
                handler(this, new GamerJoinedEventArgs(gamer));
            }
        }

        /// <summary>At Update: the gamer has left; raises GamerLeft.</summary>
        private void Remove(int id)
        {
            NetworkGamer gamer = FindGamer(id);
            if (gamer == null)
            {
                return;
            }
            allGamers.Remove(gamer);
            remoteGamers.Remove(gamer);
            EventHandler<GamerLeftEventArgs> handler = GamerLeft;
            if (handler != null)
            {
                handler(this, new GamerLeftEventArgs(gamer));
            }
        }

        private void CommitLeaderboards()
        {
            foreach (LocalNetworkGamer gamer in localGamers)
            {
                gamer.LeaderboardWriter.Commit();
            }
        }

        private void CheckHost(string what)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(nameof(NetworkSession));
            }
            if (!isHost)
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
