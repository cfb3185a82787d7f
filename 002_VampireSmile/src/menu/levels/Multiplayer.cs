/*
 * Lets the player choose co-op story or two-player arcade. Update marks the menu as not co-op
 * while a network session is hosted or joined. Clicks from a network client change nothing here,
 * and a client who cancels gets the quit-network-game prompt instead. For everyone else, back and
 * cancel lead to the host lobby when hosting, or to the multiplayer type menu otherwise.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using IxdaRo.debug;
using IxdaRo.guidestuff;
using IxdaRo.arcade;
using IxdaRo.audio;

namespace IxdaRo.menu.levels
{
    public class Multiplayer : MenuLevel
    {
        const string STORY = "coop story";
        const string ARCADE = "arcade mode";

        const string BACK = "_back";

        public Multiplayer()
        {
            heading = new System.Text.StringBuilder(WelnovoText.multiplayer);
            item = new MenuItem[]
            {
                new MenuItem(STORY, WelnovoText.coopStory),
                new MenuItem(ARCADE, WelnovoText.arcadeMode),
                new MenuItem("", ""),
                new MenuItem(BACK, WelnovoText.back)
            };

            sceneLoc = SceneLoc.Guys;
            mapScrollGoal = new Vector2(343f + 1114f, 43f + 988f);
            orig = new Vector2(700, 180);
            glowGoal = new Vector2(0.2f, 0.8f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            Text.DrawJText(sprite, new Vector2(450, 50) + (1f - alpha) * new Vector2(1f, -20f),
                heading, new Color(0, 0, 0, alpha * 0.85f), 8f,
                0);
            Text.DrawJText(sprite, new Vector2(1000, 400) + (1f - alpha) * new Vector2(1f, 20f),
                heading, new Color(1f, 1f, 1f, alpha * 0.35f), 5f,
                2);

            base.DrawHeading(sprite);
        }

        public override void Update()
        {
            // coopLev is refreshed only while this menu is active, so it keeps its last value
            // while another menu is showing.
            if (active)
            {
                if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
                    coopLev = false;
                else
                    coopLev = true;
            }

            base.Update();
        }

        public override void Click()
        {
            // A client's selection is dropped, though base.Click still runs below.
            if (Game1.netSession.IsClient() == false)
            {
                switch (item[selected].str)
                {
                    case STORY:
                        // Story turns arcade mode off and points the level manager's current track
                        // at the co-op campaign before the difficulty menu takes over.
                        Game1.arcade.arcadeMode = Arcade.ArcadeMode.Off;

                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CoopDifficulty].active = true;

                        Game1.levelMgr.currentTrack = IxdaRo.levels.LevelManager.COOP_CAMPAIGN;

                        // Rows 0, 4 and 5 of menu level 11 are disabled in trial mode and enabled
                        // when unlockAll is on. Trial is checked first, so it wins when both hold.
                        // With neither, the rows keep their current state.
                        if (GuideStuff.GetTrial())
                        {
                            Game1.menuMgr.levels[11].item[0].enabled = false;
                            Game1.menuMgr.levels[11].item[4].enabled = false;
                            Game1.menuMgr.levels[11].item[5].enabled = false;
                        }
                        else if (DebugManager.unlockAll)
                        {
                            Game1.menuMgr.levels[11].item[0].enabled = true;
                            Game1.menuMgr.levels[11].item[4].enabled = true;
                            Game1.menuMgr.levels[11].item[5].enabled = true;
                        }

                        break;
                    case ARCADE:
                        // Arcade always starts with two players here.
                        Game1.arcade.arcadeMode = Arcade.ArcadeMode.Arcade;
                        Game1.arcade.players = 2;

                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ArcadeLevels].active = true;
                        break;
                    case BACK:
                        active = false;

                        // Back behaves like Cancel does for hosts and offline players.
                        if (Game1.netSession.IsHost())
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostLobby].active = true;
                        else
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MultiplayerType].active = true;
                        break;
                }
            }

            base.Click();
        }

        public override void Cancel()
        {
            if (Game1.netSession.IsClient() == false)
            {
                active = false;
                if (Game1.netSession.IsHost())
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HostLobby].active = true;
                else
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MultiplayerType].active = true;
            }
            else
            {
                // This menu's title is handed to the quit prompt, because a client has no direct
                // way back from here.
                Game1.menuMgr.NetGameQuitYouSure(MenuManager.LevelTitle.Multiplayer);
            }

            base.Cancel();
        }
    }
}
