/*
 * Builds the co-op difficulty menu: a heading, seven items with three of them disabled, and scene,
 * scroll and glow targets. Update sets coopLev from whether the network session is host or client.
 * Click and Cancel change which menu level is active. Only a non-client can pick a difficulty,
 * which stores the selected item's index as the difficulty and reads the "coop" world map; a
 * client going back gets a quit confirmation.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.menu.levels
{
    public class CoopDifficulty : MenuLevel
    {
        const string PRETTY_PRINCESS = "pretty princess";
        const string EASY = "easy";
        const string NORMAL = "normal";
        const string NINJA = "ninja";
        const string SAMURAI = "samurai";
        const string BACK = "_back";
        public CoopDifficulty()
        {
           heading = new StringBuilder(WelnovoText.selectDifficulty);
           // Item order matters because Click stores the selected index as the difficulty, so easy
           // is 1, normal 2 and ninja 3; the blank entry at index 5 only spaces out Back.
           item = new MenuItem[]{ 
                new MenuItem( PRETTY_PRINCESS, WelnovoText.prettyPrincess),
                new MenuItem( EASY, WelnovoText.easy),
                new MenuItem( NORMAL, WelnovoText.normal),
                new MenuItem( NINJA, WelnovoText.ninja),
                new MenuItem( SAMURAI, WelnovoText.samurai),
                new MenuItem( "", ""),
                new MenuItem( BACK, WelnovoText.back)
            };
            item[0].enabled = false;//remove this line to enable pretty princess
            sceneLoc = SceneLoc.Smile;
            // Samurai and the blank spacer are also disabled, which leaves easy, normal, ninja and
            // back selectable.
            item[4].enabled = false;
            item[5].enabled = false;
            mapScrollGoal = new Vector2(1676, 607);

            orig = new Vector2(420, 170);
            glowGoal = new Vector2(0.75f, 0.4f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // Both heading copies slide as alpha rises: this one moves from (1, 30) at alpha 0 to
            // (0, 50) at alpha 1, and the black copy below moves from (1001, 620) to (1000, 600).
            Text.DrawJText(sprite, new Vector2(0, 50) + (1f - alpha) * new Vector2(1, -20), heading, new Color(1,1,1,alpha*.25f), 5f,0);
            Text.DrawJText(sprite, new Vector2(1000, 600) + (1f - alpha) * new Vector2(1, 20), heading, new Color(0,0,0,alpha*.85f), 5f,2);
            base.DrawHeading(sprite);
        }

        public override void Update()
        {
            if (active)
            {
                // coopLev is true only when the session is neither host nor client.
                if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
                {
                    coopLev = false;
                }
                else
                {
                    coopLev = true;
                }
            }
            base.Update();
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
                    // A client's pick is ignored here, so only a host or a local player sets the
                    // difficulty and loads the coop map.
                    if (!Game1.netSession.IsClient())
                    {
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CoopCampaign].active = true;
                        IxdaRo.player.GameSettings.difficulty = selected;
                        Game1.worldMapMgr.Read("coop");
                    }
                    break;
                case BACK:
                    if (!Game1.netSession.IsClient())
                    {
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Multiplayer].active = true;
                    }
                    else
                        Game1.menuMgr.NetGameQuitYouSure(MenuManager.LevelTitle.CoopDifficulty);
                    break;
            }
            base.Click();
        }

        public override void Cancel()
        {
            // Matches the Back item: a non-client returns to Multiplayer, while a client must
            // confirm leaving the networked game.
            if (!Game1.netSession.IsClient())
            {
                active = false;
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Multiplayer].active = true;
            }
            else
                Game1.menuMgr.NetGameQuitYouSure(MenuManager.LevelTitle.CoopDifficulty);
            base.Cancel();
        }

    }
}
