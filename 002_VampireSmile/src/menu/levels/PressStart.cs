/*
 * Shows a single "press start" prompt. A click picks which controller index becomes the main
 * player, resets signed-in gamers, reads saved data from storage slot 0, and opens either the demo
 * menu or the main menu. Cancel is empty, so this screen can only be left by a click.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.menu.levels {
    public class PressStart : MenuLevel {

        const string PRESS_START = "press start";

        public PressStart()
            : base() {
            item = new MenuItem[]	{
				new MenuItem(PRESS_START, WelnovoText.pressStart),
			};

            mapScrollGoal = new Vector2(900f, 374f);
            orig = new Vector2(640f, 400f);
            glowGoal = new Vector2(0.7f, 0.6f);
            pressStartScreen = true;
        }

        public override void DrawHeading(SpriteBatch sprite) {
            base.DrawHeading(sprite);
        }

        public override void Click() {
            int i;

            switch (item[selected].str) {
                case PRESS_START:
                    // Players are checked in index order and the inner break stops the loop at the
                    // first match, so if several press at once the lowest index wins. If
                    // PressStartClick returns true on the first pass, index 0 is chosen.
                    for (i = 0; i < Game1.menuMgr.menuPlayer.Length; i++) {
                        if (melvelinPort.PressStartClick() || Game1.menuMgr.menuPlayer[i].keyAccept || Game1.menuMgr.menuPlayer[i].keyStart) {
                            Game1.signedInGamerMgr.Reset();
                            Game1.mainPlayer[0] = i;
							Game1.storageMgr.storage[0].ReadAll();
                            active = false;

                            if (GameState.paxDemoMode || GameState.longDemoMode) {
                                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAX2Main].active = true;
                                break;
                            }

                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
                            break;
                        }
                    }
                    break;
            }

            base.Click();
        }

        public override void Cancel() {
            ;
        }

    }
}
