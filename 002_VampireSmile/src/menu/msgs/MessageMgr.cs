/*
 * Keeps a queue of modal messages in which only the head is updated, reads input and can be
 * dismissed. AddMsg builds a Msg and appends it. Update runs the head's timers, disconnect checks
 * and button handling, then drops the head once its alpha falls to zero and activates the next
 * message with a short input delay. Draw dims the screen behind a rotating emblem and draws every
 * message that is still visible. Update and GetActive do nothing while the game state is Credits
 * or Upsell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using IxdaRo.audio;
using director;

namespace IxdaRo.menu.msgs
{
    public class MessageMgr
    {
        /// <summary>
        /// Index 0 is the current message; the others wait in arrival order.
        /// </summary>
        List<Msg> messageList;

        /// <summary>
        /// Backdrop opacity shared by all messages, while rotation drives the emblem spin in Draw.
        /// </summary>
        float alpha;
        public float rotation;

        public MessageMgr()
        {
            messageList = new List<Msg>();
        }

        /// <summary>
        /// Shortest form: no clearing, not weak, no disconnect check, canRetryStorage 0 and
        /// altControl -1, so the default accept handling applies.
        /// </summary>
        public void AddMsg(string title, params string[] msg)
        {
            AddMsg(title, msg, false, false, 0, 0, -1);
        }
        public void AddMsg(string title, string[] msg, bool clear, bool weak)
        {
            AddMsg(title, msg, clear, weak, 0, 0, -1);
        }
        public void AddMsg(string title, string[] msg, bool clear, bool weak, int checkForDisconnect)
        {
            AddMsg(title, msg, clear, weak, checkForDisconnect, 0, -1);
        }
        public void AddMsg(string title, string[] msg, bool clear, bool weak, int checkForDisconnect, int canRetryStorage)
        {
            AddMsg(title, msg, clear, weak, checkForDisconnect, canRetryStorage, -1);
        }
        public void AddMsg(string title, string[] msg, bool clear, bool weak, int checkForDisconnect, int canRetryStorage, int altControl)
        {
            // clear empties the queue before adding, so the new message becomes the head and is
            // active at once.
            if (clear)
            {
                messageList.Clear();
            }

            Msg tempMsg = new Msg();
            tempMsg.title = new StringBuilder(title);
            tempMsg.message = new StringBuilder[msg.Length];
            if (weak)
            {
                tempMsg.weak = true;
            }

            tempMsg.checkForDisconnect = checkForDisconnect;
            tempMsg.canRetryStorage = canRetryStorage;
            // An initFrame of 2.0 blocks input until Update has subtracted a total of 2.0 of
            // FMan.realTime.
            tempMsg.initFrame = 2.0f;
            tempMsg.autoTimeOut = 0.0f;
            tempMsg.altControllerControl = altControl;

            for(int i=0; i<msg.Length; i++)
            {
                tempMsg.message[i] = new StringBuilder(msg[i]);
            }

            // An empty queue makes the new message active straight away. Otherwise a message whose
            // title equals the current head's title is dropped silently, without the sound. Only
            // the head is compared, so duplicates of waiting messages are still queued.
            if (messageList.Count <= 0)
            {
                tempMsg.active = true;
            }
            else if (messageList[0].title.ToString() == title)
            {
                return;
            }

            messageList.Add(tempMsg);

            Sound.PlaySnd(Sound.Category.FX, "sword1");
        }

        /// <summary>
        /// True while any message is queued, except during Credits and Upsell, where it is always
        /// false, matching Update's early return.
        /// </summary>
        public bool GetActive()
        {
            if (GameState.state != GameState.State.Credits && GameState.state != GameState.State.Upsell)
            {
                if (messageList.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        public void Update(MenuPlayer[] menuPlayer)
        {
            if (GameState.state == GameState.State.Credits || GameState.state == GameState.State.Upsell)
            {
                return;
            }

            if (messageList.Count > 0)
            {
                // rotation wraps after 6.28, roughly one full turn in radians.
                rotation += FMan.realTime;
                if (rotation > 6.28f)
                {
                    rotation -= 6.28f;
                }

                if (alpha < 1.0f)
                {
                    // At 10 per unit of frameTime, the backdrop reaches full opacity after about
                    // 0.1. There is no upper clamp, so it may end a little above 1.
                    alpha += FMan.frameTime * 10.0f;
                }

                messageList[0].Update();
                messageList[0].autoTimeOut += FMan.realTime;

                // A weak head yields as soon as anything queues behind it. Once it is inactive
                // with alpha 0, it falls into the removal branch below in this same call.
                if (messageList[0].weak && messageList.Count > 1)
                {
                    messageList[0].active = false;
                    messageList[0].alpha = 0.0f;
                }

                if (messageList[0].initFrame > 0.0f)
                {
                    messageList[0].initFrame -= FMan.realTime;
                }

                int i;
                // While the head has a disconnect check, any active player whose signed-in profile
                // is not on Xbox Live rewrites its text: 1 gives the game-ended text, 2 the
                // cannot-host text, and other values leave it unchanged. This repeats every update
                // while the condition holds.
                if (messageList[0].checkForDisconnect > 0)
                {
                    for(i=0; i<menuPlayer.Length; i++)
                    {
                        if (menuPlayer[i].active)
                        {
                            SignedInGamer signedInGamer = guidestuff.GuideStuff.GetSignedInGamerAtIndex(i);
                            if (signedInGamer != null && !signedInGamer.IsSignedInToLive)
                            {
                                switch (messageList[0].checkForDisconnect)
                                {
                                    case 1:
                                        messageList[0].title = new StringBuilder(WelnovoText.gameEnded);
                                        messageList[0].message = new StringBuilder[4] { new StringBuilder(WelnovoText.disconnectedFromXboxLive), new StringBuilder(""), new StringBuilder(WelnovoText.returningToMultiplayer1), new StringBuilder(WelnovoText.returningToMultiplayer2) };
                                        break;

                                    case 2:
                                        messageList[0].title = new StringBuilder(WelnovoText.cantHost);
                                        messageList[0].message = new StringBuilder[5] { new StringBuilder(WelnovoText.checkXboxLiveTry1), new StringBuilder(WelnovoText.checkXboxLiveTry2), new StringBuilder(""), new StringBuilder(WelnovoText.returningToMain1), new StringBuilder(WelnovoText.returningToMain2) };
                                        break;
                                }
                            }
                        }
                    }
                }

                // Input is considered only when the head is active, fully opaque and past its
                // initFrame delay.
                if (messageList[0].active && messageList[0].alpha >= 1.0f)
                {
                    if (messageList[0].initFrame <= 0.0f)
                    {
                        // In pause mode only the menu owner's main player stays active. Otherwise
                        // main player 0 is switched on and the others are left as they were.
                        if (Game1.menuMgr.pauseMode)
                        {
                            for (int p = 0; p < menuPlayer.Length; p++)
                            {
                                Game1.menuMgr.menuPlayer[p].active = false;
                            }
                            Game1.menuMgr.menuPlayer[Game1.mainPlayer[Game1.menuMgr.owner]].active = true;
                        }
                        else
                        {
                            Game1.menuMgr.menuPlayer[Game1.mainPlayer[0]].active = true;
                        }

                        for (i=0; i<menuPlayer.Length; i++)
                        {
                            // A player may answer if that player is active, if the PressStart
                            // level is active, or if the player's index equals
                            // altControllerControl; a value of -1 matches no index.
                            if (menuPlayer[i].active || Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PressStart].active || i == messageList[0].altControllerControl)
                            {
                                if (messageList[0].canRetryStorage > 0)
                                {
                                    // canRetryStorage picks the closing keys. With 4, cancel
                                    // closes, or Y closes and retries all achievements. With 1,
                                    // cancel closes and calls RetryEndLevelNoSave, or Y closes.
                                    // With 2, cancel or Y closes. With 3, accept closes. In modes
                                    // 1 and 2 nothing is read while accept is held. Other positive
                                    // values have no closing key here.
                                    if (messageList[0].canRetryStorage == 4)
                                    {
                                        if (menuPlayer[i].keyCancel)
                                        {
                                            messageList[0].active = false;
                                            Sound.PlaySnd(Sound.Category.FX, "block");
                                        }
                                        else if (menuPlayer[i].keyYOption)
                                        {
                                            messageList[0].active = false;
                                            Sound.PlaySnd(Sound.Category.FX, "block");
                                            Game1.achievementMgr.RetryAllAchievements();
                                        }
                                    }
                                    else if (messageList[0].canRetryStorage == 1)
                                    {
                                        if (!menuPlayer[i].keyAccept)
                                        {
                                            if (menuPlayer[i].keyCancel)
                                            {
                                                messageList[0].active = false;
                                                Sound.PlaySnd(Sound.Category.FX, "block");
                                                Game1.hud.RetryEndLevelNoSave();
                                            }
                                            else if (menuPlayer[i].keyYOption)
                                            {
                                                messageList[0].active = false;
                                                Sound.PlaySnd(Sound.Category.FX, "block");
                                            }
                                        }
                                    }
                                    else if (messageList[0].canRetryStorage == 2)
                                    {
                                        if (!menuPlayer[i].keyAccept)
                                        {
                                            if (menuPlayer[i].keyCancel)
                                            {
                                                messageList[0].active = false;
                                                Sound.PlaySnd(Sound.Category.FX, "block");
                                            }
                                            else if (menuPlayer[i].keyYOption)
                                            {
                                                messageList[0].active = false;
                                                Sound.PlaySnd(Sound.Category.FX, "block");
                                            }
                                        }
                                    }
                                    else if (messageList[0].canRetryStorage == 3)
                                    {
                                        if (menuPlayer[i].keyAccept)
                                        {
                                            messageList[0].active = false;
                                            Sound.PlaySnd(Sound.Category.FX, "block");
                                        }
                                    }
                                }
                                else
                                {
                                    // Default handling: accept, or the JumpAccept digital input
                                    // from a connected user, closes the message.
                                    if (menuPlayer[i].keyAccept)
                                    {
                                        messageList[0].active = false;
                                        Sound.PlaySnd(Sound.Category.FX, "block");
                                    }
                                    else if(melvelinPort.IsUserConnected(i) && melvelinPort.GetInputDigital(i, melvelinPort.InputAction.JumpAccept))
                                    {
                                        messageList[0].active = false;
                                        Sound.PlaySnd(Sound.Category.FX, "block");
                                    }
                                }
                            }
                        }
                    }
                }
                else if (messageList[0].alpha <= 0.0f)
                {
                    // Once the head's alpha is at or below 0, it is dropped. The next message is
                    // then activated with a 0.1 input delay instead of the 2.0 that a newly added
                    // message gets.
                    messageList.Remove(messageList[0]);

                    if (messageList.Count > 0)
                    {
                        messageList[0].active = true;
                        messageList[0].initFrame = 0.1f;
                    }
                }
            }
            // With a single inactive message left, the backdrop alpha follows that message's
            // alpha, so the dimming fades out along with it.
            if (messageList.Count == 1 && !messageList[0].active)
            {
                alpha = messageList[0].alpha;
            }
        }

        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite)
        {
            if (messageList.Count > 0)
            {
                // Draws a black overlay at 90% of the backdrop alpha, then the emblem cell
                // (832,192,64,64) at screen centre, scaled 6, spun by the negated rotation and
                // drawn at a quarter of that alpha.
                sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), new Color(0, 0, 0, 0.9f * alpha));
                sprite.Draw(Game1.spritesTex, ScrollManager.screenSize / 2.0f, new Rectangle(832, 192, 64, 64), new Color(1.0f, 1.0f, 1.0f, 0.25f * alpha), -Game1.menuMgr.messageMgr.rotation, new Vector2(32, 32), 6, Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally, 1);
            
                // Every message with alpha above 0 is drawn in queue order, so a fading head and
                // the newly activated next message can overlap.
                for(int i=0; i<messageList.Count; i++)
                {
                    if (messageList[i].alpha > 0.0f)
                    {
                        messageList[i].Draw(sprite);
                    }
                }
            }
        }

        internal void ResetFrame()
        {
            if (messageList.Count > 0)
            {
                // Raises the head's remaining input delay to at least 0.5 and leaves a longer
                // delay alone.
                if (messageList[0].initFrame < 0.5f)
                {
                    messageList[0].initFrame = 0.5f;
                }
            }
        }

        internal void Kill()
        {
            // Drops every message at once with no fade, leaving the backdrop alpha as it was.
            messageList.Clear();
        }
    }
}
