/*
 * Fills the moves list for the Cloud sword. The base class gets the weapon's display name, its
 * inventory item name and an array of moves. Each Move pairs a localized move name with the input
 * shown for it. That input is either bracketed button tokens separated by spaces, or localized
 * text for the move that is held and released.
 */
namespace IxdaRo.menu.levels.moveslist
   {
   /// <summary>
   /// Cloud's menu level.
   /// </summary>
   public class Cloud : MovesListBase
      {
      /// <summary>
      /// Create a new level for Cloud.
      /// </summary>
      /// <returns>The new level for Cloud.</returns>
      public Cloud()
         {
         weapon = WelnovoText.cloudSword;
         name = IxdaRo.player.InvCatalog.InvItemName.CloudSword;
         // Several entries share an input string, such as "[x] [x] [x] [x]" for two different
         // moves, so the input alone does not identify a move.
         move = new Move[]
            {
            new Move(WelnovoText.cloud_hurricane, "[x] [x] [x] [x]"),
            new Move(WelnovoText.cloud_risingTyphoon, "[x] [x] [x] [d][x]"),
            new Move(WelnovoText.cloud_doomingStorm, "[x] [x] [x] [u][x]"),
            new Move(WelnovoText.cloud_chaosFlood, "[x] [x] [x] [u][x] [y]"),
            new Move(WelnovoText.cloud_bloodGeyser, "[x] [y]"),
            new Move(WelnovoText.cloud_bloodHurricane, "[x] [x] [x] [y]"),
            new Move(WelnovoText.cloud_lightningSpear, "[b]"),
            new Move(WelnovoText.cloud_heavyCut, "[y]"),
            new Move(WelnovoText.cloud_righteousShockwave, WelnovoText.movesListHoldYRelease),
            new Move(WelnovoText.cloud_metalSky, "[x] [x] [x] [x]"),
            new Move(WelnovoText.cloud_thunderCrash, "[y]"),
            new Move(WelnovoText.cloud_thunderSpear, "[b]"),
            new Move(WelnovoText.cloud_arcBlade, "[x]"),
            new Move(WelnovoText.cloud_skyBlade, "[x]"),
            new Move(WelnovoText.cloud_visceraStorm, "[b]"),
            new Move(WelnovoText.cloud_finalCut, "[x]")
            };
         }
      }
   }
