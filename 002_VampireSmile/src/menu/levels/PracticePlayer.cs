/*
 * Holds two menu levels. PracticePlayer chooses which character the player controls in a practice
 * lesson and starts the menu manager's outward transition towards the matching practice goal.
 * ClientQuitYouSure asks for confirmation before leaving a network session. In Click and Cancel,
 * each level clears its own active flag, then either activates another entry in
 * Game1.menuMgr.levels or sets the transition fields, and finally passes on to the base class.
 * Items are matched by their str key, which is separate from the localized text shown.
 */
namespace IxdaRo.menu.levels
   {
   /// <summary>
   /// Menu for selecting which player you control in practice lessons.
   /// </summary>
   public class PracticePlayer : MenuLevel
      {
      /// <summary>
      /// Item keys compared in Click. The visible labels come from WelnovoText, so these strings
      /// can change only if the switch cases change with them.
      /// </summary>
      private const string PLAYER = "the dishwasher";
      private const string BACK = "_back";

      /// <summary>
      /// Initialize the menu.
      /// </summary>
      public PracticePlayer()
         {
         heading = new System.Text.StringBuilder(WelnovoText.selectPlayer);

         // The first item carries two choices, read through xSel in Click. The empty item is a
         // spacer that matches no case, so clicking it only reaches base.Click.
         item = new MenuItem[]
            {
            new MenuItem(PLAYER, new string[]{WelnovoText.theprisoner, WelnovoText.theDishwasher}, MenuItem.ItemFlag.CampaignPortrait),
            new MenuItem(""   , ""),
            new MenuItem(BACK,   WelnovoText.back)
            };

         sceneLoc = SceneLoc.Smile;
         mapScrollGoal = new Microsoft.Xna.Framework.Vector2(2176, 407);
         orig = new Microsoft.Xna.Framework.Vector2(640, 170);

         glowGoal = new Microsoft.Xna.Framework.Vector2(0.75f, 0.4f);
         }

      /// <summary>
      /// Draw the heading for the menu.
      /// </summary>
      /// <param name="sprite">The sprite system to draw with.</param>
      public override void DrawHeading(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite)
         {
         // The heading is drawn twice, as a faint white copy and a dark copy, each sliding into
         // place as alpha rises. At alpha 0 the first copy is offset by (1, -20); at alpha 1 it
         // has no offset.
         Text.DrawJText(sprite, new Microsoft.Xna.Framework.Vector2(000, 50) + (1f - alpha) * new Microsoft.Xna.Framework.Vector2(1, -20), heading, new Microsoft.Xna.Framework.Color(1f, 1f, 1f, alpha * 0.25f), 5f, 0);
         Text.DrawJText(sprite, new Microsoft.Xna.Framework.Vector2(1000, 600) + (1f - alpha) * new Microsoft.Xna.Framework.Vector2(1, 20), heading, new Microsoft.Xna.Framework.Color(0, 0, 0, alpha * 0.85f), 5f, 2);
         base.DrawHeading(sprite);
         }

      /// <summary>
      /// Mouse clicking in this menu.
      /// </summary>
      public override void Click()
         {
         switch (item[selected].str)
            {
            case PLAYER:
               // Choice 0 leads to the WelnovoPractice goal and choice 1 to DishPractice. Both
               // first turn arcade mode off and set difficulty to 2. They then arm the transition
               // by setting transFrame to 1 and transMode to Out, recording the selected index.
               switch (item[selected].xSel)
                  {
                  case 0:
                     Game1.arcade.arcadeMode = IxdaRo.arcade.Arcade.ArcadeMode.Off;
                     IxdaRo.player.GameSettings.difficulty = 2;
                     Game1.menuMgr.transGoal = MenuManager.TransitionGoal.WelnovoPractice;
                     Game1.menuMgr.transGoalLevel = selected;
                     Game1.menuMgr.transFrame = 1;
                     Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                     break;

                  case 1:
                     Game1.arcade.arcadeMode = IxdaRo.arcade.Arcade.ArcadeMode.Off;
                     IxdaRo.player.GameSettings.difficulty = 2;
                     Game1.menuMgr.transGoal = MenuManager.TransitionGoal.DishPractice;
                     Game1.menuMgr.transGoalLevel = selected;
                     Game1.menuMgr.transFrame = 1;
                     Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                     break;
                  }

               // Runs after either choice, and also when xSel matches neither case.
               active = false;
               break;

            #region BACK
            // Back and Cancel both reopen the single-player level.
            case BACK:
               active = false;
               Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SinglePlayer].active = true;
               break;
            #endregion
            }

         base.Click();
         }

      /// <summary>
      /// Cancel out of this menu.
      /// </summary>
      public override void Cancel()
         {
         active = false;
         Game1.menuMgr.levels[(int)MenuManager.LevelTitle.SinglePlayer].active = true;

         base.Cancel();
         }
      }

   /// <summary>
   /// Player is sure they want to exit the game.
   /// </summary>
   public class ClientQuitYouSure : MenuLevel
      {
      /// <summary>
      /// Back level.
      /// </summary>
      public int backLev;

      private const string QUIT = "ok";
      private const string CANCEL = "cancel";

      /// <summary>
      /// Initialize the menu.
      /// </summary>
      public ClientQuitYouSure()
         {
         heading = new System.Text.StringBuilder(WelnovoText.exitGameSession);
         message = new System.Text.StringBuilder[] 
            {
            new System.Text.StringBuilder(WelnovoText.youWillLose1),
            new System.Text.StringBuilder(WelnovoText.youWillLose2)
            };

         item = new MenuItem[]
            {
            new MenuItem(QUIT,   WelnovoText.ok),
            new MenuItem(CANCEL, WelnovoText.cancel)
            };

         mapScrollGoal = new Microsoft.Xna.Framework.Vector2(900, 374);
         orig = new Microsoft.Xna.Framework.Vector2(400, 200);

         glowGoal = new Microsoft.Xna.Framework.Vector2(0.7f, 0.6f);
         }

      /// <summary>
      /// Draw the heading for the menu.
      /// </summary>
      /// <param name="sprite">The sprite system to draw with.</param>
      public override void DrawHeading(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite)
         {
         Text.DrawJText(sprite, new Microsoft.Xna.Framework.Vector2(50, 300) + (1f - alpha) * new Microsoft.Xna.Framework.Vector2(20, 1), heading, new Microsoft.Xna.Framework.Color(1f, 1f, 1f, alpha * 0.35f), 5f, 0);
         Text.DrawJText(sprite, new Microsoft.Xna.Framework.Vector2(1200, 400) + (1f - alpha) * new Microsoft.Xna.Framework.Vector2(-20, -1), heading, new Microsoft.Xna.Framework.Color(0, 0, 0, alpha * 0.95f), 5f, 2);
         base.DrawHeading(sprite);
         }

      /// <summary>
      /// Mouse clicking in this menu.
      /// </summary>
      public override void Click()
         {
         switch (item[selected].str)
            {
            case QUIT:
               active = false;
               // The network session is disposed before the transition to ResetMenu is armed.
               Game1.netSession.Dispose();
               Game1.menuMgr.transFrame = 1;
               Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
               Game1.menuMgr.transGoal = MenuManager.TransitionGoal.ResetMenu;

               break;

            case CANCEL:
               active = false;
               // backLev indexes Game1.menuMgr.levels. Whoever opens this menu must set it first,
               // because both the cancel item and Cancel reopen that level.
               Game1.menuMgr.levels[backLev].active = true;

               break;
            }

         base.Click();
         }

      /// <summary>
      /// Cancel out of this menu.
      /// </summary>
      public override void Cancel()
         {
         active = false;
         Game1.menuMgr.levels[backLev].active = true;

         base.Cancel();
         }
      }
   }
