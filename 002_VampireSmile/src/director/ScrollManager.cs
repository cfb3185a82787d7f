using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace director
{
    // The camera. scroll is the world point at the center of the screen, zoom the scale of the
    // play layer (depth 1). A depth multiplies both the parallax and the size: a layer at depth
    // 0.6 moves and draws at 0.6 of the play layer, one at 1.25 in front of it.
    public class ScrollManager
    {
        public static Vector2 screenSize = new Vector2(1280f, 720f);
        public static Vector2 scroll;
        public static float zoom = 1f;

        // horizontal screen offset of everything placed through GetScreenLoc
        public static float xoff3;

        // camera shake that CamManager keeps between frames
        public static Vector2 camOffset;
        public static float camOffsetFrame;
        public static float camZoom;
        public static float camZoomFrame;

        // GetSize of the depths that are drawn most, worked out once a frame
        private static readonly float[] cannedDepths = new float[] { 1f, 1.25f, -1f };
        public static float[] cannedDepth = new float[cannedDepths.Length];

        public static void Init(GraphicsDevice device, Vector2 size)
        {
            screenSize = size;
            scroll = Vector2.Zero;
            zoom = 1f;
            xoff3 = 0f;
            UpdateCannedValues();
        }

        public static void UpdateCannedValues()
        {
            for (int i = 0; i < cannedDepths.Length; i++)
            {
                cannedDepth[i] = GetSize(cannedDepths[i]);
            }
        }

        public static float GetSize(float depth)
        {
            return zoom * depth;
        }

        public static Vector2 GetScreenLoc(Vector2 loc)
        {
            return GetScreenLoc(loc, 1f);
        }

        public static Vector2 GetScreenLoc(Vector2 loc, float depth)
        {
            return (loc - scroll) * GetSize(depth) + screenSize / 2f + new Vector2(xoff3, 0f);
        }

        public static Vector2 GetRealLoc(Vector2 screenLoc)
        {
            return GetRealLoc(screenLoc, 1f);
        }

        public static Vector2 GetRealLoc(Vector2 screenLoc, float depth)
        {
            return (screenLoc - new Vector2(xoff3, 0f) - screenSize / 2f) / GetSize(depth) + scroll;
        }
    }
}
