/*
 * Purchase menu level. While visible, it forwards updates to the menu manager's buy object. It
 * closes itself once GuideStuff.GetTrial reports false, or when cancelled.
 */
namespace IxdaRo.menu.levels
{
 using IxdaRo.guidestuff;

 using Microsoft.Xna.Framework;

 public class BuyLev : MenuLevel
 {
  /// <summary>
  /// When set, leaving starts the menu manager's fade-out toward Quit instead of reactivating menu
  /// level 0.
  /// </summary>
  public bool quitOnExit;

  public BuyLev()
  {
   heading = new System.Text.StringBuilder(WelnovoText.buy);

   item = new MenuItem[] { new MenuItem(" ", " ") };
   buy = true;

   mapScrollGoal = new Vector2(665, 972);
   orig = new Vector2(800, 200);
   glowGoal = new Vector2(0.25f, 0.25f);
   scrolling = true;
   sceneLoc = SceneLoc.Demons;
  }

  public override void Update()
  {
   if (alpha > 0) {
    Game1.menuMgr.buy.Update();
   }

   // Closes the screen the same way Cancel does, as soon as the game no longer reports a trial.
   if (active && !GuideStuff.GetTrial()) {
    active = false;
    if (quitOnExit) {
     Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Quit;
     Game1.menuMgr.transGoalLevel = selected;
     Game1.menuMgr.transFrame = 1;
     Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
    } else {
     Game1.menuMgr.levels[0].active = true;
    }
   }

   base.Update();
  }

  public override void Click()
  {
   base.Click();
  }

  public override void Cancel()
  {
   active = false;
   if (quitOnExit) {
    Game1.menuMgr.transGoal = MenuManager.TransitionGoal.Quit;
    Game1.menuMgr.transGoalLevel = selected;
    Game1.menuMgr.transFrame = 1;
    Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
   } else {
    Game1.menuMgr.levels[0].active = true;
   }

   base.Cancel();
  }
 }
}
