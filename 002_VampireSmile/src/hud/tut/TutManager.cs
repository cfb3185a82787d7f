/*
 * Shows one-time tutorial popups. DoTut picks a registered message by key, marks it seen through
 * MainPlayer's flags and starts a fade-in. Update counts down a dismissal lockout and moves alpha
 * toward 1 while active, or toward 0 once a player dismisses it. Draw renders a dark centred box
 * with the message lines and a close or waiting prompt while alpha is above zero. IsGoing stays
 * true through both the active phase and the fade-out, and the constructor fills the key-to-text
 * table that DoTut looks keys up in.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using IxdaRo.audio;
using director;

namespace IxdaRo.hud.tut
{
    public class TutManager
    {
        /// <summary>
        /// Tutorial text keyed by the names callers pass to DoTut; the same key is also the
        /// MainPlayer flag that records the tutorial as seen.
        /// </summary>
        public Dictionary<string, Tut> tuts;
        /// <summary>
        /// True from DoTut until a player presses jump after the lockout; alpha keeps fading out
        /// after it turns false.
        /// </summary>
        public bool active = false;
        /// <summary>
        /// Remaining lockout before the popup can be dismissed, reduced by FMan.realTime each
        /// Update; DoTut sets it to 3.
        /// </summary>
        public float bufferFrame = 0;
        /// <summary>
        /// Fade level from 0 to 1, used as the opacity of the box and text; Draw does nothing at 0.
        /// </summary>
        public float alpha = 0;

        /// <summary>
        /// Key of the tutorial Draw shows; it stays set after dismissal so the fade-out still has
        /// text to draw.
        /// </summary>
        string curTut;

        /// <summary>
        /// Stays true for the whole visible life of a popup, including the fade-out after active is
        /// cleared, and turns false only once alpha has reached 0.
        /// </summary>
        public bool IsGoing()
        {
            if (alpha > 0)
                return true;

            if (active)
                return true;

            return false;
        }

        public void Update()
        {
            if (active)
            {
                // The lockout counts down on FMan.realTime, separately from the frameTime-driven
                // fade below.
                bufferFrame -= FMan.realTime;

                // Fades in at 3 per unit of frameTime, so from 0 it reaches full opacity once
                // frameTime has summed to about 0.33; the clamp below trims the overshoot of the
                // last step.
                if (alpha < 1)
                    alpha += FMan.frameTime * 3;

                if (alpha > 1)
                    alpha = 1;

                // Dismissal is only checked once the lockout has run out, so a jump press during
                // the first 3 units of realTime is ignored.
                if (bufferFrame <= 0)
                {
                    // Any of the four character slots can dismiss the popup, provided the slot
                    // exists, its charKeys.idx is above -1 and jump is held.
                    for (int c = 0; c < 4; c++)
                    {
                        if (Game1.character[c].exists && Game1.character[c].charKeys.idx > -1 && Game1.character[c].charKeys.keyJump)
                        {
                            Sound.PlaySnd(Sound.Category.FX, "block");
                            // Clearing active switches the next Update to the fade-out branch.
                            active = false;
                        }
                    }
                }
            }
            else
            {
                // Fades out at the same rate as the fade-in and clamps at 0, which is when IsGoing
                // returns false and Draw stops drawing.
                if (alpha > 0)
                    alpha -= FMan.frameTime * 3;

                if (alpha < 0)
                    alpha = 0;
            }
        }

        /// <summary>
        /// Starts a tutorial unless a network session is running as host or client, the key is not
        /// in tuts, or MainPlayer's flag for the key is already set. On success it sets that flag,
        /// so each key shows only while its flag is unset. A call while another popup is showing
        /// swaps curTut at once and restarts the lockout.
        /// </summary>
        public void DoTut(string stut)
        {
            if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
                return;

            if (tuts.ContainsKey(stut) == false)
                return;

            if (MainPlayer.GetUberFlag(stut) == true)
                return;

            active = true;
            curTut = stut;
            bufferFrame = 3;

            MainPlayer.SetUberFlag(stut);
        }

        public void Draw(SpriteBatch sprite, int threedee)
        {
            // Returning here also keeps tuts[curTut] from being looked up before DoTut has set
            // curTut, because alpha only rises while active.
            if (alpha <= 0)
                return;

            Vector2 l = new Vector2();

            // threedee 0 shifts the whole popup 1 pixel right and 1 shifts it 1 pixel left; any
            // other value leaves it unshifted.
            switch (threedee)
            {
                case 0: l.X = 1; break;
                case 1: l.X = -1; break;
            }

            float dist = 34;
            Tut t = tuts[curTut];

            // Starts the text so that the block of lines, 34 pixels apart, is centred vertically.
            // For example, with a 720-pixel-high screen and 4 lines, yy = 360 - 4*34*0.5 = 292.
            float yy = ScrollManager.screenSize.Y / 2.0f - (float)t.msg.Length * dist * 0.5f;

            // The box height is 1.3 times the text block plus 40 pixels of margin. For 4 lines
            // that is (int)176.8 + 40 = 216, and the box is centred on the same midline as the
            // text.
            int height = (int)((float)t.msg.Length * dist * 1.3f) + 40;

            // The same 256x60 sprite region is stretched into an 880-wide box and drawn three
            // times: unflipped, mirrored horizontally and mirrored vertically. Each copy is black
            // at half the fade alpha, so the three layers stack into one darker backdrop.
            sprite.Draw(Game1.spritesTex, new Rectangle((int)(ScrollManager.screenSize.X/2) - 440 + (int)(l.X), (int)(ScrollManager.screenSize.Y / 2) - (height/2), 880, height),
                new Rectangle?(new Rectangle(640, 384, 256, 60)), new Color(0.0f, 0.0f, 0.0f, alpha * 0.5f), 0, new Vector2(),
                SpriteEffects.None, 1.0f);

            sprite.Draw(Game1.spritesTex, new Rectangle((int)(ScrollManager.screenSize.X / 2) - 440 + (int)(l.X), (int)(ScrollManager.screenSize.Y / 2) - (height / 2), 880, height),
                new Rectangle?(new Rectangle(640, 384, 256, 60)), new Color(0.0f, 0.0f, 0.0f, alpha * 0.5f), 0, new Vector2(),
                SpriteEffects.FlipHorizontally, 1.0f);

            sprite.Draw(Game1.spritesTex, new Rectangle((int)(ScrollManager.screenSize.X / 2) - 440 + (int)(l.X), (int)(ScrollManager.screenSize.Y / 2) - (height / 2), 880, height),
                new Rectangle?(new Rectangle(640, 384, 256, 60)), new Color(0.0f, 0.0f, 0.0f, alpha * 0.5f), 0, new Vector2(),
                SpriteEffects.FlipVertically, 1.0f);

            // Empty strings still take a 34-pixel row, which is how the tables below put blank
            // lines into a message.
            for (int q = 0; q < t.msg.Length; q++)
            {
                Text.DrawCText(sprite, new Vector2(ScrollManager.screenSize.X / 2, yy) + l, t.msg[q], new Color(1, 1, 1, alpha), 0.82f, 1);
                yy += dist;
            }

            // The prompt waits until the popup is mostly faded in. It shows the A close button
            // only once bufferFrame has run out, which matches when Update starts accepting jump.
            if (alpha > 0.8f)
            {
                if (bufferFrame <= 0)
                    BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.A, BottomRightMessage.Msg.Close);
                else
                    BottomRightMessage.DrawButton(sprite, BottomRightMessage.Button.None, BottomRightMessage.Msg.Waiting);
            }
        }

        /// <summary>
        /// Registers every tutorial by key. Dictionary.Add throws on a repeated key, so each name
        /// here must be unique, and the keys must match what callers pass to DoTut.
        /// </summary>
        public TutManager()
        {
            tuts = new Dictionary<string, Tut>();
            tuts.Add("move", new Tut(WelnovoText.moveTut1, WelnovoText.moveTut2));
            tuts.Add("attack", new Tut(WelnovoText.attackTut1, WelnovoText.attackTut2, WelnovoText.attackTut3, WelnovoText.attackTut4) );
            tuts.Add("stunned", new Tut(WelnovoText.stunnedTut1, WelnovoText.stunnedTut2, WelnovoText.stunnedTut3));

            // These two entries use literal text instead of WelnovoText strings; the bracketed
            // letters are part of the displayed text.
            tuts.Add("crash", new Tut("your c.r.a.s.h. gauges fills up when you", "dispatch enemies creatively.  c.r.a.s.h. stands for:",
                "", "  [c] chop!", "  [e] rend!", "  [a] arsenal! ", "  [z] slash! ", "  [h] hammer! ", "", "you can't use all of the c.r.a.s.h. kill techniques",
                "yet, but will be able to when you get new weapons!", "", "the more c.r.a.s.h. gauges you have full, the",
                "more momentum you'll have in battle!"));

            tuts.Add("crash2", new Tut("right now you can pull off:", "",
                "[c] chop kills by using a [B] finisher,", "[z] slash kills with a [X] finisher or",
                "[h] hammer kills with a mid-air [B] finisher.", "", "try to vary up your kills to improve your",
                "c.r.a.s.h. momentum!"));

            tuts.Add("warp", new Tut(WelnovoText.warpTut1, WelnovoText.warpTut2, WelnovoText.warpTut3, WelnovoText.warpTut4, WelnovoText.warpTut5));

            tuts.Add("chainsaw", new Tut(WelnovoText.chainsawTut1, WelnovoText.chainsawTut2, WelnovoText.chainsawTut3, WelnovoText.chainsawTut4, WelnovoText.chainsawTut5, WelnovoText.chainsawTut6));
            tuts.Add("gun", new Tut(WelnovoText.gunTut1, WelnovoText.gunTut2, WelnovoText.gunTut3, WelnovoText.gunTut4, WelnovoText.gunTut5));
            tuts.Add("cloud", new Tut(WelnovoText.cloudTut1, WelnovoText.cloudTut2, WelnovoText.cloudTut3, WelnovoText.cloudTut4, WelnovoText.cloudTut5, WelnovoText.cloudTut6,
                WelnovoText.cloudTut7, WelnovoText.cloudTut8, WelnovoText.cloudTut9, WelnovoText.cloudTut10));

            tuts.Add("hammer", new Tut(WelnovoText.hammerTut1, WelnovoText.hammerTut2, WelnovoText.hammerTut3, WelnovoText.hammerTut4, WelnovoText.hammerTut5, 
                WelnovoText.hammerTut6, WelnovoText.hammerTut7, WelnovoText.hammerTut8, WelnovoText.hammerTut9, WelnovoText.hammerTut10, WelnovoText.hammerTut11, WelnovoText.hammerTut12));
            tuts.Add("kama", new Tut(WelnovoText.kamaTut1, WelnovoText.kamaTut2, WelnovoText.kamaTut3, WelnovoText.kamaTut4, WelnovoText.kamaTut5, WelnovoText.kamaTut6, WelnovoText.kamaTut7,
                WelnovoText.kamaTut8, WelnovoText.kamaTut9, WelnovoText.kamaTut10, WelnovoText.kamaTut11, WelnovoText.kamaTut12));
            tuts.Add("scissor", new Tut(WelnovoText.scissorTut1, WelnovoText.scissorTut2, WelnovoText.scissorTut3, WelnovoText.scissorTut4, WelnovoText.scissorTut5, WelnovoText.scissorTut6));
            tuts.Add("uzi", new Tut(WelnovoText.uziTut1, WelnovoText.uziTut2, WelnovoText.uziTut3, WelnovoText.uziTut4, WelnovoText.uziTut5));
            tuts.Add("electricdishmagic", new Tut(WelnovoText.electricDishMagicTut1, WelnovoText.electricDishMagicTut2, WelnovoText.electricDishMagicTut3, WelnovoText.electricDishMagicTut4,
                WelnovoText.electricDishMagicTut5, WelnovoText.electricDishMagicTut6, WelnovoText.electricDishMagicTut7, WelnovoText.electricDishMagicTut8));
            tuts.Add("electricbloodmagic", new Tut(WelnovoText.electricBloodMagicTut1, WelnovoText.electricBloodMagicTut2, WelnovoText.electricBloodMagicTut3, WelnovoText.electricBloodMagicTut4,
                WelnovoText.electricBloodMagicTut5, WelnovoText.electricBloodMagicTut6, WelnovoText.electricBloodMagicTut7, WelnovoText.electricBloodMagicTut8));

            tuts.Add("steeldishmagic", new Tut(WelnovoText.steelDishMagicTut1, WelnovoText.steelDishMagicTut2, WelnovoText.steelDishMagicTut3, WelnovoText.steelDishMagicTut4,
                WelnovoText.steelDishMagicTut5, WelnovoText.steelDishMagicTut6, WelnovoText.steelDishMagicTut7, WelnovoText.steelDishMagicTut8));
            tuts.Add("steelbloodmagic", new Tut(WelnovoText.steelBloodMagicTut1, WelnovoText.steelBloodMagicTut2, WelnovoText.steelBloodMagicTut3, WelnovoText.steelBloodMagicTut4,
                WelnovoText.steelBloodMagicTut5, WelnovoText.steelBloodMagicTut6, WelnovoText.steelBloodMagicTut7, WelnovoText.steelBloodMagicTut8));
            tuts.Add("painkiller", new Tut(WelnovoText.painKillerTut1, WelnovoText.painKillerTut2, WelnovoText.painKillerTut3));
            tuts.Add("toaster", new Tut(WelnovoText.toasterTut1, WelnovoText.toasterTut2, WelnovoText.toasterTut3));

            tuts.Add("devouringdishmagic", new Tut(WelnovoText.devouringDishMagicTut1, WelnovoText.devouringDishMagicTut2, WelnovoText.devouringDishMagicTut3, WelnovoText.devouringDishMagicTut4,
                WelnovoText.devouringDishMagicTut5, WelnovoText.devouringDishMagicTut6, WelnovoText.devouringDishMagicTut7, WelnovoText.devouringDishMagicTut8));
            tuts.Add("devouringbloodmagic", new Tut(WelnovoText.devouringBloodMagicTut1, WelnovoText.devouringBloodMagicTut2, WelnovoText.devouringBloodMagicTut3, WelnovoText.devouringBloodMagicTut4,
                WelnovoText.devouringBloodMagicTut5, WelnovoText.devouringBloodMagicTut6, WelnovoText.devouringBloodMagicTut7, WelnovoText.devouringBloodMagicTut8));

            tuts.Add("holydishmagic", new Tut(WelnovoText.holyDishMagicTut1, WelnovoText.holyDishMagicTut2, WelnovoText.holyDishMagicTut3, WelnovoText.holyDishMagicTut4,
                WelnovoText.holyDishMagicTut5, WelnovoText.holyDishMagicTut6, WelnovoText.holyDishMagicTut7, WelnovoText.holyDishMagicTut8));
            tuts.Add("holybloodmagic", new Tut(WelnovoText.holyBloodMagicTut1, WelnovoText.holyBloodMagicTut2, WelnovoText.holyBloodMagicTut3, WelnovoText.holyBloodMagicTut4,
                WelnovoText.holyBloodMagicTut5, WelnovoText.holyBloodMagicTut6, WelnovoText.holyBloodMagicTut7, WelnovoText.holyBloodMagicTut8));

            tuts.Add("shotty", new Tut(WelnovoText.shottyTut1, WelnovoText.shottyTut2, WelnovoText.shottyTut3));
            tuts.Add("shottyarm", new Tut(WelnovoText.shottyArmTut1, WelnovoText.shottyArmTut2, WelnovoText.shottyArmTut3));

            tuts.Add("cloudy", new Tut(WelnovoText.cloudyTut1, WelnovoText.cloudyTut2, WelnovoText.cloudyTut3, WelnovoText.cloudyTut4, WelnovoText.cloudyTut5));
            tuts.Add("hammery", new Tut(WelnovoText.hammeryTut1, WelnovoText.hammeryTut2, WelnovoText.hammeryTut3, WelnovoText.hammeryTut4, WelnovoText.hammeryTut5));
            tuts.Add("coopy", new Tut(WelnovoText.coopyTut1, WelnovoText.coopyTut2, WelnovoText.coopyTut3, WelnovoText.coopyTut4, WelnovoText.coopyTut5, WelnovoText.coopyTut6, WelnovoText.coopyTut7, WelnovoText.coopyTut8));

            tuts.Add("shop", new Tut(WelnovoText.shopTut1, WelnovoText.shopTut2, WelnovoText.shopTut3));
        }
    }
}
