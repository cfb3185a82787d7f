/*
 * A mode-selection menu screen lists campaign, arcade, a blank spacer and a back entry. Click
 * dispatches on the selected item's id: campaign or arcade sets the arcade mode and difficulty,
 * activates the next menu level and deactivates this one, while back and Cancel return to the
 * press-start level.
 */
namespace IxdaRo.menu.levels
{
  using IxdaRo;
  using IxdaRo.arcade;
  using Microsoft.Xna.Framework;
  using System.Text;

  public class PAX2Main : MenuLevel
  {
    private const string CAMPAIGN = "campaign";
    private const string ARCADE = "arcade";
    private const string BACK = "_back";

    public PAX2Main()
    {
      this.heading = new StringBuilder("select mode");
      // Four entries; index 2 has an empty id, so Click matches no case for it and only the base
      // handler runs.
      this.item = new MenuItem[4];
      this.item[0] = new MenuItem("campaign", "campaign", new string[] { "welnovo's death brings about", "unimaginable suffering." });
      this.item[1] = new MenuItem("arcade", "arcade", new string[] { "challenge rooms are painted with", "viscera by one or two players." });
      this.item[2] = new MenuItem("", "");
      this.item[3] = new MenuItem("_back", WelnovoText.back);
      this.sceneLoc = SceneLoc.Water;
      this.mapScrollGoal = new Vector2(2176f, 407f);
      this.orig = new Vector2(640f, 170f);
      this.glowGoal = new Vector2(0.75f, 0.4f);
    }// public main constructor

    public override void DrawHeading(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite)
    {
      // Each heading copy slides in as alpha rises toward 1; at alpha 0.5 this offset is (0.5,
      // -10) and the copy is 0.125 opaque.
      Text.DrawJText(sprite, new Vector2(0.0f, 50f) + ((1f - this.alpha) * new Vector2(1f, -20f)), this.heading, new Color(1f, 1f, 1f, this.alpha * 0.25f), 5f, Text.JUSTIFY_LEFT);
      Text.DrawJText(sprite, new Vector2(1000f, 600f) + ((1f - this.alpha) * new Vector2(1f, 20f)), this.heading, new Color(0.0f, 0.0f, 0.0f, this.alpha * 0.85f), 5f, Text.JUSTIFY_RIGHT);
      base.DrawHeading(sprite);
    }

    public override void Click()
    {
      // Matches on the item's id rather than its displayed label, so the back entry's text can
      // change without breaking dispatch.
      switch (this.item[this.selected].str)
      {
        case "_back":
          this.active = false;
          Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PressStart].active = true;
          break;
        case "campaign": // Story mode
          Game1.arcade.arcadeMode = Arcade.ArcadeMode.Off;
          IxdaRo.player.GameSettings.difficulty = 2;
          // The selected item's xSel is stored before the world map is read.
          GameState.paxLevel = this.item[this.selected].xSel;
          Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAXControls].active = true;
          this.active = false;
          Game1.worldMapMgr.Read("welnovo");
          break;
        case "arcade": // Arcade mode
          Game1.arcade.arcadeMode = Arcade.ArcadeMode.Arcade;
          IxdaRo.player.GameSettings.difficulty = 2;
          Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PAXArcade].active = true;
          this.active = false;
          break;
      }
      // Runs for every selection, including the spacer.
      base.Click();
    }// public override void Click()

    public override void Cancel()
    {
      this.active = false;
      Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PressStart].active = true;
      base.Cancel();
    }// public override void Cancel()
  }// public class PAX2Main : MenuLevel
}
