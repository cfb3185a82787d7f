// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.SignedInGamer (LIVE sign-in, presence, privileges, friends, achievements), which MonoGame does not have.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The local profile signed in on this machine. It is signed in to the stand-in services (local
    /// sessions, leaderboards and achievements kept in files), so IsSignedInToLive is true and online
    /// sessions are allowed; it has no LIVE party and no friends list.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        private static EventHandler<SignedInEventArgs> signedIn;
        private static EventHandler<SignedOutEventArgs> signedOut;

        internal SignedInGamer(string gamertag, PlayerIndex playerIndex) : base(gamertag)
        {
            PlayerIndex = playerIndex;
            IsSignedInToLive = true;
            IsGuest = false;
            PartySize = 0;
            Privileges = new GamerPrivileges(true);
            Presence = new GamerPresence();
        }

        public PlayerIndex PlayerIndex { get; }

        public bool IsSignedInToLive { get; }

        public bool IsGuest { get; }

        /// <summary>Members of the LIVE party this gamer is in: none, there are no parties on this machine.</summary>
        public int PartySize { get; }

        public GamerPrivileges Privileges { get; }

        public GamerPresence Presence { get; }

        /// <summary>
        /// Raised for each profile that signs in. A handler added after the profile signed in (the game
        /// subscribes once loading is done) is told at once about the profiles already signed in.
        /// </summary>
        public static event EventHandler<SignedInEventArgs> SignedIn
        {
            add
            {
                lock (typeof(SignedInGamer))
                {
                    signedIn += value;
                }
                if (value != null)
                {
                    foreach (SignedInGamer gamer in SignedInSnapshot())
                    {
                        value(null, new SignedInEventArgs(gamer));
                    }
                }
            }
            remove
            {
                lock (typeof(SignedInGamer))
                {
                    signedIn -= value;
                }
            }
        }

        /// <summary>Raised when a profile signs out; the local profile stays signed in while the game runs.</summary>
        public static event EventHandler<SignedOutEventArgs> SignedOut
        {
            add
            {
                lock (typeof(SignedInGamer))
                {
                    signedOut += value;
                }
            }
            remove
            {
                lock (typeof(SignedInGamer))
                {
                    signedOut -= value;
                }
            }
        }

        /// <summary>The friends of this profile: none are known on this machine.</summary>
        public FriendCollection GetFriends()
        {
            return new FriendCollection(new List<FriendGamer>());
        }

        /// <summary>Awards the achievement with this key to this gamer; it is kept with the gamer's earned achievements.</summary>
        public void AwardAchievement(string achievementKey)
        {
            AchievementStore.Award(Gamertag, achievementKey);
        }

        public IAsyncResult BeginAwardAchievement(string achievementKey, AsyncCallback callback, object state)
        {
            return CompletedOperation.Run(delegate
            {
                AwardAchievement(achievementKey);
                return null;
            }, callback, state);
        }

        public void EndAwardAchievement(IAsyncResult result)
        {
            CompletedOperation.End<object>(result);
        }

        /// <summary>Reads back the achievements this gamer has earned.</summary>
        public IAsyncResult BeginGetAchievements(AsyncCallback callback, object state)
        {
            return CompletedOperation.Run(delegate
            {
                return AchievementStore.Earned(Gamertag);
            }, callback, state);
        }

        public AchievementCollection EndGetAchievements(IAsyncResult result)
        {
            return CompletedOperation.End<AchievementCollection>(result);
        }
    }

    public sealed class GamerPrivileges
    {
        internal GamerPrivileges(bool allowOnlineSessions)
        {
            AllowOnlineSessions = allowOnlineSessions;
        }

        public bool AllowOnlineSessions { get; }
    }

    /// <summary>What the gamer is doing, as the game last described it; shown on the gamer card.</summary>
    public sealed class GamerPresence
    {
        private string mode = "";

        internal GamerPresence()
        {
        }

        /// <summary>FNA's call: sets the presence to a free text.</summary>
        public void SetPresenceModeStringEXT(string presence)
        {
            lock (this)
            {
                mode = presence ?? "";
            }
        }

        internal string Mode
        {
            get
            {
                lock (this)
                {
                    return mode;
                }
            }
        }
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; }
    }
}
