/*
 * Stores one input code and draws it as a button glyph. Callers set the code with Set, then call
 * Draw at a screen position and advance by the spacing it returns.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace IxdaRo.hud.practice {
    public class PracticeNode {
        /// <summary>
        /// Input codes held in idx. Draw maps each one to a glyph, and YHOLD and YRELEASE both draw
        /// as Y with a smaller marker above.
        /// </summary>
        public const int X = 0;
        public const int Y = 1;
        public const int A = 2;
        public const int B = 3;
        public const int DOWN = 4;
        public const int UP = 5;
        public const int HOLD = 6;
        public const int YHOLD = 7;
        public const int YRELEASE = 8;
        public const int R = 9;
        public const int L = 10;

        public int idx;

        /// <summary>
        /// There is no range check, so a code outside 0 to 10 later draws as '?'.
        /// </summary>
        public void Set(int idx) {
            this.idx = idx;
        }

        /// <summary>
        /// Returns the horizontal spacing this glyph needs: 60 by default, or 40 for the UP and
        /// DOWN glyphs.
        /// </summary>
        public float Draw(SpriteBatch sprite, Vector2 loc) {
            float extraX = 60;
            // Stays '?' for any idx that matches none of the cases, so an unknown code still draws
            // a glyph.
            char c = '?';
            switch (idx) {
                case X:
                    c = 'X';
                    break;
                case YHOLD:
                case YRELEASE:
                case Y:
                    c = 'Y';
                    break;
                case UP:
                    c = 'u';
                    extraX = 40;
                    break;
                case DOWN:
                    c = 'd';
                    extraX = 40;
                    break;
                case A:
                    c = 'A';
                    break;
                case B:
                    c = 'B';
                    break;
                case L:
                    c = 'L';
                    break;
                case R:
                    c = 'R';
                    break;
            }

            melvelinPort.DrawButtonAttrib(c, loc, Color.White, 0, new Vector2(32, 32), 1, SpriteEffects.None, 1);
            // Hold and release variants add a 0.7-scale marker 24 pixels above the main glyph: Y
            // for hold, X for release.
            if (idx == YHOLD || idx == YRELEASE) {
                melvelinPort.DrawButtonAttrib(idx == YHOLD ? 'Y' : 'X', loc + new Vector2(0, -24), Color.White, 0, new Vector2(32, 32), 0.7f, SpriteEffects.None, 1);
            }
            return extraX;
        }
    }
}
