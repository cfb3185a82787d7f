using Microsoft.Xna.Framework;

namespace WorldMapEdit
{
    /// <summary>
    /// A point of a level's trail on the world map: a footstep dot, a boss, or a mark (a place of
    /// slaughter), at its location on the map picture.
    /// </summary>
    public class WorldNode
    {
        /// <summary>
        /// Members take their values by order (Dot 0, Boss 1, Mark 2), so inserting one shifts the
        /// rest.
        /// </summary>
        public enum NodeType
        {
            Dot,
            Boss,
            Mark
        }

        public NodeType type;
        public Vector2 loc;

        public WorldNode(NodeType type, Vector2 loc)
        {
            this.type = type;
            this.loc = loc;
        }
    }
}
