/*
 * Confirmation menu for restarting the level, shown on top of the YouAreDead level. Click looks up
 * the selected item's id string: "ok" starts an outgoing transition to RestartLevel, and "cancel"
 * returns to YouAreDead. Back/Cancel also returns there. Each path then calls the base handler.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace IxdaRo.menu.levels
{
    public class DeadRestartLevelYouSure : MenuLevel
    {
        const string RESTART = "ok";
        const string CANCEL = "cancel";

        public DeadRestartLevelYouSure()
        {
            heading = new StringBuilder(WelnovoText.restartLevel);
            message = new StringBuilder[] {
                new StringBuilder(WelnovoText.youWillLose1),
                new StringBuilder(WelnovoText.youWillLose2)
            };
            item = new MenuItem[] {
                new MenuItem(RESTART, WelnovoText.ok),
                new MenuItem(CANCEL, WelnovoText.cancel)
            };

            // Scene values this level uses while it is active.
            mapScrollGoal = new Vector2(900, 374);
            orig = new Vector2(640, 300);
            glowGoal = new Vector2(0.7f, 0.6f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // The heading is drawn twice in different colours and places; the (1 - alpha) offset
            // makes each copy slide into place as alpha rises to 1.
            Text.DrawJText(sprite, new Vector2(50, 300) + (1 - alpha) * new Vector2(20, 1), heading, new Color(1, 1, 1, alpha * 0.35f), 5, 0);
            Text.DrawJText(sprite, new Vector2(1200, 400) + (1 - alpha) * new Vector2(-20, -1), heading, new Color(0, 0, 0, alpha * 0.95f), 5, Text.JUSTIFY_RIGHT);
            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case RESTART:
                    // Only the host sends the restart to the network session.
                    if (Game1.netSession.IsHost()) Game1.netSession.netGame.SendRestart(Game1.netSession.session);
                    Game1.menuMgr.transGoal = MenuManager.TransitionGoal.RestartLevel;
                    // Setting transFrame to 1 with the Out mode starts the transition toward
                    // transGoal.
                    Game1.menuMgr.transFrame = 1;
                    Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    break;

                case CANCEL:
                    // Going back works by clearing this level's active flag and setting
                    // YouAreDead's flag.
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.YouAreDead].active = true;
                    break;
            }
            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.YouAreDead].active = true;
            base.Cancel();
        }
    }
}
