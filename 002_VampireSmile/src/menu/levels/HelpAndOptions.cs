/*
 * Help and options menu level. It builds its item list and, on click, hides itself and activates
 * the menu level for the chosen entry, indexed by MenuManager.LevelTitle. Back and cancel return
 * to the remote pause menu, the local pause menu, or the main menu, depending on how the menus
 * were entered.
 */
namespace IxdaRo.menu.levels
{
 using System.Collections.Generic;
 using System.Linq;
 using System.Text;
 using Microsoft.Xna.Framework;
 using Microsoft.Xna.Framework.Content;
 using Microsoft.Xna.Framework.GamerServices;
 using Microsoft.Xna.Framework.Graphics;
 using Microsoft.Xna.Framework.Input;
 using Microsoft.Xna.Framework.Media;


 public class HelpAndOptions : MenuLevel
 {
  /// <summary>
  /// Keys that Click matches against item[selected].str. The shown labels come from WelnovoText.
  /// </summary>
  const string HOWTOPLAY = "how to play";
  const string CONTROLS = "controls";
  const string MOUSE = "mouse";
  const string SETTINGS = "settings";
  const string CREDITS = "credits";
  const string BACK = "_back";

  public HelpAndOptions()
  {
   heading = new StringBuilder(WelnovoText.helpAndOptions);

   Init();

   mapScrollGoal = new Vector2(665, 972);
   orig = new Vector2(650, 200);
   glowGoal = new Vector2(0.25f, 0.25f);
   scrolling = true;
   sceneLoc = SceneLoc.Moon;
  }

  /// <summary>
  /// The mouse entry is added only for a keyboard owner, so item positions shift. Click therefore
  /// matches on key strings, not indices. Items with empty strings act as spacers.
  /// </summary>
  public void Init()
  {
   var list = new List<MenuItem>();

   list.Add(new MenuItem(HOWTOPLAY, WelnovoText.howToPlay));
   list.Add(new MenuItem(SETTINGS, WelnovoText.settings));
   list.Add(new MenuItem(CONTROLS, WelnovoText.controls));
   if (melvelinPort.OwnerIsKeyboard()) {
    list.Add(new MenuItem(MOUSE, WelnovoText.pc_mousecontrols));
   }
   list.Add(new MenuItem("", ""));
   list.Add(new MenuItem(CREDITS, WelnovoText.credits));
   list.Add(new MenuItem("", ""));
   list.Add(new MenuItem(BACK, WelnovoText.back));

   item = list.ToArray();
  }

  public override void Update()
  {
   base.Update();
  }


  public override void Click()
  {
   var owner = Game1.menuMgr.GetOwner();

   switch (item[selected].str) {
    case HOWTOPLAY:
     active = false;
     Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HowToPlay].active = true;
     break;

    // Controls, MouseControls and Settings have Init called so they rebuild their items when
    // opened. Settings is initialised before being activated, the other two after.
    case CONTROLS:
        active = false;
        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Controls].active = true;
        ((Controls)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Controls]).Init();
        break;

    case MOUSE:
        active = false;
        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MouseControls].active = true;
        ((MouseControls)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MouseControls]).Init();
        break;

    case SETTINGS:
     active = false;
     ((Settings)Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Settings]).Init();
     Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Settings].active = true;
     break;

    case CREDITS:
     active = false;
     Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Credits].active = true;
     break;

    // Same return path as Cancel. pauseMode chooses between the pause menus and the main menu, and
    // remotePause chooses which pause menu.
    case BACK:
     active = false;
     if (Game1.menuMgr.pauseMode) {
      if (Game1.menuMgr.remotePause) {
       Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
      } else {
       Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
      }
     } else {
      Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
     }
     break;
   }

   base.Click();
  }

  public override void Cancel()
  {
   active = false;
   if (Game1.menuMgr.pauseMode) {
    if (Game1.menuMgr.remotePause) {
     Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
    } else {
     Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
    }
   } else {
    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.MainMenu].active = true;
   }

   base.Cancel();
  }
 }
}
