/*
 * Queues achievement and gamerpic awards for one player slot and pushes them through when asked.
 * Add only enqueues and leaves the manager idle. Retry arms it, and the next Update that finds no
 * message box open drains the queue for the gamer signed in at Game1.mainPlayer[ID]. A failed
 * award stays at the front, shows an error message and is handed to playerAchievements[ID].Retry.
 * The failure also disarms the manager until Retry is called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;

using IxdaRo.menu.msgs;

using IxdaRo.guidestuff;

namespace IxdaRo.achievements
{
    public class AchievementRetryMgr
    {
        public struct AchieveRetry
        {
            public const int TYPE_ACHIEVEMENT = 0;
            public const int TYPE_GAMERPIC = 1;

            /// <summary>
            /// One of the TYPE_ constants; for achievements, idx indexes
            /// AchievementDef.achievementStr.
            /// </summary>
            public int type;
            public int idx;
        }

        private Queue<AchieveRetry> retry;
        private float checkFrame;
        private int ID;
        private bool active;

        public AchievementRetryMgr( int ID )
        {
            this.ID = ID;
            retry = new Queue<AchieveRetry>();
        }

        public void Add(int type, int idx )
        {
            AchieveRetry r;
            r.idx = idx;
            r.type = type;
            // Adding disarms the manager, so queued work waits for an explicit Retry.
            active = false;
            this.checkFrame = 1.0f;
            retry.Enqueue( r );
        }

        public void Update()
        {
            if( !active )
            {
                return;
            }

            // Waits while a message is shown and leaves the queue untouched.
            if( Game1.menuMgr.messageMgr.GetActive() )
                return;

            Reget();
        }

        private void Reget()
        {
            if( retry.Count > 0 )
            {
                SignedInGamer signedInGamer = GuideStuff.GetSignedInGamerAtIndex( Game1.mainPlayer[ID] );
                // With no signed-in gamer the queue is kept, and the manager is simply disarmed at
                // the end.
                if( signedInGamer != null )
                {
                    bool done = false;
                    while( !done )
                    {
                        // Peek rather than Dequeue: the entry is removed only after its award call
                        // returns, so an exception leaves it queued.
                        AchieveRetry r = retry.Peek();
                        switch( r.type )
                        {
                            case AchieveRetry.TYPE_ACHIEVEMENT:
                                try
                                {
                                    signedInGamer.AwardAchievement( AchievementDef.achievementStr[r.idx] );
                                    retry.Dequeue();
                                }
                                catch( Exception )
                                {
                                    Game1.menuMgr.messageMgr.AddMsg( WelnovoText.epicFail, new string[3]{
                                        WelnovoText.achievementFailed1,
                                        WelnovoText.achievementFailed2,
                                        WelnovoText.achievementFailed3,
                                    }, false, false, 0, 4 );
                                    // Returns with the failed entry still at the front and the
                                    // manager disarmed.
                                    Game1.achievementMgr.playerAchievements[ID].Retry( AchieveRetry.TYPE_ACHIEVEMENT, r.idx );
                                    this.active = false;
                                    return;
                                }
                                break;
                            case AchieveRetry.TYPE_GAMERPIC:
                                try
                                {
                                    // Gamerpic entries are only removed from the queue here.
                                    retry.Dequeue();
                                }
                                catch( Exception )
                                {
                                    Game1.menuMgr.messageMgr.AddMsg( WelnovoText.epicFail, new string[3]{
                                        WelnovoText.gamerpicFailed1,
                                        WelnovoText.achievementFailed2,
                                        WelnovoText.achievementFailed3,
                                    }, false, false, 0, 4 );
                                    Game1.achievementMgr.playerAchievements[ID].Retry( AchieveRetry.TYPE_GAMERPIC, r.idx );
                                    this.active = false;
                                    return;
                                }
                                break;
                        }
                        if( retry.Count <= 0 )
                            done = true;
                    }
                }
            }
            // Reached after the queue empties or when no gamer was found; either way the next
            // attempt needs Retry.
            this.active = false;
        }

        internal void Retry()
        {
            this.active = true;
        }

        internal void Reset()
        {
            this.active = false;
            // Drops every pending entry by replacing the queue.
            retry = new Queue<AchieveRetry>();
        }
    }
}
