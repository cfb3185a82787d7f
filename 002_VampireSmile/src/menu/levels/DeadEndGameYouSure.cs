/*
 * A confirmation menu shown after death that asks whether to end the current game. Choosing ok
 * deactivates this level: a client first disposes its network session, then a host starts a
 * fade-out to the host lobby and sends the session back to the lobby, while other players fade out
 * to the end-game goal. Choosing cancel, or backing out, closes this level and reactivates the
 * YouAreDead level. Both Click and Cancel call their base methods after this work.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace IxdaRo.menu.levels
{
public class DeadEndGameYouSure : MenuLevel
{
    const string QUIT = "ok";
    const string CANCEL = "cancel";

    public DeadEndGameYouSure() : base()
    {
        heading = new System.Text.StringBuilder(WelnovoText.endCurrentGame);
        message = new System.Text.StringBuilder[] {
            new System.Text.StringBuilder(WelnovoText.youWillLose1),
            new System.Text.StringBuilder(WelnovoText.youWillLose2)
        };
        item = new MenuItem[] {
            new MenuItem(DeadEndGameYouSure.QUIT, WelnovoText.ok),
            new MenuItem(DeadEndGameYouSure.CANCEL, WelnovoText.cancel)
        };

        // scene viewer variables
        mapScrollGoal = new Vector2(900f, 374f);
        orig = new Vector2(640f, 300);
        glowGoal = new Vector2(0.7f, 0.6f);
    }

    public override void DrawHeading(SpriteBatch sprite)
    {
        // The heading is drawn twice, a faint white copy on the left and a dark copy on the right;
        // their offsets shrink to zero as alpha nears 1, e.g. alpha 0.5 moves the white copy by
        // (10, 0.5) and the dark one by (-10, -0.5).
        Text.DrawJText(sprite, new Vector2(50f, 300f)
                                    + (1f - alpha) * new Vector2(20f, 1f),
                                    heading, new Color(1f, 1f, 1f, alpha * 0.35f), 5f, 0);
        Text.DrawJText(sprite, new Vector2(1200f, 400f)
                                    + (1f - alpha) * new Vector2(-20f, -1f),
                                    heading, new Color(0.0f, 0.0f, 0.0f, alpha * 0.95f), 5f, 2);

        base.DrawHeading(sprite);
    }

    public override void Click()
    {
        // The selected item's str key is matched against the QUIT and CANCEL constants given to
        // the items.
        switch (item[selected].str)
        {
            case DeadEndGameYouSure.QUIT:
                {
                    active = false;

                    if (Game1.netSession.IsClient())
                    {
                        Game1.netSession.Dispose();
                    }

                    // A transFrame of 1 with mode Out starts a fade-out; transGoal sets where it
                    // leads, the lobby for a host and end-game otherwise.
                    if (Game1.netSession.IsHost())
                    {
                        Game1.menuMgr.transFrame = 1f;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.HostLobby;
            
                        Game1.netSession.netGame.SendBackToLobby(Game1.netSession.session);
                    }
                    else
                    {
                        Game1.menuMgr.transFrame = 1f;
                        Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                        Game1.menuMgr.transGoal = MenuManager.TransitionGoal.EndGame;
                    }
                    break;
                }

            case DeadEndGameYouSure.CANCEL:
                {
                    // Cancel reopens the YouAreDead menu, the same as the Cancel method.
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.YouAreDead].active = true;
                    break;
                }
        }

        base.Click();
    }

    public override void Cancel()
    {
        active = false;
        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.YouAreDead].active = true;
        base.Cancel();
    }


}
}
