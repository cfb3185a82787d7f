/*
 * A demo menu for choosing one or two arcade players. Its literal English labels serve as both key
 * and display text. One player sets the count and opens the PAXControls menu. Two players also
 * sets mainPlayer[1] to -1 and clears both gamePlayer names before opening player selection. Back
 * and cancel go to the PAX2Main menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.menu.levels
{
    public class PAXArcade : MenuLevel
    {
        const string SOLO = "1 player";
        const string COO = "2 players";

        const string BACK = "_back";

        public PAXArcade()
        {
            // The heading is a fixed string rather than a WelnovoText entry.
            heading = new System.Text.StringBuilder("arcade mode");
            item = new MenuItem[]
            {
                new MenuItem(SOLO, SOLO),
                new MenuItem(COO, COO),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back)
            };

            sceneLoc = SceneLoc.Smile;
            mapScrollGoal = new Vector2(343f + 1333f, 43f + 564f);

            orig = new Vector2(420, 170);

            glowGoal = new Vector2(0.75f, 0.4f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // Both heading copies slide 20 along y into place as alpha goes from 0 to 1.
            Text.DrawJText(sprite, new Vector2(0, 50) + (1f - alpha) * new Vector2(1f, -20f),
                heading, new Color(1f, 1f, 1f, alpha * 0.25f), 5f,
                0);
            Text.DrawJText(sprite, new Vector2(1000, 600) + (1f - alpha) * new Vector2(1f, 20f),
                heading, new Color(0f, 0f, 0f, alpha * 0.85f), 5f,
                2);

            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            // Rows are matched by key. The blank spacer matches no case, so for it only base.Click
            // runs.
            switch (item[selected].str)
            {
                case SOLO:
                    active = false;
                    Game1.arcade.players = 1;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAXControls].active = true;
                    break;
                case COO:
                    Game1.arcade.players = 2;
                    // These resets happen before SelectPlayers becomes active, so that menu starts
                    // with no second main player and no player names.
                    Game1.mainPlayer[1] = -1;
                    Game1.gamePlayerMgr.gamePlayer[1].nameStr = null;
                    Game1.gamePlayerMgr.gamePlayer[0].nameStr = null;

                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SelectPlayers].active = true;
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
