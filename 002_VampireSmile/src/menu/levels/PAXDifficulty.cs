/*
 * Shows the difficulty choices, stores the chosen one in GameSettings.difficulty and then moves on
 * to the controls menu. Back and Cancel both return to the PAX2Main menu. Pretty princess, samurai
 * and tourney are disabled right after the items are built, which leaves easy, normal and ninja
 * enabled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Text;
using IxdaRo.debug;
using IxdaRo.player;
using IxdaRo.storage;

namespace IxdaRo.menu.levels
{
    public class PAXDifficulty : MenuLevel
    {
        // ITEMS
        const String PRETTY_PRINCESS = "pretty princess";
        const String EASY = "easy";
        const String NORMAL = "normal";
        const String NINJA = "ninja";
        const String SAMURAI = "samurai";
        const String TOURNEY = "tourney";

        const String BACK = "_back";

        public PAXDifficulty()
        {
            heading = new StringBuilder(WelnovoText.selectDifficulty);
            // The difficulty items sit at indices 0 to 5, and Click stores the selected index
            // itself as the difficulty. This order therefore defines the difficulty numbers: easy
            // is 1, normal is 2 and ninja is 3.
            item = new MenuItem[]
            {
                new MenuItem(PRETTY_PRINCESS, WelnovoText.prettyPrincess),
                new MenuItem(EASY, WelnovoText.easy),
                new MenuItem(NORMAL, WelnovoText.normal),
                new MenuItem(NINJA, WelnovoText.ninja),
                new MenuItem(SAMURAI, WelnovoText.samurai),
                new MenuItem(TOURNEY, WelnovoText.tourney),

                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back)
            };

            // DIFFICULTY FINISH DEMO
            item[0].enabled = false;
            item[4].enabled = false;
            item[5].enabled = false;

            sceneLoc = SceneLoc.Smile;
            mapScrollGoal = new Vector2(1676, 607);
            orig = new Vector2(420f, 170f);
            glowGoal = new Vector2(0.75F, 0.4F);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // The heading is drawn twice as it fades in. At full alpha the light copy rests at (0,
            // 50) with 0.25 opacity and the dark copy at (1000, 600) with 0.85 opacity.
            Text.DrawJText(sprite, new Vector2(0, 50) + (1.0f - alpha) * new Vector2(1, -20), heading, new Color(1.0F, 1.0F, 1.0F, alpha * 0.25F), 5F, 0);
            Text.DrawJText(sprite, new Vector2(1000, 600) + (1.0f - alpha) * new Vector2(1, +20), heading, new Color(0, 0, 0, alpha * 0.85F), 5F, 2);
            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case PRETTY_PRINCESS:
                case EASY:
                case NORMAL:
                case NINJA:
                case SAMURAI:
                case TOURNEY:
                    active = false;
                    // selected is the item index, not a lookup, so inserting an item ahead of the
                    // difficulties would shift every stored value.
                    GameSettings.difficulty = selected;
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAXControls].active = true;
                    break;
                case BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAX2Main].active = true;
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAX2Main].active = true;

            base.Cancel();
        }
    }
}
