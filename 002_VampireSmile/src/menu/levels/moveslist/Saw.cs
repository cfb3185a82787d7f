/*
 * Fills the moves list for the machine arm saw, tied to the UpgradeChainsaw inventory item, with
 * six moves that MovesListCatalog places at WEAPON_SAW. Two of the input strings join a bracketed
 * token with localized text, so their wording follows the current WelnovoText strings.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using director;
using IxdaRo.menu.msgs;


using static IxdaRo.player.InvCatalog;
using IxdaRo.sprites;

using IxdaRo.storage;

using IxdaRo.player;

using IxdaRo.levels;
using IxdaRo.solo;



using IxdaRo.guidestuff;

namespace IxdaRo.menu.levels.moveslist
{
    public class Saw : MovesListBase
    {
        public Saw()
        {
            weapon = WelnovoText.machineArmSaw;
            name = InvItemName.UpgradeChainsaw;
            move = new Move[]
            {
                new Move( WelnovoText.saw_machineBarrage, "[y] [y] [y]" ),
                new Move( WelnovoText.saw_machineAssault, "[d][y]" ),
                new Move( WelnovoText.saw_machineDestroyer, "[u]" + WelnovoText.movesListTapY ),
                new Move( WelnovoText.saw_machineSplitter, "[y] " + WelnovoText.movesListTapYOnLanding ),
                new Move( WelnovoText.saw_machineExecution, "[y]" ),
                new Move( WelnovoText.saw_machineGrindhaus, "[b] [y]" ),
            };
        }
    }
}
