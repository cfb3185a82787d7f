// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.Gamer and GamerCollection (LIVE profiles), which MonoGame does not have.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>A gamer known by gamertag: a signed-in profile, a friend, a leaderboard row or a session member.</summary>
    public class Gamer
    {
        private static readonly List<SignedInGamer> signedIn = new List<SignedInGamer>();
        private static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection(signedIn);

        internal Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        public string Gamertag { get; }

        /// <summary>The profiles signed in on this machine: the one local profile, at PlayerIndex.One.</summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get
            {
                SignInLocalProfile();
                return signedInGamers;
            }
        }

        /// <summary>
        /// Signs in the local profile once, the first time gamer services are touched (GamerServicesComponent
        /// or any read of SignedInGamers). Its gamertag is the user name of this session.
        /// </summary>
        internal static void SignInLocalProfile()
        {
            lock (signedIn)
            {
                if (signedIn.Count == 0)
                {
                    string gamertag = LocalData.Clean(Environment.UserName).Trim();
                    if (gamertag.Length == 0)
                    {
                        gamertag = "Player";
                    }
                    signedIn.Add(new SignedInGamer(gamertag, PlayerIndex.One));
                }
            }
        }

        internal static List<SignedInGamer> SignedInSnapshot()
        {
            SignInLocalProfile();
            lock (signedIn)
            {
                return new List<SignedInGamer>(signedIn);
            }
        }

        /// <summary>The signed-in profile with this gamertag, or null.</summary>
        internal static SignedInGamer FindSignedIn(string gamertag)
        {
            foreach (SignedInGamer gamer in SignedInSnapshot())
            {
                if (gamer.Gamertag == gamertag)
                {
                    return gamer;
                }
            }
            return null;
        }

        internal static SignedInGamer FindSignedIn(PlayerIndex playerIndex)
        {
            foreach (SignedInGamer gamer in SignedInSnapshot())
            {
                if (gamer.PlayerIndex == playerIndex)
                {
                    return gamer;
                }
            }
            return null;
        }
    }

    /// <summary>A read-only, live view of a list of gamers.</summary>
    public class GamerCollection<T> : ReadOnlyCollection<T> where T : Gamer
    {
        internal GamerCollection(IList<T> gamers) : base(gamers)
        {
        }
    }

    public sealed class SignedInGamerCollection : GamerCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(IList<SignedInGamer> gamers) : base(gamers)
        {
        }

        /// <summary>The gamer signed in at this player index, or null when nobody is.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return Gamer.FindSignedIn(index); }
        }
    }
}
