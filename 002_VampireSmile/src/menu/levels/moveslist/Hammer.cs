/*
 * Moves list for the ViolenceHammer: sets the weapon label and inventory name, and pairs each
 * move's display text with an input string made of bracketed tokens.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using static IxdaRo.player.InvCatalog;

namespace IxdaRo.menu.levels.moveslist
{
    public class Hammer : MovesListBase
    {
        /// <summary>
        /// The base constructor runs first, so the values set here replace anything it set on these
        /// same fields.
        /// </summary>
        public Hammer()
            : base()
        {
            weapon = WelnovoText.violenceHammer;
            name = InvItemName.ViolenceHammer;

            // Input strings are not unique: pulverize and skySmasher both use "[x] [x] [x]", so a
            // move cannot be found by its input alone.
            move = new Move[] {
                new Move(WelnovoText.hammer_pulverize, "[x] [x] [x]"),
                new Move(WelnovoText.hammer_mayhemLaunch, "[x] [y]"),
                new Move(WelnovoText.hammer_carcassLaunch, "[x] [x] [d][x]"),
                new Move(WelnovoText.hammer_meatPummel, "[x] [x] [y]"),
                new Move(WelnovoText.hammer_smashingPummel, "[x] [x] [x] [y]"),
                new Move(WelnovoText.hammer_fracasCrash, "[x] [x] [x] [d][x]"),
                new Move(WelnovoText.hammer_brainsmash, "[y]"),
                new Move(WelnovoText.hammer_meatapult, "[d][y]"),
                new Move(WelnovoText.hammer_skySmasher, "[x] [x] [x]"),
                new Move(WelnovoText.hammer_violenceDrop, "[y]"),
                new Move(WelnovoText.hammer_facePummel, "[x]"),
                new Move(WelnovoText.hammer_scatterCrash, "[x]"),
                new Move(WelnovoText.hammer_ultimateDoom, "[b]"),
                new Move(WelnovoText.hammer_clawHammer, "[x]"),
                new Move(WelnovoText.hammer_skyHammer, "[x]")
            };
        }
    }
}
