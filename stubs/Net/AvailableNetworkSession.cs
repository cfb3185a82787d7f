// Stand-in for XNA's Microsoft.Xna.Framework.Net.AvailableNetworkSession, AvailableNetworkSessionCollection and NetworkSessionProperties (LIVE matchmaking), which MonoGame does not have.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// The matchmaking values of a session. The game sets none, so it holds none, and every session
    /// matches every search.
    /// </summary>
    public class NetworkSessionProperties
    {
    }

    /// <summary>A session found by NetworkSession.BeginFind, joinable by the gamers that searched.</summary>
    public sealed class AvailableNetworkSession
    {
        internal AvailableNetworkSession(SessionHub hub, List<SignedInGamer> localGamers)
        {
            Hub = hub;
            LocalGamers = localGamers;
            HostGamertag = hub.HostGamertag;
        }

        internal SessionHub Hub { get; }

        internal List<SignedInGamer> LocalGamers { get; }

        public string HostGamertag { get; }
    }

    public sealed class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        private readonly List<AvailableNetworkSession> sessions;

        internal AvailableNetworkSessionCollection(List<AvailableNetworkSession> sessions) : base(sessions)
        {
            this.sessions = sessions;
        }

        /// <summary>Lets go of the sessions found: the collection is empty afterwards.</summary>
        public void Dispose()
        {
            sessions.Clear();
        }
    }
}
