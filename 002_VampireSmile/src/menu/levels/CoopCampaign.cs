/*
 * Menu screen listing the co-op campaign levels over the world map. Entries are built in the order
 * of the level manager's co-op list, so the selected index is the level index. While visible,
 * Update drives the world map, and while active it sets coopLev only when there is no net session.
 * A host or offline player's Click starts the menu transition into the chosen level, and a host
 * also starts the campaign on the network session. Clients cannot pick a level. Cancel returns to
 * the difficulty menu, or asks a client whether to quit the net game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using System.Text;


using IxdaRo.director;




namespace IxdaRo.menu.levels
{
    //=============================================================================================//
    public class CoopCampaign : MenuLevel
    {
        const string BACK = "_back";

        public CoopCampaign()
        {
            heading = new StringBuilder(WelnovoText.selectLevel);
            // Each entry gets an empty key and the level's name. Click therefore handles a pick in
            // its default branch and identifies the level only by selected.
            item = new MenuItem[Game1.levelMgr.levels[IxdaRo.levels.LevelManager.COOP_CAMPAIGN].Count];

            int idx = 0;
            foreach (IxdaRo.levels.Level lev in Game1.levelMgr.levels[IxdaRo.levels.LevelManager.COOP_CAMPAIGN])
            {
                item[idx] = new MenuItem("", lev.name);
                idx++;
            }
            
            worldmap = true;
            mapScrollGoal = new Vector2(900, 374);
            orig = new Vector2(600, 200);
            glowGoal = new Vector2(0.75f, 0.3f);

            scrolling = true;
        }

        //-------------------------------------------------------------------------------------//
        public override void DrawHeading(SpriteBatch sprite)
        {
            // The heading is drawn twice: faint white at left and near-opaque black at right. Each
            // copy slides in as alpha rises, starting 20 px off when alpha is 0.
            Text.DrawJText(sprite, new Vector2(50, 500) + (1.0f - alpha) * new Vector2(20f, 1f), heading, new Color(1f, 1f, 1f, alpha * 0.55f), 5f);
            Text.DrawJText(sprite, new Vector2(1200, 600) + (1.0f - alpha) * new Vector2(-20f, -1f), heading, new Color(0f, 0f, 0f, alpha * 0.95f), 5f, 2);

            base.DrawHeading(sprite);
        }

        //-------------------------------------------------------------------------------------//
        public override void Update()
        {
            // The world map is updated only while the menu is at least partly visible.
            if (alpha > 0.0f)
            {
                Game1.worldMapMgr.Update();
                Game1.worldMapMgr.MenuUpdate(selected);
            }

            if (active)
            {
                // coopLev ends up true only when this machine is neither host nor client.
                if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
                    coopLev = false;
                else
                    coopLev = true;
            }

            base.Update();

        }

        //-------------------------------------------------------------------------------------//
        public override void Click()
        {
            // The client check covers only the selection; base.Click still runs for clients.
            if (!Game1.netSession.IsClient())    // unavailable to clients
            {
                string str = item[selected].str;

                switch (str)
                {
                    case BACK:
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CoopDifficulty].active = true;
                        break;

                    default:
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.CoopCampaign;
                        // The selected index is passed to the transition as the level to load.
                        Game1.menuMgr.transGoalLevel = selected;
                        Game1.menuMgr.transFrame = 1.0f;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;

                        // The host also sends the same level index to the network game so that
                        // connected players start it.
                        if (Game1.netSession.IsHost())
                            Game1.netSession.netGame.StartCampaignGame(Game1.netSession.session, selected);
                        break;
                }
            }
            base.Click();
        }

        //-------------------------------------------------------------------------------------//
        public override void Cancel()
        {
            if (!Game1.netSession.IsClient())
            {
                active = false;
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CoopDifficulty].active = true;
            }
            else  // a client can't back out alone; ask to quit the net game
            {
                Game1.menuMgr.NetGameQuitYouSure(MenuManager.LevelTitle.CoopCampaign);
            }
            base.Cancel();
        }
    }


}
