/*
 * Fills the moves list entry for the Dekkentozter weapon: its display name, its inventory item
 * name and ten Move entries, each pairing a localized move name with a bracketed input sequence
 * such as "[d][x]".
 */
using IxdaRo.player;

namespace IxdaRo.menu.levels.moveslist
{
    public class Toaster : MovesListBase
    {
        public Toaster()
        {
            weapon = WelnovoText.dekkentozter;
            name = InvCatalog.InvItemName.Dekkentozter;
            // Several moves share an input string: three use a lone [x] and two a lone [y].
            move = new Move[]
            {
                new Move(WelnovoText.toaster_kitchenCombo, "[x] [x] [x] [x]"),
                new Move(WelnovoText.toaster_electricUppercut, "[x] [x] [x] [d][x]"),
                new Move(WelnovoText.toaster_toasterInTheTub, "[d][x]"),
                new Move(WelnovoText.toaster_aerialAppliance, "[x] [x] [x]"),
                new Move(WelnovoText.toaster_breakfastBash, "[x]"),
                new Move(WelnovoText.toaster_airpliance, "[x]"),
                new Move(WelnovoText.toaster_superSoak, "[y]"),
                new Move(WelnovoText.toaster_flyingSoak, "[y]"),
                new Move(WelnovoText.toaster_clobber, "[b]"),
                new Move(WelnovoText.toaster_razorCord, "[x]")
            };
        }
    }
}
