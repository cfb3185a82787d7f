/*
 * Fills in the moves list for the guillotine weapon. It sets the weapon's display text, the
 * inventory item it belongs to and an ordered table of move names, each paired with its button
 * input string. The base class presumably shows this table.
 */
using static IxdaRo.player.InvCatalog;

namespace IxdaRo.menu.levels.moveslist
{
    public class Scissor : MovesListBase
    {
        public Scissor()
            : base()
        {
            weapon = WelnovoText.theGuillotine;
            name = InvItemName.TheGuillotine;
            // The array size must equal the number of entries listed. Each input string writes
            // buttons in square brackets, separated by spaces. A trailing "..." marks a repeatable
            // tail. Two entries join localized instruction text onto the button string.
            move = new Move[16]
            {
                new Move(WelnovoText.scissor_reignOfTerror, "[x] [x] [x] [x]"),
                new Move (WelnovoText.scissor_laRevolution, "[x] [x] [x] [d][x]"),
                new Move (WelnovoText.scissor_bastille, "[x] [y]"),
                new Move (WelnovoText.scissor_straightRazor, "[y]"),
                new Move (WelnovoText.scissor_ciseux, "[u][y]"),
                new Move (WelnovoText.scissor_cutCut, "[u][y] [x] [y] [x] [y]..."),
                new Move (WelnovoText.scissor_voiesDeFait, "[x] [x] [x] [y] [x] [y] [x] [y]..."),
                new Move (WelnovoText.scissor_skymower, "[x] [x] [x]"),
                new Move (WelnovoText.scissor_deathSpike, "[y]"),
                new Move (WelnovoText.scissor_deathSquare, "[y] "+WelnovoText.movesListTapYOnLanding),
                new Move (WelnovoText.scissor_rollingSpike, "[x]"),
                new Move (WelnovoText.scissor_rollingPiercer, "[x] ("+WelnovoText.movesListTapY+")"),
                new Move (WelnovoText.scissor_clouDeCercueil, "[x]"),
                new Move (WelnovoText.scissor_masterImpaler, "[x]"),
                new Move (WelnovoText.scissor_deathRazor, "[x]"),
                new Move (WelnovoText.scissor_decapitator, "[b]"),

            };
        }
    }
}
