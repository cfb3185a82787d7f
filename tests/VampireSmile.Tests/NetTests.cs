using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using IxdaRo.netplay;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;

// Every session open on this machine answers a search, so the tests of this assembly run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VampireSmile.Tests
{
    public class NetTests
    {
        [Fact]
        public void AHostedSessionIsFoundJoinedSentToAndLeft()
        {
            // Ports of this test run, away from games and other test runs on this machine.
            Environment.SetEnvironmentVariable("XNA_NET_PORT", (20000 + Environment.ProcessId % 1000 * 8).ToString());
            List<SignedInGamer> gamers = new List<SignedInGamer> { Gamer.SignedInGamers[0] };
            NetworkSessionProperties properties = new NetworkSessionProperties();
            NetworkSession host = NetworkSession.EndCreate(NetworkSession.BeginCreate(NetworkSessionType.PlayerMatch, gamers, 2, 0, properties, null, null));
            List<string> joined = new List<string>();
            List<string> left = new List<string>();
            host.GamerJoined += delegate (object sender, GamerJoinedEventArgs e) { joined.Add(e.Gamer.Gamertag); };
            host.GamerLeft += delegate (object sender, GamerLeftEventArgs e) { left.Add(e.Gamer.Gamertag); };

            AvailableNetworkSessionCollection found = NetworkSession.EndFind(NetworkSession.BeginFind(NetworkSessionType.PlayerMatch, gamers, properties, null, null));
            Assert.Single(found);
            Assert.Equal(host.LocalGamers[0].Gamertag, found[0].HostGamertag);
            NetworkSession client = NetworkSession.EndJoin(NetworkSession.BeginJoin(found[0], null, null));
            bool started = false;
            client.GameStarted += delegate { started = true; };

            Pump(host, client, delegate { return host.RemoteGamers.Count == 1; });
            Assert.Equal(new[] { host.LocalGamers[0].Gamertag, client.LocalGamers[0].Gamertag }, joined);
            Assert.Equal(2, client.AllGamers.Count);

            PacketWriter writer = new PacketWriter();
            PacketReader reader = new PacketReader();
            NetPacker.WriteByte(writer, NetGame.DATA_PAUSE);
            NetPacker.WriteVec2(writer, new Vector2(12.5f, -3f));
            NetPacker.WriteByte(writer, NetGame.DATA_END);
            client.LocalGamers[0].SendData(writer, SendDataOptions.Reliable, client.RemoteGamers[0]);
            host.StartGame();
            Pump(host, client, delegate { return host.LocalGamers[0].IsDataAvailable && started; });
            NetworkGamer from;
            host.LocalGamers[0].ReceiveData(reader, out from);
            Assert.Equal(client.LocalGamers[0].Gamertag, from.Gamertag);
            Assert.Equal((int)NetGame.DATA_PAUSE, NetPacker.ReadByte(reader));
            Assert.Equal(new Vector2(12.5f, -3f), NetPacker.ReadVec2(reader));
            Assert.Equal((int)NetGame.DATA_END, NetPacker.ReadByte(reader));
            Assert.Equal(NetworkSessionState.Playing, client.SessionState);

            client.Dispose();
            Pump(host, host, delegate { return left.Count == 1; });
            Assert.Equal(client.LocalGamers[0].Gamertag, left[0]);
            Assert.Empty(host.RemoteGamers);
            host.Dispose();
        }

        // Updates both sessions, as each game does every frame, until the condition holds (at most 5 s).
        private static void Pump(NetworkSession a, NetworkSession b, Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(10);
                a.Update();
                b.Update();
            }
            Assert.True(done());
        }
    }
}
