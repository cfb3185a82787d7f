// Stand-in for XNA's Microsoft.Xna.Framework.Net.NetworkGamer and LocalNetworkGamer (gamers in a LIVE session), which MonoGame does not have.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>A gamer in a network session, as one session object sees it.</summary>
    public class NetworkGamer : Gamer
    {
        internal NetworkGamer(NetworkSession session, int id, string gamertag) : base(gamertag)
        {
            Session = session;
            Id = id;
        }

        internal NetworkSession Session { get; }

        /// <summary>The same gamer has the same id in every process of the session (the host hands them out).</summary>
        internal int Id { get; }

        /// <summary>
        /// The name a signed-in profile has in sessions: its gamertag and the id of this process, so that
        /// two copies of the game run by the same user show as two gamers.
        /// </summary>
        internal static string NameOf(SignedInGamer signedInGamer)
        {
            return signedInGamer.Gamertag + " (" + Environment.ProcessId + ")";
        }
    }

    /// <summary>A gamer of this machine in a network session: sends and receives the session's packets.</summary>
    public sealed class LocalNetworkGamer : NetworkGamer
    {
        private readonly Queue<KeyValuePair<byte[], int>> inbox = new Queue<KeyValuePair<byte[], int>>();

        internal LocalNetworkGamer(NetworkSession session, int id, SignedInGamer signedInGamer) : base(session, id, NameOf(signedInGamer))
        {
            SignedInGamer = signedInGamer;
            LeaderboardWriter = new LeaderboardWriter(signedInGamer);
        }

        public SignedInGamer SignedInGamer { get; }

        public LeaderboardWriter LeaderboardWriter { get; }

        public bool IsDataAvailable
        {
            get
            {
                lock (NetworkSession.Sync)
                {
                    return inbox.Count > 0;
                }
            }
        }

        /// <summary>
        /// Sends the packet in the writer to the recipient (to the sender itself too) and empties the writer.
        /// Packets go over the session's TCP connections, so every packet arrives, in order, whatever the options.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            if (recipient == null)
            {
                throw new ArgumentNullException(nameof(recipient));
            }
            byte[] packet = data.TakePacket();
            Session.Deliver(Id, recipient.Id, packet);
        }

        /// <summary>Takes the oldest packet received into the reader; answers its size in bytes and who sent it.</summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            KeyValuePair<byte[], int> packet;
            lock (NetworkSession.Sync)
            {
                if (inbox.Count == 0)
                {
                    throw new InvalidOperationException("No data is available; check IsDataAvailable first.");
                }
                packet = inbox.Dequeue();
            }
            data.Fill(packet.Key);
            sender = Session.FindGamer(packet.Value);
            return packet.Key.Length;
        }

        /// <summary>Called under NetworkSession.Sync, with the id of the gamer that sent the packet.</summary>
        internal void Receive(byte[] packet, int senderId)
        {
            inbox.Enqueue(new KeyValuePair<byte[], int>(packet, senderId));
        }
    }
}
