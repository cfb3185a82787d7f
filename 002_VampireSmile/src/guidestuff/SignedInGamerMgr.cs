/*
 * Keeps sign-in state for four controller slots, one GamerData per PlayerIndex, which sign-in and
 * sign-out events update. Each Update runs the controller check and clears every slot's active
 * flag. It then updates only the slots named by the local main players, and zeroes checkFrame on
 * any slot still marked inactive afterwards. CatchChange sends the game back to the Press Start
 * menu with a signed-out message, and Reset clears every slot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using IxdaRo.menu;

namespace IxdaRo.guidestuff
{
    public class SignedInGamerMgr
    {

        public GamerData[] gamerData;
        ControllerCheckMgr controllerCheckMgr;
        public SignedInGamerMgr()
        {
            controllerCheckMgr = new ControllerCheckMgr();
            // Four slots, so a PlayerIndex cast to int (0 to 3) indexes the array directly.
            gamerData = new GamerData[4];
            for (int a = 0; a < gamerData.Length; a++)
            {
                gamerData[a] = new GamerData(a);
            }
        }

        public void ProcessSignIn(SignedInGamer signedIn)
        {

            gamerData[(int)signedIn.PlayerIndex].SetSignedIn(signedIn);
        }



        public void ProcessSignOut(SignedInGamer signedOut)
        {
            // Sign-outs that arrive while the Press Start screen is active leave the slots
            // untouched.
            if (Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PressStart].active)
            {
                return;
            }
            gamerData[(int)signedOut.PlayerIndex].SetSignedOut(signedOut);
        }

        internal void Update()
        {
            controllerCheckMgr.Update();
            // The flags are cleared first so that the pass at the end can tell which slots the
            // updates below reached this frame.
            for (int a = 0; a < gamerData.Length; a++)
            {
                gamerData[a].active = false;
            }
            if (Game1.GetPlayers(true) == 2)
            {
                // In a networked two-player session only mainPlayer[0] is updated; a local
                // two-player game updates both entries.
                if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
                {
                    UpdateGamerData(Game1.mainPlayer[0]);
                }
                else
                {

                    for (int a = 0; a < 2; a++)
                    {
                        UpdateGamerData(Game1.mainPlayer[a]);
                    }
                }
            }
            else
            {
                UpdateGamerData(Game1.mainPlayer[0]);
            }
            // Any slot whose active flag was not set again by the updates above gets its
            // checkFrame reset to 0.
            for (int a = 0; a < gamerData.Length; a++)
            {
                if (!gamerData[a].active)
                {
                    gamerData[a].checkFrame = 0;
                }
            }
        }

        private void UpdateGamerData(int idx)
        {
            // A negative index or one past the fourth slot is ignored instead of indexing out of
            // range.
            if (idx < 0)
            {
                return;
            }
            if (idx >= gamerData.Length)
            {
                return;
            }
            gamerData[idx].Update(this);
        }

        /// <summary>
        /// Switches to the menu state with every level deactivated except Press Start, pause mode
        /// off, a transition-in starting at frame 1, and a sign-in failure message.
        /// </summary>
        public void CatchChange()
        {
            GameState.state = GameState.State.Menu;
            Game1.menuMgr.DeactivateAllLevels();
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PressStart].active = true;
            Game1.menuMgr.ResetScene(0);
            Game1.menuMgr.transMode = MenuManager.TransitionMode.In;
            Game1.menuMgr.transFrame = 1;
            Game1.menuMgr.pauseMode = false;
            Game1.menuMgr.messageMgr.AddMsg(WelnovoText.signedInFail, new string[] { WelnovoText.signedOutOrSwitched1, WelnovoText.signedOutOrSwitched2, "", WelnovoText.signedOutOrSwitched3, WelnovoText.signedOutOrSwitched4 },
                true, false);
        }

        internal void Reset()
        {
            for (int a = 0; a < gamerData.Length; a++)
            {
                gamerData[a].Reset();
            }
        }
    }
}
