using System.Collections.Generic;

namespace WorldMapEdit
{
    /// <summary>
    /// One level on the world map: its name and two lines of description, and the trail of nodes
    /// that the map draws and follows from the level's start to its end.
    /// </summary>
    public class WorldLevel
    {
        public string name;
        public string desc1;
        public string desc2;
        public List<WorldNode> node;

        /// <summary>
        /// Every field starts non-null: empty strings and an empty node list that nodes can be
        /// added to.
        /// </summary>
        public WorldLevel()
        {
            name = "";
            desc1 = "";
            desc2 = "";
            node = new List<WorldNode>();
        }
    }
}
