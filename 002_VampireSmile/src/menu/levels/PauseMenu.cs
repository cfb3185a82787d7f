/*
 * Builds the in-game pause menu and routes each selection to another menu level. The constructor
 * picks a shorter item list in either demo mode, swapping achievements, leaderboards and help for
 * a controls entry. Click matches the selected item's key against the string constants. Most cases
 * hand control over by clearing this level's active flag and setting it on the target entry in
 * Game1.menuMgr.levels, while resume and Cancel call UnPause instead. base.Click and base.Cancel
 * run after each case.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo;
using IxdaRo.menu;
using IxdaRo.menu.levels;
using IxdaRo.menu.msgs;
using IxdaRo.guidestuff;

namespace IxdaRo.menu.levels
{
    public class PauseMenu : MenuLevel
    {
		/// <summary>
		/// Click switches on these keys, so each must stay distinct from the others; the displayed
		/// text comes separately from WelnovoText.
		/// </summary>
		private const string RESUME_GAME = "resume game";
		private const string MOVES_LIST = "moves list";
        private const string ACHIEVEMENTS = "achievements";
        private const string LEADERBOARDS = "leaderboards";
		private const string HELPANDOPTIONS = "help & options";
        private const string DEBUG = "debug";
		private const string QUIT = "end game";
		private const string CONTROLS = "controls";

        public PauseMenu() // constructor
        {
			heading = new System.Text.StringBuilder(WelnovoText.paused);
            if (GameState.paxDemoMode || GameState.longDemoMode)
            {
				// The item with an empty key and text matches no case in Click, so selecting it
				// only runs base.Click.
				item = new MenuItem[] {
                    new MenuItem(RESUME_GAME, WelnovoText.resumeGame),
					new MenuItem(MOVES_LIST, WelnovoText.movesList),
					new MenuItem("",""),
                    new MenuItem(CONTROLS, WelnovoText.controls),
					new MenuItem(QUIT, WelnovoText.exitGame)
                };
            }
            else
            {
                item = new MenuItem[] {
                    new MenuItem(RESUME_GAME, WelnovoText.resumeGame),
					new MenuItem(MOVES_LIST, WelnovoText.movesList),
					new MenuItem("",""),
					new MenuItem(ACHIEVEMENTS, WelnovoText.achievements),
					new MenuItem(LEADERBOARDS, WelnovoText.leaderboards),
					new MenuItem(HELPANDOPTIONS, WelnovoText.helpAndOptions),
					new MenuItem(QUIT, WelnovoText.exitGame)
                };
            }

			mapScrollGoal = new Vector2(675, 680 + 80 + 12);
			orig = new Vector2(800, 200); // set coordinates
			glowGoal = new Vector2(0.25f, 0.45f);
        }
		
        public override void DrawHeading(SpriteBatch sprite)
        {
            // Two copies of the heading slide into place as alpha goes from 0 to 1: at alpha 0
            // they are offset by (1,-20) and (1,20), at alpha 1 by nothing.
            Text.DrawJText(sprite, new Vector2(450, 50) + (1 - alpha) * new Vector2(1, -20), heading, new Color(0, 0, 0, alpha * 0.85f), 8, Text.JUSTIFY_LEFT);
            Text.DrawJText(sprite, new Vector2(1200, 500) + (1 - alpha) * new Vector2(1, 20), heading, new Color(1, 1, 1, alpha * 0.55f), 5, Text.JUSTIFY_RIGHT);
            base.DrawHeading(sprite);
        }
		
		public override void Click() // 4-The player selected an item
        {
            // The key string, not the item's position, decides the action, so both item lists can
            // share these cases.
            switch (item[selected].str)
            {
                case RESUME_GAME:
					Game1.menuMgr.UnPause();
                    break;
																
				case MOVES_LIST:
                    {
				        active = false;
				        // The moves list is rebuilt for the menu owner before it is made active.
				        MovesList ml = (MovesList)(Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MovesList]);
				        ml.RefreshMovesList(Game1.menuMgr.owner);
				        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MovesList].active = true;
                    }
					break;

                case ACHIEVEMENTS:
                    {
                        // Show Achievements via GUIDE
                        for (int p = 0; p < Gamer.SignedInGamers.Count; p++)
                        {
                            // Only the signed-in gamer whose PlayerIndex matches the owner's main
                            // player gets the achievements view.
                            if ((int)Gamer.SignedInGamers[p].PlayerIndex == Game1.mainPlayer[Game1.menuMgr.owner])
                            {
                                Guide.ShowAchievementsEXT(Gamer.SignedInGamers[p].PlayerIndex);
                            }
                        }
                    }
                    break;

                case LEADERBOARDS:
                    {
                        // see if main player is signed in live
                        bool failedtoAccess = false;
                        SignedInGamer player = GuideStuff.GetSignedInGamerAtIndex(Game1.mainPlayer[Game1.menuMgr.owner]);

                        // Only a gamer who is found but is not on Live is refused with a message.
                        // If no gamer is found at that index, player is null and the leaderboard
                        // type menu still opens.
                        if (player != null && !player.IsSignedInToLive)
                        {
                            Game1.menuMgr.messageMgr.AddMsg(WelnovoText.cantReadLeaderboards, new string[] { WelnovoText.youMustBeSignedInLive1, WelnovoText.youMustBeSignedInLive2, WelnovoText.youMustBeSignedInLive3 });
                            failedtoAccess = true;
                        }

                        if (!failedtoAccess)
                        {
                            active = false;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardType].active = true;
                        }
                    }
                    break;
				
				case HELPANDOPTIONS: // help and options submenu
					active = false;
					Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
					((HelpAndOptions)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions]).Init();
		            // Disables the entry third from the end of the help and options list, after
		            // Init has run; with six items that is index 3.
		            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].item[Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].item.Length - 3].enabled = false;
					break;

				case CONTROLS:
					active = false;
					Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Controls].active = true;
					break;
				
				case DEBUG:
					{
	                    active = false;
	                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Debug].active = true;
					}
					break;
								
				case QUIT:
                    active = false;
                    // Choosing quit only opens the EndGameYouSure level and ends nothing here.
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.EndGameYouSure].active = true;
					break;
            }
			base.Click();
        }
		
        public override void Cancel() // pressed B (pause) from PauseMenu
        {
            // Cancel leaves the pause entirely rather than stepping back to a parent level.
            Game1.menuMgr.UnPause();
            base.Cancel();
        }
    }
}
