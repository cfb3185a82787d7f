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

        /// <summary>The same gamer has the same id in every session object of the session.</summary>
        internal int Id { get; }
    }

    /// <summary>A gamer of this machine in a network session: sends and receives the session's packets.</summary>
    public sealed class LocalNetworkGamer : NetworkGamer
    {
        private readonly Queue<KeyValuePair<byte[], NetworkGamer>> inbox = new Queue<KeyValuePair<byte[], NetworkGamer>>();

        internal LocalNetworkGamer(NetworkSession session, int id, SignedInGamer signedInGamer) : base(session, id, signedInGamer.Gamertag)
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
        /// Within this machine every packet arrives, in order, whatever the options.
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
            Session.Deliver(this, recipient, packet);
        }

        /// <summary>Takes the oldest packet received into the reader; answers its size in bytes and who sent it.</summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            KeyValuePair<byte[], NetworkGamer> packet;
            lock (NetworkSession.Sync)
            {
                if (inbox.Count == 0)
                {
                    throw new InvalidOperationException("No data is available; check IsDataAvailable first.");
                }
                packet = inbox.Dequeue();
            }
            data.Fill(packet.Key);
            sender = packet.Value;
            return packet.Key.Length;
        }

        /// <summary>Called under NetworkSession.Sync.</summary>
        internal void Receive(byte[] packet, NetworkGamer sender)
        {
            inbox.Enqueue(new KeyValuePair<byte[], NetworkGamer>(packet, sender));
        }
    }
}
