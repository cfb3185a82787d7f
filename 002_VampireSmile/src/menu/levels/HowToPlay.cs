/*
 * Shows a help page with a single Back item, six lines of instructions, and animated icons beside
 * three of them. Draw is a separate entry point with its own alpha ptA, called while an alpha
 * sprite batch is open. It ends that batch, draws the icons additively, then begins an alpha batch
 * again, so the caller can keep drawing afterwards. Back or Cancel returns to HelpAndOptions.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using IxdaRo;
using director;

namespace IxdaRo.menu.levels
{
    public class HowToPlay : MenuLevel
    {
        private const String BACK = "_back";
        StringBuilder[] howToPlayText;

        public HowToPlay()
        {
            heading = new StringBuilder(WelnovoText.howToPlay);

            howToPlay = true;
            item = new MenuItem[]
            {
                new MenuItem(BACK, WelnovoText.back)
            };

            // sceneLoc is assigned again at the end of the constructor, so the value Guys is the
            // one that stays.
            sceneLoc = SceneLoc.Moon;

            howToPlayText = new StringBuilder[]
            {
                new StringBuilder(WelnovoText.howToPlay1),
                new StringBuilder(WelnovoText.howToPlay2),
                new StringBuilder(WelnovoText.howToPlay3),

                new StringBuilder(WelnovoText.howToPlay4),
                new StringBuilder(WelnovoText.howToPlay5),
                new StringBuilder(WelnovoText.howToPlay6)
            };

            mapScrollGoal = new Vector2(957, 931);
            orig = new Vector2(640, 140);

            glowGoal = new Vector2(0.7f, 0.6f);

            sceneLoc = SceneLoc.Guys;
        }

        public void Draw(SpriteBatch sprite, float ptA)
        {
            DrawHTPLine(sprite, ptA, 0, new Vector2(620, 200), 1);
            DrawHTPLine(sprite, ptA, 1, new Vector2(660, 250), 1);
            DrawHTPLine(sprite, ptA, 2, new Vector2(660, 280), 1);
            DrawHTPLine(sprite, ptA, 3, new Vector2(400, 330), 0);
            DrawHTPLine(sprite, ptA, 4, new Vector2(880, 380), 2);
            DrawHTPLine(sprite, ptA, 5, new Vector2(400, 430), 0);

            // Additive drawing needs its own batch, so the open alpha batch is ended first and
            // reopened at the end of the method.
            SpriteTools.End();
            SpriteTools.BeginAdditive();
            sprite.Draw(Game1.spritesTex, new Vector2(400, 330) + new Vector2(-32, 8), new Rectangle(640, 576, 32, 32), new Color(1, 1, 1, ptA), 0, new Vector2(16, 16), 1f, SpriteEffects.None, 1);
            sprite.Draw(Game1.spritesTex, new Vector2(400, 330) + new Vector2(-32, 8), new Rectangle(320, 0, 128, 128), new Color(1, 0.8f, 0.4f, ptA * 0.1f), 0, new Vector2(64, 64), 1f, SpriteEffects.None, 1);
        
            // A new random cell is picked on every draw, starting at x 640 in steps of 32, so the
            // icon flickers. The two copies at scales 1 and 1.2 use separate picks.
            sprite.Draw(Game1.spritesTex, new Vector2(880, 380) + new Vector2(32, 8), new Rectangle(640 + Rand.GetRandomInt(0, 6) * 32, 608, 32, 32), new Color(1, 0.8f, 1, ptA), 0, new Vector2(16, 16), 1f, SpriteEffects.None, 1);
            sprite.Draw(Game1.spritesTex, new Vector2(880, 380) + new Vector2(32, 8), new Rectangle(640 + Rand.GetRandomInt(0, 6) * 32, 608, 32, 32), new Color(1, 0.8f, 1, ptA), 0, new Vector2(16, 16), 1.2f, SpriteEffects.None, 1);
        
            sprite.Draw(Game1.spritesTex, new Vector2(400, 430) + new Vector2(-16, -8), new Rectangle(896 + Rand.GetRandomInt(0, 4) * 32, 864, 32, 32), new Color(1, 0.1f, 1, ptA), 0, new Vector2(32, 0), 1f, SpriteEffects.None, 1);
            sprite.Draw(Game1.spritesTex, new Vector2(400, 430) + new Vector2(-16, -8), new Rectangle(896 + Rand.GetRandomInt(0, 4) * 32, 832, 32, 32), new Color(1, 1, 0.1f, ptA), 0, new Vector2(32, 0), 1f, SpriteEffects.None, 1);
            SpriteTools.End();
            SpriteTools.BeginAlpha();
        }
        
        private void DrawHTPLine(SpriteBatch sprite, float ptA, int idx, Vector2 loc, int j)
        {
            // Shadow and text are both raised 5 pixels and shifted by scrollVal, so they scroll
            // with the menu. The shadow sits 2 pixels down-right at 0.4 alpha.
            Text.DrawCText(sprite, loc + new Vector2(2, 2 - scrollVal) + new Vector2(0, -5), howToPlayText[idx], new Color(0, 0, 0, ptA * 0.4f), 0.9f, j, true);
            Text.DrawCText(sprite, loc + new Vector2(0, -5 - scrollVal), howToPlayText[idx], new Color(1, 1, 1, ptA), 0.9f, j, true);
        }

        public override void Click()
        {
            switch (item[selected].str)
            {
                // Back and Cancel both return to HelpAndOptions.
                case BACK:
                    active = false;
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            active = false;
            Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
            base.Cancel();
        }
    }
}
