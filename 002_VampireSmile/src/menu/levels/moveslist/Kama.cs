/*
 * Fills the moves list for the kamakazi weapon: its display name, the inventory item it belongs
 * to, and fifteen Move entries. Each entry pairs a localized move name with a string of bracketed
 * input tokens. The entries keep array order, and MovesListCatalog places this list at
 * WEAPON_KAMA.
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
    public class Kama : MovesListBase
    {
        public Kama()
        {
            weapon = WelnovoText.kamakazi;
            // Links this list to the Kamakazi inventory item.
            name = InvItemName.Kamakazi;
            // The input strings are plain text, so several moves can show the same sequence, such
            // as the three single "[x]" entries.
            move = new Move[]
            {
                new Move( WelnovoText.kama_ourobouros, "[x] [x] [x] [x]" ),
                new Move( WelnovoText.kama_venomFlurry, "[x] [x] [u][x] [x]" ),
                new Move( WelnovoText.kama_ironFlurry, "[x] [x] [u][x] [y]" ),
                new Move( WelnovoText.kama_mulcherClaw, "[x] [x] [x] [d][x]" ),
                new Move( WelnovoText.kama_danceOfFangs, "[x] [x] [x] [b]" ),
                new Move( WelnovoText.kama_serpentKick, "[x] [x]" ),
                new Move( WelnovoText.kama_serpentStrangle, "[x] [b]" ),
                new Move( WelnovoText.kama_flyingViperBarrage, "[x] [u][x] [u][x]" ),
                new Move( WelnovoText.kama_flyingCobraSlam, "[x] [u][x] [x]" ),
                new Move( WelnovoText.kama_flyingBoaStrangle, "[x] [u][x] [b]" ),
                new Move( WelnovoText.kama_suicideTrap, "[x]" ),
                new Move( WelnovoText.kama_homicideTrap, "[x]" ),
                new Move( WelnovoText.kama_serpentSlash, "[x]" ),
                new Move( WelnovoText.kama_serpentsFang, "[b] [x]" ),
                new Move( WelnovoText.kama_viperChop, "[b]" ),
            };
        }
    }
}
