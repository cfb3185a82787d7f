using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace director
{
    // The camera. scroll is the world point at the center of the screen. zoom is where the camera
    // stands and a depth is where a layer stands, on one axis, larger being farther: the map's
    // layers are at 4, 2, 1 (play), 1 and -1 (Map.UpdateLayerZoom). A layer moves and draws at the
    // size PLAY_DIST / (depth - zoom): the play layer is at size 1 with the camera at PLAY_ZOOM
    // (CamManager's framing of scale 1, -6 + 0.2), a farther layer smaller, a nearer one larger, and
    // raising zoom (the punches' zoom += 0.1) brings the camera closer.
    public class ScrollManager
    {
        private const float PLAY_ZOOM = -5.8f;
        /// <summary>
        /// PLAY_DIST is 6.8. At PLAY_ZOOM, depth 4 gives 6.8 / 9.8 ≈ 0.69 and depth -1 gives 6.8 /
        /// 4.8 ≈ 1.42.
        /// </summary>
        private const float PLAY_DIST = 1f - PLAY_ZOOM;

        public static Vector2 screenSize = new Vector2(1280f, 720f);
        public static Vector2 scroll;
        public static float zoom = PLAY_ZOOM;

        // horizontal screen offset of everything placed through GetScreenLoc
        public static float screenOffsetX;

        // camera shake that CamManager keeps between frames
        public static Vector2 camOffset;
        public static float camOffsetFrame;
        public static float camZoom;
        public static float camZoomFrame;

        // GetSize of the depths that are drawn most, worked out once a frame: index 0 for the sprites
        // placed with GetScreenLoc(loc, 1), index 2 for WaterRender's glowlets at depth -1; index 1
        // (ForeGround's depth 1.25) is read by no caller
        private static readonly float[] cannedDepths = new float[] { 1f, 1.25f, -1f };
        public static float[] cannedDepth = new float[cannedDepths.Length];

        public static void Init(GraphicsDevice device, Vector2 size)
        {
            screenSize = size;
            scroll = Vector2.Zero;
            zoom = PLAY_ZOOM;
            screenOffsetX = 0f;
            // cannedDepth holds the sizes for the current zoom, so it is stale until this runs
            // after any zoom change.
            UpdateCannedValues();
        }

        public static void UpdateCannedValues()
        {
            for (int i = 0; i < cannedDepths.Length; i++)
            {
                cannedDepth[i] = GetSize(cannedDepths[i]);
            }
        }

        /// <summary>
        /// A depth equal to zoom gives an infinite float size, and a depth nearer than the camera
        /// gives a negative size.
        /// </summary>
        public static float GetSize(float depth)
        {
            return PLAY_DIST / (depth - zoom);
        }

        public static Vector2 GetScreenLoc(Vector2 loc)
        {
            return GetScreenLoc(loc, 1f);
        }

        public static Vector2 GetScreenLoc(Vector2 loc, float depth)
        {
            // For example, at PLAY_ZOOM with a 1280x720 screen and no offset, loc = scroll + (100,
            // 0) at depth 1 lands at (740, 360).
            return (loc - scroll) * GetSize(depth) + screenSize / 2f + new Vector2(screenOffsetX, 0f);
        }

        public static Vector2 GetRealLoc(Vector2 screenLoc)
        {
            return GetRealLoc(screenLoc, 1f);
        }

        public static Vector2 GetRealLoc(Vector2 screenLoc, float depth)
        {
            // This is the inverse of GetScreenLoc for the same depth, zoom, scroll and offset.
            return (screenLoc - new Vector2(screenOffsetX, 0f) - screenSize / 2f) / GetSize(depth) + scroll;
        }
    }
}
