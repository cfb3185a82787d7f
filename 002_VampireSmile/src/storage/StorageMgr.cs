/*
 * The constructor fills both Storage slots and both PlayerLevelData entries, so no array element
 * is null after construction.
 */
namespace IxdaRo.storage
{
  public class StorageMgr
  {
    public Storage[] storage = new Storage[2];
    public PlayerLevelData[] playerData = new PlayerLevelData[2];

    public StorageMgr()
    {
      for (int i = 0; i < storage.Length; i++)
      {
        storage[i] = new Storage();
      }
      for (int i = 0; i < playerData.Length; i++)
      {
        playerData[i] = new PlayerLevelData();
      }
    }
  }

  
}
