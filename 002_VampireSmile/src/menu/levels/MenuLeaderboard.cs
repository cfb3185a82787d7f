/*
 * A leaderboard menu level with ten placeholder items, flagged as a leaderboard and set to scroll.
 * Clicking only defers to the base level, and backing out closes it and reactivates the level
 * whose index is held in returnLev.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace IxdaRo.menu.levels
{
public class MenuLeaderboard : MenuLevel
{
    const string BACK = "_back";
    /// <summary>
    /// Public, so it can be changed to another level index; Cancel reactivates whatever index it
    /// holds.
    /// </summary>
    public int returnLev = (int)MenuManager.LevelTitle.LeaderBoardType;

    public MenuLeaderboard() : base()
    {
        heading = new System.Text.StringBuilder(WelnovoText.totalPlayers);
        // All ten items start with an empty key and empty text.
        item = new MenuItem[10];
        
        for(int i = 0; i < item.Length; ++i)
            item[i] = new MenuItem("", "");

        leaderboard = true;
        sceneLoc = SceneLoc.Smile;
        // scene viewer variables
        mapScrollGoal = new Vector2(900f, 374f);
        orig = new Vector2(640f, 100);
        glowGoal = new Vector2(0.75f, 0.3f);
        scrolling = true;

    }

    public override void Click()
    {
       
        base.Click();
    }

    public override void Cancel()
    {
        active = false;
        Game1.menuMgr.levels[returnLev].active = true;

        base.Cancel();
    }

    }
}
