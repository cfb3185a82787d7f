/*
 * Runs a small branching text adventure on an 8-bit style console. The constructor fills a
 * dictionary that maps each scene name to its text lines and to the scene names that its options
 * lead to. SetLevel loads a scene's text into the console and resets the selection. Once the
 * console is ready, Update reads player 0's keys, turns them into single presses, and either moves
 * the highlighted option or jumps to the scene it names. Draw passes the highlighted option to the
 * console. The scene "end" stops both input and drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using IxdaRo.chars;

namespace IxdaRo.eightbit
{
    public class EightBitConsoleMgr
    {
        EightBitConsole eightBitConsole;
        /// <summary>
        /// Name of the current scene, always a key in levels once the constructor has run.
        /// </summary>
        public string curLev;
        /// <summary>
        /// Each scene's options array lists target scene names in the same order as its option
        /// lines, so index 0 matches the first choice shown.
        /// </summary>
        private Dictionary<string, EightBitConsoleLevel> levels;
        /// <summary>
        /// Index into the current scene's options, kept in range by the modulo wrap in Update.
        /// </summary>
        public int selOption;

        /// <summary>
        /// Key states from the last ready Update, used to act only when a key goes from up to down.
        /// </summary>
        bool pkeyUp;
        bool pkeyDown;
        bool pkeyA;
        public EightBitConsoleMgr()
        {

            eightBitConsole = new EightBitConsole();
            levels = new Dictionary<string, EightBitConsoleLevel>();
            // The story starts here; attack, dodge and magic mostly loop back into the same
            // choices, and only the grab path reaches "victory" and then "end".
            levels.Add("viking", new EightBitConsoleLevel(new string[]{
                WelnovoText.eb_viking1,
                WelnovoText.eb_viking2,
                WelnovoText.eb_viking3,
                "",
                WelnovoText.eb_1_Attack,
                WelnovoText.eb_2_Dodge,
                WelnovoText.eb_3_UseDishMagic
            }, new string[]{
                "attacked",
                "dodged",
                "magicked"
            }));

            levels.Add("attacked", new EightBitConsoleLevel(new string[]{
                WelnovoText.eb_attacked1,
                WelnovoText.eb_attacked2,
                WelnovoText.eb_attacked3,
                "",
                WelnovoText.eb_1_Attack,
                WelnovoText.eb_2_Dodge,
                WelnovoText.eb_3_UseDishMagic
            }, new string[]{
                "attacked",
                "dodged",
                "magicked"
            }));

            levels.Add("dodged", new EightBitConsoleLevel(new string[]{
                WelnovoText.eb_dodged1,
                WelnovoText.eb_dodged2,
                WelnovoText.eb_dodged3,
                "",
                WelnovoText.eb_1_Attack,
                WelnovoText.eb_2_Dodge,
                WelnovoText.eb_3_UseDishMagic
            }, new string[]{
                "goodattack",
                "baddodged",
                "magicked"
            }));

            levels.Add("goodattack", new EightBitConsoleLevel(new string[]{
                WelnovoText.eb_goodattack1,
                WelnovoText.eb_goodattack2,
                "",
                WelnovoText.eb_1_Grab,
                WelnovoText.eb_2_Attack,
                WelnovoText.eb_3_UseDishMagic
            }, new string[]{
                "grabbed",
                "stunattack",
                "magicked"
            }));

            levels.Add("grabbed", new EightBitConsoleLevel(new string[]{
                WelnovoText.eb_grabbed1,
                WelnovoText.eb_grabbed2,
                WelnovoText.eb_grabbed3,
                "",
                WelnovoText.eb_1_Continue
            }, new string[]{
                "victory"
            }));

            levels.Add("stunattack", new EightBitConsoleLevel(new string[]{
                WelnovoText.eb_stunattack1,
                WelnovoText.eb_stunattack2,
                WelnovoText.eb_stunattack3,
                    "",
                WelnovoText.eb_1_Attack,
                WelnovoText.eb_2_Dodge,
                WelnovoText.eb_3_UseDishMagic
            }, new string[]{
                "attacked",
                "dodged",
                "magicked"
            }));
            levels.Add("baddodged", new EightBitConsoleLevel(new string[]{
                WelnovoText.eb_baddodged1,
                WelnovoText.eb_baddodged2,
                "",
                WelnovoText.eb_1_Attack,
                WelnovoText.eb_2_Dodge,
                WelnovoText.eb_3_UseDishMagic
            }, new string[]{
                "attacked",
                "dodged",
                "magicked"
            }));
            levels.Add("magicked", new EightBitConsoleLevel(new string[]{
                WelnovoText.eb_magicked1,
                WelnovoText.eb_magicked2,
                WelnovoText.eb_magicked3,
                "",
                WelnovoText.eb_1_Attack,
                WelnovoText.eb_2_Dodge,
                WelnovoText.eb_3_UseDishMagic
            }, new string[]{
                "attacked",
                "dodged",
                "magicked"
            }));
            levels.Add("victory", new EightBitConsoleLevel(new string[]{
                WelnovoText.eb_victory1,
                "",
                WelnovoText.eb_1_Continue
            }, new string[]{
                "end"
            }));
            // The terminal scene points to itself, and Update and Draw both ignore it.
            levels.Add("end", new EightBitConsoleLevel(new string[]{
                ""
            }, new string[]{
                "end"
            }));

            SetLevel("viking");
        }

        /// <summary>
        /// The dictionary indexer throws on an unknown name. Every option target listed above
        /// exists as a key.
        /// </summary>
        public void SetLevel(string lev)
        {
            curLev = lev;
            eightBitConsole.Reset();
            // Empty strings are added too, which keeps the blank spacer lines between the story
            // text and the choices.
            for (int i = 0; i < levels[curLev].text.Length; ++i)
            {
                eightBitConsole.AddLine(levels[curLev].text[i]);
            }
            selOption = 0;
        }


        public void Update()
        {
            eightBitConsole.Update();
            // Input is taken only after the console reports ready, so no keys act while it is
            // still busy.
            if (eightBitConsole.ready && curLev != "end")
            {
                int playerID = 0;
                // A grab on player 0 is released on both sides, so neither character stays locked
                // while the menu is in use.
                if (Game1.character[playerID].charUpdate.charGrab.grabbedByChar > -1)
                {
                    Game1.character[Game1.character[playerID].charUpdate.charGrab.grabbedByChar].charUpdate.charGrab.grabbing = false;
                    Game1.character[playerID].charUpdate.charGrab.grabbedByChar = -1;
                }
                Game1.character[playerID].charKeys.Update(Game1.character[playerID].ai, Game1.character, Game1.character[playerID]);
                CharKeys keys = Game1.character[playerID].charKeys;
                bool keyUp = false;
                bool keyDown = false;
                bool keyA = false;
                // A press counts only when the key was up at the previous ready update. Held keys
                // move the selection once.
                if (!pkeyUp && keys.keyUp)
                {
                    keyUp = true;
                }
                if (!pkeyDown && keys.keyDown)
                {
                    keyDown = true;
                }
                if (!pkeyA && keys.keyJump)
                {
                    keyA = true;
                }
                if (keyUp)
                    selOption = (selOption + (levels[curLev].options.Length - 1)) % levels[curLev].options.Length;
                if (keyDown)
                    selOption = (selOption + 1) % levels[curLev].options.Length;
                if (keyA)
                {
                    // SetLevel sets selOption back to 0, so a new scene always starts on its first
                    // option.
                    SetLevel(levels[curLev].options[selOption]);
                }
                // These are updated only on ready frames, so a press made while the console is
                // busy is compared against the state from the last ready frame.
                pkeyUp = keys.keyUp;
                pkeyDown = keys.keyDown;
                pkeyA = keys.keyJump;
            }
        }

        public void Draw(SpriteBatch sprite, Texture2D eightBitTex)
        {
            if (curLev == "end")
                return;

            // Adds the current scene's lines value to the option index and passes the total to the
            // console draw.
            eightBitConsole.Draw(sprite, eightBitTex, selOption + levels[curLev].lines);
        }
    }
}
