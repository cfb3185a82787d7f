// Stand-in for XNA's Microsoft.Xna.Framework.Net.AvailableNetworkSession, AvailableNetworkSessionCollection and NetworkSessionProperties (LIVE matchmaking), which MonoGame does not have.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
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

    /// <summary>A session found by NetworkSession.BeginFind (a host listening on this machine), joinable by the gamers that searched.</summary>
    public sealed class AvailableNetworkSession
    {
        internal AvailableNetworkSession(IPEndPoint host, string hostGamertag, List<SignedInGamer> localGamers)
        {
            Host = host;
            LocalGamers = localGamers;
            HostGamertag = hostGamertag;
        }

        /// <summary>Where the host of the session listens.</summary>
        internal IPEndPoint Host { get; }

        internal List<SignedInGamer> LocalGamers { get; }

        /// <summary>
        /// XNA's class also has gamer counts, open slots, QualityOfService and SessionProperties;
        /// this stub has only HostGamertag.
        /// </summary>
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
