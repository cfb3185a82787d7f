// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.Guide (the LIVE Guide overlay), which MonoGame does not have.
using System;
using System.Text;
using Microsoft.Xna.Framework.Net;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum NotificationPosition
    {
        TopCenter,
        BottomCenter,
    }

    /// <summary>
    /// There is no LIVE Guide overlay on this machine: nothing is ever drawn over the game, so IsVisible
    /// stays false, and the Show... calls print what the Guide would show to the console instead.
    /// </summary>
    public static class Guide
    {
        private static readonly object sync = new object();
        private static NotificationPosition notificationPosition = NotificationPosition.BottomCenter;

        /// <summary>Whether a Guide screen covers the game; this stand-in never opens one.</summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>Where notifications (toasts) would appear on screen.</summary>
        public static NotificationPosition NotificationPosition
        {
            get
            {
                lock (sync)
                {
                    return notificationPosition;
                }
            }
            set
            {
                lock (sync)
                {
                    notificationPosition = value;
                }
            }
        }

        public static void ShowGamerCard(PlayerIndex player, Gamer gamer)
        {
            StringBuilder card = new StringBuilder();
            card.Append("Gamer card");
            if (gamer == null)
            {
                card.Append(": no gamer");
            }
            else
            {
                card.Append(" of ").Append(gamer.Gamertag);
                SignedInGamer profile = Gamer.FindSignedIn(gamer.Gamertag);
                if (gamer is LocalNetworkGamer)
                {
                    profile = ((LocalNetworkGamer)gamer).SignedInGamer;
                }
                if (profile != null && profile.Presence.Mode.Length > 0)
                {
                    card.Append(" (").Append(profile.Presence.Mode).Append(')');
                }
            }
            Print(player, card.ToString());
        }

        public static void ShowFriends(PlayerIndex player)
        {
            SignedInGamer profile = Gamer.FindSignedIn(player);
            if (profile == null)
            {
                Print(player, "Friends: no profile signed in");
                return;
            }
            FriendCollection friends = profile.GetFriends();
            StringBuilder list = new StringBuilder();
            list.Append("Friends of ").Append(profile.Gamertag).Append(':');
            if (friends.Count == 0)
            {
                list.Append(" none");
            }
            foreach (FriendGamer friend in friends)
            {
                list.Append(' ').Append(friend.Gamertag);
            }
            Print(player, list.ToString());
        }

        /// <summary>FNA's call: the achievements screen of the gamer at this index.</summary>
        public static void ShowAchievementsEXT(PlayerIndex player)
        {
            SignedInGamer profile = Gamer.FindSignedIn(player);
            if (profile == null)
            {
                Print(player, "Achievements: no profile signed in");
                return;
            }
            AchievementCollection earned = AchievementStore.Earned(profile.Gamertag);
            StringBuilder list = new StringBuilder();
            list.Append("Achievements of ").Append(profile.Gamertag).Append(':');
            if (earned.Count == 0)
            {
                list.Append(" none earned");
            }
            foreach (Achievement achievement in earned)
            {
                list.Append(' ').Append(achievement.Key);
            }
            Print(player, list.ToString());
        }

        private static void Print(PlayerIndex player, string text)
        {
            Console.WriteLine("[Guide, " + player + "] " + text);
        }
    }
}
