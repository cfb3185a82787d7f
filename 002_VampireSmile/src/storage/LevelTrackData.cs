/*
 * Holds one LevelData per level, creating every entry up front so no slot in the array starts out
 * null.
 */
using Color = Microsoft.Xna.Framework.Color;

namespace IxdaRo.storage
{
    public class LevelTrackData
    {
        public LevelData[] levelData;

        public LevelTrackData(int levelCount)
        {
            levelData = new LevelData[levelCount];
            for (int i = 0; i < levelData.Length; i++)
            {
                levelData[i] = new LevelData();
            }
        }
    }
}
