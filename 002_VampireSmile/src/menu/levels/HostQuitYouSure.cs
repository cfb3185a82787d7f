/*
 * Confirms that a host wants to leave the session lobby. OK disposes the network session and opens
 * the XBLA level, while the cancel item or a Cancel input returns to HostLobby. The heading uses
 * the same two-layer slide-in as the other confirmation levels.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using IxdaRo;

namespace IxdaRo.menu.levels
{
    public class HostQuitYouSure : MenuLevel
    {
        private const String QUIT = "ok";
        private const String CANCEL = "cancel";

        public int backLev;

        public HostQuitYouSure()
        {
            heading = new StringBuilder(WelnovoText.exitGameSession);

            message = new StringBuilder[]
            {
                new StringBuilder(WelnovoText.youWillLose1),
                new StringBuilder(WelnovoText.youWillLose2)
            };

            item = new MenuItem[]
            {
                new MenuItem(QUIT, WelnovoText.ok),
                new MenuItem(CANCEL, WelnovoText.cancel)
            };

            mapScrollGoal = new Vector2(900, 374);

            orig = new Vector2(400, 200);
            glowGoal = new Vector2(0.7f, 0.6f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // Two copies of the heading slide in from opposite sides as alpha rises, and the
            // offsets reach zero at alpha 1.
            Text.DrawJText(sprite, new Vector2(50, 300) + (1-alpha) * new Vector2(20 ,1), heading, new Color(1, 1, 1, alpha * 0.35f), 5, 0);
            Text.DrawJText(sprite, new Vector2(1200, 400) + (1-alpha) * new Vector2(-20 ,-1), heading, new Color(0, 0, 0, alpha * 0.95f), 5, 2);

            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case QUIT:
                    // The session is disposed before the menu switches, so the XBLA level opens
                    // with no session held here.
                    Game1.netSession.Dispose();

                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;
                    break;

                case CANCEL:
                    // The cancel item and Cancel both hand control back to HostLobby.
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostLobby].active = true;
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostLobby].active = true;
            base.Cancel();
        }
    }
}
