/*
 * Screen for choosing local or online multiplayer, with a spacer and back. While the screen is
 * active, Update disables the online item whenever GuideStuff reports a trial. Click checks that
 * the main player's signed-in gamer exists and may join online sessions before opening the XBLA
 * screen, and posts an error message otherwise. Choosing local clears the second player slot and
 * both player names before opening player select.
 */
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo
{
    namespace menu
    {
        namespace levels
        {
            public class MultiplayerType : MenuLevel
            {
                const string LOCAL  = "local";
                const string XBL    = "xbox live";
                const string BACK = "_back";

                public MultiplayerType()
                {
                    heading = new StringBuilder( WelnovoText.multiplayer );

                    item = new MenuItem[]{ new MenuItem(LOCAL,  WelnovoText.local),
                                           new MenuItem(XBL,    WelnovoText.xboxLive),
                                           new MenuItem("", ""),
                                           new MenuItem( BACK, WelnovoText.back)
                                       };

                    mapScrollGoal = new Vector2(957, 931);
                    orig = new Vector2(500, 140);
                    glowGoal = new Vector2(0.7f, 0.6f);

                    sceneLoc = SceneLoc.Smile;
                }
                public override void Update()
                {
                    // Checked every frame while active, so the online row follows the trial state
                    // as it changes.
                    if( active )
                    {
                        if( IxdaRo.guidestuff.GuideStuff.GetTrial() )
                            item[1].enabled = false;
                        else
                            item[1].enabled = true;
                    }
                    base.Update();
                }
                public override void DrawHeading( SpriteBatch sprite )
                {
                    // These camera targets replace the constructor's values each time the heading
                    // is drawn.
                    mapScrollGoal = new Vector2(1157, 931);
                    orig = new Vector2(600, 140);
                    glowGoal = new Vector2(0.9f, 0.6f);

                    Text.DrawJText( sprite, (new Vector2(450, 50))   + ((1-alpha) * (new Vector2(1, -20))), heading, new Color( 0, 0, 0, alpha * 0.85f ), 8f, 0 );
                    Text.DrawJText( sprite, (new Vector2(1000, 400)) + ((1-alpha) * (new Vector2(1,  20))), heading, new Color( 1, 1, 1, alpha * 0.35f ), 5f, 2 );

                    base.DrawHeading( sprite );
                }
                public override void Click()
                {
                    switch( item[selected].str )
                    {
                        case LOCAL:
                            active = false;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SelectPlayers].active = true;
                            // Resetting mainPlayer[1] to -1 makes SelectPlayers wait for a second
                            // controller to join again, and the cleared names drop the previous
                            // players' names.
                            Game1.mainPlayer[1] = -1;
                            Game1.gamePlayerMgr.gamePlayer[1].nameStr = null;
                            Game1.gamePlayerMgr.gamePlayer[0].nameStr = null;
                            break;
                        case XBL:
                            bool error = false;
                            // Online play needs a gamer signed in at mainPlayer[0] whose
                            // privileges allow online sessions. A missing gamer and a missing
                            // privilege post the same three-line message.
                            if( IxdaRo.guidestuff.GuideStuff.GetSignedInGamerAtIndex( Game1.mainPlayer[0] ) == null )
                            {
                                error = true;
                            }
                            else
                            {
                                if( !IxdaRo.guidestuff.GuideStuff.GetSignedInGamerAtIndex( Game1.mainPlayer[0] ).Privileges.AllowOnlineSessions )
                                {
                                    error = true;
                                }
                            }
                            if( error )
                            {
                                Game1.menuMgr.messageMgr.AddMsg( WelnovoText.epicFail, new string[] {  WelnovoText.needToBeSignedInXBL1,
                                                                                                    WelnovoText.needToBeSignedInXBL2,
                                                                                                    WelnovoText.needToBeSignedInXBL3 },
                                                                 true, true );
                            }
                            else
                            {
                                active = false;
                                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].active = true;
                                // XBLA item 2 starts disabled and is enabled only when the main
                                // gamer's party size is above zero.
                                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].item[2].enabled = false;
                                if( IxdaRo.guidestuff.GuideStuff.GetSignedInGamerAtIndex( Game1.mainPlayer[0] ) != null )
                                {
                                    if( IxdaRo.guidestuff.GuideStuff.GetSignedInGamerAtIndex( Game1.mainPlayer[0] ).PartySize > 0 )
                                    {
                                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.XBLA].item[2].enabled = true;
                                    }
                                }
                            }
                            break;
                        case BACK:
                            active = false;
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
                            break;
                    }
                    base.Click();
                }
                public override void Cancel()
                {
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
                    base.Cancel();
                }
            }
        }
    }
}
