/*
 * Controls screen (controls = true) shown before play starts. Its behaviour depends on
 * Game1.arcade.arcadeMode. Continue starts an outgoing transition: to Arcade with difficulty
 * forced to 2 in Arcade mode, otherwise to WelnovoCampaign. Either way the goal level is 0. Back
 * and Cancel return to PAXArcade in Arcade mode and to PAX2Main otherwise.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using IxdaRo.arcade;

namespace IxdaRo.menu.levels
{
    public class PAXControls : MenuLevel
    {
        const string CONTINUE = "continue";
        const string BACK = "_back";

        public PAXControls()
        {
            heading = new StringBuilder(WelnovoText.controls);
            item = new MenuItem[] {
                new MenuItem(CONTINUE, WelnovoText.continues),
                new MenuItem(BACK, WelnovoText.back)
            };
            // Flag set on the base MenuLevel; this is the only level shown here that sets it.
            controls = true;
            sceneLoc = SceneLoc.Demons;
            mapScrollGoal = new Vector2(1676, 607);
            orig = new Vector2(420, 470);
            glowGoal = new Vector2(0.75f, 0.4f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            Text.DrawJText(sprite, new Vector2(0, 50) + (1 - alpha) * new Vector2(1, -20), heading, new Color(1, 1, 1, alpha * 0.25f), 5, 0);
            Text.DrawJText(sprite, new Vector2(1000, 600) + (1 - alpha) * new Vector2(1, 20), heading, new Color(0, 0, 0, alpha * 0.85f), 5, Text.JUSTIFY_RIGHT);
            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case CONTINUE:
                    // Arcade mode is checked when the item is clicked, not when the level is
                    // built, so a change of mode takes effect right away.
                    if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
                    {
                        // Arcade play always sets the global difficulty to 2 and overwrites any
                        // earlier setting.
                        IxdaRo.player.GameSettings.difficulty = 2;
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Arcade;
                        // transGoalLevel is set before transFrame and transMode, so the goal is in
                        // place when the outgoing transition starts.
                        Game1.menuMgr.transGoalLevel = 0;

                        Game1.menuMgr.transFrame = 1;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    }
                    else
                    {
                        // Outside Arcade mode, difficulty is left as it is and the campaign starts
                        // at level 0.
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.WelnovoCampaign;
                        Game1.menuMgr.transGoalLevel = 0;

                        Game1.menuMgr.transFrame = 1;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    }
                    break;
                case BACK:
                    active = false;
                    // Back and Cancel pick the return level with the same mode test, so both exit
                    // paths lead to the same place.
                    if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAXArcade].active = true;
                    else
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAX2Main].active = true;
                    break;
            }
            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            // Same return rule as the Back item.
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAXArcade].active = true;
            else
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAX2Main].active = true;

            base.Cancel();
        }
    }
}
