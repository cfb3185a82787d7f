/*
 * Runs the host side of the Xbox LIVE lobby menu. Each Update it returns to the XBLA menu if the
 * network session has ended, and it enables either the launch entry or the invite entry depending
 * on whether the session is ready. It gives up after more than 10 units of realTime without a
 * session or gamers. Click and Cancel hand control to other MenuManager levels by clearing this
 * level's active flag and setting another's, and the first two rows open gamer cards.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using IxdaRo.guidestuff;

namespace IxdaRo.menu.levels
{
    public class HostLobby : MenuLevel
    {
        /// <summary>
        /// Keys compared against MenuItem.str in Click; the visible labels come from WelnovoText.
        /// </summary>
        const string BACK = "_back";
        const string LAUNCH = "launch!";
        const string INVITE_FRIENDS = "invite friends";
        const string INVITE_XBOX_LIVE_PARTY = "invite xbox live party";

        public HostLobby()
        {
            heading = new StringBuilder(WelnovoText.xboxLiveMultiplayer);
            lobby = true;

            // Rows 0 and 1 have an empty key, so Click sends them to the default case that opens a
            // gamer card; rows with a null key are blank spacers. Update toggles rows by index, so
            // reordering this array means changing those indices too.
            item = new MenuItem[] {
			    new MenuItem("", "..."),
                new MenuItem("", "..."),
                new MenuItem(null, ""),
                new MenuItem(LAUNCH, WelnovoText.launch),
                new MenuItem(INVITE_FRIENDS, WelnovoText.inviteFriends),
			    new MenuItem(null, ""),
                new MenuItem(BACK, WelnovoText.back)
            };

            sceneLoc = SceneLoc.Moon;
            mapScrollGoal = new Vector2(640 + 317, 931);
            orig = new Vector2(640, 140);
            glowGoal = new Vector2(0.7f, 0.6f);
            sceneLoc = SceneLoc.Moon;
        }

        public override void Update()
        {
            if (active)
            {
                // A session state of None means the session is gone, so the lobby closes and the
                // XBLA menu level takes over.
                if (Game1.netSession.state == IxdaRo.netplay.NetSession.State.None)
                {
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;
                }

                item[5].enabled = false;

                // Launch and invite are mutually exclusive: launch is enabled only when NetSession
                // reports ready, and invite friends only while it does not.
                if (Game1.netSession.IsReadyToLaunch())
                {
                    item[3].enabled = true;
                    item[4].enabled = false;

                }
                else
                {
                    item[3].enabled = false;
                    item[4].enabled = true;

                    if (GuideStuff.IsInParty(Game1.menuMgr.GetOwner()))
						    item[5].enabled = true;
                }

                // A missing session object or a session with no gamers yet both count as failure.
                bool error = false;

                if (Game1.netSession.session != null)
                {
                    if (Game1.netSession.session.AllGamers.Count < 1)
                        error = true;
                }
                else
                    error = true;

                if (error)
                {
                    Game1.netSession.createTimeOut += FMan.realTime;

                    // createTimeOut keeps accumulating across frames while the error lasts. Once
                    // it passes 10, the session is disposed and the player returns to the
                    // multiplayer type menu with a message.
                    if (Game1.netSession.createTimeOut > 10)
                    {
                        Game1.netSession.Dispose();
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MultiplayerType].active = true;
                        Game1.menuMgr.messageMgr.AddMsg(WelnovoText.cantHost, new string[] {WelnovoText.checkXboxLiveTry1, WelnovoText.checkXboxLiveTry2, "",
                            WelnovoText.returningToMultiplayer1, WelnovoText.returningToMultiplayer2}, true, true);
                    }
                }
            }

            base.Update();
        }

        public override void Click()
        {
            string str = item[selected].str;

            switch (str)
            {
                // Back and Cancel both go to the quit confirmation level instead of leaving the
                // session directly.
                case BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostQuitYouSure].active = true;
                    break;

                case LAUNCH:
                    // Readiness is checked again here so that launch does nothing if the session
                    // has stopped being ready since the last Update.
                    if (Game1.netSession.IsReadyToLaunch() == false)
                        break;

                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Multiplayer].active = true;
                    break;

                case INVITE_FRIENDS:
                    // The friends list is skipped while the Guide is open, and any exception the
                    // call throws is swallowed so the menu keeps running.
                    try
                    {
                        if (!Guide.IsVisible)
                            Guide.ShowFriends((PlayerIndex)Game1.mainPlayer[0] );
                    }
                    catch { }

                    break;

                default:
                    try
                    {
                        NetworkGamer gamer = null;

                        // With one local and one remote gamer, this mapping makes row 0 the host's
                        // card and row 1 the client's on both machines. A client finds the host
                        // among its remote gamers, while a host finds itself among its local
                        // gamers.
                        if (Game1.netSession.IsClient())
                        {
                            if (selected == 0)
                                gamer = Game1.netSession.session.RemoteGamers[0];
                            else
                                gamer = Game1.netSession.session.LocalGamers[0];
                        }

                        if (Game1.netSession.IsHost())
                        {
                            if (selected == 1)
                                gamer = Game1.netSession.session.RemoteGamers[0];
                            else
                                gamer = Game1.netSession.session.LocalGamers[0];
                        }

                        // gamer stays null when the session is neither host nor client, and an
                        // empty gamer list throws into the catch below, so no card opens in either
                        // case.
                        if (gamer != null)
                            Guide.ShowGamerCard((PlayerIndex)Game1.mainPlayer[Game1.menuMgr.GetOwner()], gamer);
                    }
                    catch { }

                    break;
            }

            base.Click();
        }

        /// <summary>
        /// Cancel acts like the back entry and passes control to the quit confirmation level.
        /// </summary>
        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostQuitYouSure].active = true;

            base.Cancel();
        }
    }
}
