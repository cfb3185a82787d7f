/*
 * Builds the moves list entry for the Conviction katana. It sets the weapon text and inventory
 * item, then lists fifteen moves.
 */
using IxdaRo.player;

namespace IxdaRo.menu.levels.moveslist
{
	public class Katana : MovesListBase
	{
		public Katana()
		{
			weapon = WelnovoText.conviction;
			name = InvCatalog.InvItemName.Conviction;
			// Each Move pairs a text entry with a button string. In that string, bracketed tokens
			// are separated by spaces, and a bracketed direction is written directly before a
			// button. The array length must match the number of entries.
			move = new Move[15]
			{
				new Move(WelnovoText.conviction_murderBarrage, "[x] [x] [x] [x]"),
				new Move(WelnovoText.conviction_sickLaunch, "[x] [x] [x] [d][x]"),
				new Move(WelnovoText.conviction_murderGrab, "[x] [x] [x] [b]"),
				new Move(WelnovoText.conviction_vultureSmash, "[x] [x] [x] [x]"),
				new Move(WelnovoText.conviction_vultureGrab, "[x] [x] [x] [b]"),
				new Move(WelnovoText.conviction_vultureBarrage, "[x] [x] [x] [u][x]"),
				new Move(WelnovoText.conviction_skewerDrop, "[u][x]"),
				new Move(WelnovoText.conviction_skewerSlash, "[x] [x]"),
				new Move(WelnovoText.conviction_bloodAngel, "[x]"),
				new Move(WelnovoText.conviction_severSlash, "[x]"),
				new Move(WelnovoText.conviction_impalerSlash, "[b] [x]"),
				new Move(WelnovoText.conviction_gallowsSlash, "[b]"),
				new Move(WelnovoText.conviction_machineBlast, "[x] [y]"),
				new Move(WelnovoText.conviction_metalBarrage, "[x] [x] [x] [y]"),
				new Move(WelnovoText.conviction_machineScatter, "[x] [y]")
			};
		}
	}
}
