/*
 * Builds the button label text for two controller layouts and stores them by integer key. Each
 * ControlLayout holds one StringBuilder per gamepad input, filled from the label strings at
 * construction. The two layouts share the face buttons, start, back, left stick and shoulder
 * labels. They differ only in what the right stick and the two triggers show.
 */
using System.Collections.Generic;
using System.Text;


namespace IxdaRo.menu.levels.controls
{
    public class ControlsStrings
    {
        public enum ControlLayoutType
        {
            Original,
            Swapped
        }

        /// <summary>
        /// Keys 0 and 1 equal the integer values of ControlLayoutType.Original and Swapped, so
        /// casting an enum value gives its layout. Any other key is absent, and the indexer would
        /// throw KeyNotFoundException.
        /// </summary>
        public Dictionary<int, ControlLayout> controlLayouts;

        public ControlsStrings()
        {
            controlLayouts = new Dictionary<int, ControlLayout>();

            // Labels are concatenated from WelnovoText when this constructor runs, so each string
            // is fixed at that moment. Arguments are placed by position, not by their bracket
            // token. The fifth to twelfth fill start, back, left stick, right stick, left trigger,
            // right trigger, left shoulder and right shoulder.
            controlLayouts.Add(0, new ControlLayout("[A] " + WelnovoText.jumpAccept,
                                                    "[B] " + WelnovoText.grabCancel,
                                                    "[X] " + WelnovoText.attack,
                                                    "[Y] " + WelnovoText.strongSaw,
                                                    "[g] " + WelnovoText.pause,
                                                    "[f] " + WelnovoText.inventory,
                                                    "[S] " + WelnovoText.move,
                                                    "[s] " + WelnovoText.warpRoll,
                                                    "[L] " + WelnovoText.magic + " (+[X][Y][A][B])",
                                                    "[R] " + WelnovoText.gun + " (+[Y][B])",
                                                    "[l] " + WelnovoText.switchLoadouts,
                                                    "[r] " + WelnovoText.switchWeapons));

            // Compared with key 0, the right stick label becomes gun, the left trigger becomes
            // warp roll and the right trigger becomes magic.
            controlLayouts.Add(1, new ControlLayout("[A] " + WelnovoText.jumpAccept,
                                                    "[B] " + WelnovoText.grabCancel,
                                                    "[X] " + WelnovoText.attack,
                                                    "[Y] " + WelnovoText.strongSaw,
                                                    "[g] " + WelnovoText.pause,
                                                    "[f] " + WelnovoText.inventory,
                                                    "[S] " + WelnovoText.move,
                                                    "[s] " + WelnovoText.gun + " (+[R][L])",
                                                    "[L] " + WelnovoText.warpRoll + " (+[S])",
                                                    "[R] " + WelnovoText.magic + " (+[X][Y][A][B])",
                                                    "[l] " + WelnovoText.switchLoadouts,
                                                    "[r] " + WelnovoText.switchWeapons));
        }
    }

    /// <summary>
    /// The twelve fields map one to one onto the constructor arguments, in the same order.
    /// </summary>
    public class ControlLayout
    {
        public StringBuilder AString;
        public StringBuilder BString;
        public StringBuilder XString;
        public StringBuilder YString;
        public StringBuilder StartString;
        public StringBuilder BackString;
        public StringBuilder LeftStickString;
        public StringBuilder RightStickString;
        public StringBuilder LeftTriggerString;
        public StringBuilder RightTriggerString;
        public StringBuilder LeftShoulderString;
        public StringBuilder RightShoulderString;

        public ControlLayout(string aString, string bString, string xString, string yString,
            string startString, string backString, string leftStickString, string rightStickString,
            string leftTriggerString, string rightTriggerString, string leftShoulderString, string rightShoulderString)
        {
            // Each field gets its own StringBuilder, so editing one layout's text leaves the other
            // layout untouched.
            this.AString = new StringBuilder(aString);
            this.BString = new StringBuilder(bString);
            this.XString = new StringBuilder(xString);
            this.YString = new StringBuilder(yString);
            this.StartString = new StringBuilder(startString);
            this.BackString = new StringBuilder(backString);
            this.LeftStickString = new StringBuilder(leftStickString);
            this.RightStickString = new StringBuilder(rightStickString);
            this.LeftTriggerString = new StringBuilder(leftTriggerString);
            this.RightTriggerString = new StringBuilder(rightTriggerString);
            this.LeftShoulderString = new StringBuilder(leftShoulderString);
            this.RightShoulderString = new StringBuilder(rightShoulderString);
        }
    }
}
