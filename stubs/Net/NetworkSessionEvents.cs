// Stand-in for XNA's Microsoft.Xna.Framework.Net event arguments (GameStarted, GamerJoined, GamerLeft, SessionEnded, InviteAccepted), which MonoGame does not have.
using System;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// Only HostEndedSession is defined in this stub, whereas XNA's NetworkSessionEndReason also
    /// has ClientSignedOut, RemovedByHost and Disconnected.
    /// </summary>
    public enum NetworkSessionEndReason
    {
        HostEndedSession,
    }

    public class GameStartedEventArgs : EventArgs
    {
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        public GamerJoinedEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        public GamerLeftEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; }
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
        public NetworkSessionEndedEventArgs(NetworkSessionEndReason endReason)
        {
            EndReason = endReason;
        }

        public NetworkSessionEndReason EndReason { get; }
    }

    public class InviteAcceptedEventArgs : EventArgs
    {
        public InviteAcceptedEventArgs(SignedInGamer gamer, bool isCurrentSession)
        {
            Gamer = gamer;
            IsCurrentSession = isCurrentSession;
        }

        public SignedInGamer Gamer { get; }

        public bool IsCurrentSession { get; }
    }
}
