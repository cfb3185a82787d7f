/*
 * Turns one player's raw pad input into per-update menu flags: edge-detected presses, held
 * directions with auto-repeat, and short page-up/page-down windows. Update must run once per frame
 * before any reader checks the flags, because it first clears every press flag and then sets it
 * again from this frame's input. Thumbstick and trigger presses are found by comparing this
 * frame's analog values with the ones stored at the end of the previous Update. Page windows and
 * auto-repeat both advance by FMan.realTime, so their timing follows that value rather than the
 * number of frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.menu
{
    public class MenuPlayer
    {
        public GamePadState oldgs;

        /// <summary>
        /// Player index passed to every melvelinPort query, so each MenuPlayer reads only its own
        /// pad.
        /// </summary>
        public int idx;
        public bool active;

        public bool keyDown;
        public bool keyUp;
        public bool keyHeldUp;
        public bool keyHeldDown;
        public bool keyLeft;
        public bool keyRight;
        public bool keyAccept;
        public bool keyCancel;
        public bool keyStart;
        public bool keyYOption;
        public bool keyUnlock;
        public bool keyRS;
        public bool keyLS;
        public bool keyRT;
        public bool keyLT;
        /// <summary>
        /// Raw WarpRoll stick vector, copied through each update with no threshold or edge
        /// detection.
        /// </summary>
        public Vector2 rVec;
        /// <summary>
        /// Values from the previous Update, used to detect the frame on which an analog input first
        /// crosses the 0.3 threshold.
        /// </summary>
        Vector2 oldLS;
        float oldTR;
        float oldTL;
        /// <summary>
        /// Time that up or down has been held, compared with 0.5 to start auto-repeat.
        /// </summary>
        float repeatFrame;
        /// <summary>
        /// Countdown windows set to 0.15 by a trigger press and reduced by FMan.realTime each
        /// Update.
        /// </summary>
        float pageUpFrame;
        float pageDownFrame;
        /// <summary>
        /// Update only ever sets this to true and never clears it.
        /// </summary>
        public bool newPage;

        public bool GetSkipUp()
        {
            // True only on the single Update in which the left trigger crosses the threshold,
            // unlike GetPageUp, which stays true for a short window.
            return keyLT;
        }

        public bool GetSkipDown()
        {
            return keyRT;
        }

        public bool GetPageUp()
        {
            // Stays true until the 0.15 window from the last left-trigger press has been reduced
            // to zero or below.
            if (pageUpFrame > 0) return true;
            return false;
        }

        public bool GetPageDown()
        {
            if (pageDownFrame > 0) return true;
            return false;
        }

        public MenuPlayer(int idx)
        {
            this.idx = idx;
        }

        public void Update()
        {
            keyDown = false;
            keyUp = false;
            keyHeldDown = false;
            keyHeldUp = false;
            keyLeft = false;
            keyRight = false;
            keyAccept = false;
            keyCancel = false;
            keyStart = false;
            keyYOption = false;
            keyUnlock = false;
            keyRT = false;
            keyLT = false;
            keyLS = false;
            keyRS = false;

            // The countdowns run before new presses are read, so a press in this frame resets its
            // window to the full 0.15.
            if (pageUpFrame > 0) pageUpFrame -= FMan.realTime;
            if (pageDownFrame > 0) pageDownFrame -= FMan.realTime;

            // The D-pad press flags are set here first; the stick checks below can only add
            // presses, never remove them.
            melvelinPort.GetInputDPad(idx, out keyUp, out keyDown, out keyLeft, out keyRight);
            Vector2 LS = melvelinPort.GetInputStick(idx, melvelinPort.InputAction.Move);
            float TL = melvelinPort.GetInputAnalog(idx, melvelinPort.InputAction.Magic);
            float TR = melvelinPort.GetInputAnalog(idx, melvelinPort.InputAction.Gun);

            // A stick press counts only on the frame it crosses -0.3 or 0.3 from the inner side,
            // so holding the stick gives one press, not one per frame.
            if (LS.Y < -0.3f && oldLS.Y >= -0.3f) keyDown = true;
            if (LS.Y > 0.3f && oldLS.Y <= 0.3f) keyUp = true;

            if (LS.X < -0.3f && oldLS.X >= -0.3f) keyLeft = true;
            if (LS.X > 0.3f && oldLS.X <= 0.3f) keyRight = true;

            if (TR > 0.3f && oldTR <= 0.3f)
            {
                keyRT = true;
                pageDownFrame = 0.15f;
                newPage = true;
            }

            if (TL > 0.3f && oldTL <= 0.3f)
            {
                keyLT = true;
                pageUpFrame = 0.15f;
                newPage = true;
            }

            

            // Held state comes from the D-pad or from the stick past 0.3, so either one drives
            // auto-repeat.
            melvelinPort.GetDPadUpDown(idx, out keyHeldUp, out keyHeldDown);
            if (LS.Y < -0.3f) keyHeldDown = true;
            if (LS.Y > 0.3f) keyHeldUp = true;
            if (keyHeldUp || keyHeldDown)
            {
                // Example with realTime 0.02: after 26 held updates repeatFrame is 0.52, which
                // fires a repeat and drops it to 0.42, so a further repeat fires about every 0.1
                // of accumulated time.
                repeatFrame += FMan.realTime;
                if (repeatFrame > 0.5f)
                {
                    repeatFrame -= 0.1f;
                    if (keyHeldUp) keyUp = true;
                    if (keyHeldDown) keyDown = true;
                }
            }
            else repeatFrame = 0;

            rVec = melvelinPort.GetInputStick(idx, melvelinPort.InputAction.WarpRoll);

            if (melvelinPort.GetInputClicked(idx, melvelinPort.InputAction.SwitchWeapons)) keyRS = true;
            if (melvelinPort.GetInputClicked(idx, melvelinPort.InputAction.SwitchLoadouts)) keyLS = true;

            if (melvelinPort.GetInputClicked(idx, melvelinPort.InputAction.JumpAccept)) keyAccept = true;
            if (melvelinPort.GetInputClicked(idx, melvelinPort.InputAction.GrabCancel)) keyCancel = true;

            if (melvelinPort.GetInputClicked(idx, melvelinPort.InputAction.StrongSaw)) keyYOption = true;
            if (melvelinPort.GetInputClicked(idx, melvelinPort.InputAction.Attack)) keyUnlock = true;

            if (melvelinPort.GetInputClicked(idx, melvelinPort.InputAction.PauseConfirm)) keyStart = true;
            // In the debug Step play mode, Start presses are swallowed.
            if (IxdaRo.debug.DebugManager.playMode == IxdaRo.debug.DebugManager.PlayMode.Step) keyStart = false;

            // This must stay last, because the edge checks above compare against the previous
            // frame's values.
            oldLS = LS;
            oldTL = TL;
            oldTR = TR;
        }
    }
}
