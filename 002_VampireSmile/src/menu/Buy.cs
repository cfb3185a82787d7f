/*
 * Fades fifteen lines of text in and out under a heading, on a schedule tied to the scene video's
 * time. Update advances two timers and the per-line alphas in buyA. Draw reads those values and
 * draws everything twice: first a shadow pass, then a coloured pass shifted 3 pixels up and left.
 * buyStr has sixteen entries, where entry 0 is the heading and entries 1 to 15 use buyA[0] to
 * buyA[14].
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;

namespace IxdaRo.menu
{
    public class Buy
    {
        public float frame;
        StringBuilder[] buyStr;
        float[] buyA = new float[15];
        float rFrame;

        const int ROWS = 5;
        const float ROWSIZE = 40;

        public Buy()
        {
            buyStr = new StringBuilder[]
            {
                new StringBuilder(WelnovoText.buy_msg_0),
                new StringBuilder(WelnovoText.buy_msg_1),
                new StringBuilder(WelnovoText.buy_msg_2),
                new StringBuilder(WelnovoText.buy_msg_3),
                new StringBuilder(WelnovoText.buy_msg_4),
                new StringBuilder(WelnovoText.buy_msg_5),
                new StringBuilder(WelnovoText.buy_msg_6),
                new StringBuilder(WelnovoText.buy_msg_7),
                new StringBuilder(WelnovoText.buy_msg_8),
                new StringBuilder(WelnovoText.buy_msg_9),
                new StringBuilder(WelnovoText.buy_msg_10),
                new StringBuilder(WelnovoText.buy_msg_11),
                new StringBuilder(WelnovoText.buy_msg_12),
                new StringBuilder(WelnovoText.buy_msg_13),
                new StringBuilder(WelnovoText.buy_msg_14),
                new StringBuilder(WelnovoText.buy_msg_15)
            };
        }

        public void Update()
        {
            // frame grows by 100 per second and wraps within 1280.
            frame += FMan.frameTime * 100;

            if (frame > 1280)
                frame -= 1280;

            // rFrame is a phase in radians that wraps near 2π and drives the wobble in Draw.
            rFrame += FMan.frameTime * 0.2f;
            if (rFrame > 6.28f)
                rFrame -= 6.28f;

            if (Game1.sceneMgr.video.time > 5)
            {
                // After the 5-second mark, rowTime advances 0.35 per second, and line i can only
                // light once rowTime passes i.
                float rowTime = (Game1.sceneMgr.video.time - 5) * 0.35f;

                for (int i = 0; i < 15; i++)
                {
                    bool shouldBeOn = false;

                    if (rowTime > i)
                    {
                        int rootInc = (int)(rowTime - i);

                        // Each line is on for 5 of every 15 units, offset by its index. For
                        // example, i=2 at rowTime 4.2 gives rootInc 2, so the line is on; at
                        // rowTime 8.5 it gives 6, so the line is off.
                        if (rootInc % 15 < 5)
                            shouldBeOn = true;
                    }

                    if (shouldBeOn)
                    {
                        // Alpha moves 0.25 per second, so a full fade takes about 4 seconds, and
                        // one step can slightly overshoot 1 or 0.
                        if(buyA[i] < 1)
                            buyA[i] += FMan.frameTime * 0.25f;
                    }
                    else
                    {
                        if (buyA[i] > 0)
                            buyA[i] -= FMan.frameTime * 0.25f;
                    }
                }
            }
            else for (int i = 0; i < buyA.Length; i++)
                    buyA[i] = 0;
        }

        public void Draw(SpriteBatch sprite, float alpha)
        {
            float x = 1180, y = 100;

            for (int mode = 0; mode < 2; mode++)
            {
                // mode 0 draws in black at 0.4 of the alpha as a shadow, and mode 1 draws at full
                // colour.
                float col = (mode == 1 ? 1 : 0);
                Text.DrawCText(sprite, new Vector2(x, y) + new Vector2(-3, -3) * mode, buyStr[0], new Color(1 * col, 0.9f * col, 0.8f * col, alpha), 0.9f, 2, true);

                for (int i = 1; i < buyStr.Length; i++)
                {
                    int realI = i - 1;
                    // Rows repeat every five lines, so buyA 0, 5 and 10 share a row. Their on
                    // windows are [0,5), [5,10) and [10,15) of each 15-unit cycle, so only their
                    // fades overlap. The cos/sin term moves each line around a 7-by-4 pixel
                    // ellipse, with each line at a different phase.
                    if(buyA[realI] >= 0)
                        Text.DrawCText(sprite, new Vector2(x, y + 32 + (((i-1) % 5) + 1) * ROWSIZE) + new Vector2(-3, -3) * mode + new Vector2((float)Math.Cos(i + rFrame), (float)Math.Sin(i + rFrame)) * new Vector2(7, 4), buyStr[i], new Color(col, col, col, buyA[realI] * alpha * (mode == 0 ? 0.4f : 1)), 0.8f, 2, true);
                }
            }
        }
    }
}
