/*
 * Top-level menu. Each item's id string selects a branch in Click, and most branches move to
 * another level by clearing this level's active flag and setting the target's flag. Before it
 * switches, the single-player and multiplayer branches enable or disable an item on the target
 * level, depending on the trial check. The achievements branch opens a Guide screen without
 * leaving this level. The leaderboards branch may post an error message and stay here.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using IxdaRo.menu.msgs;

namespace IxdaRo.menu.levels
{
    public class MainMenu : MenuLevel
    {
        const string SINGLE_PLAYER = "single player";
        const string MULTIPLAYER = "multiplayer";
        const string ACHIEVEMENTS = "achievements";
        const string LEADERBOARDS = "leaderboards";
        const string HELPANDOPTIONS = "help & options";
        const string DEBUG = "debug";
        const string QUIT = "quit";

        public MainMenu()
        {
            heading = new StringBuilder(WelnovoText.mainMenu);
            // The entry with empty strings matches no case in Click, so selecting it only runs
            // base.Click.
            item = new MenuItem[] {
                new MenuItem(SINGLE_PLAYER, WelnovoText.singlePlayer),
                new MenuItem(MULTIPLAYER, WelnovoText.multiplayer),
                new MenuItem("", ""),
                new MenuItem(ACHIEVEMENTS, WelnovoText.achievements),
                new MenuItem(LEADERBOARDS, WelnovoText.leaderboards),
                new MenuItem(HELPANDOPTIONS, WelnovoText.helpAndOptions),
                new MenuItem(QUIT, "Quit")
            };

            sceneLoc = SceneLoc.Water;
            mapScrollGoal = new Vector2(675, 772);
            orig = new Vector2(800, 150);
            glowGoal = new Vector2(0.25f, 0.45f);
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            // Two copies of the heading slide in vertically in opposite directions as alpha rises
            // to 1.
            Text.DrawJText(sprite, new Vector2(450, 50) + (1 - alpha) * new Vector2(1, -20), heading, new Color(0, 0, 0, alpha * 0.85f), 8, 0);
            Text.DrawJText(sprite, new Vector2(1200, 500) + (1 - alpha) * new Vector2(1, 20), heading, new Color(1, 1, 1, alpha * 0.55f), 5, Text.JUSTIFY_RIGHT);
            base.DrawHeading(sprite);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case SINGLE_PLAYER:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SinglePlayer].active = true;
                    // Entering single player disposes any existing network session.
                    Game1.netSession.Dispose();

                    // levels[2] and item[2] are fixed numeric indices, not LevelTitle values, so
                    // changing the level or item order changes which entry this toggles.
                    if (IxdaRo.guidestuff.GuideStuff.GetTrial())
                    {
                        Game1.menuMgr.levels[2].item[2].enabled = false;
                    }
                    else
                    {
                        Game1.menuMgr.levels[2].item[2].enabled = true;
                    }
                    break;
                case MULTIPLAYER:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MultiplayerType].active = true;
                    // Clears the second main-player slot before multiplayer setup.
                    Game1.mainPlayer[1] = -1;
                    if (IxdaRo.guidestuff.GuideStuff.GetTrial())
                    {
                        Game1.menuMgr.levels[15].item[1].enabled = false;
                    }
                    else
                    {
                        Game1.menuMgr.levels[15].item[1].enabled = true;
                    }
                    break;
                case ACHIEVEMENTS:
                    // Shows achievements only for the signed-in gamer whose PlayerIndex matches
                    // mainPlayer[0]; if none matches, nothing opens.
                    for (int u = 0; u < Gamer.SignedInGamers.Count; u++)
                    {
                        if (Gamer.SignedInGamers[u].PlayerIndex == (PlayerIndex)Game1.mainPlayer[0])
                        {
                            Guide.ShowAchievementsEXT(Gamer.SignedInGamers[u].PlayerIndex);
                        }
                    }
                    break;
                case LEADERBOARDS:
                    // The menu stays here only when the gamer is found and is not signed in to
                    // Live; a null gamer still goes on to the leaderboard menu.
                    bool errorPassed = false;

                    SignedInGamer siga = IxdaRo.guidestuff.GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[0]);

                    if (siga != null && !siga.IsSignedInToLive)
                    {
                        Game1.menuMgr.messageMgr.AddMsg(WelnovoText.cantReadLeaderboards,
                        WelnovoText.youMustBeSignedInLive1,
                        WelnovoText.youMustBeSignedInLive2,
                        WelnovoText.youMustBeSignedInLive3);
                        errorPassed = true;
                    }

                    if (!errorPassed)
                    {
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardType].active = true;
                    }
                    break;
                case HELPANDOPTIONS:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
                    ((HelpAndOptions)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions]).Init();
                    // Enables the item third from the end; with a 6-item list that is index 3.
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].item[Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].item.Length - 3].enabled = true;
                    break;
                case DEBUG:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Debug].active = true;
                    break;
                case QUIT:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.QuitYouSure].active = true;
                    
                    break;
            }
            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            // Backing out of the main menu returns to PressStart.
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PressStart].active = true;
            
            base.Cancel();
        }
    }
}
