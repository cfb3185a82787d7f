/*
 * Builds the "select character" menu screen with three entries: the single playable character with
 * a campaign portrait, a blank spacer, and a back entry. Choosing the character stores its
 * horizontal selection in GameState.paxLevel and hands control to the PAXDifficulty level. Back or
 * cancel returns to PAX2Main.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.menu.levels
{
    public class PAXMain : MenuLevel
    {
        const string PLAYER = "the dishwasher";
        const string BACK = "_back";
        public PAXMain()
        {
            heading = new System.Text.StringBuilder("select character");

            item = new MenuItem[3]
            {
                new MenuItem(PLAYER, new string[] { "welnovo", PLAYER }, MenuItem.ItemFlag.CampaignPortrait),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back),
            };
            sceneLoc = SceneLoc.Water;
            mapScrollGoal = new Vector2(2176f, 407f);
            orig = new Vector2(640f, 170f);
            glowGoal = new Vector2(0.75f, 0.4f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // The heading is drawn twice, as a faint white copy and a dark copy, and both slide in
            // as alpha rises. At alpha 0 the first sits at (1,30) and the second at (1001,620). At
            // alpha 1 both offsets reach zero.
            Text.DrawJText(sprite, new Vector2(0f, 50) + (1f - alpha) * new Vector2(1f, -20f), heading, new Color(1f, 1f, 1f, alpha * 0.25f),5f,0);
            Text.DrawJText(sprite, new Vector2(1000f, 600) + (1f - alpha) * new Vector2(1f, 20f), heading, new Color(0f, 0f, 0f, alpha * 0.85f),5f,2);
            
            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            // The blank spacer's empty string matches neither case, so choosing it only runs
            // base.Click.
            switch (item[selected].str)
            {
                case PLAYER:
                    GameState.paxLevel = item[selected].xSel;
                    Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.PAXDifficulty].active = true;
                    active = false;
                    break;

                case PAXMain.BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.PAX2Main].active = true;
                    break;
            }

            base.Click();
        }
        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.PAX2Main].active = true;

            base.Cancel();
        }
    }
}
