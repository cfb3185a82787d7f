/*
 * Holds one inventory slot: its catalog item, its count and an alpha value.
 */
namespace IxdaRo.player.inventory
{
    public class InvEntry
    {
        public InvCatalog.InvItemName name;
        public int count;
        public float alpha;
    }
}
