// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.FriendGamer and FriendCollection (LIVE friends lists), which MonoGame does not have.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>A gamer on a friends list, with the state of a pending friend request.</summary>
    public sealed class FriendGamer : Gamer
    {
        internal FriendGamer(string gamertag, bool requestReceivedFrom, bool requestSentTo) : base(gamertag)
        {
            FriendRequestReceivedFrom = requestReceivedFrom;
            FriendRequestSentTo = requestSentTo;
        }

        public bool FriendRequestReceivedFrom { get; }

        public bool FriendRequestSentTo { get; }
    }

    public sealed class FriendCollection : ReadOnlyCollection<FriendGamer>
    {
        internal FriendCollection(IList<FriendGamer> friends) : base(friends)
        {
        }
    }
}
