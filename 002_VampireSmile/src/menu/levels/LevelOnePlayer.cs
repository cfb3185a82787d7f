/*
 * Shows a single campaign-portrait item whose two horizontal choices pick the campaign to
 * continue. Clicking it reads that campaign's world map, sets the level track and starts the out
 * transition toward the campaign's entry level, then closes this menu. Cancel just defers to
 * MenuLevel.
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
    public class LevelOnePlayer : MenuLevel
    {
        const string PLAYER = "the dishwasher";
        const string BACK = "_back";
        public LevelOnePlayer()
        {
            heading = new StringBuilder( WelnovoText.whoContinues );

            // The text order fixes the xSel mapping: index 0 is the prisoner choice and index 1
            // the dishwasher choice, matching the switch in Click.
            item = new MenuItem[1] { 
                new MenuItem( 
                    PLAYER, new string[2]
                    {
                        WelnovoText.theprisoner,
                        WelnovoText.theDishwasher,
                    }
                , MenuItem.ItemFlag.CampaignPortrait ) };

            sceneLoc = SceneLoc.Smile;
            mapScrollGoal = new Vector2( 2176, 407 );
            orig = new Vector2( 640, 170 );
            glowGoal = new Vector2( 0.75f, 0.4f );
        }

        public override void DrawHeading( SpriteBatch sprite )
        {
            // As alpha rises to 1 the two copies slide vertically in from opposite sides; at alpha
            // 0 the first sits 20 px above its resting spot near (0, 50).
            Text.DrawJText( sprite, new Vector2( 0, 50 ) + ( 1 - alpha ) * new Vector2( 1, -20 ), heading, new Color( 1f, 1f, 1f, alpha * 0.25f ), 5.0f, Text.JUSTIFY_LEFT );
            Text.DrawJText( sprite, new Vector2( 1000, 600 ) + ( 1 - alpha ) * new Vector2( 1, 20 ), heading, new Color( 0f, 0f, 0f, alpha * 0.85f ), 5.0f, Text.JUSTIFY_RIGHT );
            base.DrawHeading( sprite );
        }
        
        public override void Click()
        {
            if( item[selected].str != null && item[selected].str == PLAYER )
            {
                switch( item[selected].xSel )
                {
                    // Welnovo campaign, entered at transition level 1.
                    case 0:
                        IxdaRo.Game1.worldMapMgr.Read( "welnovo" );
                        Game1.levelMgr.currentTrack = LevelManager.WELNOVO_CAMPAIGN;
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.WelnovoCampaign;
                        Game1.menuMgr.transGoalLevel = 1;
                        Game1.menuMgr.transFrame = 1.0f;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                        break;
                    // Dish campaign, entered at transition level 0.
                    case 1:
                        IxdaRo.Game1.worldMapMgr.Read( "dish" );
                        Game1.levelMgr.currentTrack = LevelManager.DISH_CAMPAIGN;
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.DishCampaign;
                        Game1.menuMgr.transGoalLevel = 0;
                        Game1.menuMgr.transFrame = 1.0f;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                        break;
                }
                // Runs for any xSel, so an unmatched value closes the menu without starting a
                // transition.
                this.active = false;
            }
            base.Click();
        }

        public override void Cancel()
        {
            base.Cancel();
        }
    }
}
