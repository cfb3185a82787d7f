/*
 * Menu screen that picks two weapons for the dishwasher's dish challenge and then starts it. The
 * constructor builds two weapon pickers, a go item and a back item. Click and Cancel act only when
 * this machine is not a network client, and both always pass on to the base class. Go writes each
 * picker's choice into the dish challenge level's arcade weapons, sets difficulty 2 and starts the
 * menu's out transition. Back or cancel hides this screen and reactivates the DishChallenge menu
 * level.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.menu.levels {
    // The dish challenge played as the dishwasher: DishChallenge sets arcadePlayer[0] = 1 and opens this to pick his two weapons.
    public class DishDishChallenge : MenuLevel {

        const string WEAP1 = "weap1";
        const string WEAP2 = "weap2";

        const string GO = "go!";
        const string BACK = "_back";

        public DishDishChallenge() : base() {
            heading = new StringBuilder(WelnovoText.selectWeapons);

            // Click reads the weapon choices from item[0] and item[1], so the two pickers must
            // stay first. Both pickers list the same five weapons in the same order, so a picker's
            // xSel is the index passed to ItemNameFromDishChallenge.
            item = new MenuItem[] {
                new MenuItem(WEAP1, new string[] { WelnovoText.shiftBlade, WelnovoText.meatCleavers, WelnovoText.violenceHammer, WelnovoText.theGuillotine, WelnovoText.dekkentozter }, MenuItem.ItemFlag.DishWeapons),
                new MenuItem(WEAP2, new string[] { WelnovoText.shiftBlade, WelnovoText.meatCleavers, WelnovoText.violenceHammer, WelnovoText.theGuillotine, WelnovoText.dekkentozter }, MenuItem.ItemFlag.DishWeapons),

                new MenuItem("", ""),
                new MenuItem(GO, WelnovoText.go),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back),
            };

            sceneLoc = SceneLoc.Demons;
            mapScrollGoal = new Vector2(900f, 374f);
            orig = new Vector2(640f, 100f);
            glowGoal = new Vector2(0.75f, 0.3f);
        }

        public override void Click() {
            if (!Game1.netSession.IsClient()) {
                switch (item[selected].str) {
                    case BACK:
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.DishChallenge].active = true;
                        break;

                    case GO:
                        // Slot i of loadout row 0 gets picker i's choice. For example, xSel 2 on
                        // the second picker goes to arcadeWeapon[0, 1].
                        for (int i = 0; i < 2; i++)
                            Game1.levelMgr.levels[IxdaRo.levels.LevelManager.DISH_CHALLENGE][0].arcadeWeapon[0, i] = DishChallenge.ItemNameFromDishChallenge((int)DishChallengeCharacter.Dishwasher, item[i].xSel);

                        IxdaRo.player.GameSettings.difficulty = 2;
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.DishChallenge;
                        Game1.menuMgr.transGoalLevel = selected;
                        Game1.menuMgr.transFrame = 1f;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;

                        break;
                }
            }

            base.Click();
        }

        public override void Cancel() {
            if (!Game1.netSession.IsClient()) {
                active = false;
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.DishChallenge].active = true;
            }

            base.Cancel();
        }
    }
}
