/*
 * Checks the mapping that ScrollManager makes between world and screen positions as zoom and layer
 * depth change, and the zoom that WorldMapMgr picks for a level. ScrollManager's screenSize,
 * scroll and zoom are static and shared by every test, so each test sets all three itself before
 * reading sizes or positions. The first test needs UpdateCannedValues after the zoom is set, or
 * cannedDepth would keep values from an earlier zoom. The world map test sets FMan.frameTime
 * through reflection and puts it back to zero afterwards.
 */
using director;
using IxdaRo;
using IxdaRo.worldmap;
using Microsoft.Xna.Framework;
using WorldMapEdit;
using Xunit;

namespace VampireSmile.Tests
{
    public class CameraTests
    {
        // CamManager's framing of scale 1: zoom = -6 + 0.2 * 1
        const float PLAY_ZOOM = -5.8f;

        [Fact]
        public void PlayFramingDrawsThePlayLayerAtSizeOneFartherLayersSmallerTheFrontLayerLarger()
        {
            ScrollManager.screenSize = new Vector2(1280f, 720f);
            ScrollManager.scroll = new Vector2(3000f, 1200f);
            ScrollManager.zoom = PLAY_ZOOM;
            // Fills cannedDepth from the zoom just set, so the test can read cannedDepth[0] and
            // cannedDepth[2] below.
            ScrollManager.UpdateCannedValues();

            // the depths Map.UpdateLayerZoom gives the layers: 4, 2, 1 (play), 1, -1
            Assert.Equal(1f, ScrollManager.cannedDepth[0], 4);
            Assert.Equal(1f, ScrollManager.GetSize(1f), 4);
            Assert.InRange(ScrollManager.GetSize(4f), 0.01f, ScrollManager.GetSize(2f) - 0.01f);
            Assert.InRange(ScrollManager.GetSize(2f), 0.01f, 0.99f);
            // cannedDepth[2] must equal the size at depth -1, the front layer, and it must be
            // larger than 1.
            Assert.Equal(ScrollManager.GetSize(-1f), ScrollManager.cannedDepth[2]);
            Assert.True(ScrollManager.cannedDepth[2] > 1.01f);

            // the screen's top left corner is left of and above its bottom right corner in the world
            Vector2 topLeft = ScrollManager.GetRealLoc(Vector2.Zero);
            Vector2 bottomRight = ScrollManager.GetRealLoc(ScrollManager.screenSize);
            Assert.True(topLeft.X < bottomRight.X && topLeft.Y < bottomRight.Y);

            // a zoom punch draws the play layer larger
            ScrollManager.zoom += 0.1f;
            // No UpdateCannedValues call comes first, so this assertion relies on GetSize reading
            // zoom directly.
            Assert.True(ScrollManager.GetSize(1f) > 1.01f);
        }

        [Fact]
        public void RealLocationUndoesScreenLocationAtEveryZoomAndDepth()
        {
            ScrollManager.screenSize = new Vector2(1280f, 720f);
            ScrollManager.scroll = new Vector2(3000f, 1200f);
            Vector2 real = new Vector2(3400f, 900f);
            // The zooms run from -16.4 to -3.97, with PLAY_ZOOM among them, and the depths include
            // 0.5 and -1, which lie in front of the play layer.
            foreach (float zoom in new float[] { -16.4f, PLAY_ZOOM, -5f, -3.97f })
            {
                ScrollManager.zoom = zoom;
                foreach (float depth in new float[] { 8f, 4f, 2f, 1.1f, 1f, 0.5f, -1f })
                {
                    // A point taken to the screen and back at the same depth must land within two
                    // decimals of where it started.
                    Vector2 back = ScrollManager.GetRealLoc(ScrollManager.GetScreenLoc(real, depth), depth);
                    Assert.Equal(real.X, back.X, 2);
                    Assert.Equal(real.Y, back.Y, 2);
                }
            }
        }

        [Fact]
        public void WiderWorldMapSpanDrawsTheMapSmaller()
        {
            WorldMapMgr mgr = new WorldMapMgr(null);
            foreach (float span in new float[] { 800f, 2000f })
            {
                // Each level holds a Dot node and a Boss node set span apart on X, so level 0
                // spans 800 and level 1 spans 2000.
                WorldLevel level = new WorldLevel();
                level.node.Add(new WorldNode(WorldNode.NodeType.Dot, new Vector2(100f, 500f)));
                level.node.Add(new WorldNode(WorldNode.NodeType.Boss, new Vector2(100f + span, 600f)));
                mgr.worldMap.levels.Add(level);
            }
            Game1.worldMapMgr = mgr;
            // one frame of a quarter second takes the zoom all the way to its target
            System.Reflection.FieldInfo frameTime = typeof(Game1).Assembly.GetType("IxdaRo.FMan").GetField("frameTime");
            frameTime.SetValue(null, 0.25f);

            float[] size = new float[2];
            for (int selected = 0; selected < 2; selected++)
            {
                mgr.MenuUpdate(selected);
                ScrollManager.zoom = mgr.zoom; // as WorldMapMgr.Draw sets it
                size[selected] = ScrollManager.GetSize(1f);
            }
            // Puts frame time back to zero so the quarter second cannot leak into tests that run
            // later.
            frameTime.SetValue(null, 0f);

            // The 2000-wide level must be drawn at least 0.01 smaller than the 800-wide one.
            Assert.InRange(size[1], 0.01f, size[0] - 0.01f);
            // either span fits across the screen
            Assert.True(800f * size[0] < 1280f && 2000f * size[1] < 1280f);
        }
    }
}
