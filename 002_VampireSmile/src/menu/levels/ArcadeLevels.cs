/*
 * Builds the arcade level-select menu and turns a selection into a transition into that arcade
 * level. The items are one per arcade level in LevelManager order, then a blank spacer and a back
 * entry. An item's index therefore equals its level index and is passed on as selected. Click and
 * Cancel act only on non-client machines. A host also tells the network session which level to
 * start, while a client's cancel asks to leave the net game.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using director;
using IxdaRo.menu.msgs;


using static IxdaRo.player.InvCatalog;
using IxdaRo.sprites;

using IxdaRo.storage;

using IxdaRo.player;

using IxdaRo.levels;
using IxdaRo.solo;




using IxdaRo.guidestuff;


namespace IxdaRo.menu.levels
{
    public class ArcadeLevels : MenuLevel
    {
        const string BACK = "_back";
        public ArcadeLevels()
        {
            heading = new StringBuilder( WelnovoText.selectLevel );
            arcadeScores = true;

            // Two extra slots hold the spacer and the back entry after the levels.
            item = new MenuItem[Game1.levelMgr.levels[LevelManager.ARCADE].Count + 2];

            int i = 0;
            foreach( Level level in Game1.levelMgr.levels[LevelManager.ARCADE] )
            {
                item[i] = new MenuItem( level.name, level.name );
                i++;
            }
            // An empty display text makes MenuItem leave str null.
            item[item.Length - 2] = new MenuItem( "", "" );
            item[item.Length - 1] = new MenuItem( BACK, WelnovoText.back );

            sceneLoc = SceneLoc.Smile;
            mapScrollGoal = new Vector2( 900, 374 );
            orig = new Vector2( 640, 200 );
            glowGoal = new Vector2( 0.75f, 0.3f );
            scrolling = true;
        }

        public override void Update()
        {
            if( active )
            {
                // coopLev is true only for a two-player game that is neither host nor client.
                if( Game1.arcade.players == 2 )
                {
                    if( Game1.netSession.IsHost() )
                        coopLev = false;
                    else if( Game1.netSession.IsClient() )
                        coopLev = false;
                    else
                        coopLev = true;
                }
                else coopLev = false;
            }
            base.Update();
        }
        
        public override void DrawHeading( SpriteBatch sprite )
        {
            // Both heading copies slide into place as alpha rises to 1; at alpha 0.5 the first
            // sits 10 px right of and 0.5 px below (50, 500).
            Text.DrawJText( sprite, new Vector2( 50, 500 ) + ( 1 - alpha ) * new Vector2( 20, 1 ), heading, new Color( 1f, 1f, 1f, alpha * 0.55f ), 5.0f, Text.JUSTIFY_LEFT );
            Text.DrawJText( sprite, new Vector2( 1200, 600 ) + ( 1 - alpha ) * new Vector2( -20, -1 ), heading, new Color( 0f, 0f, 0f, alpha * 0.95f ), 5.0f, Text.JUSTIFY_RIGHT );
            base.DrawHeading( sprite );
        }

        public override void Click()
        {
            if (!IxdaRo.Game1.netSession.IsClient())
            {
                if (item[selected].str != null && item[selected].str == BACK)
                {
                    this.active = false;
                    // Back returns to the one-player or two-player menu, depending on the arcade
                    // player count.
                    if (Game1.arcade.players == 1)
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SinglePlayer].active = true;
                    else
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Multiplayer].active = true;
                }
                else
                {
                    // Any other item sets difficulty 2 and starts the out transition, using the
                    // selected index as the level.
                    IxdaRo.player.GameSettings.difficulty = 2;
                    Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Arcade;
                    Game1.menuMgr.transGoalLevel = selected;
                    Game1.menuMgr.transFrame = 1.0f;
                    Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    if (IxdaRo.Game1.netSession.IsHost())
                    {
                        IxdaRo.Game1.netSession.netGame.StartArcadeGame(IxdaRo.Game1.netSession.session, selected);
                    }
                }
            }
            base.Click();
        }
        
        public override void Cancel()
        {
            if( !IxdaRo.Game1.netSession.IsClient() )
            {
                this.active = false;
                if( Game1.arcade.players == 1 )
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SinglePlayer].active = true;
                else
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Multiplayer].active = true;
            }
            else
                Game1.menuMgr.NetGameQuitYouSure( MenuManager.LevelTitle.ArcadeLevels );
            base.Cancel();
        }
    }
}
