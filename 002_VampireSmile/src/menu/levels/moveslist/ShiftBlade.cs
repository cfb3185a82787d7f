/*
 * Fills the moves list for the shift blade, tied to the ShiftBlade inventory item, with sixteen
 * Move entries. Each entry pairs a localized move name with bracketed input tokens.
 * MovesListCatalog places the list at WEAPON_SHIFT_BLADE, and the entries keep their array order.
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
    public class ShiftBlade : MovesListBase
    {
        public ShiftBlade()
        {
            weapon = WelnovoText.shiftBlade;
            name = InvItemName.ShiftBlade;
            // Inputs are shown as written, so dishKick and defierSlam, both four [x], differ here
            // only by name, as do the single-[x] drop moves.
            move = new Move[]
            {
                new Move( WelnovoText.shift_dishKick, "[x] [x] [x] [x]" ),
                new Move( WelnovoText.shift_shiftLifter, "[x] [x] [x] [d][x]" ),
                new Move( WelnovoText.shift_bladeSmash, "[x] [x] [x] [u][x]" ),
                new Move( WelnovoText.shift_splitterSlash, "[y]" ),
                new Move( WelnovoText.shift_shadowSlash, "[x] [x] [x] [y]" ),
                new Move( WelnovoText.shift_shadowLift, "[x] [x] [x] [y] [x]" ),
                new Move( WelnovoText.shift_splitterDrop, "[y]" ),
                new Move( WelnovoText.shift_defierSlam, "[x] [x] [x] [x]" ),
                new Move( WelnovoText.shift_rapidLaunch, "[x] [u][x]" ),
                new Move( WelnovoText.shift_defierLaunch, "[x] [x] [x] [u][x]" ),
                new Move( WelnovoText.shift_airShadowSlash, "[x] [x] [x] [y]" ),
                new Move( WelnovoText.shift_airShadowLift, "[x] [x] [x] [y] [x]" ),
                new Move( WelnovoText.shift_acroDrop, "[x]" ),
                new Move( WelnovoText.shift_predatorDrop, "[x]" ),
                new Move( WelnovoText.shift_cleanSplitter, "[x]" ),
                new Move( WelnovoText.shift_messySever, "[b]" ),
            };
        }
    }
}
