/*
 * Builds and shows the moves list. RefreshMovesList chooses weapon blocks from
 * Game1.movesListCatalog, using story progress outside arcade mode and the current level's two
 * arcade weapons inside it. MakeList flattens those blocks into menu rows, records where each
 * block starts in scrollIdx, and points scrollVal at the owner's equipped weapon.
 * MovesListBase.GetLength and MakeList must agree on how many rows a block takes. RemotePause
 * rebuilds this list for the pausing player before opening it, SelectPlayers gates the start of
 * local co-op, and Cleaver supplies one weapon block.
 */
using System.Text;

using IxdaRo;
using IxdaRo.player;
using IxdaRo.menu.levels.moveslist;
using IxdaRo.levels;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace IxdaRo.menu
{
    namespace levels
    {
        /// <summary>
        /// Scrolling screen whose rows are rebuilt by RefreshMovesList rather than fixed once in
        /// the constructor.
        /// </summary>
        public class MovesList : MenuLevel
        {
            const string BACK          = "_back";

            /// <summary>
            /// Scroll offset at which each weapon block begins, with one entry per block passed to
            /// the most recent MakeList call.
            /// </summary>
            public float[] scrollIdx;

            public MovesList()
            {
                heading = new StringBuilder(WelnovoText.movesList);

                // Built once at construction for owner 0, and rebuilt later for whichever player
                // opens it through RemotePause.
                RefreshMovesList();

                scrolling = true;
                movesList = true;

                mapScrollGoal = new Vector2(900, 374);
                orig = new Vector2(600, 200);
                glowGoal = new Vector2(0.75f, 0.3f);
            }
            /// <summary>
            /// Shorthand that rebuilds the list for owner 0.
            /// </summary>
            public void RefreshMovesList()
            {
                RefreshMovesList(0);
            }
            /// <summary>
            /// owner indexes the player whose arcade weapons and equipped loadout weapon are
            /// consulted.
            /// </summary>
            public void RefreshMovesList(int owner)
            {
                MovesListCatalog catalog = (MovesListCatalog)Game1.movesListCatalog;
                // Outside arcade mode the blocks follow story progress, read from levelType and
                // the matching phase counter. Inside arcade mode they come from the current level.
                if( Game1.arcade.arcadeMode == arcade.Arcade.ArcadeMode.Off )
                {
                    switch( Game1.player.levelType )
                    {
                        case Level.LevelType.WelnovoLevel:
                            // Welnovo blocks accumulate with phase: phase 4 shows one block, 5 to
                            // 6 two, 7 to 9 three, 10 to 11 four, and 12 to 15 five. Phases past
                            // 15, and level types other than the two handled, leave item and
                            // scrollIdx as they were.
                            switch( Game1.player.welnovoPhase )
                            {
                                case 0:
                                    // In phase 0, the practice track shows catalog entry 11 alone,
                                    // and any other track shows the SHIFT and Cleavers blocks.
                                    if( Game1.levelMgr.currentTrack == LevelManager.WELNOVO_PRACTICE )
                                    {
                                        MovesListBase[] l = new MovesListBase[1];
                                        l[0] = catalog.movesList[11];
                                        MakeList( l, owner );
                                    }
                                    else
                                    {
                                        MovesListBase[] l = new MovesListBase[2];
                                        l[0] = catalog.movesList[4]; //SHIFT
                                        l[1] = catalog.movesList[6]; //Cleavers
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 1:
                                    // Phase 1 sets a single message row directly and skips
                                    // MakeList, so scrollIdx and scrollVal keep their values from
                                    // the previous build.
                                    item = new MenuItem[] {
                                        new MenuItem("", WelnovoText.noMovesAvailable)
                                    };
                                    break;
                                case 2:
                                case 3:
                                    {
                                        // Phases 2 and 3 show the same single block, catalog entry
                                        // 11, that the practice track uses.
                                        MovesListBase[] l = new MovesListBase[1];
                                        l[0] = catalog.movesList[11];
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 4:
                                    {
                                        MovesListBase[] l = new MovesListBase[1];
                                        l[0] = catalog.movesList[0]; //Conviciton
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 5:
                                case 6:
                                    {
                                        MovesListBase[] l = new MovesListBase[2];
                                        l[0] = catalog.movesList[0]; //Conviciton
                                        l[1] = catalog.movesList[1];
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 7:
                                case 8:
                                case 9:
                                    {
                                        MovesListBase[] l = new MovesListBase[3];
                                        l[0] = catalog.movesList[0]; //Conviciton
                                        l[1] = catalog.movesList[1];
                                        l[2] = catalog.movesList[8];
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 10:
                                case 11:
                                    {
                                        MovesListBase[] l = new MovesListBase[4];
                                        l[0] = catalog.movesList[0]; //Conviciton
                                        l[1] = catalog.movesList[1];
                                        l[2] = catalog.movesList[8];
                                        l[3] = catalog.movesList[2]; //Kamikazi
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 12:
                                case 13:
                                case 14:
                                case 15:
                                    {
                                        MovesListBase[] l = new MovesListBase[5];
                                        l[0] = catalog.movesList[0]; //Conviciton
                                        l[1] = catalog.movesList[1];
                                        l[2] = catalog.movesList[8];
                                        l[3] = catalog.movesList[2]; //Kamikazi
                                        l[4] = catalog.movesList[9];
                                        MakeList( l, owner );
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case Level.LevelType.DishLevel:
                            // Dish blocks accumulate the same way: phase 0 shows one block, 1 two,
                            // 2 to 4 three, 5 to 6 four, and 7 to 10 five.
                            switch( Game1.player.dishPhase )
                            {
                                case 0:
                                    {
                                        MovesListBase[] l = new MovesListBase[1];
                                        l[0] = catalog.movesList[4]; //SHIFT
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 1:
                                    {
                                        MovesListBase[] l = new MovesListBase[2];
                                        l[0] = catalog.movesList[4]; //SHIFT
                                        l[1] = catalog.movesList[6]; //Meat Cleavers
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 2:
                                case 3:
                                case 4:
                                    {
                                        MovesListBase[] l = new MovesListBase[3];
                                        l[0] = catalog.movesList[4]; //SHIFT
                                        l[1] = catalog.movesList[6]; //Meat Cleavers
                                        l[2] = catalog.movesList[5]; //Violence Hammer
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 5:
                                case 6:
                                    {
                                        MovesListBase[] l = new MovesListBase[4];
                                        l[0] = catalog.movesList[4]; //SHIFT
                                        l[1] = catalog.movesList[6]; //Meat Cleavers
                                        l[2] = catalog.movesList[5]; //Violence Hammer
                                        l[3] = catalog.movesList[7]; //The Guillotine
                                        MakeList( l, owner );
                                    }
                                    break;
                                case 7:
                                case 8:
                                case 9:
                                case 10:
                                    {
                                        MovesListBase[] l = new MovesListBase[5];
                                        l[0] = catalog.movesList[4]; //SHIFT
                                        l[1] = catalog.movesList[6]; //Meat Cleavers
                                        l[2] = catalog.movesList[5]; //Violence Hammer
                                        l[3] = catalog.movesList[7]; //The Guillotine
                                        l[4] = catalog.movesList[10];
                                        MakeList( l, owner );
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                    }
                }
                else
                {
                    // Arcade mode always shows exactly two blocks, one for each weapon slot in
                    // this owner's row of the current level's arcadeWeapon. MoveCatalogIdx turns
                    // each weapon into a catalog index.
                    MovesListBase[] l = new MovesListBase[2];
                    l[0] = catalog.movesList[MoveCatalogIdx( Game1.levelMgr.levels[Game1.levelMgr.currentTrack][Game1.levelMgr.currentLevel].arcadeWeapon[owner, 0] )];
                    l[1] = catalog.movesList[MoveCatalogIdx( Game1.levelMgr.levels[Game1.levelMgr.currentTrack][Game1.levelMgr.currentLevel].arcadeWeapon[owner, 1] )];
                    MakeList( l, owner );
                }
            }
            /// <summary>
            /// Turns an inventory weapon into its index in the moves catalog, so CloudSword gives 8
            /// and Kamakazi gives 2. Names not listed fall back to 4, the same index as ShiftBlade.
            /// </summary>
            private int MoveCatalogIdx( IxdaRo.player.InvCatalog.InvItemName name )
            {
                switch( name )
                {
                    case IxdaRo.player.InvCatalog.InvItemName.ShiftBlade:
                        return 4;
                    case IxdaRo.player.InvCatalog.InvItemName.MeatCleavers:
                        return 6;
                    case IxdaRo.player.InvCatalog.InvItemName.ViolenceHammer:
                        return 5;
                    case IxdaRo.player.InvCatalog.InvItemName.TheGuillotine:
                        return 7;
                    case IxdaRo.player.InvCatalog.InvItemName.Dekkentozter:
                        return 10;
                    case IxdaRo.player.InvCatalog.InvItemName.Conviction:
                        return 0;
                    case IxdaRo.player.InvCatalog.InvItemName.CloudSword:
                        return 8;
                    case IxdaRo.player.InvCatalog.InvItemName.Kamakazi:
                        return 2;
                    case IxdaRo.player.InvCatalog.InvItemName.Painkiller:
                        return 9;
                    default:
                        return 4;
                }
            }
            /// <summary>
            /// Flattens the blocks into menu rows. Each block becomes a weapon title, a blank,
            /// three rows per move (name, description, spacer) and one trailing spacer, which
            /// totals 3 + 3 × moves rows.
            /// </summary>
            private void MakeList( MovesListBase[] list, int owner )
            {
                int arrSz = 0;
                // The total is summed first so the array is allocated once at its exact size. The
                // loop below writes exactly GetLength rows per block, so the two must stay in
                // step.
                for( int i=0; i<list.Length; ++i )
                {
                    arrSz += list[i].GetLength();
                }

                int idx = 0;
                item = new MenuItem[arrSz];
                float scrollPos = 0;
                scrollIdx = new float[list.Length];

                for( int j=0; j<list.Length; ++j )
                {
                    // The block's start is saved before its height is added, and it is used both
                    // for scrollIdx and for the equipped-weapon jump below.
                    float oldScrollPos = scrollPos;
                    scrollIdx[j] = scrollPos;
                    item[idx] = new MenuItem("", list[j].weapon);
                    item[idx+1] = new MenuItem("", "");

                    // The title and blank together advance the scroll by 92, each move adds 90,
                    // and the trailing spacer adds nothing. For two blocks where the first is the
                    // 20-move Cleaver, scrollIdx becomes 0 and 1892.
                    scrollPos += 92;
                    idx += 2;

                    for( int k=0; k<list[j].move.Length; ++k )
                    {
                        // Move rows are built with the extra true argument and explicitly enabled,
                        // unlike the title, blank and trailing rows.
                        item[idx] = new MenuItem("", list[j].move[k].name, true);
                        item[idx+1] = new MenuItem("", list[j].move[k].desc, true);
                        item[idx+2] = new MenuItem("", " ", true);
                        item[idx].enabled = true;
                        item[idx+1].enabled = true;
                        item[idx+2].enabled = true;
                        idx += 3;
                        scrollPos += 90;
                    }
                    item[idx] = new MenuItem("", " ");
                    ++idx;

                    // When characters exist, the block whose item name matches the weapon at the
                    // owner's current loadout and weapIdx sets scrollVal to its start, so the list
                    // opens on the equipped weapon. With no match, scrollVal is left unchanged.
                    if( Game1.character != null )
                    {
                        if( list[j].name == Game1.gamePlayerMgr.gamePlayer[owner].loadOut[Game1.character[owner].loadOut].weapon[Game1.character[owner].weapIdx] )
                        {
                            scrollVal = oldScrollPos;
                        }
                    }
                }
            }
            /// <summary>
            /// Same two-copy heading that slides in with alpha, as on the leaderboard level screen.
            /// </summary>
            public override void DrawHeading( SpriteBatch sprite )
            {
                Text.DrawJText( sprite, (new Vector2(50, 500)) + ((1-alpha) * (new Vector2(20, 1))), heading, new Color( 1, 1, 1, alpha * 0.55f ), 5f, 0 );
                Text.DrawJText( sprite, (new Vector2(1200, 600)) + ((1-alpha) * (new Vector2(-20, -1))), heading, new Color( 0, 0, 0, alpha * 0.95f ), 5f, 2 );

                base.DrawHeading( sprite );
            }
            public override void Click()
            {
                base.Click();
            }
            public override void Cancel()
            {
                active = false;
                // Closing returns to the pause screen that applies: the remote pause screen when
                // menuMgr.remotePause is set, otherwise the local pause menu.
                if( Game1.menuMgr.remotePause )
                {
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
                }
                else
                {
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
                }
                base.Cancel();
            }
        }
    }
    namespace levels
    {
        /// <summary>
        /// Screen where both local players must join before co-op continues.
        /// </summary>
        public class SelectPlayers : MenuLevel
        {
            public SelectPlayers()
            {
                heading = new StringBuilder( WelnovoText.selectPlayers );

                selectPlayers = true;

                item = new MenuItem[]{      new MenuItem("press start!", WelnovoText.pressStart) };
                sceneLoc = SceneLoc.Moon;
                coopLev = true;

                mapScrollGoal = new Vector2(1457, 1031);
                orig = new Vector2(600, 180);
                glowGoal = new Vector2(0.2f, 0.8f);
            }
            public override void Update()
            {
                base.Update();
            }
            public override void Click()
            {
                // Advancing waits until this screen is active, faded in past 0.9 alpha, and both
                // player slots hold a controller rather than -1. Until then only base.Click runs.
                if( active && alpha > 0.9f && Game1.mainPlayer[0] > -1 && Game1.mainPlayer[1] > -1 )
                {
                    active = false;
                    // Demo modes go to the PAX controls screen. Otherwise the multiplayer screen
                    // opens with its first item enabled only when GuideStuff.demo is false.
                    if( GameState.paxDemoMode || GameState.longDemoMode )
                    {
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAXControls].active = true;
                    }
                    else
                    {
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Multiplayer].active = true;
                        if( IxdaRo.guidestuff.GuideStuff.demo )
                        {
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Multiplayer].item[0].enabled = false;
                        }
                        else
                        {
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Multiplayer].item[0].enabled = true;
                        }
                    }
                }
                base.Click();
            }
            public override void Cancel()
            {
                active = false;
                // Backing out follows the same split: demo modes return to the PAX arcade screen,
                // and all others return to the main menu.
                if( GameState.paxDemoMode || GameState.longDemoMode )
                {
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAXArcade].active = true;
                }
                else
                {
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
                }
                base.Cancel();
            }
        }
    }
    namespace levels
    {
        /// <summary>
        /// Pause screen shown when the game was paused from the other side of a session.
        /// </summary>
        public class RemotePause : MenuLevel
        {
            const string RESUME_GAME    = "resume game";
            const string MOVES_LIST     = "moves list";
            const string ACHIEVEMENTS   = "achievements";
            const string LEADERBOARDS   = "leaderboards";
            const string HELPANDOPTIONS = "help & options";
            const string HOWTOPLAY      = "how to play";
            const string DEBUG          = "debug";
            const string QUIT           = "end game";
            const string CONTROLS       = "controls";

            public RemotePause()
            {
                heading = new StringBuilder( WelnovoText.remotelyPaused );

                // Demo modes get a shorter list, with controls in place of achievements,
                // leaderboards, how to play and help.
                if( GameState.paxDemoMode || GameState.longDemoMode )
                {
                    item = new MenuItem[]{
                        new MenuItem( MOVES_LIST, WelnovoText.movesList ),
                        new MenuItem( "", "" ),
                        new MenuItem( CONTROLS, WelnovoText.controls ),
                        new MenuItem( QUIT,     WelnovoText.exitGame )
                    };
                }
                else
                {
                    item = new MenuItem[]{
                        new MenuItem( MOVES_LIST,     WelnovoText.movesList ),
                        new MenuItem( "", "" ),
                        new MenuItem( ACHIEVEMENTS,   WelnovoText.achievements ),
                        new MenuItem( LEADERBOARDS,   WelnovoText.leaderboards ),
                        new MenuItem( HOWTOPLAY,      WelnovoText.howToPlay ),
                        new MenuItem( HELPANDOPTIONS, WelnovoText.helpAndOptions ),
                        new MenuItem( QUIT,           WelnovoText.exitGame )
                    };
                }

                mapScrollGoal = new Vector2(675, 772);
                orig = new Vector2(800, 200);
                glowGoal = new Vector2(0.25f, 0.45f);
            }
            public override void DrawHeading( SpriteBatch sprite )
            {
                Text.DrawJText( sprite, (new Vector2(450, 50))   + ((1-alpha) * (new Vector2(1, -20))), heading, new Color( 0, 0, 0, alpha * 0.85f ), 8f, 0 );
                Text.DrawJText( sprite, (new Vector2(1200, 500)) + ((1-alpha) * (new Vector2(1,  20))), heading, new Color( 1, 1, 1, alpha * 0.55f ), 5f, 2 );

                base.DrawHeading( sprite );
            }
            public override void Click()
            {
                switch( item[selected].str )
                {
                    case MOVES_LIST:
                        active = false;
                        // The list is rebuilt for menuMgr.owner before being shown, so it reflects
                        // that player's weapons instead of the owner 0 list built at construction.
                        MovesList ml = (MovesList)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MovesList];
                        ml.RefreshMovesList( Game1.menuMgr.owner );
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MovesList].active = true;
                        break;
                    case ACHIEVEMENTS:

                        // Shows achievements for the signed-in gamer whose PlayerIndex matches
                        // mainPlayer[0]. This branch leaves active unchanged, so the pause screen
                        // stays the current level.
                        for( int i=0; i<Gamer.SignedInGamers.Count; ++i )
                        {
                            if( Gamer.SignedInGamers[i].PlayerIndex == (PlayerIndex)Game1.mainPlayer[0] )
                            {
                                Guide.ShowAchievementsEXT( Gamer.SignedInGamers[i].PlayerIndex );
                            }
                        }
                        break;
                    case LEADERBOARDS:
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.LeaderBoardType].active = true;
                        break;
                    case HOWTOPLAY:
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HowToPlay].active = true;
                        break;
                    case HELPANDOPTIONS:
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
                        break;
                    case CONTROLS:
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Controls].active = true;
                        break;
                    case DEBUG:
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Debug].active = true;
                        break;
                    case QUIT:
                        active = false;
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.EndGameYouSure].active = true;
                        break;
                    default:
                        break;
                }
                base.Click();
            }
            /// <summary>
            /// Cancel makes no other level active, so backing out here runs only the base
            /// behaviour.
            /// </summary>
            public override void Cancel()
            {
                base.Cancel();
            }

        }
    }
    namespace levels.moveslist
    {
        /// <summary>
        /// One weapon's block in the moves list: its display title, the inventory item used to
        /// match the equipped weapon, and its moves.
        /// </summary>
        public class MovesListBase
        {
            public string weapon;
            public IxdaRo.player.InvCatalog.InvItemName name;

            public Move[] move;

            /// <summary>
            /// Number of rows this block produces in MovesList.MakeList: 3 fixed rows plus 3 per
            /// move, so 7 moves give 24.
            /// </summary>
            public int GetLength()
            {
                return 3 + (move.Length * 3);
            }
        }
    }
    namespace levels.moveslist
    {
        /// <summary>
        /// Moves block for the meat cleavers. Its 20 moves make GetLength return 63.
        /// </summary>
        public class Cleaver : MovesListBase
        {
            public Cleaver()
            {
                weapon = WelnovoText.meatCleavers;
                name = IxdaRo.player.InvCatalog.InvItemName.MeatCleavers;

                // Each entry pairs a localized move name with its input sequence, written as
                // bracketed button tokens.
                move = new Move[]{
                    new Move(WelnovoText.cleavers_ochoSlam,           "[x] [x] [x] [x] [x]" ),
                    new Move(WelnovoText.cleavers_dishiuken,          "[x] [x] [x] [d][x]" ),
                    new Move(WelnovoText.cleavers_ochodishiuken,      "[x] [x] [x] [x] [d][x]" ),
                    new Move(WelnovoText.cleavers_crossSlash,         "[x] [x] [y]"),
                    new Move(WelnovoText.cleavers_crossedEight,       "[x] [x] [x] [y]"), 
                    new Move(WelnovoText.cleavers_perfectChop,        "[x] [x] [x] [x] [y]" ), 
                    new Move(WelnovoText.cleavers_dishkick,           "[x] [x] [u][x]" ),
                    new Move(WelnovoText.cleavers_dishKickCombo,      "[x] [x] [x] [u][x]" ),
                    new Move(WelnovoText.cleavers_trickyDishKick,     "[x] [y]" ),
                    new Move(WelnovoText.cleavers_finisher,           "[y]"),
                    new Move(WelnovoText.cleavers_kitchenSploder,     "[y] [x]"),
                    new Move(WelnovoText.cleavers_aerator,            "[x] [x] [x] [x]"),
                    new Move(WelnovoText.cleavers_aerialEight,        "[x] [x] [x] [y]"),
                    new Move(WelnovoText.cleavers_cleaverDrop,        "[y]"),
                    new Move(WelnovoText.cleavers_rollingBlades,      "[x] [x]"),
                    new Move(WelnovoText.cleavers_rollingLaunch,      "[x] [d][x]" ),
                    new Move(WelnovoText.cleavers_cleaverBlast,       "[x]" ),
                    new Move(WelnovoText.cleavers_cleaverKill,        "[x]" ),
                    new Move(WelnovoText.cleavers_cleaverHackNSlash,  "[b]" ),
                    new Move(WelnovoText.cleavers_birdOfPrey,         "[x]" )
                };
            }
        }
    }
}
