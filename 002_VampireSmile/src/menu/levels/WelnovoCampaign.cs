/*
 * Shows a world-map level select for the Welnovo campaign, with one entry per level in that
 * campaign. While visible it drives the world map from the highlighted entry. Confirming an entry
 * starts a fade-out transition that carries the chosen level index. Leaving the menu reactivates
 * either the campaign-player menu or the difficulty menu, and Click and Cancel use the same rule
 * to choose.
 */
using System.Text;
using director;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using IxdaRo.levels;

namespace IxdaRo.menu.levels
{
    public class WelnovoCampaign : MenuLevel
    {
        const string BACK = "_back";

        public WelnovoCampaign()
        {
            heading = new StringBuilder(WelnovoText.selectLevel);

            // The array size equals the campaign's level count, so item index i is level index i;
            // Click later passes that index as transGoalLevel.
            item = new MenuItem[Game1.levelMgr.levels[LevelManager.WELNOVO_CAMPAIGN].Count];
           
            int i = 0;
            foreach (Level level in Game1.levelMgr.levels[LevelManager.WELNOVO_CAMPAIGN])
            {
                // The item key is empty and the displayed text is the level name.
                item[i] = new MenuItem("", level.name);
                i++;
            }

            worldmap = true;
            mapScrollGoal = new Vector2(900, 374);
            orig = new Vector2(600, 200);
            glowGoal = new Vector2(.75f, .3f);
            scrolling = true;
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            //Shadow
            Text.DrawJText(sprite, new Vector2(50, 500) + (1 - alpha) * new Vector2(20, 1f), heading, new Color(1f, 1f, 1f, alpha * .55f), 5, 0);
            // As alpha goes from 0 to 1 the offsets (20,1) and (-20,-1) shrink to zero, so both
            // copies slide into place as they fade in; at alpha 0.5 the black copy sits at (1190,
            // 599.5).
            Text.DrawJText(sprite, new Vector2(1200, 600) + (1 - alpha) * new Vector2(-20, -1f), heading, new Color(0f, 0f, 0f, alpha * .95f), 5, 2);
            base.DrawHeading(sprite);
        }

        public override void Update()
        {
            // The world map updates only while this menu is at least partly visible, and selected
            // tells it which level to focus.
            if (alpha > 0)
            {
                Game1.worldMapMgr.Update();
                Game1.worldMapMgr.MenuUpdate(selected);
            }

            base.Update();
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                case BACK:
                    active = false;

                    if (guidestuff.GuideStuff.GetTrial())
                    {
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].active = true;
                    }
                    else
                    {
                        // Outside trial mode, a positive score on level 12 in any of player 0's
                        // levelData sets 1 to 4 returns to the campaign-player menu; otherwise,
                        // and always in trial mode, the difficulty menu opens. Cancel repeats this
                        // rule, so change both together.
                        int BATTLE_BOWL_LEVEL = 12;
                        if (Game1.storageMgr.playerData[0].levelData[1].levelData[BATTLE_BOWL_LEVEL].score > 0 ||
                            Game1.storageMgr.playerData[0].levelData[2].levelData[BATTLE_BOWL_LEVEL].score > 0 ||
                            Game1.storageMgr.playerData[0].levelData[3].levelData[BATTLE_BOWL_LEVEL].score > 0||
                            Game1.storageMgr.playerData[0].levelData[4].levelData[BATTLE_BOWL_LEVEL].score > 0)
                        {
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CampaignPlayer].active = true;
                        }
                        else
                        {
                            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].active = true;
                        }
                    }
                    
                    break;
                default:

                    // Records the goal and the chosen level, then sets transFrame to 1 and the
                    // mode to Out so the menu manager runs the exit transition.
                    Game1.menuMgr.transGoal = MenuManager.TransitionGoal.WelnovoCampaign;
                    Game1.menuMgr.transGoalLevel = selected;
                    Game1.menuMgr.transFrame = 1f;
                    Game1.menuMgr.transMode = MenuManager.TransitionMode.Out;
                    
                    break;
            }
            base.Click();
        }

        public override void Cancel()
        {
            active = false;

            if (guidestuff.GuideStuff.GetTrial())
            {
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].active = true;
            }
            else
            {
                int BATTLE_BOWL_LEVEL = 12;
                if (Game1.storageMgr.playerData[0].levelData[1].levelData[BATTLE_BOWL_LEVEL].score > 0 ||
                    Game1.storageMgr.playerData[0].levelData[2].levelData[BATTLE_BOWL_LEVEL].score > 0 ||
                    Game1.storageMgr.playerData[0].levelData[3].levelData[BATTLE_BOWL_LEVEL].score > 0 ||
                    Game1.storageMgr.playerData[0].levelData[4].levelData[BATTLE_BOWL_LEVEL].score > 0)
                {
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.CampaignPlayer].active = true;
                }
                else
                {
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.Difficulty].active = true;
                }
            }

            base.Cancel();
        }
    }
}
