/*
 * Builds one moves list per weapon in a fixed array whose positions are named by the WEAPON_
 * constants.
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
    public class MovesListCatalog
    {
        /// <summary>
        /// Each constant is an index into movesList, e.g. WEAPON_KAMA = 2 selects the Kama list.
        /// </summary>
        public const int WEAPON_KATANA = 0;
        public const int WEAPON_SAW = 1;
        public const int WEAPON_KAMA = 2;
        public const int WEAPON_GUN = 3;
        public const int WEAPON_SHIFT_BLADE = 4;
        public const int WEAPON_HAMMER = 5;
        public const int WEAPON_CLEAVER = 6;
        public const int WEAPON_SCISSOR = 7;
        public const int WEAPON_CLOUD = 8;
        public const int WEAPON_SYRINGE = 9;
        public const int WEAPON_TOASTER = 10;
        public const int WEAPON_CLAWS = 11;

        public MovesListBase[] movesList;

        public MovesListCatalog()
        {
            // Entry order must match the constants. Adding a weapon means a new constant, a new
            // entry at that position and a larger declared size, because the size 12 must equal
            // the initializer count.
            movesList = new MovesListBase[12]
            {
                new Katana(),
                new Saw(),
                new Kama(),
                new Gun(),
                new ShiftBlade(),
                new Hammer(),
                new Cleaver(),
                new Scissor(),
                new Cloud(),
                new Syringe(),
                new Toaster(),
                new Claws(),
            };
        }
    }
}
