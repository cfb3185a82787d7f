/*
 * Holds one map draw layer: its depth level, zoom and adjusted zoom, tint color, and room for 256
 * segments. A new layer starts with a White tint.
 */
using Microsoft.Xna.Framework;

namespace IxdaRo.maps
{
    public class Layer
    {
        public enum Level
        {
            Back2 = 0,
            Back1,
            Mid,
            Fore1,
            Fore2
        }

        public Segment[] segment;

        public Level level;

        public float zoom;

        public float adjustedZoom;

        public Color color;

        public Layer(Level level)
        {
            segment = new Segment[256];
            this.level = level;
            color = Color.White;
        }
    }
}
