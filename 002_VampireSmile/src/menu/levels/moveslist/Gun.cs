/*
 * Builds the moves list for the gun arm: two named moves, each paired with its button-notation
 * string.
 */
using IxdaRo.player;

namespace IxdaRo.menu.levels.moveslist
{
	public class Gun : MovesListBase
	{
		public Gun()
		{
			weapon = WelnovoText.machineArmGun;
			name = InvCatalog.InvItemName.GunArm;
			move = new Move[2]
			{
				new Move(WelnovoText.gun_machineGun, "[R]"),
				new Move(WelnovoText.gun_firingSquad, "[b] [R]")
			};
		}
	}
}
