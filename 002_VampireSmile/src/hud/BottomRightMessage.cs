/*
 * Draws the button prompts shown along the bottom screen corners. Init fills the shared strings
 * table with one StringBuilder label per Msg value. DrawButton looks up a label, joins it with a
 * bracketed button tag and hands the result to the Text drawing helpers, at a slot chosen by
 * position. Init has to run before any DrawButton call, because the table is indexed directly and
 * is null until then. While drawing, DrawButton sets melvelinPort.RenderingPlayer to the menu
 * owner, and the tagged-label paths set it back to 0 at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using director;


namespace IxdaRo.hud
{
    public class BottomRightMessage
    {
        /// <summary>
        /// Label keys for DrawButton; each value is cast to int to index strings, and Init adds an
        /// entry for every one of the 37 values.
        /// </summary>
        public enum Msg
        {
            Accept,
            Cancel,
            ViewLeaderboards,
            Back,
            Close,
            Skip,
            Continue,
            Buy,
            Use,
            Exit,
            ScoreUploaded,
            ResubmitScore,
            SendingScore,
            ViewGamercard,
            ShowScore,
            ShowTime,
            FilterAll,
            FilterMe,
            FilterFriends,
            UnlockFullGame,
            WaitingForHost,
            CheckingHighScores,
            WriteFailed,
            Gamercard1,
            Gamercard2,
            Retry,
            ContinueWithoutSaving,
            SelectStorageDevice,

            ReturnToGame,
            ReturnToGameLibrary,
            PageUp,
            PageDown,

            Waiting,
            PreviousWeapon,
            NextWeapon,
            ShopDone,
            ShopBuy,
        }

        /// <summary>
        /// Chooses the tag put beside the label: A, B, Y, LT and RT get a bracketed tag, None draws
        /// the label alone, and X has no case in DrawButton, so it also ends up with no tag.
        /// </summary>
        public enum Button
        {
            A,
            B,
            X,
            Y,
            None,
            LT,
            RT,
        }

        /// <summary>
        /// Keyed by (int)Msg; Buy and UnlockFullGame share the same text, as do Gamercard1 and
        /// Gamercard2.
        /// </summary>
        public static Dictionary<int, StringBuilder> strings;

        public static void Init()
        {
            // Each call builds a new dictionary, so calling Init again replaces the table instead
            // of hitting Add's duplicate-key check.
            strings = new Dictionary<int, StringBuilder>();

            strings.Add((int)Msg.Accept, new StringBuilder(WelnovoText.accept));
            strings.Add((int)Msg.Cancel, new StringBuilder(WelnovoText.cancel));
            strings.Add((int)Msg.ViewLeaderboards, new StringBuilder(WelnovoText.viewLeaderboards));
            strings.Add((int)Msg.Back, new StringBuilder(WelnovoText.aback));
            strings.Add((int)Msg.Close, new StringBuilder(WelnovoText.close));
            strings.Add((int)Msg.Skip, new StringBuilder(WelnovoText.skip));
            strings.Add((int)Msg.Continue, new StringBuilder(WelnovoText.continues));
            strings.Add((int)Msg.Buy, new StringBuilder(WelnovoText.unlockFullGame));
            strings.Add((int)Msg.Use, new StringBuilder(WelnovoText.use));
            strings.Add((int)Msg.Exit, new StringBuilder(WelnovoText.exit));
            strings.Add((int)Msg.ResubmitScore, new StringBuilder(WelnovoText.resubmit));
            strings.Add((int)Msg.ScoreUploaded, new StringBuilder(WelnovoText.scoreUpdated));
            strings.Add((int)Msg.SendingScore, new StringBuilder(WelnovoText.sendingScore));
            strings.Add((int)Msg.ViewGamercard, new StringBuilder(WelnovoText.viewGamercard));
            strings.Add((int)Msg.ShowScore, new StringBuilder(WelnovoText.showScore));
            strings.Add((int)Msg.ShowTime, new StringBuilder(WelnovoText.showTime));
            strings.Add((int)Msg.FilterAll, new StringBuilder(WelnovoText.filterOverall));
            strings.Add((int)Msg.FilterMe, new StringBuilder(WelnovoText.filterMyScore));
            strings.Add((int)Msg.FilterFriends, new StringBuilder(WelnovoText.filterFriends));
            strings.Add((int)Msg.UnlockFullGame, new StringBuilder(WelnovoText.unlockFullGame));
            strings.Add((int)Msg.WaitingForHost, new StringBuilder(WelnovoText.waitingForHost));
            strings.Add((int)Msg.CheckingHighScores, new StringBuilder(WelnovoText.updating));
            strings.Add((int)Msg.WriteFailed, new StringBuilder(WelnovoText.writeFailed));
            strings.Add((int)Msg.Gamercard1, new StringBuilder(WelnovoText.SHOWGAMERCARDCAPS));
            strings.Add((int)Msg.Gamercard2, new StringBuilder(WelnovoText.SHOWGAMERCARDCAPS));
            strings.Add((int)Msg.Retry, new StringBuilder(WelnovoText.retry));
            strings.Add((int)Msg.ContinueWithoutSaving, new StringBuilder(WelnovoText.continueWithoutSaving));
            strings.Add((int)Msg.SelectStorageDevice, new StringBuilder(WelnovoText.selectStorageDevice));
            strings.Add((int)Msg.ReturnToGame, new StringBuilder(WelnovoText.returnToGame));
            strings.Add((int)Msg.ReturnToGameLibrary, new StringBuilder(WelnovoText.returnToGameLibrary));
            strings.Add((int)Msg.PageUp, new StringBuilder(WelnovoText.pageUp));
            strings.Add((int)Msg.PageDown, new StringBuilder(WelnovoText.pageDown));
            strings.Add((int)Msg.Waiting, new StringBuilder(WelnovoText.waiting));
            strings.Add((int)Msg.PreviousWeapon, new StringBuilder(WelnovoText.previousWeapon));
            strings.Add((int)Msg.NextWeapon, new StringBuilder(WelnovoText.nextWeapon));
            strings.Add((int)Msg.ShopDone, new StringBuilder(WelnovoText.shopDone));
            strings.Add((int)Msg.ShopBuy, new StringBuilder(WelnovoText.shopBuy));
        }

        /// <summary>
        /// Short form: position defaults to the first bottom-right slot and a to full opacity, and
        /// the plain DrawCText path is used.
        /// </summary>
        public static void DrawButton(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite, Button button, Msg msg, int position = 0, float a = 1f)
        {
            DrawButton(sprite, button, msg, position, a, false);
        }

        public static void DrawButton(Microsoft.Xna.Framework.Graphics.SpriteBatch sprite, Button button, Msg msg, int position, float a, bool lcText)
        {
            //Define the menu 'nice' display (x, y) position
            float xStart = 150f; //x is centered just there...
            float yStart = 120f; //y is centered just there...
            // Base slot for positions 0 and 1 is 150 left of and 120 above the bottom-right
            // corner, and each step of position moves 5 right and 30 up, so position 1 sits at
            // screenSize - (145, 150).
            Vector2 textOrig = ScrollManager.screenSize - new Vector2(xStart, yStart) + new Vector2(position * 5, position * -30);

            float scale = 0.8f;

            if(position == 2 || position == 3)
            {
                // Positions 2 and 3 mirror the slot to the bottom-left corner: (150, screen height
                // - 120) for 2 and (155, screen height - 150) for 3. Larger positions keep the
                // right-side formula with bigger offsets, so 4 gives screenSize - (130, 240).
                textOrig = new Vector2(0, ScrollManager.screenSize.Y) + new Vector2(xStart, -yStart) + new Vector2((position - 2) * 5, (position - 2) * -30);
            }

            melvelinPort.RenderingPlayer = melvelinPort.GetMenuOwner();

            // Position is compared with the int value of ScoreUploaded, which is 10; that case
            // draws only the label, at x 640 and 120 above the bottom edge, and returns without a
            // tag.
            if (position == (int)Msg.ScoreUploaded)
            {
                Text.DrawCText(sprite, new Vector2(640, ScrollManager.screenSize.Y - yStart), strings[(int)msg], new Color(1f, 1f, 1f, a), scale, 1);
                return;
            }
            else
            {
                StringBuilder textToDraw = new StringBuilder();
                switch (button)
                {
                    case Button.Y:
                        textToDraw.Append("[Y]");
                        break;
                    case Button.A:
                        textToDraw.Append("[A]");
                        break;
                    case Button.B:
                        textToDraw.Append("[B]");
                        break;
                    case Button.None:
                        // None skips the tag and draws just the label at the slot, returning
                        // before the layout code below.
                        Text.DrawCText(sprite, textOrig, strings[(int)msg], new Color(1f, 1f, 1f, a), scale, 2);
                        return;
                    case Button.LT:
                        textToDraw.Append("[L]");
                        break;
                    case Button.RT:
                        textToDraw.Append("[R]");
                        break;
                }

                // Right-side slots put the label first and the tag after it, drawn 2 pixels left
                // of the slot; Accept with Button.A becomes the accept text followed by " [A]".
                if (position == 0 || position == 1)
                {
                    // The separating space is added only when a tag exists, so Button.X yields the
                    // bare label with no stray space.
                    if (textToDraw.Length > 0)
                    {
                        textToDraw.Insert(0, " ");
                    }
                    textToDraw.Insert(0, strings[(int)msg].ToString());

                    // lcText selects DrawLCText instead of DrawCText; position, colour and scale
                    // are the same either way.
                    if (lcText)
                    {
                        Text.DrawLCText(sprite, (textOrig - new Vector2(2, 0)), textToDraw, new Color(1f, 1f, 1f, a), scale, 2);
                    }
                    else
                    {
                        Text.DrawCText(sprite, (textOrig - new Vector2(2, 0)), textToDraw, new Color(1f, 1f, 1f, a), scale, 2);
                    }
                }
                else
                {
                    // Every other slot puts the tag first and the label after it, drawn 28 pixels
                    // right of the slot; Button.B with Back gives "[B] " followed by the back
                    // text.
                    if (textToDraw.Length > 0)
                    {
                        textToDraw.Append(" ");
                    }
                    textToDraw.Append(strings[(int)msg].ToString());

                    if (lcText)
                    {
                        Text.DrawLCText(sprite, (textOrig + new Vector2(28, 0)), textToDraw, new Color(1f, 1f, 1f, a), scale, 0);
                    }
                    else
                    {
                        Text.DrawCText(sprite, (textOrig + new Vector2(28, 0)), textToDraw, new Color(1f, 1f, 1f, a), scale, 0);
                    }
                }
            }

            melvelinPort.RenderingPlayer = 0;
        }
    }
}
