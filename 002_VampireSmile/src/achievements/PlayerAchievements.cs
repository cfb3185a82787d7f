/*
 * Keeps one player's achievement state: a table of AchievementDef entries keyed by AchievementName
 * ordinals, saved and loaded as key-plus-payload records. Each entry starts its award through the
 * XNA GamerServices asynchronous calls and polls the result in its own Update, which
 * PlayerAchievements.Update drives for every entry. Awards, deferred trial unlocks and retries
 * therefore move forward only as Update is called. A failed award is handed back to this class's
 * retry manager through Retry. Read also starts one asynchronous fetch of the gamer's earned
 * achievements, which Update later polls to set the pretty-princess unlock flag on the matching
 * game player.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxdaRo.guidestuff;
using Microsoft.Xna.Framework.GamerServices;
using IxdaRo.achievements.cheevos;
using Microsoft.Xna.Framework.Storage;
using IxdaRo.menu.msgs;

namespace IxdaRo.achievements
{
    public class PlayerAchievements
    {
        /// <summary>
        /// Keys are the AchievementName ordinals 0 to 11, added in order by the constructor. The
        /// loops in the constructor and Update index it by position i, which only works while the
        /// keys stay contiguous from 0.
        /// </summary>
        public Dictionary<int, AchievementDef> achievementList;
        AchievementRetryMgr achievementRetryMgr;
        /// <summary>
        /// True while a BeginGetAchievements call started in Read is outstanding. It stops a second
        /// Read from starting another fetch, and Update clears it once the result has completed.
        /// </summary>
        bool checkingPrettyPrincess = false;
        IAsyncResult prettyPrincessResult;

        /// <summary>
        /// Each member's ordinal is both its dictionary key and, through AchievementDef.ID, the
        /// index into achievementStr; e.g. UnlockPrettyPrincess is 10 and selects "ACHIEVEMENT_11".
        /// </summary>
        public enum AchievementName
        {
            WinLevelOne,
            WinWelnovoCampaign,
            WinDishCampaign,
            WinSamuraiAny,
            WinArcade,
            GetAllAchievables,
            BloodyThePaintings,
            CollectAllBeads,
            ChainsawDuels,
            KillYourSelf,
            UnlockPrettyPrincess,
            Separate100Dudes,
        };
        /// <summary>
        /// Player slot this object was built for, used to find the signed-in gamer for the
        /// earned-achievements fetch and the game player whose flag it sets.
        /// </summary>
        int ID;

        /// <summary>
        /// Copies state entry by entry into this table's existing objects. Keys missing from src
        /// are left as they are, and a null src or a null src table copies nothing.
        /// </summary>
        public void Copy(PlayerAchievements src)
        {
            foreach (KeyValuePair<int, AchievementDef> kv in achievementList)
            {
                if (src != null && src.achievementList != null && src.achievementList.ContainsKey(kv.Key))
                    achievementList[kv.Key].Copy(src.achievementList[kv.Key]);
            }
        }

        /// <summary>
        /// Queues an entry for the retry manager. AchievementDef.Update calls this with type 0 and
        /// the entry ID when an award fails, and PushRetry asks the manager to run the queue.
        /// </summary>
        public void Retry(int type, int idx)
        {
            achievementRetryMgr.Add(type, idx);
        }

        public PlayerAchievements(int playerIdx)
        {
            achievementRetryMgr = new AchievementRetryMgr(playerIdx);
                ID = playerIdx;
            achievementList = new Dictionary<int, AchievementDef>();
            achievementList.Add((int)AchievementName.WinLevelOne, new AchievementDef());
            achievementList.Add((int)AchievementName.WinWelnovoCampaign, new AchievementDef());
            achievementList.Add((int)AchievementName.WinDishCampaign, new AchievementDef());
            achievementList.Add((int)AchievementName.WinSamuraiAny, new AchievementDef());
            achievementList.Add((int)AchievementName.WinArcade, new AchievementDef());
            achievementList.Add((int)AchievementName.GetAllAchievables, new GetAllAchievables());
            achievementList.Add((int)AchievementName.BloodyThePaintings, new BloodyPaintings());
            achievementList.Add((int)AchievementName.CollectAllBeads, new AchievementDef());
            achievementList.Add((int)AchievementName.ChainsawDuels, new ChainsawDuels());
            achievementList.Add((int)AchievementName.KillYourSelf, new AchievementDef());
            achievementList.Add((int)AchievementName.UnlockPrettyPrincess, new AchievementDef());
            achievementList.Add((int)AchievementName.Separate100Dudes, new Separate100Dudes());
            // Stamps each entry with its key and owning player. achievementStr[ID] later names the
            // award, so key 8 (ChainsawDuels) sends "ACHIEVEMENT_09".
            for (int i = 0; i < achievementList.Count; i++)
            {
                achievementList[i].ID = i;
                achievementList[i].playerIdx = playerIdx;
            }
        }

        /// <summary>
        /// Writes one record per entry, its int key followed by the entry's own payload, in the
        /// dictionary's enumeration order.
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            foreach (KeyValuePair<int, AchievementDef> kv in achievementList)
            {
                writer.Write(kv.Key);
                kv.Value.Write(writer);
            }
        }

        public void Read(BinaryReader reader)
        {
            // Reads exactly Count records. Each record carries its key, so record order need not
            // match the table. A key not in the table throws KeyNotFoundException, and a short
            // stream throws EndOfStreamException.
            for (int i = 0; i < achievementList.Count; i++)
            {
                int idx = reader.ReadInt32();
                achievementList[idx].Read(reader);
            }

            // After loading, the retry queue is reset. If no fetch is pending and a gamer is
            // signed in at ID, one earned-achievements fetch is started for Update to finish.
            achievementRetryMgr.Reset();

            SignedInGamer gamer = GuideStuff.GetSignedInGamerAtIndex(ID);
            if (!checkingPrettyPrincess && gamer != null)
            {
                checkingPrettyPrincess = true;
                prettyPrincessResult = gamer.BeginGetAchievements(null, null);
            }
        }

        internal void PurchaseUnlock()
        {
            for (int i = 0; i < achievementList.Count; i++)
            {
            }
        }

        internal void Update()
        {
            // Order each frame: first the retry manager, then every entry's award polling, then
            // the pending earned-achievements fetch.
            achievementRetryMgr.Update();
            for (int i = 0; i < achievementList.Count; i++)
            {
                achievementList[i].Update();
            }
            if (checkingPrettyPrincess && prettyPrincessResult.IsCompleted)
            {
                SignedInGamer gamer = GuideStuff.GetSignedInGamerAtIndex(ID);
                if (gamer != null)
                {
                    try
                    {
                        // Any exception while ending or walking the fetch sets the unlock flag to
                        // false. A successful fetch only ever sets it true, so an unearned result
                        // leaves the flag as it was.
                        AchievementCollection achievement = gamer.EndGetAchievements(prettyPrincessResult);
                        foreach (Achievement a in achievement)
                        {
                            // This key is achievementStr[10], the string awarded for
                            // UnlockPrettyPrincess.
                            if (a.Key == "ACHIEVEMENT_11" && a.IsEarned)
                            {
                                IxdaRo.Game1.gamePlayerMgr.gamePlayer[ID].prettyPrincessUnlock = true;
                            }
                        }
                    }
                    catch
                    {
                        IxdaRo.Game1.gamePlayerMgr.gamePlayer[ID].prettyPrincessUnlock = false;
                    }
                }
                // Cleared even when no gamer is found and EndGetAchievements is skipped, so a
                // later Read can start a new fetch.
                checkingPrettyPrincess = false;
            }
        }

        internal void PushRetry()
        {
            achievementRetryMgr.Retry();
        }
    }

    /// <summary>
    /// Holds one achievement's unlock state plus the asynchronous award bookkeeping. Subclasses can
    /// override Write, Read, Unlock and Copy to carry more data.
    /// </summary>
    public class AchievementDef
    {
        public static string[] achievementStr = { "ACHIEVEMENT_01",
        "ACHIEVEMENT_02",
        "ACHIEVEMENT_03",
        "ACHIEVEMENT_04",
        "ACHIEVEMENT_05",
        "ACHIEVEMENT_06",
        "ACHIEVEMENT_07",
        "ACHIEVEMENT_08",
        "ACHIEVEMENT_09",
        "ACHIEVEMENT_10",
        "ACHIEVEMENT_11",
        "ACHIEVEMENT_12"};

        public static string[] gamerPicStr = { "Gamerpic1",
        "Gamerpic2"
        };
        public bool unlocked;
        /// <summary>
        /// Set when an unlock arrives during trial play. Once trial mode ends, Update counts
        /// purchaseGoFrame up over four calls before awarding.
        /// </summary>
        public bool unlockUponPurchase = false;
        int purchaseGoFrame = 0;

        public int ID = 0;
        public int playerIdx;

        IAsyncResult getResult;
        bool pendingList = false;

        IAsyncResult awardResult;
        bool pendingAward = false;

        IAsyncResult gamerpicResult;
        bool pendingPic = false;
        
        public virtual void Write(BinaryWriter writer)
        {
            writer.Write(false);
        }

        /// <summary>
        /// The record read here is the single bool that the base Write stores. Unlock is virtual so
        /// a subclass can react to a loaded unlock; the base Unlock returns at once because
        /// unlocked is already true.
        /// </summary>
        public virtual void Read(BinaryReader reader)
        {
            unlocked = reader.ReadBoolean();
            if (unlocked)
                Unlock(true);
        }

        /// <summary>
        /// Does nothing if already unlocked. In trial mode it leaves unlocked false and sets
        /// unlockUponPurchase instead. Otherwise it begins an award for each signed-in gamer whose
        /// PlayerIndex equals Game1.mainPlayer at PlayerIndex(), leaving awardResult for Update to
        /// finish.
        /// </summary>
        public virtual void Unlock(bool overRide)
        {
            if (!unlocked)
            {
                unlocked = true;
                if (GuideStuff.GetTrial())
                {
                    unlocked = false;
                    unlockUponPurchase = true;
                    return;
                }
                for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
                {
                    if ((int)Gamer.SignedInGamers[i].PlayerIndex == IxdaRo.Game1.mainPlayer[PlayerIndex()])
                    {
                        awardResult = Gamer.SignedInGamers[i].BeginAwardAchievement(achievementStr[ID], null, null);
                        pendingAward = true;
                    }
                }
            }
        }
        /// <summary>
        /// On a network client the local main player is looked up at slot 0 rather than at
        /// playerIdx. The same slot also selects which PlayerAchievements receives a retry.
        /// </summary>
        private int PlayerIndex()
        {
            if (IxdaRo.Game1.netSession.IsClient())
            {
                return 0;
            }
            return playerIdx;
        }

        public void Update()
        {
            if (pendingAward && awardResult.IsCompleted)
            {
                // Cleared before EndAwardAchievement, so a throwing call is handled once and is
                // not polled again.
                pendingAward = false;
                SignedInGamer gamer = GuideStuff.GetSignedInGamerAtIndex(IxdaRo.Game1.mainPlayer[PlayerIndex()]);
                if (gamer != null)
                {
                    try
                    {
                        gamer.EndAwardAchievement(awardResult);
                    }
                    catch (Exception)
                    {
                        // A failed award shows a message and queues this entry for retry as type
                        // 0.
                        IxdaRo.Game1.menuMgr.messageMgr.AddMsg(WelnovoText.epicFail, new string[] { WelnovoText.achievementFailed1, WelnovoText.achievementFailed2, WelnovoText.achievementFailed3 }, false, false, 0, 4);
                        IxdaRo.Game1.achievementMgr.playerAchievements[PlayerIndex()].Retry(0, ID);
                    }
                }
            }


            if (pendingPic && gamerpicResult.IsCompleted)
            {
                pendingPic = false;
                for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
                {
                    if ((int)Gamer.SignedInGamers[i].PlayerIndex == IxdaRo.Game1.mainPlayer[PlayerIndex()])
                    {
                    }
                }
            }

            // Runs only after trial mode has ended. For example, purchaseGoFrame goes 1, 2, 3, 4
            // over four Update calls, the award is sent on the fourth with the blocking
            // AwardAchievement, and then the counter returns to 0.
            if (unlockUponPurchase && !GuideStuff.GetTrial() && purchaseGoFrame < 4)
            {
                purchaseGoFrame++;
                if (purchaseGoFrame >= 4)
                {
                    unlockUponPurchase = false;
                    unlocked = true;
                    purchaseGoFrame = 0;
                    for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
                    {
                        if ((int)Gamer.SignedInGamers[i].PlayerIndex == IxdaRo.Game1.mainPlayer[PlayerIndex()])
                        {
                            Gamer.SignedInGamers[i].AwardAchievement(achievementStr[ID]);
                        }
                    }
                }
            }
        }

        internal virtual void Copy(AchievementDef src)
        {
            // Copies only the unlocked flag; no award is sent.
            unlocked = src.unlocked;
        }
    }
}
