using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using IxdaRo;
using IxdaRo.menu;
using IxdaRo.menu.levels;
using IxdaRo.netplay;
using Xunit;

// Every session open on this machine answers a search, so the tests of this assembly run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VampireSmile.Tests
{
    public class NetTests
    {
        [Fact]
        public void QuickMatchFindsAndJoinsACustomMatchWhoseCoopCampaignStartReachesIt()
        {
            // Ports of this test run, away from games and other test runs on this machine.
            Environment.SetEnvironmentVariable("XNA_NET_PORT", (20000 + Environment.ProcessId % 1000 * 8).ToString());
            LevelFeatureTests.NewLevel(0);
            GameState.state = GameState.State.Menu;
            Game1.menuMgr = NewMenus();

            // Two games, each with its own NetSession: one hosts as CustomMatch's "create public match" does, the other
            // finds as XBLA's "quick match" does and joins the first it found as QuickSearching does.
            NetSession host = new NetSession();
            NetSession client = new NetSession();
            Game1.netSession = host;
            host.Host();
            // Searching only starts once the host's session is up.
            Frames(delegate { return host.IsHost(); }, host);
            Game1.netSession = client;
            client.QuickFind();
            // The client must have finished its search (state back to None) and found at least one
            // session before joining.
            Frames(delegate { return client.state == NetSession.State.None && client.GetSessionsAvailable(); }, client);
            client.Join(client.availableSessions[0]);
            // The join holds only when both sides agree: the client sees itself as client and the
            // host has filled the second gamer tag.
            Frames(delegate { return client.IsClient() && host.gamerTag[1] != null; }, host, client);

            // The host clicks co-op campaign level 3; the client's menus, its own, go there.
            Game1.netSession = host;
            CoopCampaign coopCampaign = new CoopCampaign();
            // Index 2 is level 3, the value the client must receive as transGoalLevel.
            coopCampaign.selected = 2;
            coopCampaign.Click();
            // The click ran on the host's menus, so the client gets fresh ones; a transition goal
            // there can only have come over the network.
            MenuManager clientMenus = NewMenus();
            Game1.menuMgr = clientMenus;
            Frames(delegate { return clientMenus.transGoal == MenuManager.TransitionGoal.CoopCampaign; }, client);
            Assert.Equal(2, clientMenus.transGoalLevel);

            client.Dispose();
            host.Dispose();
            // Later tests read Game1.netSession, so it must not be left pointing at a disposed
            // session.
            Game1.netSession = new NetSession();
        }

        // A game's menus with no level open.
        private static MenuManager NewMenus()
        {
            // Skips MenuManager's constructor; only levels is filled, everything else stays at its
            // default.
            MenuManager menus = (MenuManager)RuntimeHelpers.GetUninitializedObject(typeof(MenuManager));
            menus.levels = new Dictionary<int, MenuLevel>();
            return menus;
        }

        // Each game's frame, as Game1.Update runs it with that game's Game1.netSession, until the condition holds (at most 5 s).
        private static void Frames(Func<bool> done, params NetSession[] games)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(10);
                foreach (NetSession game in games)
                {
                    // Code under test reads the global Game1.netSession, so it must be that game's
                    // before its Update.
                    Game1.netSession = game;
                    game.Update();
                }
            }
            // Checked again after the loop so that a timeout fails the test.
            Assert.True(done());
        }
    }
}
