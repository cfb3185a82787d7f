/*
 * Offers creating a public or a private online match. Either choice hides this menu, shows the
 * host lobby and then asks netSession to host in that mode. Back and cancel return to the XBLA
 * menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.menu.levels
{
    public class CustomMatch : MenuLevel
    {
        const string CREATE_PUBLIC_MATCH = "create public match";
        const string CREATE_PRIVATE_MATCH = "create private match";

        const string BACK = "_back";

        public CustomMatch()
        {
            heading = new System.Text.StringBuilder(WelnovoText.customMatch);
            item = new MenuItem[]
            {
                new MenuItem(CREATE_PUBLIC_MATCH, WelnovoText.createPublicMatch),
                new MenuItem(CREATE_PRIVATE_MATCH, WelnovoText.createPrivateMatch),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back)
            };

            // DrawHeading reassigns these three values each time it runs, so they hold only until
            // the first heading draw.
            mapScrollGoal = new Vector2(343f + 614f, 43f + 888f);
            orig = new Vector2(500, 140);
            glowGoal = new Vector2(0.7f, 0.6f);
            sceneLoc = SceneLoc.Moon;
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // These values replace the constructor's. The scroll goal moves 200 further along x
            // (1157 instead of 957), the origin x moves to 600 and the glow x to 0.9.
            mapScrollGoal = new Vector2(343f + 814f, 43f + 888f);
            orig = new Vector2(600, 140);
            glowGoal = new Vector2(0.9f, 0.6f);

            // At alpha 0 the large black title sits 20 above its resting place at (450, 50), and
            // the faint white one sits 20 below (1000, 400). Both settle into place as alpha
            // reaches 1.
            Text.DrawJText(sprite, new Vector2(450, 50) + (1f - alpha) * new Vector2(1f, -20f),
                heading, new Color(0, 0, 0, alpha * 0.85f), 8f,
                0);
            Text.DrawJText(sprite, new Vector2(1000, 400) + (1f - alpha) * new Vector2(1f, 20f),
                heading, new Color(1f, 1f, 1f, alpha * 0.35f), 5f,
                2);

            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            // Entries are matched by key. The blank spacer's empty key matches no case, so for it
            // only base.Click runs.
            switch (item[selected].str)
            {
                case CREATE_PUBLIC_MATCH:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostLobby].active = true;

                    Game1.netSession.Host();
                    break;
                case CREATE_PRIVATE_MATCH:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostLobby].active = true;

                    Game1.netSession.HostPrivate();
                    break;
                case BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;

            base.Cancel();
        }
    }
}
