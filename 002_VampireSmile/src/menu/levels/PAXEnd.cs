/*
 * Demo-over screen that shows three fixed lines of text above the heading and offers a single
 * continue item. Clicking that item and Cancel both switch this level off and activate the
 * PAX2Main level. The constructor also sets demoEnd.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using director;

namespace IxdaRo.menu.levels
{
    public class PAXEnd : MenuLevel
    {
        private const string CONTINUE = "continue";
        private StringBuilder[] paxString = new StringBuilder[] { new StringBuilder("demo over!"), new StringBuilder("check back for the latest awesome"), new StringBuilder("at gamedev.example and @gamedev!") };

        public PAXEnd()
        {
            heading = new StringBuilder("demo end");
            item = new MenuItem[] { new MenuItem(CONTINUE, WelnovoText.continues) };

            demoEnd = true;

            sceneLoc = SceneLoc.Demons;
            mapScrollGoal = new Vector2(1676, 607);
            orig = new Vector2(420, 470);
            glowGoal = new Vector2(0.75f, 0.4f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // The three lines are drawn at x 640 with y 200, 300 and 330, the last two spaced as a
            // pair, all faded by the level's alpha.
            Text.DrawCText(sprite, new Vector2(640, 200), paxString[0], new Color(1, 1, 1, alpha), 1.0f, 1);
            Text.DrawCText(sprite, new Vector2(640, 300), paxString[1], new Color(1, 1, 1, alpha), 1.0f, 1);
            Text.DrawCText(sprite, new Vector2(640, 330), paxString[2], new Color(1, 1, 1, alpha), 1.0f, 1);
            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                // CONTINUE is the only item, so the switch has one case, making the same
                // transition as Cancel.
                case CONTINUE:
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
