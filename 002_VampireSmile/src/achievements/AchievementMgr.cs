namespace IxdaRo.achievements
{
    /// <summary>
    /// The achievements of the two local players (Game1.achievementMgr).
    /// </summary>
    public class AchievementMgr
    {
        public PlayerAchievements[] playerAchievements;

        public AchievementMgr()
        {
            playerAchievements = new PlayerAchievements[2];
            for (int i = 0; i < playerAchievements.Length; i++)
            {
                playerAchievements[i] = new PlayerAchievements(i);
            }
        }

        internal void Update()
        {
            for (int i = 0; i < playerAchievements.Length; i++)
            {
                playerAchievements[i].Update();
            }
        }

        /// <summary>
        /// The game has been bought: each player awards what was earned during the trial.
        /// </summary>
        internal void PurchaseUnlock()
        {
            for (int i = 0; i < playerAchievements.Length; i++)
            {
                playerAchievements[i].PurchaseUnlock();
            }
        }

        /// <summary>
        /// Tries again every award that failed (the player chose retry in the failure message).
        /// </summary>
        internal void RetryAllAchievements()
        {
            for (int i = 0; i < playerAchievements.Length; i++)
            {
                playerAchievements[i].PushRetry();
            }
        }
    }
}
