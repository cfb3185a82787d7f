/*
 * Three menu screens that each build their items in the constructor, set a scene and camera goals,
 * and switch screens by clearing their own active flag and setting another entry of
 * Game1.menuMgr.levels active. ListGames joins the network session picked by row and moves to the
 * lobby. DishChallenge lets only a non-client pick one of two characters and stores the pick in
 * the dish-challenge level. LeaderboardSpeedrunWelnovo lists campaign levels and opens the shared
 * leaderboard screen for the chosen one. Each Click and Cancel override runs its own switch first
 * and then calls the base method.
 */
using System.Text;

using IxdaRo;
using IxdaRo.levels;
using static IxdaRo.player.InvCatalog;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using IxdaRo.player;

namespace IxdaRo
{
    namespace menu
    {
        namespace levels
        {
            public class ListGames : MenuLevel
            {
                const string BACK = "_back";
                public ListGames()
                {
                    heading = new StringBuilder( WelnovoText.availableGames );

                    // Only the back item is built here, and Click treats any row other than back
                    // as a network session.
                    listGames = true;
                    item = new MenuItem[]{  new MenuItem(BACK, WelnovoText.back) };
                    sceneLoc = SceneLoc.Moon;

                    mapScrollGoal = new Vector2(957, 931);
                    orig = new Vector2(500, 140);
                    glowGoal = new Vector2(0.7f, 0.6f);

                    sceneLoc = SceneLoc.Moon;
                }
                /// <summary>
                /// Back returns to the XBLA screen, and every other row joins a session.
                /// </summary>
                public override void Click()
                {
                    switch( item[selected].str )
                    {
                        case BACK:
                            active = false;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;
                            break;
                        default:
                            active = false;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Lobby].active = true;
                            // The selected row index goes straight into availableSessions, so
                            // session rows must stay in the same order as that list. The lobby is
                            // made active before Join is called.
                            Game1.netSession.Join( Game1.netSession.availableSessions[selected] );
                            break;
                    }
                    base.Click();
                }
                public override void Cancel()
                {
                    // Cancel does the same as the back item and returns to the XBLA screen.
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;
                    base.Cancel();
                }
            }
        }
    }
    namespace menu
    {
        namespace levels
        {
            /// <summary>
            /// Character picker for the dish challenge, with one two-option character row, a
            /// spacer, and back.
            /// </summary>
            public class DishChallenge : MenuLevel
            {
                const string CHARACTER   = "character";
                const string BACK        = "_back";

                public DishChallenge()
                {
                    heading = new StringBuilder( WelnovoText.selectHero );

                    item = new MenuItem[Game1.levelMgr.levels[LevelManager.ARCADE].Count + 2 ];

                    item = new MenuItem[]{
                        new MenuItem( CHARACTER,  
                                      new string[] {   WelnovoText.theprisoner,
                                                       WelnovoText.theDishwasher },
                                      MenuItem.ItemFlag.CampaignPortrait ),
                        new MenuItem( "", "" ),
                        new MenuItem( BACK,       WelnovoText.back)
                    };

                    sceneLoc = SceneLoc.Smile;

                    mapScrollGoal = new Vector2(900, 374);
                    orig = new Vector2(640, 150);
                    glowGoal = new Vector2(0.75f, 0.3f);
                }

                public override void Click()
                {
                    // Clients ignore the click, so only a host or a local player changes screens
                    // here, but base.Click still runs for everyone.
                    if( !Game1.netSession.IsClient() )
                    {
                        switch( item[selected].str )
                        {
                            case BACK:
                                {
                                    active = false;
                                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SinglePlayer].active = true;
                                }
                                break;
                            case CHARACTER:
                                {
                                    // xSel is the choice made on the character row. A value of 0
                                    // stores character 0 and opens WelnovoDishChallenge, and any
                                    // other value stores 1 and opens DishDishChallenge. The pick
                                    // is written to arcadePlayer[0] of level 0 in the
                                    // DISH_CHALLENGE track.
                                    if( item[0].xSel == 0 )
                                    {
                                        Game1.levelMgr.levels[(LevelManager.DISH_CHALLENGE)][0].arcadePlayer[0] = 0;
                                        active = false;
                                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.WelnovoDishChallenge].active = true;
                                    }
                                    else
                                    {
                                        Game1.levelMgr.levels[(LevelManager.DISH_CHALLENGE)][0].arcadePlayer[0] = 1;
                                        active = false;
                                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.DishDishChallenge].active = true;
                                    }
                                }
                                break;
                        }
                    }
                    base.Click();
                }
                public override void Cancel()
                {
                    // Cancel follows the same rule: a client stays on this screen and only the
                    // base behaviour runs.
                    if( !Game1.netSession.IsClient() )
                    {
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SinglePlayer].active = true;
                    }
                    base.Cancel();
                }
                /// <summary>
                /// Maps a character index and a weapon slot to an inventory item. The Prisoner has
                /// slots 0 to 3 and the Dishwasher has slots 0 to 4, so Dishwasher with weapon 2
                /// returns ViolenceHammer.
                /// </summary>
                public static InvItemName ItemNameFromDishChallenge( int character, int weapon )
                {
                    switch( character )
                    {
                        case (int)DishChallengeCharacter.Prisoner:

                            switch( weapon )
                            {
                                case 0: return InvItemName.Conviction;
                                case 1: return InvItemName.CloudSword;
                                case 2: return InvItemName.Kamakazi;
                                case 3: return InvItemName.Painkiller;
                            }

                            break;
                        case (int)DishChallengeCharacter.Dishwasher:
                            switch( weapon )
                            {
                                case 0: return InvItemName.ShiftBlade;
                                case 1: return InvItemName.MeatCleavers;
                                case 2: return InvItemName.ViolenceHammer;
                                case 3: return InvItemName.TheGuillotine;
                                case 4: return InvItemName.Dekkentozter;
                            }
                            break;
                    }
                    // Any pair not matched above, such as Prisoner with weapon 4 or an unknown
                    // character, falls back to Conviction.
                    return InvItemName.Conviction;
                }

            }
        }
    }
    namespace menu
    {
        namespace levels
        {
            public class LeaderboardSpeedrunWelnovo : MenuLevel
            {
                const string BACK        = "_back";

                public LeaderboardSpeedrunWelnovo()
                {
                    heading = new StringBuilder( WelnovoText.selectLevel );

                    // One row per campaign level plus a spacer and back. With 3 levels the array
                    // has 5 slots: levels at 0 to 2, the spacer at 3 and back at 4.
                    item = new MenuItem[Game1.levelMgr.levels[LevelManager.WELNOVO_CAMPAIGN].Count + 2];
                    int idx = 0;
                    foreach( IxdaRo.levels.Level level in  Game1.levelMgr.levels[LevelManager.WELNOVO_CAMPAIGN] )
                    {
                        // The level name is both key and label, so level rows reach Click's
                        // default branch and their row index equals the level's index in the
                        // campaign list.
                        item[idx] = new MenuItem( level.name, level.name );
                        idx++;
                    }
                    // The spacer and back always take the last two slots, whatever the level
                    // count.
                    item[item.Length-2] = new MenuItem("", "");
                    item[item.Length-1] = new MenuItem(BACK, WelnovoText.back);
                    sceneLoc = SceneLoc.Guys;

                    mapScrollGoal = new Vector2(900, 374);
                    orig = new Vector2(600, 200);
                    glowGoal = new Vector2(0.75f, 0.3f);

                    scrolling = true;
                }
                public override void DrawHeading( SpriteBatch sprite )
                {
                    // The heading is drawn twice, faint white on the left and dark on the right.
                    // Each offset is scaled by (1 - alpha), so at alpha 0 the first copy sits at
                    // (70, 501) and it slides to (50, 500) as alpha reaches 1.
                    Text.DrawJText( sprite, (new Vector2(50, 500))   + ((1-alpha) * (new Vector2(20, 1))), heading, new Color( 1, 1, 1, alpha * 0.55f ), 5f, 0 );
                    Text.DrawJText( sprite, (new Vector2(1200, 600)) + ((1-alpha) * (new Vector2(-20, -1))), heading, new Color( 0, 0, 0, alpha * 0.95f ), 5f, 2 );

                    base.DrawHeading( sprite );
                }
                public override void Click()
                {
                    switch( item[selected].str )
                    {
                        case BACK:
                            active = false;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardType].active = true;
                            break;
                        default:
                            active = false;
                            // returnLev tells the shared leaderboard screen to come back here. The
                            // selected row is used both as the leaderboard index passed to Read
                            // and as the index of the campaign level whose name becomes the
                            // heading.
                            MenuLeaderboard ml = (MenuLeaderboard)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard];
                            ml.returnLev = (int)MenuManager.LevelTitle.LeaderboardSpeedrunWelnovo;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard].active = true;
                            Game1.leaderBoard.Read( selected, 0 );
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MenuLeaderBoard].heading = new StringBuilder( Game1.levelMgr.levels[LevelManager.WELNOVO_CAMPAIGN][selected].name );
                            break;
                    }
                    base.Click();
                }
                public override void Cancel()
                {
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardType].active = true;
                    base.Cancel();
                }
            }
        }
    }
}
