/*
 * Holds two weapon slots, each an inventory catalog item name.
 */
namespace IxdaRo.player
{
  public class Loadout
  {
    public InvCatalog.InvItemName[] weapon = new InvCatalog.InvItemName[2];

   


  }
}
