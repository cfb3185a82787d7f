/*
 * Defines the claws block for the moves list, pairing the Claws inventory item with seven moves,
 * one of which joins two inputs with the localized "or" word, so GetLength gives 24 rows.
 */
using IxdaRo;
using IxdaRo.player;
using IxdaRo.menu.levels.moveslist;
using IxdaRo.levels;
using IxdaRo.menu.msgs;

namespace IxdaRo.menu
{
    namespace levels.moveslist
    {
        public class Claws : MovesListBase
        {
            public Claws()
            {
                weapon = WelnovoText.claws;
                name = IxdaRo.player.InvCatalog.InvItemName.Claws;

                move = new Move[]{
                    new Move(WelnovoText.claws_clawBarrage,        "[x] [x] [x] [x]" ),
                    new Move(WelnovoText.claws_creatureKick,       "[x] [x] [d][x]" ),
                    new Move(WelnovoText.claws_airBarrage,         "[x] [x] [x]"),
                    new Move(WelnovoText.claws_corkscrew,          "[x]"),
                    new Move(WelnovoText.claws_bloodhawk,          "[x]"),
                    new Move(WelnovoText.claws_rager,              "[x] " + WelnovoText.movesListOr + " [b]"),
                    new Move(WelnovoText.claws_feralSplit,         "[b] [b]" )
                };
            }
        }
    }
}
