/*
 * Runs the menu level shown during a quick multiplayer search. While the level is active, each
 * Update polls the shared Game1.netSession and moves to the first matching next level. If the
 * session is now hosting, HostLobby takes over. If it is idle and has sessions available, Lobby
 * takes over and the first listed session is joined. Otherwise a timeout keeps growing; once it
 * passes 20, the session is disposed, MultiplayerType is shown and a failure message is posted.
 * Back and Cancel both return to the XBLA level.
 */
using System.Text;
using Microsoft.Xna.Framework;


namespace IxdaRo.menu.levels
{
    public class QuickSearching : MenuLevel
    {
        const string BACK = "_back";

        public QuickSearching()
        {
            heading = new StringBuilder(WelnovoText.searching);
            searching = true;

            item = new MenuItem[] {
                new MenuItem(BACK, WelnovoText.back)
            };

            sceneLoc = SceneLoc.Moon;
            mapScrollGoal = new Vector2(957, 931);
            orig = new Vector2(500, 140);
            glowGoal = new Vector2(0.7f, 0.6f);
            sceneLoc = SceneLoc.Moon;
        }

        public override void Update()
        {
            if (active)
            {
                if (Game1.netSession.state == netplay.NetSession.State.Hosting)
                {
                    // Clearing this level's flag before setting the next one's means only one of
                    // the two levels is active after the hand-over.
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostLobby].active = true;
                }
                else if (Game1.netSession.state == netplay.NetSession.State.None && Game1.netSession.GetSessionsAvailable())
                {
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Lobby].active = true;
                    Game1.netSession.Join(Game1.netSession.availableSessions[0]);
                }

                // The timeout is stored on the shared session, not on this level, so it keeps its
                // value from frame to frame. It grows by FMan.realTime rather than frameTime.
                Game1.netSession.timeOut += FMan.realTime;
                if (Game1.netSession.timeOut > 20)
                {
                    // Disposing the session before switching levels ends the search; the three
                    // text entries together make up the failure message.
                    Game1.netSession.Dispose();
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MultiplayerType].active = true;

                    Game1.menuMgr.messageMgr.AddMsg(WelnovoText.quickFindFailed,
                        WelnovoText.returningToMultiplayer1,
                        WelnovoText.returningToMultiplayer2);
                }
            }

            base.Update();
        }
        public override void Click()
        {
            string tStr = item[selected].str;
            switch (tStr)
            {
                case BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;
                    break;
            }

            base.Click();
        }
        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;

            base.Cancel();
        }
    }
}
