/*
 * Each frame Update works out which kill a grounded player could start now and fades the prompt in
 * or out. It tests execute, then saw, then grab-kill, and the first check that passes picks the
 * button. Draw then shows that button above the character, using the fade as both its alpha and
 * its size.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using IxdaRo.hud;

namespace IxdaRo.chars
{
    /// <summary>
    /// The button prompt over a player's head when a kill is in reach: attack to execute,
    /// strong to saw, grab to grab-kill (the same checks CharInput makes when the button is pressed).
    /// </summary>
    public class CharPrompt
    {
        const char NONE = ' ';

        char button = NONE;
        float alpha;

        public void Update(Character[] cArray, int ID)
        {
            Character c = cArray[ID];
            CharUpdate cUp = c.charUpdate;
            char now = NONE;

            // A prompt is only sought for a character that exists, stands on the ground with hp
            // not below zero, and neither is held nor holds anyone.
            if (c.exists && cUp.state == CharUpdate.State.Grounded && cUp.hp >= 0f &&
                cUp.charGrab.grabbedByChar < 0 && !cUp.charGrab.grabbing)
            {
                CharMeta meta = c.GetMeta();
                if (c.charAnim.CheckAnim(meta.exer_anim) > -1 && cUp.charGrab.CheckExeKillable(cUp, cArray))
                {
                    now = 'X';
                }
                else if (meta.special != 3 && meta.special != 4 &&
                    c.charAnim.CheckAnim(meta.strong_kill_anim) > -1 && c.charAnim.CheckAnim(meta.strong_kill2_anim) > -1 &&
                    cUp.charGrab.CheckSawKillable(cUp, cArray))
                {
                    now = 'Y';
                }
                else if (cUp.charGrab.CheckGrabKillable(cUp, cArray, false))
                {
                    now = 'B';
                }
            }

            if (now != NONE)
            {
                // When nothing is in reach, button keeps its last value, so a fading prompt still
                // shows its last button. At 5 per second, alpha goes from 0 to 1 in 0.2 seconds.
                button = now;
                alpha = Math.Min(alpha + FMan.frameTime * 5f, 1f);
            }
            else
            {
                alpha = Math.Max(alpha - FMan.frameTime * 5f, 0f);
            }
        }

        public void Draw(Character c, SpriteBatch sprite, int threedee)
        {
            if (alpha <= 0f || button == NONE || !c.exists)
            {
                return;
            }

            Vector2 threedeeOffset = new Vector2();
            // threedee 0 shifts the prompt one offset right and 1 shifts it one offset left; any
            // other value leaves it centred.
            switch (threedee)
            {
                case 0:
                    threedeeOffset.X = 1f;
                    break;
                case 1:
                    threedeeOffset.X = -1f;
                    break;
            }

            Vector2 loc = global::director.ScrollManager.GetScreenLoc(c.charUpdate.loc + new Vector2(0f, -180f), 1f) +
                threedeeOffset * HUD.THREEDEE_OFFSET;
            melvelinPort.RenderingPlayer = c.charKeys.idx;
            melvelinPort.DrawButtonAttrib(button, loc, new Color(1f, 1f, 1f, alpha), 0f, new Vector2(32f, 32f),
                0.8f + alpha * 0.2f, SpriteEffects.None, 1f);
            melvelinPort.RenderingPlayer = 0;
        }
    }
}
