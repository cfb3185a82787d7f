using System;
using System.IO;
using yMapEdit.segdef;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using director;
using IxdaRo;
using IxdaRo.director;
using IxdaRo.gameRender;
using IxdaRo.eightbit;
using IxdaRo.maps.script;

namespace IxdaRo.maps
{
    /// <summary>
    /// A Map owns its Layer array, both collision grids and its ScriptManager, but Reset and Draw
    /// also read and write Game1.gameMap, Game1.segDefMgr and several static managers, so a Map is
    /// not self-contained and these globals must exist before those methods run.
    /// </summary>
    public class Map
    {
        /// <summary>
        /// File that the parameterless Read opens. ReadName sets it to
        /// "maps/data/&lt;name&gt;.zkx", and Read(string) sets it directly.
        /// </summary>
        public string path;
        /// <summary>
        /// Set only by ReadName; Read(string) changes path but leaves this as it was.
        /// </summary>
        public string name;
        /// <summary>
        /// Always five layers, indexed by casting Layer.Level to int. Index 2 is the layer that
        /// DrawCol, DrawMapBlood and the edge mask align to, and Draw gives index 3 the colour of
        /// index 2 in its colour step.
        /// </summary>
        public Layer[] layer;
        /// <summary>
        /// Map size in 64-pixel cells. The collision grid has ySize * 2 rows because each collision
        /// row is 32 world pixels tall. Read overwrites both values from the file header.
        /// </summary>
        public int xSize = 20;
        public int ySize = 20;
        /// <summary>
        /// Size in blocks of ten cells. SetWidth and SetHeight derive xSize and ySize from these,
        /// and Read goes the other way with integer division, so an xSize of 25 gives a mapWidth of
        /// 2.
        /// </summary>
        public int mapWidth = 2;
        public int mapHeight = 2;
        /// <summary>
        /// Cleared at the start of every Draw and set when the alpha pass reaches a flag-19 segment
        /// in any drawn layer, so after Draw returns it tells the caller whether such a segment was
        /// met in that call.
        /// </summary>
        public bool isBlood = false;

        /// <summary>
        /// Width of one cell in world pixels, as int and as float. Collision rows are half this
        /// height, and the Y maths in GetCol, GetMinY and GetMaxY writes that height as the literal
        /// 32.
        /// </summary>
        public const int ICELL = 64;
        public const float FCELL = 64f;

        /// <summary>
        /// Set by Draw once a flag-51 segment on layer 1 has drawn its effect while
        /// gameMap.bgRefractMode is on. From then on, Draw leaves out the base image of every
        /// layer-1 segment whose flag is not 51. Nothing in this class clears it again, so it stays
        /// set for later frames as well.
        /// </summary>
        public bool drewBGRefract = false;
        /// <summary>
        /// Draw sets this to -1 right after the flag-51 effect and then records the index of the
        /// first layer-1 segment it leaves out. DrawPostBGRefract draws layer 1 from that index to
        /// the end of the array, so it needs a Draw pass that has stored a real index here.
        /// </summary>
        public int bgRefractEndIdx = 0;

        /// <summary>
        /// Created before the file is read because Read passes its BinaryReader to scriptMgr.Init,
        /// and Reset calls scriptMgr.Reset.
        /// </summary>
        public ScriptManager scriptMgr; //trials&rituals
        /// <summary>
        /// Order matters here: the layers and the collision array must exist before ReadName calls
        /// Read, which fills them, and scriptMgr must exist before Read calls Init. If the file
        /// cannot be opened, File.Open throws and the Map is never constructed.
        /// </summary>
        public Map(string path)
        {
            layer = new Layer[5];
            for (int i = 0; i < layer.Length; i++)
            {
                layer[i] = new Layer((Layer.Level)i);
            }
            // Fixed allocation of 100 columns by 200 rows that Read never replaces. Read and Reset
            // index it up to xSize by ySize * 2, so a map file must stay within 100 cells wide and
            // 100 cells tall.
            collision = new Collision[100, 200];
            // Starting zoom per layer. UpdateLayerZoom replaces this whole set with other values,
            // and the draw code reads adjustedZoom rather than zoom.
            layer[0].zoom = 0.6f;
            layer[1].zoom = 0.75f;
            layer[2].zoom = 1f;
            layer[3].zoom = 1f;
            layer[4].zoom = 1.25f;
            // Must come before ReadName, because Read ends with scriptMgr.Init(r).
            scriptMgr = new ScriptManager(); //trials&rituals
            ReadName(path);
        }

        /// <summary>
        /// Changes only the size fields. The collision and ocol arrays keep their current
        /// allocation, while Reset and DrawCol loop over the new xSize. For example, SetWidth(3)
        /// gives xSize 30.
        /// </summary>
        public void SetWidth(int w)
        {
            mapWidth = w;
            xSize = mapWidth * 10;
        }

        /// <summary>
        /// SetHeight(3) gives ySize 30, which is 60 collision rows for the loops in Reset and
        /// DrawCol.
        /// </summary>
        public void SetHeight(int h)
        {
            mapHeight = h;
            ySize = mapHeight * 10;
        }

        /// <summary>
        /// Overwrites every layer's zoom with a second fixed set, including -1 for layer 4. It then
        /// copies each value into adjustedZoom, which is the value that Draw, DrawCol and the blood
        /// and refract passes pass to ScrollManager.
        /// </summary>
        public void UpdateLayerZoom()
        {
            layer[0].zoom = 4f;
            layer[1].zoom = 2f;
            layer[2].zoom = 1f;
            layer[3].zoom = 1f;
            layer[4].zoom = -1f;
            // Copying here makes adjustedZoom equal to zoom again, discarding any earlier
            // adjustment.
            for (int i = 0; i < layer.Length; i++)
            {
                layer[i].adjustedZoom = layer[i].zoom;
            }
        }

        /// <summary>
        /// Stored as one byte per cell in the map file, and Read casts each byte straight to this
        /// type. A byte outside 0 to 9 still casts: GetCol returns it, and TestCol's switch has no
        /// case for it, so the result is false.
        /// </summary>
        public enum Collision : byte
        {
            /// <summary>
            /// None is 0, which is what DrawCol's test collision[x,y] != 0 relies on to skip empty
            /// cells.
            /// </summary>
            None,
            Full,
            Rise,
            Fall,
            CeilingRise,
            CeilingFall,
            Ceiling,
            Pipe,
            Null,
            Ledge
        }

        /// <summary>
        /// Gets the colliion value at the location specified.
        /// </summary>
        /// <param name="v">Location of where to test collision.</param>
        /// <returns>The collision value in the requested location on the map.</returns>
        public Collision GetCol(Vector2 v)
        {
            int x;
            int y;
            // X is divided by 64 and Y by 32, so a cell is 64 by 32 world pixels; for example,
            // (130, 70) gives cell (2, 2). The int cast truncates toward zero, so a point such as
            // X = -10 maps to column 0 rather than to a negative index.
            x = (int)(v.X / FCELL);
            y = (int)(v.Y / 32);
            // Row count is ySize * 2 because rows are half-height. Any point outside the grid
            // reads as None, so TestCol treats everything beyond the map as open space.
            if (x >= 0 && y >= 0 && x < xSize && y < (float)ySize*2f)
            {
                return collision[x, y];
            }
            else
            {
                return Collision.None;
            }
        }

        /// <summary>
        /// Test if the environment prevents passage.
        /// </summary>
        /// <param name="v">Location of where to test collision. Important Note: This is {distance/2}.</param>
        public bool TestCol(Vector2 v)
        {
            // Same as calling TestCol(v, false, false, false): Ceiling and Ledge cells let the
            // point through, and Null cells block it, because shadow false takes the blocking
            // branch.
            return TestCol(v, false, false, false);
        }

        /// <summary>
        /// Test if the environment prevents passage.
        /// </summary>
        /// <param name="v">Location of where to test collision. Important Note: This is {distance/2}.</param>
        /// <param name="ceils">True forces the ceilings to act as impassable. False forces the ceilings to act as if they are not there.</param>
        public bool TestCol(Vector2 v, bool ceils)
        {
            // Same as the four-argument form with shadow and ledge false.
            return TestCol(v, ceils, false, false);
        }

        /// <summary>
        /// Test if the environment prevents passage.
        /// </summary>
        /// <param name="v">Location of where to test collision. Important Note: This is {distance/2}.</param>
        /// <param name="ceils">True forces the ceilings to act as impassable. False forces the ceilings to act as if they are not there.</param>
        /// <param name="shadow">True forces the shadow to act as impassable. False forces it act as passable.</param>
        public bool TestCol(Vector2 v, bool ceils, bool shadow)
        {
            // Same as the four-argument form with ledge false.
            return TestCol(v, ceils, shadow, false);
        }

        /// <summary>
        /// Test if the environment prevents passage.
        /// </summary>
        /// <param name="v">Location of where to test collision. Important Note: This is {distance/2}.</param>
        /// <param name="ceils">True forces the ceilings to act as impassable. False forces the ceilings to act as if they are not there.</param>
        /// <param name="shadow">True forces the shadow to act as impassable. False forces it act as passable.</param>
        /// <param name="ledge">True forces the ledge to act as impassable. False forces it act as passable.</param>
        public bool TestCol(Vector2 v, bool ceils, bool shadow, bool ledge)
        {
            // Reads the cell once. Full and Pipe always block, while the other types depend on the
            // flags or on where the point lies inside the cell, as the cases below show.
            Collision col = GetCol(v);
            if (col == Collision.None)
            {
                return false; //no collision
            }

            // Each case returns, so only the values listed reach a result inside the switch; any
            // other value drops through to the final return false.
            switch(col)
            {
                    // The ceils argument decides the result directly.
                    case Collision.Ceiling:
                    return ceils;
                    case Collision.Full:
                    case Collision.Pipe:
                    return true;
                    // Per the code, shadow true makes a Null cell passable and shadow false makes
                    // it block.
                    case Collision.Null:
                    if (shadow)
                        return false;
                    return true;
                    // Blocks only when the point lies below the slope surface. In a Rise cell at
                    // the origin, v = (16, 28) gives a surface of 24, and 28 > 24 blocks; v = (16,
                    // 24) gives 24 as well, and 24 > 24 does not block.
                    case Collision.Rise:
                    case Collision.Fall:
                    if (v.Y > GetMinY(v))
                        return true;
                    return false;
                    // Blocks when the point lies above the underside that GetMaxY returns, meaning
                    // a smaller Y.
                    case Collision.CeilingRise:
                    case Collision.CeilingFall:
                    if (v.Y < GetMaxY(v))
                        return true;
                    return false;
                    // The ledge argument decides the result directly.
                    case Collision.Ledge:
                    return ledge;
            }
            
            
            // Reached for types that have no case above, such as values read from a byte above 9.
            return false; //no test
        }

        /// <summary>
        /// Returns the world Y of the floor surface under v's column within its cell. When v lies
        /// above a slope, or the cell has no floor handling, it returns v.Y itself, which makes
        /// TestCol's strict v.Y &gt; GetMinY(v) false. Used by TestCol for Rise and Fall cells.
        /// </summary>
        public float GetMinY(Vector2 v)
        {
            int x;
            int y;
            x = (int)(v.X / FCELL);
            y = (int)(v.Y / 32);

            float xRat, yRat, ret;
            // Fractions of the way across and down the cell, each in [0, 1) for a point inside the
            // grid. For example, v = (16, 24) in cell (0, 0) gives xRat 0.25 and yRat 0.75.
            xRat = (v.X - x * 64) / 64f;
            yRat = (v.Y - y * 32) / 32f;

            // When the point is in a Full cell that has a Rise or Fall cell directly above it, the
            // code moves up one row and adds 1 to yRat. The test requires y > 0, so y - 1 stays in
            // range. The value of y * 32 + yRat * 32 does not change, but the slope case below now
            // measures the point as lying under that slope. Example: row 4 Full below a Rise at
            // row 3, v = (32, 136): y becomes 3, yRat 1.25, xRat 0.5, so 1.25 >= 0.5 gives ret 0.5
            // and a result of 112.
            if (x >= 0 && y > 0 && x < xSize && y < (float)ySize * 2f)
            {
                if (collision[x, y] == Collision.Full)
                {
                    if (collision[x, y - 1] == Collision.Rise || collision[x, y - 1] == Collision.Fall)
                    {
                        if (yRat < 10)
                        {
                            y--;
                            yRat += 1;
                        }
                    }
                }
            }

            // Default result: if no case below changes it, the value returned equals v.Y.
            ret = yRat;

            if (x >= 0 && y >= 0 && x < xSize && y < (float)ySize * 2f)
            {
                
                // Full, Null and Ledge put the surface at the top of the cell (ret 0). Ceiling,
                // Pipe and None keep ret equal to yRat.
                switch (collision[x, y])
                {
                    case Collision.Full:
                    case Collision.Null:
                    case Collision.Ledge:
                        ret = 0;
                        break;
                    // A Rise surface lies at ratio 1 - xRat, which is the bottom of the cell at
                    // its left edge and the top at its right edge. Only a point at or below the
                    // line is clamped up to it.
                    case Collision.Rise:
                        if (yRat >= 1 - xRat)
                            ret = 1 - xRat;
                        break;
                    // A Fall surface lies at ratio xRat, the top at the left edge and the bottom
                    // at the right. For example, (48, 8) gives xRat 0.75 and yRat 0.25, so the
                    // point is above the line and the result is 8.
                    case Collision.Fall:
                        if (yRat >= xRat)
                            ret = xRat;
                        break;
                    // For ceiling slopes, a point in the open part of the cell, above the line,
                    // gets ret 0 (the cell top). A point below the line keeps yRat.
                    case Collision.CeilingRise:
                        if (yRat < 1 - xRat)
                            ret = 0;
                        break;
                    case Collision.CeilingFall:
                        if (yRat < xRat)
                            ret = 0;
                        break;
                }
            }

            // Converts back to world Y: the top of the row plus the ratio times the 32-pixel row
            // height.
            return y * 32 + ret * 32;
        }

        /// <summary>
        /// Returns the world Y of the ceiling underside at v's column within its cell. TestCol
        /// compares v.Y with it for CeilingRise and CeilingFall cells.
        /// </summary>
        public float GetMaxY(Vector2 v)
        {
            int x;
            int y;
            x = (int)(v.X / FCELL);
            y = (int)(v.Y / 32);

            float xRat, yRat, ret;
            xRat = (v.X - x * FCELL) / FCELL;
            yRat = (v.Y - y * 32) / 32f;
            // Defaults to the bottom of the cell. This default also holds for out-of-grid points,
            // None, Ceiling, Pipe and Ledge.
            ret = 1f;

            if (x >= 0 && y >= 0 && x < xSize && y < (float)ySize * 2f)
            {
                switch (collision[x, y])
                {
                    case Collision.Full:
                    case Collision.Null:
                        ret = 1;
                        break;
                    // Rise and Fall end at ret 1 on both sides of their slope line.
                    case Collision.Rise:
                        if (yRat > 1 - xRat)
                            ret = 1;
                        break;
                    case Collision.Fall:
                        if (yRat > xRat)
                            ret = 1;
                        break;
                    // A CeilingRise underside lies at 1 - xRat, and a CeilingFall underside at
                    // xRat, applied when the point is above that line. For example, CeilingFall
                    // with v = (48, 8) gives xRat 0.75 and yRat 0.25, so the result is 24.
                    case Collision.CeilingRise:
                        if (yRat < 1 - xRat)
                            ret = 1 - xRat;
                        break;
                    case Collision.CeilingFall:
                        if (yRat < xRat)
                            ret = xRat;
                        break;
                }
            }

            // Same conversion as GetMinY: row top plus ratio times 32.
            return y * 32 + ret * 32;
        }

        /// <summary>
        /// Puts the level back to its loaded state for a new run. It clears run flags and counters
        /// on Game1.gameMap and some static renderer flags, clears the animation state of every
        /// segment, copies ocol back over collision, and resets the scripts. It needs a completed
        /// Read, because ocol is allocated only there.
        /// </summary>
        public void Reset()
        {
            // These fields belong to Game1.gameMap, not to this Map. Reset assumes that the global
            // map object and its foregroundMgr, theme and bucket exist. The theme goes back to
            // Marble whatever the file or scripts chose.
            Game1.gameMap.foregroundMgr.Reset();
            Game1.gameMap.rightgreensensors = false;
            Game1.gameMap.leftgreensensors = false;
            Game1.gameMap.bedMode = false;
            Game1.gameMap.bucketKillMode = false;
            Game1.gameMap.chairScreamMode = false;
            Game1.gameMap.dentistChairMode = false;
            Game1.gameMap.alert = false;
            Game1.gameMap.liftOn = false;
            Game1.gameMap.redlights = false;
            Game1.gameMap.noprize = false;
            Game1.gameMap.isPuppeteer = false;
            Game1.gameMap.redLightval = 0f;
            Game1.gameMap.actuallyBlueLights = false;
            Game1.gameMap.electricInFrame = 0f;
            Game1.gameMap.actuallyBlueLightval = 0f;
            Game1.gameMap.liftFrame = 0f;
            Game1.gameMap.moaner = false;
            Game1.gameMap.firstExe = false;
            Game1.gameMap.arrowsOff = false;
            Game1.gameMap.slavachase = false;
            Game1.gameMap.musicRamp = false;
            Game1.gameMap.goryoMode = false;
            Game1.gameMap.goryoAlpha = 0f;
            Game1.gameMap.nekoToasty = false;
            Game1.gameMap.theme.theme = IxdaRo.maps.Themes.ThemeType.Marble;
            Game1.gameMap.fog = false;
            Game1.gameMap.water = false;
            Game1.gameMap.dishTransOutFrame = 0f;
            Game1.gameMap.haze = false;
            Game1.gameMap.halfhaze = false;
            Game1.gameMap.drips = false;
            Game1.gameMap.ashes = false;
            Game1.gameMap.welnovoDeathFocus = false;
            Game1.gameMap.glows = false;
            Game1.gameMap.hypnograbbed = 0;
            Game1.gameMap.slavapounce = false;
            Game1.gameMap.bgRefractMode = false;
            Game1.gameMap.skullFarm = false;
            Game1.gameMap.lockCharMode = false;
            Game1.gameMap.rain = false;
            Game1.gameMap.fakeCeiling = -1f;
            Game1.gameMap.xmax = -1;
            Game1.gameMap.xmin = -1;
            Game1.gameMap.strobe = false;
            Game1.gameMap.warpTrap = false;
            Game1.gameMap.slippyWalls = false;
            Game1.gameMap.wallBlood = false;
            Game1.gameMap.goresploded = 0;
            Game1.gameMap.blackscreen = false;
            Game1.gameMap.fadingblackscreen = false;
            Game1.gameMap.forceX = -1f;
            Game1.gameMap.forceFrame = 0f;
            Game1.gameMap.lichFreakoutMode = false;
            Game1.gameMap.bucket.Clear();
            Game1.gameMap.liftStopMode = false;
            Game1.gameMap.invalidPhase = GameMap.InvalidPhase.None;
            Game1.gameMap.liftStopVal = 0;
            Game1.gameMap.puppeteerFrame = 0;
            Game1.gameMap.tankStopFrame = 0;
            Game1.gameMap.engied = false;
            Game1.gameMap.engiedFrame = 0;
            Game1.gameMap.nosplatter = false;
            // Static renderer switches are reset here too, so a Reset also affects GameRender and
            // EightBitGame outside this map.
            GameRender.feedbackMode = false;
            GameRender.feedbackReady = false;
            EightBitGame.enabled = false;
            // The loop bound 5 matches the layer array built in the constructor. Segments stay in
            // their slots, and their idx, loc and rotation are kept; only hidden, open, frame and
            // smashed are cleared, which are the fields Draw reads for doors and smashed pieces.
            for (int i = 0; i < 5; i++)
            {
                Layer l = layer[i];
                for (int ii = 0; ii < l.segment.Length; ii++)
                {
                    if (l.segment[ii] != null)
                    {
                        l.segment[ii].hidden = false;
                        l.segment[ii].open = false;
                        l.segment[ii].frame = 0;
                        l.segment[ii].smashed = false;
                    }
                }
            }
            // Restores the region that Read filled, x-major, with ySize * 2 rows, undoing any
            // changes made to collision during play.
            for (int x = 0; x < xSize; x++)
            {
                for (int y = 0; y < ySize * 2; y++)
                {
                    collision[x, y] = ocol[x, y];
                }
            }
            // Done last so the scripts start again after the map state is back to its loaded
            // values.
            scriptMgr.Reset();
        }

        /// <summary>
        /// Live grid indexed [column, row] with 32-pixel rows, read by GetCol, GetMinY, GetMaxY and
        /// DrawCol. Reset overwrites it from ocol.
        /// </summary>
        public Collision[,] collision;
        /// <summary>
        /// Copy taken in Read at exactly xSize by ySize * 2. Only Reset reads it, to restore
        /// collision.
        /// </summary>
        private Collision[,] ocol;

        /// <summary>
        /// Overlays every non-empty collision cell as a tile from colTex at 30% opacity, placed on
        /// the layer-2 (mid) grid. It issues no Begin or End, so the caller must already have a
        /// batch open on sprite.
        /// </summary>
        public void DrawCol(SpriteBatch sprite, Texture2D colTex)
        {
            for (int x = 0; x < xSize; x++)
            {
                for (int y = 0; y < ySize * 2; y++) //#cell 32x32 for each 64x64, stretched to half height to make it a perfect 64x32 edge
                {
                    // Skips None cells, whose value is 0.
                    if (collision[x,y] != 0)
                    {
                        // Row y sits at world Y of y * 32 (FCELL * 0.5), the same row height
                        // GetCol uses. That keeps the overlay aligned with the collision queries.
                        Vector2 loc = ScrollManager.GetScreenLoc(new Vector2(x * Map.FCELL, y * Map.FCELL * 0.5f), layer[2].adjustedZoom);
                        Rectangle r;
                        r = new Rectangle();
                        // Chooses a 64-pixel-wide column of colTex: Full 0, Fall 64, Rise 128,
                        // CeilingRise 192, CeilingFall 256. Ceiling, Pipe, Null and Ledge set no X
                        // and so use the same column 0 as Full.
                        switch (collision[x,y])
                        {
                            case Collision.Full:
                                r.X = 0;
                                break;
                            case Collision.Rise:
                                r.X = 128;
                                break;
                            case Collision.Fall:
                                r.X = 64;
                                break;
                            case Collision.CeilingRise:
                                r.X = 192;
                                break;
                            case Collision.CeilingFall:
                                r.X = 256;
                                break;
                        }
                        // Every overlay uses a 64 by 64 source tile.
                        r.Width = 64;
                        r.Y = 0;
                        r.Height = 64;

                        // Scales the 64 by 64 tile to half height, so each tile covers one 64 by
                        // 32 collision row on screen.
                        sprite.Draw(colTex, loc, r, new Color(new Vector4(1f, 1f, 1f, 0.3f)), 0f,
                            new Vector2(0, 0),
                            new Vector2(ScrollManager.cannedDepth[0] * layer[2].adjustedZoom, ScrollManager.cannedDepth[0] * layer[2].adjustedZoom * 0.5f), //double high texture, uneven spacing
                            SpriteEffects.None, 1f);
                    }
                }
            }
        }

        /// <summary>
        /// Convenience form: green off, gameMap null, scale 1. A null gameMap chooses the fixed
        /// per-level colours in Draw's colour step.
        /// </summary>
        public void Draw(SpriteBatch sprite,
            int s,
            int e,
            Texture2D nullTex, Texture2D vGradTex, Texture2D hGradTex, Texture2D[] mapTex)
        {
            Draw(sprite, s, e, false, null, nullTex, vGradTex, hGradTex, mapTex, 1f);
        }

        /// <summary>
        /// Draws only the layer-2 segments whose SegDef flag is 19, tinted pure red, at each
        /// segment's own rotation. Draw never draws the image of a flag-19 segment itself, so
        /// within this class these segments appear only here. It issues no Begin or End, so the
        /// caller must have a batch open.
        /// </summary>
        public void DrawMapBlood(SpriteBatch sprite, Texture2D[] mapTex)
        {
            int lay = 2;
            float scale;

            scale = layer[lay].adjustedZoom;

            for (int ss = 0; ss < layer[lay].segment.Length; ss++)
            {
                if (layer[lay].segment[ss] != null)
                {
                    Segment s = layer[lay].segment[ss];
                    if (s.idx > -1)
                    {
                        if (!s.hidden)
                        {
                            SegDef sd = Game1.segDefMgr.segDef[s.idx];
                            // Checked after the null, idx > -1 and hidden tests, the same filter
                            // Draw applies.
                            if (sd.flags == 19)
                            {
                                Vector2 screenLoc = ScrollManager.GetScreenLoc(s.loc, scale);
                                DrawMapSeg(sprite, mapTex[sd.texIdx],
                                    screenLoc,
                                    sd.sRect,
                                    new Color(1f, 0, 0, 1), s.rotation,
                                    sd.lockLoc,
                                    ScrollManager.GetSize(scale), SpriteEffects.None, 1f);
                            }
                        }
                    }
                }
            }
        }

        //bg refract postdraw (so it applies to just the front of the walls)
        public void DrawPostBGRefract(SpriteBatch sprite, Texture2D[] mapTex)
        {
            // Draws layer-1 segments from bgRefractEndIdx to the end of the array with the layer
            // colour, after Draw has left their images out, so they land on top of the refraction
            // strips. Rotation is passed as 0, not the segment's rotation.
            int lay = 1;
            float scale;

            scale = layer[lay].adjustedZoom;
            // Opens its own alpha batch and closes it at the end, so it must be called with no
            // batch open on sprite.
            SpriteTools.BeginAlpha();

            // Starts at the index Draw stored, which must be a real segment index by the time this
            // runs.
            for (int ss = bgRefractEndIdx; ss < layer[lay].segment.Length; ss++)
            {
                if (layer[lay].segment[ss] != null)
                {
                    Segment s = layer[lay].segment[ss];
                    if (s.idx > -1)
                    {
                        if (!s.hidden)
                        {
                            SegDef sd = Game1.segDefMgr.segDef[s.idx];
                            Vector2 screenLoc = ScrollManager.GetScreenLoc(s.loc, scale);
                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                screenLoc,
                                sd.sRect,
                                layer[lay].color, 0f,
                                sd.lockLoc,
                                ScrollManager.GetSize(scale), SpriteEffects.None, 1f);
                        }
                    }
                }
            }

            sprite.End();
        }

        /// <summary>
        /// Map textures are read at twice the resolution of the SegDef coordinates. The source
        /// rectangle and origin are doubled and the scale is halved, so a 64 by 32 sRect at scale 1
        /// reads 128 by 64 texels and still covers 64 by 32 pixels on screen. Every rectangle
        /// passed in must therefore be in these half-resolution units.
        /// </summary>
        private void DrawMapSeg(SpriteBatch sprite, Texture2D texture, Vector2 position, Rectangle sRect,
                 Color color, float rotation,
                 Vector2 origin, float scale,
                 SpriteEffects se, float layer)
        {
            sprite.Draw(texture, position, new Rectangle(sRect.X * 2, sRect.Y * 2, sRect.Width * 2, sRect.Height * 2), color, rotation, origin * 2f, (scale / 2f), se, layer);
        }

        /// <summary>
        /// Same doubling, but with a separate X and Y scale, used where segments are stretched
        /// unevenly.
        /// </summary>
        private void DrawMapSeg(SpriteBatch sprite, Texture2D texture, Vector2 position, Rectangle sRect,
         Color color, float rotation,
         Vector2 origin, Vector2 scale,
         SpriteEffects se, float layer)
        {
            sprite.Draw(texture, position, new Rectangle(sRect.X * 2, sRect.Y * 2, sRect.Width * 2, sRect.Height * 2), color, rotation, origin * 2f, (scale / 2f), se, layer);
        }

        /// <summary>
        /// Draws layers s up to but not including e, two passes per layer. The additive pass draws
        /// light effects and queues glows; the alpha pass draws every segment's image plus per-flag
        /// animations. After the loop, e == 5 adds theme glows and the out-of-map mask. Beyond the
        /// colour step, the code reads gameMap without a null check, so a full draw expects a
        /// GameMap. Each pass opens and closes its own batch, so no batch may be open on sprite
        /// when Draw is called.
        /// </summary>
        public void Draw(SpriteBatch sprite,
    int s,
    int e,
    bool green,
    GameMap gameMap,
    Texture2D nullTex, Texture2D vGradTex, Texture2D hGradTex, Texture2D[] mapTex, float scale = 1f)
        {
            // Cleared here so isBlood reflects only this call; the alpha pass sets it again.
            isBlood = false;
            // Once goryoAlpha reaches 1, nothing is drawn and no batch is begun.
            if (gameMap != null && gameMap.goryoAlpha >= 1f)
                return;

            // s and e are layer indices; for example, s = 0, e = 5 draws every layer, and the e ==
            // 5 extras after the loop run only when e is exactly 5.
            for (int lay = s; lay < e; lay++)
            {
                Color color = Color.White;
                // Without a GameMap, each layer gets a fixed tint from dark grey at the back to
                // black at the front.
                if (gameMap == null)
                {
                    switch ((Layer.Level)lay)
                    {
                        case Layer.Level.Back2:
                            color = Color.DarkGray;
                            break;
                        case Layer.Level.Back1:
                            color = Color.Gray;
                            break;
                        case Layer.Level.Mid:
                            color = Color.White;
                            break;
                        case Layer.Level.Fore1:
                            color = new Color(new Vector4(0.05f, 0.05f, 0.05f, 1f));
                            break;
                        case Layer.Level.Fore2:
                            color = Color.Black;
                            break;
                    }
                }
                else
                {
                    // With a GameMap, the colour comes from the layer, except that layer 3 takes
                    // layer 2's colour. In the alpha pass, a flag-8 segment can later switch layer
                    // 3 to its own colour.
                    color = layer[lay].color;

                    if (lay == 3) //mid2 layer is drawn same as mid layer
                    {
                        color = layer[2].color;
                    }

                    // Green mode replaces every colour with pure green, or half green in the Dark
                    // theme. Most per-flag effects below also check green and tint to match.
                    if (green)
                    {
                        color = new Color(new Vector4(0f, 1f, 0f, 1f));
                        if (gameMap != null && gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dark)
                        {
                            color = new Color(new Vector4(0f, 0.5f, 0f, 1f));
                        }
                    }
                }

                // The additive batch opens only when the first light segment of this layer is met,
                // so a layer without lights issues no additive Begin or End.
                bool startedAdditive = false;
                // Working zoom for this layer. Flag-8 segments lower it for every segment that
                // follows them in the array.
                float zoom = layer[lay].adjustedZoom;
                for (int ss = 0; ss < layer[lay].segment.Length; ss++)
                {
                    if (layer[lay].segment[ss] != null)
                    {
                        Segment seg = layer[lay].segment[ss];
                        if (seg.idx > -1)
                        {
                            if (!seg.hidden)
                            {
                                // Inside this switch, continue moves on to the next segment. Only
                                // flags 2 to 7 break out, which leads to the cone drawing below,
                                // so every flag not named here draws nothing in this pass.
                                switch (Game1.segDefMgr.segDef[seg.idx].flags) //segments drawn specially
                                {
                                    // The tv flags draw nothing in the additive pass; the alpha
                                    // pass draws their screens.
                                    case 9://hz color angledlight
                                    case 10://ic color angledlight
                                    case 11://qzFix color angledlight
                                        continue;

                                    // Each flag-8 segment lowers the zoom by 0.05 for all later
                                    // segments in this layer, so two of them leave later segments
                                    // at adjustedZoom - 0.1. The alpha pass repeats the same
                                    // stepping so both passes place segments alike.
                                    case 8:
                                        zoom -= 0.05f;
                                        continue;

                                    case 12://color: red xHz***
                                        // Draws two beams half a turn (3.14) apart, each as a
                                        // faint red sprite and a larger faint white one, so the
                                        // beams point opposite ways around the segment.
                                        for (int xx = 0; xx < 2; xx++)
                                        {
                                            Vector2 loc = ScrollManager.GetScreenLoc(seg.loc, zoom);
                                            if (!startedAdditive)
                                            {
                                                SpriteTools.BeginAdditive();
                                                startedAdditive = true;
                                            }
                                            // Rotation grows with tvFrame, and the segment's X is
                                            // added as a phase offset, so neighbouring segments of
                                            // this kind do not turn in step. The factor 15 sets
                                            // how fast they turn.
                                            float offset = Game1.gameMap.tvFrame * 6.28f + seg.loc.X;
                                            offset *= 15f;
                                            sprite.Draw(Game1.spritesTex,
                                                 loc * scale,
                                                 new Rectangle(0, 256, 384, 192)
                                                 , new Color(1f, 0f, 0f, 0.3f),
                                                 offset + xx * 3.14f,
                                                 new Vector2(18f, 96f), ScrollManager.GetSize(zoom) * 1.3f * scale, SpriteEffects.None, 1f);
                                            sprite.Draw(Game1.spritesTex,
                                                 loc * scale,
                                                 new Rectangle(0, 256, 384, 192)
                                                 , new Color(1f, 1f, 1f, 0.1f),
                                                 offset + xx * 3.14f,
                                                 new Vector2(18f, 96f), ScrollManager.GetSize(zoom) * 2f * scale, SpriteEffects.None, 1f);
                                        }
                                        continue;
                                    // Flags 23 and 24 draw five beams spread evenly around the
                                    // segment, each made of three translucent strips. Flag 24 uses
                                    // shorter inner and outer distances (a, b) and a thinner width
                                    // factor (c).
                                    case 23:
                                    case 24:
                                        //lineofsight flashlight
                                        for (int sscc = 0; sscc < 5; sscc++)
                                        {
                                            // Beams sit 6.28 / 5 apart and the whole set turns
                                            // three full turns per unit of tvFrame.
                                            float t = sscc * 6.28f / 5 + gameMap.tvFrame * 6.28f * 3f;
                                            Vector2 rot = new Vector2((float)Math.Cos(t), (float)Math.Sin(t));
                                            // a and b are the near and far distances along the
                                            // beam in world pixels, and c scales strip thickness;
                                            // flag 24 swaps in smaller values just below.
                                            float a = 40, b = 120, c = 1;
                                            if (Game1.segDefMgr.segDef[seg.idx].flags == 24)
                                            {
                                                a = 20;
                                                b = 90;
                                                c = 0.7f;
                                            }
                                            if (!startedAdditive)
                                            {
                                                SpriteTools.BeginAdditive();
                                                startedAdditive = true;
                                            }
                                            //fringe
                                            float faph = 1;
                                            // Visible horizontal length of the beam, |rot.X| * (b
                                            // - a). Beams pointing nearly straight up or down are
                                            // dropped, and lengths of 10 to 20 fade in linearly.
                                            // For example, with a = 40, b = 120: rot.X = 0.1 gives
                                            // 8 and is skipped, while rot.X = 0.15 gives 12 and a
                                            // fade of 0.2.
                                            float faptx = (float)Math.Abs(rot.X * b - rot.X * a);
                                            if (faptx < 10)
                                                continue;
                                            if (faptx < 20)
                                                faph = (faptx - 10)/10;
                                            // A negative rot.Y lowers the fade further, and a fade
                                            // at or below 0 skips the beam. This continue advances
                                            // the beam loop, not the segment loop.
                                            if (rot.Y < 0)
                                                faph += rot.Y;
                                            if (faph <= 0)
                                                continue;
                                            // The first two strips are centred halfway between a
                                            // and b with widths proportional to the beam length.
                                            // The third is placed by offse, which moves it between
                                            // a and a + b.
                                            sprite.Draw(Game1.spritesTex,
                                                ScrollManager.GetScreenLoc((seg.loc + new Vector2(rot.X * (((float)a + (float)b) / 2), (rot.X / 5) + (rot.Y / 5))), zoom) * scale, new Rectangle(960, 704, 64, 128), new Color(1f, 1f, 1f, 0.04f * faph), (rot.X / -10) + 0.1f, new Vector2(32, 6),
                                                new Vector2((float)(Math.Abs(rot.X * b - rot.X * a) * 0.02f) + 0.1f, (5 * c)) * ScrollManager.cannedDepth[0] * scale, SpriteEffects.None, 1);
                                            sprite.Draw(Game1.spritesTex,
                                                ScrollManager.GetScreenLoc((seg.loc + new Vector2(rot.X * ((a + b) / 2), (rot.X / 5) + (rot.Y / 5))), zoom) * scale, new Rectangle(960, 704, 64, 128), new Color(1f, 1f, 1f, 0.04f * faph), (rot.X / -10) + 0.1f, new Vector2(32, 6),
                                                new Vector2((float)(Math.Abs(rot.X * b - rot.X * a) * 0.01f) + 0.1f, (4 * c)) * ScrollManager.cannedDepth[0] * scale, SpriteEffects.None, 1);
                                            // Sine in [0, 1] built from the angle, the beam index
                                            // and the segment's X, so each beam's third strip
                                            // drifts independently.
                                            float offse = (float)Math.Sin(t + sscc + seg.loc.X) * 0.5f + 0.5f;
                                            sprite.Draw(Game1.spritesTex,
                                                ScrollManager.GetScreenLoc((seg.loc + new Vector2(rot.X * (a + b * offse), (rot.X / 5) + (rot.Y / 5))), zoom) * scale, new Rectangle(960, 704, 64, 128), new Color(1f, 1f, 1f, 0.04f * faph), (rot.X / -10) + 0.1f, new Vector2(32, 6),
                                                new Vector2((float)(Math.Abs(rot.X * b - rot.X*a) * 0.001f) + 0.1f, (3 * c)) * ScrollManager.cannedDepth[0] * scale, SpriteEffects.None, 1); //can't can this one since rotating w/ light
                                        }
                                        // Skips the cone code below; the beams are this segment's
                                        // whole additive output.
                                        continue;
                                    // Flags 67 and 68 only queue a glow at the segment; they
                                    // differ only in glow strength (0.25 against 0.3).
                                    case 68:
                                        PostGlowMgr.AddGlow(ScrollManager.GetScreenLoc(seg.loc, zoom), 1f, 0.8f, 0.8f, 2f, 0.25f, 0f);
                                        continue;
                                    case 67:
                                        PostGlowMgr.AddGlow(ScrollManager.GetScreenLoc(seg.loc, zoom), 1f, 0.8f, 0.8f, 2f, 0.3f, 0f);
                                        continue;
                                    // Angled lights leave the switch and fall through to the cone
                                    // drawing, which is shared by all six of these flags.
                                    case 2: //angled lights
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 7:
                                        break;
                                    default:
                                        continue;
                                }

                                // Cones on layers 0 and 1 are stronger (0.5) than on the others
                                // (0.3), and goryoAlpha fades them further toward 0.
                                float coneAlpha = 0.3f;
                                if (lay < 2)
                                    coneAlpha = 0.5f;
                                if (!startedAdditive)
                                {
                                    SpriteTools.BeginAdditive();
                                    startedAdditive = true;
                                }
                                // This reads gameMap without a null check, so this pass needs a
                                // GameMap whenever a cone segment is present.
                                if (gameMap.goryoAlpha > 0f)
                                    coneAlpha *= 1f - gameMap.goryoAlpha;
                                Vector2 coneLoc = ScrollManager.GetScreenLoc(seg.loc, zoom);
                                float coneRot = 0f;
                                // Each of flags 2 to 7 has its own fixed cone angle in radians.
                                // Any other value would leave 0, but only these six reach this
                                // code.
                                switch (Game1.segDefMgr.segDef[seg.idx].flags)
                                {
                                    case 2:
                                        coneRot = 1.57f;
                                        break;
                                    case 3:
                                        coneRot = 1.99f;
                                        break;
                                    case 4:
                                        coneRot = 1.15f;
                                        break;
                                    case 5:
                                        coneRot = 4.71f;
                                        break;
                                    case 6:
                                        coneRot = 4.29f;
                                        break;
                                    case 7:
                                        coneRot = 5.13f;
                                        break;
                                }
                                // redLightval tints the cone red by dimming green and blue; at 1,
                                // green and blue drop to 0.15. The cone's alpha flickers randomly
                                // between 96% and 100% of its base value each frame.
                                float redDim = 1f - gameMap.redLightval * 0.85f;
                                sprite.Draw(Game1.spritesTex,
                                    coneLoc * scale,
                                    new Rectangle(0, 256, 384, 192),
                                    new Color(new Vector4(1f, redDim, redDim, 0.7f * Rand.GetRandomFloat(coneAlpha * 0.96f, coneAlpha))),
                                    coneRot,
                                    new Vector2(48f, 96f), ScrollManager.GetSize(zoom) * scale * 1.3f, SpriteEffects.None, 1f);
                                // The second, warm-coloured sprite is left out in the Lobby and
                                // LobbyChute themes; the glow below is still queued.
                                if (gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.Lobby && gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.LobbyChute)
                                {
                                    sprite.Draw(Game1.spritesTex,
                                        coneLoc * scale,
                                        new Rectangle(320, 0, 128, 128),
                                        new Color(new Vector4(1f, 0.3f, 0.15f, Rand.GetRandomFloat(coneAlpha * 0.2f, coneAlpha * 0.21f))),
                                        coneRot,
                                        new Vector2(64, 64), ScrollManager.GetSize(zoom) * scale * 1.3f, SpriteEffects.None, 1f);
                                }
                                // Uses Game1.gameMap.goryoAlpha rather than the gameMap parameter,
                                // so the glow fades with the global map's value.
                                PostGlowMgr.AddGlow(coneLoc, 1f, 0.8f, 0.8f, 2f, 0.2f * (1f - Game1.gameMap.goryoAlpha), 1f);
                            }
                        }
                    }
                }

                // Closes the additive batch before the alpha pass, because the two passes need
                // different blend states.
                if (startedAdditive)
                {
                    sprite.End();
                }

                bool startedAlpha = false;

                // The alpha batch opens for every layer, even an empty one, and is closed by the
                // sprite.End after the segment loop.
                SpriteTools.BeginAlpha();
                // On layer 4, the foreground manager draws first, so this layer's segments draw
                // over it.
                if(lay == 4 && gameMap.foregroundMgr.needsDraw) //draws hiddenmisc
                {
                    gameMap.foregroundMgr.Draw(sprite);
                }

                // Starts again from the layer zoom so the flag-8 stepping matches the additive
                // pass.
                zoom = layer[lay].adjustedZoom;
                for (int ss = 0; ss < layer[lay].segment.Length; ss++)
                {
                    if (layer[lay].segment[ss] != null)
                    {
                        Segment seg = layer[lay].segment[ss];
                        if (seg.idx > -1)
                        {
                            if (!seg.hidden)
                            {
                                SegDef sd = Game1.segDefMgr.segDef[seg.idx];
                                // The first flag-8 segment of layer 3 also switches the colour to
                                // layer 3's own. When welnovoDeathFocus is set, that colour's
                                // alpha is scaled by 1 - welnovoDeathFrame. The new colour applies
                                // to that segment and every later one in the layer.
                                if (sd.flags == 8)
                                {
                                    zoom -= 0.05f;
                                    if (!startedAlpha)
                                    {
                                        startedAlpha = true;
                                        if (lay == 3) //draw midpoint alphavalue if drewing midpoint
                                        {
                                            color = layer[3].color;
                                            if (Game1.gameMap.welnovoDeathFocus && lay > 2)
                                            {
                                                // Worked example: alpha 200 with welnovoDeathFrame
                                                // 0.25 gives 200 / 256 = 0.78, times 0.75 = 0.59,
                                                // times 256, cast to byte = 150.
                                                float lalph = (color.A / 256f);
                                                lalph *= 1f - Game1.gameMap.welnovoDeathFrame;

                                                color.A = (byte)(lalph * 256);
                                            }
                                        }
                                    }
                                }

                                Vector2 loc = ScrollManager.GetScreenLoc(seg.loc, zoom);
                                int map = 0;
                                float roller = 0;

                                // Segments whose texture slot is empty are skipped entirely,
                                // before any flag-specific drawing or side effects.
                                if(mapTex[sd.texIdx] == null)
                                {
                                    continue;
                                }

                                // First switch: extra animated drawing or side effects for some
                                // flags. The image itself is drawn by the switch after the ditch
                                // check unless that switch lists the flag, so tv, arrow and shadow
                                // segments get both their animation and their base image.
                                switch (sd.flags)
                                {
                                    // Marks the call as having met blood. The image is left to
                                    // DrawMapBlood, because the later switches draw nothing for
                                    // flag 19.
                                    case 19: //blood stain
                                        isBlood = true;
                                        break;

                                    // Queues a pulsing glow whose parameters are sines of tvFrame,
                                    // phased by the segment position. The Lift theme uses its own
                                    // parameter set, and in other themes the glow is left out
                                    // while goryoAlpha is above 0.
                                    case 18: //red star - tv glow
                                        if (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Lift)
                                        {
                                            PostGlowMgr.AddGlow(loc, 0.85f + 0.15f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X))), 0.85f + 0.15f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X))), 0.85f + 0.15f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X + seg.loc.X))), 1.7f + 0.05f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X))), 0.125f, 0.2f + 0.05f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X * seg.loc.X))));
                                        } else
                                        if (!(gameMap.goryoAlpha > 0f))
                                        {
                                            PostGlowMgr.AddGlow(loc, 0.85f + 0.15f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X))), 0.85f + 0.15f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.Y))), 0.85f + 0.15f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X + seg.loc.Y))), 3.7f + 0.05f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X - seg.loc.Y))), 0.125f, 0.2f + 0.05f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X * seg.loc.Y))));
                                        }
                                        break;

                                    case 9: //telly hz
                                        // Screen scroll offset: tvFrame * 194 plus the segment's
                                        // Y, modulo 194. The first half is doubled and the second
                                        // half holds at 194, so the picture scrolls through 0 to
                                        // 192 and then pauses. For example, tvFrame 0.1 and Y 30
                                        // give 49, doubled to 98, so the source rectangle starts
                                        // at 967 + 98.
                                        map = (int)(Game1.gameMap.tvFrame * 194) + (int)seg.loc.Y;
                                        map %= 194;
                                        if (map < 97)
                                            map *= 2;
                                        else
                                            map = 194;
                                        // A random brightness each frame gives the screen a
                                        // flicker between 50% and 100%.
                                        roller = Rand.GetRandomFloat(0.5f, 1f);
                                        DrawMapSeg(sprite,
                                            mapTex[sd.texIdx],
                                            loc * scale,
                                            new Rectangle(185, 967 + map, 145, 115)
                                            , green ? new Color(0f, roller, 0f, 1f) : new Color(roller, roller, roller, 1f), seg.rotation,
                                            new Vector2(0, 0),
                                            ScrollManager.GetSize(zoom) * scale,
                                            SpriteEffects.None, 1f);
                                        // Electric sparks are drawn only near the start of a
                                        // scroll (map below 15) and in the window 100 to 115, from
                                        // a randomly chosen 60-pixel strip.
                                        if ((map < 15 || (map > 100 && map < 115)))
                                        {
                                            sprite.Draw(Game1.spritesTex,
                                                loc * scale,
                                                new Rectangle(653 + Rand.GetRandomInt(0, 60), 399, 29, 23), //some electric glow bits
                                                green ? new Color(0, 1f, 0, Rand.GetRandomFloat(0.4f, 0.7f)) : (new Color(1f, 1f, 1f, Rand.GetRandomFloat(0.4f, 0.7f))), seg.rotation,
                                                new Vector2(0, 0),
                                                ScrollManager.GetSize(zoom) * 5 * scale,
                                                SpriteEffects.None, 1f);
                                        }
                                        break;
                                    // A side effect in a draw method: while the global map is
                                    // updating, every Draw call that reaches this segment spawns
                                    // two sprites, so the spawn rate depends on how many times per
                                    // frame this layer is drawn.
                                    case 63: //gas can 
                                        if (Game1.gameMap.updating)
                                        {
                                            Game1.spriteMan.AddSprite(16, seg.loc, new Vector2(), Rand.GetRandomFloat(0.1f, 1f));
                                            Game1.spriteMan.AddSprite((int)sprites.SpriteManager.Index.Fire, seg.loc, Rand.GetRandomVec2(-500, 500, -500, 500));
                                        }
                                        break;
                                    // Same scroll and flicker logic as flag 9, with a different
                                    // source rectangle, a 0.85 scale and a narrower brightness
                                    // range.
                                    case 10: //normal tv
                                        map = (int)(Game1.gameMap.tvFrame * 194) + (int)seg.loc.Y;
                                        map %= 194;
                                        if (map < 97)
                                            map *= 2;
                                        else
                                            map = 194;
                                        roller = Rand.GetRandomFloat(0.85f, 1f);
                                        DrawMapSeg(sprite,
                                            mapTex[sd.texIdx],
                                            loc * scale,
                                            new Rectangle(186, 967 + map, 130, 85)
                                            , green ? new Color(0f, roller, 0f, 1f) : new Color(roller, roller, roller, 1f), seg.rotation,
                                            new Vector2(0, 0),
                                            ScrollManager.GetSize(zoom) * 0.85f * scale,
                                            SpriteEffects.None, 1f);
                                        if ((map < 15 || (map > 100 && map < 115)))
                                        {
                                            sprite.Draw(Game1.spritesTex,
                                                loc * scale,
                                                new Rectangle(653 + Rand.GetRandomInt(0, 60), 399, 22, 17), //some electric glow bits
                                                green ? new Color(0, 1f, 0, Rand.GetRandomFloat(0.4f, 0.7f)) : (new Color(1f, 1f, 1f, Rand.GetRandomFloat(0.4f, 0.7f))), seg.rotation,
                                                new Vector2(0, 0),
                                                ScrollManager.GetSize(zoom) * 5 * scale,
                                                SpriteEffects.None, 1f);
                                        }
                                        break;
                                    // Same scroll logic again, with a smaller source rectangle and
                                    // half scale.
                                    case 11: //long tv
                                        map = (int)(Game1.gameMap.tvFrame * 194) + (int)seg.loc.Y;
                                        map %= 194;
                                        if (map < 97)
                                            map *= 2;
                                        else
                                            map = 194;
                                        roller = Rand.GetRandomFloat(0.5f, 1f);
                                        DrawMapSeg(sprite,
                                            mapTex[sd.texIdx],
                                            loc * scale,
                                            new Rectangle(188, 967 + map, 120, 80)
                                            ,
                                             green? new Color(0, roller, 0, 1f) : new Color(roller, roller, roller, 1f), seg.rotation,
                                            new Vector2(0, 0),
                                            ScrollManager.GetSize(zoom) * 0.5f * scale,
                                           SpriteEffects.None, 1f);
                                        if ((map < 15 || (map > 100 && map < 115)))
                                        {
                                            sprite.Draw(Game1.spritesTex,
                                                loc * scale,
                                                new Rectangle(653 + Rand.GetRandomInt(0, 60), 399, 12, 8), //some electric glow bits
                                                green ? new Color(0, 1f, 0, Rand.GetRandomFloat(0.4f, 0.7f)) : (new Color(1f, 1f, 1f, Rand.GetRandomFloat(0.4f, 0.7f))), seg.rotation,
                                                new Vector2(0, 0),
                                                ScrollManager.GetSize(zoom) * 5 * scale,
                                                SpriteEffects.None, 1f);
                                        }
                                        break;
                                    // Arrow strip scroll: tvFrame * 1024 modulo 32. The first 16
                                    // steps hold at 0 and the next 16 map to 0 to 30. For example,
                                    // 20 gives 8, so the source starts at Y 1088 + 24. Flag 57 is
                                    // drawn vertically flipped, while flag 59 uses the same scroll
                                    // unflipped.
                                    case 57: //arrows fade
                                        map = (int)(Game1.gameMap.tvFrame * 1024);
                                        map %= 32;
                                        if (map < 16)
                                            map = 0;
                                        else
                                            map = (map - 16) * 2;
                                        // With arrowsOff the brightness is 0, so the arrows draw
                                        // black rather than vanishing.
                                        roller = gameMap.arrowsOff ? 0 : Rand.GetRandomFloat(0.5f, 1f);
                                        DrawMapSeg(sprite,
                                            mapTex[sd.texIdx],
                                            loc * scale,
                                            new Rectangle(0, 1088 + (32 - map), 64, Map.ICELL / 2)
                                            , 
                                            green? new Color(0, roller, 0, 1f) : new Color(roller, roller, roller, 1f), seg.rotation,
                                            new Vector2(0, 0),
                                            ScrollManager.GetSize(zoom) * new Vector2(0.95f, 1.3f) * scale,
                                            SpriteEffects.FlipVertically, 1f);
                                        break;
                                    case 59: //arrows
                                        map = (int)(Game1.gameMap.tvFrame * 1024);
                                        map %= 32;
                                        if (map < 16)
                                            map = 0;
                                        else
                                            map = (map - 16) * 2;
                                        roller = gameMap.arrowsOff ? 0 : Rand.GetRandomFloat(0.5f, 1f);
                                        DrawMapSeg(sprite,
                                            mapTex[sd.texIdx],
                                            loc * scale,
                                            new Rectangle(0, 1088 + (32 - map), 64, Map.ICELL / 2)
                                            ,
                                            green ? new Color(0, roller, 0, 1f) : new Color(roller, roller, roller, 1f), seg.rotation,
                                            new Vector2(0, 0),
                                            ScrollManager.GetSize(zoom) * new Vector2(0.95f, 1.3f) * scale,
                                            SpriteEffects.None, 1f);
                                        break;
                                    // Flags 60 and 58 step the source along X instead (0 to 60 in
                                    // steps of 4), one mirrored horizontally and one not.
                                    case 60: //arrows happy
                                        map = (int)(Game1.gameMap.tvFrame * 1024);
                                        map %= 32;
                                        if (map < 16)
                                            map = 0;
                                        else
                                            map = (map - 16) * 4;
                                        roller = gameMap.arrowsOff ? 0 : Rand.GetRandomFloat(0.5f, 1f);
                                        DrawMapSeg(sprite,
                                            mapTex[sd.texIdx],
                                            loc * scale,
                                            new Rectangle(map, 1047, 64, 41)
                                            ,
                                            green ? new Color(0, roller, 0, 1f) : new Color(roller, roller, roller, 1f), seg.rotation,
                                            new Vector2(0, 0),
                                            ScrollManager.GetSize(zoom) * new Vector2(0.95f, 1.1f) * scale,
                                            SpriteEffects.FlipHorizontally, 1f);
                                        break;
                                    case 58: //arrows sad
                                        map = (int)(Game1.gameMap.tvFrame * 1024);
                                        map %= 32;
                                        if (map < 16)
                                            map = 0;
                                        else
                                            map = (map - 16) * 4;
                                        roller = gameMap.arrowsOff ? 0 : Rand.GetRandomFloat(0.5f, 1f);
                                        DrawMapSeg(sprite,
                                            mapTex[sd.texIdx],
                                            loc * scale,
                                            new Rectangle(map, 1047, 64, 41)
                                            ,
                                            green ? new Color(0, roller, 0, 1f) : new Color(roller, roller, roller, 1f), seg.rotation,
                                            new Vector2(0, 0),
                                            ScrollManager.GetSize(zoom) * new Vector2(0.95f, 1.1f) * scale,
                                            SpriteEffects.None, 1f);
                                        break;
                                    // Spins around the centre of a 128 by 128 sprite at 15 turns
                                    // per unit of tvFrame.
                                    case 13: //etenebterminal
                                        sprite.Draw(Game1.spritesTex,
                                            loc * scale,
                                            new Rectangle(384, 448, 128, 128), 
                                            color,
                                            Game1.gameMap.tvFrame * 6.28f * 15f,
                                            new Vector2(64, 64),
                                            ScrollManager.GetSize(zoom) * scale,
                                            SpriteEffects.None, 1f);
                                        break;
                                    case 22: //bigtv
                                        // Each big tv runs a 22-unit timeline. The segment's (X +
                                        // Y) / 5 shifts its start so screens are out of step.
                                        float f = Game1.gameMap.bigTvFrame;
                                        f += (seg.loc.X + seg.loc.Y) / 5;
                                        // Values above 22 are reduced into (0, 22]; the loop
                                        // leaves values at or below 22 unchanged.
                                        while (f > 22)
                                        {
                                            f -= 22;
                                        }
                                        // For f below 5, a large strip slides 180 source pixels
                                        // diagonally across the span, and its brightness ramps in
                                        // over the first 0.5. Between 4 and 5, image 271 fades in
                                        // on top; for example, f = 4.2 shifts the strip by 151 and
                                        // gives 271 an alpha of 0.2.
                                        if (f < 5)
                                        {
                                            Rectangle r = new Rectangle(668, 660, 420, 234);
                                            r.X += (int)(((f) / 5) * 180);
                                            r.Y += (int)(((f) / 5) * 180);
                                            Color c = color;
                                            float z = 1;
                                            if (f < 0.5f)
                                            {
                                                z = f * 2;
                                            }
                                            if (green)
                                                c = new Color(0f, z, 0f, 1f);
                                            else
                                                c = new Color(z, z, z, 1f);
                                            DrawMapSeg(sprite,
                                                Game1.mapsTex[7], loc * scale,
                                                r, c, 0f,
                                                new Vector2(0, 0),
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            // TVDraw takes SegDef indices (271, 274 and up) as
                                            // sprite descriptions on mapsTex[7], with offsets in
                                            // unscaled pixels.
                                            if (f > 4)
                                                TVDraw(sprite, loc * scale, new Vector2(0, 0), zoom, 271, color, 1, 1, 1, f - 4, scale);
                                        }
                                        else if (f < 8)
                                        {
                                            // From 5 to 8, 271 stays fully visible, 274 fades in
                                            // over 5 to 6 at its offset, and a second copy of 271
                                            // fades in over 7 to 8.
                                            TVDraw(sprite, loc * scale, new Vector2(0, 0), zoom, 271, color, 1, 1, 1, 1, scale);
                                            //x160
                                            float alpha = 1;
                                            if (f < 6)
                                                alpha = f - 5;
                                            TVDraw(sprite, loc * scale, new Vector2(224, 121), zoom, 274, color, 1, 1, 1, alpha, scale);
                                            if (f > 7)
                                                TVDraw(sprite, loc * scale, new Vector2(0, 0), zoom, 271, color, 1, 1, 1, f - 7, scale);

                                        }
                                        else if (f < 15)
                                        {
                                            // From 8 to 15, 275 fades in over 8 to 9. From 9, a
                                            // sequence of images from 276 onward is picked by time
                                            // window, with a random index from
                                            // Rand.GetRandomInt(283, 290) between 14.5 and 15.
                                            // Over 14 to 15, 271 is drawn on top with rising
                                            // alpha.
                                            TVDraw(sprite, loc * scale, new Vector2(0, 0), zoom, 271, color, 1, 1, 1, 1, scale);
                                            //sad buppy x160
                                            float alpha = 1;
                                            if (f < 9)
                                                alpha = f - 8;
                                            TVDraw(sprite, loc * scale, new Vector2(32, 100), zoom, 275, color, 1, 1, 1, alpha, scale);
                                            // The first image of the sequence also fades in over 9
                                            // to 10, because its alpha is f - 9 capped at 1.
                                            if (f >= 9)
                                            {
                                                alpha = 1; float yPos = 160;
                                                if (f < 11.1f) { alpha = f - 9; if (alpha > 1) alpha = 1; TVDraw(sprite, loc * scale, new Vector2(32, yPos), zoom, 276, color, 1, 1, 1, alpha, scale); }
                                                else if (f < 12.2f) { TVDraw(sprite, loc * scale, new Vector2(32, yPos), zoom, 277, color, 1, 1, 1, alpha, scale); }
                                                else if (f < 13.3f) { TVDraw(sprite, loc * scale, new Vector2(32, yPos), zoom, 278, color, 1, 1, 1, alpha, scale); }
                                                else if (f < 14f) { TVDraw(sprite, loc * scale, new Vector2(32, yPos), zoom, 279, color, 1, 1, 1, alpha, scale); }
                                                else if (f < 14.2f) { TVDraw(sprite, loc * scale, new Vector2(32, yPos), zoom, 280, color, 1, 1, 1, alpha, scale); }
                                                else if (f < 14.4f) { TVDraw(sprite, loc * scale, new Vector2(32, yPos), zoom, 281, color, 1, 1, 1, alpha, scale); }
                                                else if (f < 14.5f) { TVDraw(sprite, loc * scale, new Vector2(32, yPos), zoom, 282, color, 1, 1, 1, alpha, scale); }
                                                else if (f < 15f) { TVDraw(sprite, loc * scale, new Vector2(32, yPos), zoom, Rand.GetRandomInt(283, 290), color, 1, 1, 1, alpha, scale); }
                                                else { TVDraw(sprite, loc * scale, new Vector2(32, yPos), zoom, 290, color, 1, 1, 1, alpha, scale); }
                                            }
                                            //mess x64
                                            if (f > 14)
                                                TVDraw(sprite, loc * scale, new Vector2(0, 0), zoom, 271, color, 1, 1, 1, f - 14, scale);
                                        }
                                        else
                                        {
                                            // From 15 to 22, image 290 fades in twice as fast (f -
                                            // 15) * 2. After 18, a black copy of 271 and image 273
                                            // fade in, and 273 fades out again over 21 to 22.
                                            TVDraw(sprite, loc * scale, new Vector2(0, 0), zoom, 271, color, 1, 1, 1, 1, scale);
                                            float alpha = ((f - 15) * 2);
                                            if (alpha > 1) alpha = 1;
                                            TVDraw(sprite, loc * scale, new Vector2(32, 160), zoom, 290, color, 1, 1, 1, alpha, scale);
                                            if (f > 18)
                                            {
                                                alpha = (float)(f - 18);
                                                if (alpha > 1) alpha = 1;
                                                // Passing 0 for the r, g and b factors makes TVDraw
                                                // draw this copy of 271 in black with only the alpha
                                                // kept.
                                                TVDraw(sprite, loc * scale, new Vector2(0, 0), zoom, 271, color, 0, 0, 0, alpha, scale);
                                                if (f > 21)
                                                    alpha = 22 - f;
                                                TVDraw(sprite, loc * scale, new Vector2(206, 121), zoom, 273, color, 1, 1, 1, alpha, scale);
                                            }
                                        }
                                        break;
                                    case 14: //lcd downupray
                                    case 15: //1
                                    case 16:
                                    case 17:
                                        // Draws 64 small spinning particles along a line through
                                        // the segment, moving in the direction the flag selects.
                                        for (int r = 0; r < 64; r++)
                                        {
                                            float ff = Game1.gameMap.tvFrame * 10;
                                            ff -= (int)ff;
                                            // ff is the fractional part of tvFrame * 10. Particle
                                            // r is placed at r + ff * 64, wrapped into 0 to 64,
                                            // centred by -32 and stretched by 9, giving -288 to
                                            // 288. For example, r = 10 with ff = 0.5 gives 42,
                                            // then 10, then 90.
                                            float b = (r + ff * Map.FCELL);
                                            // Sideways wobble of up to 46 pixels, phased by the
                                            // particle index.
                                            float bk = (((float)Math.Sin(r + ff * 6.28f)) * 46);
                                            if (b > Map.FCELL)
                                                b -= Map.FCELL;

                                            b -= 32;
                                            b *= 9;
                                            Vector2 line = new Vector2();
                                            // Flags 15 and 14 run the line to the right and left;
                                            // flags 16 and 17 run it up and down, with the wobble
                                            // on the other axis.
                                            switch (sd.flags)
                                            {
                                                case 15:
                                                    line = new Vector2(1, 0) * b + new Vector2(0, 1) * bk;
                                                    break;
                                                case 14:
                                                    line = new Vector2(-1, 0) * b + new Vector2(0, 1) * bk;
                                                    break;
                                                case 16:
                                                    line = new Vector2(0, -1) * b + new Vector2(1, 0) * bk;
                                                    break;
                                                case 17:
                                                    line = new Vector2(0, 1) * b + new Vector2(1, 0) * bk;
                                                    break;
                                            }
                                            Color c = color;
                                            // Half the particles, chosen at random each frame, are
                                            // drawn at half brightness.
                                            if (Rand.CoinToss(0.5f))
                                            {
                                                c.R /= 2;
                                                c.G /= 2;
                                                c.B /= 2;
                                            }
                                            // r % 4 picks one of four 32 by 32 tiles in a 2 by 2
                                            // block, and each particle spins at its own phase.
                                            sprite.Draw(Game1.spritesTex,
                                                loc * scale + line * ScrollManager.GetSize(zoom) * scale,
                                                new Rectangle(512 + (r % 4 % 2) * 32, 448 + (r % 4 / 2) * 32, 32, 32)
                                                , c,
                                                Game1.gameMap.tvFrame * 6.28f * 15f + r,
                                                new Vector2(16, 16),
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                        }
                                        break;
                                    case 56: //lichbossterminalbitmap
                                        // A terminal screen built from mapTex[14]: a base image
                                        // with random alpha, two counter-rotating star sprites,
                                        // two lines crossing at gameMap.mapMonitorLoc, a scan
                                        // strip, a ball and a sweeping mask. Several of the later
                                        // draws position from loc without multiplying by scale.
                                        DrawMapSeg(sprite, mapTex[14],
                                            loc * scale,
                                            new Rectangle(768, 0, 512, 256), green ? new Color(0, 1f, 0, Rand.GetRandomFloat(0.7f, 1f)) : new Color(1f, 1f, 1f, Rand.GetRandomFloat(0.7f, 1f)),
                                            seg.rotation,
                                            new Vector2(0, 0),
                                            ScrollManager.GetSize(zoom) * scale,
                                            SpriteEffects.None, 1f); //Black bg

                                        // The second star layer (i = 1) is half as opaque and has
                                        // 0.5 added to its scale, and the two layers turn in
                                        // opposite directions.
                                        for (int i = 0; i < 2; i++)
                                        {
                                            DrawMapSeg(sprite, mapTex[14],
                                           loc * scale
                                               + gameMap.mapMonitorLoc * zoom * ScrollManager.GetSize(zoom) * scale,
                                           new Rectangle(1152, 2 * 128, 128, 128),
                                           green ? new Color(0, 1f, 0, 1f - i / 2f) : new Color(1f, 1f, 1f, 1f - i / 2f),
                                          gameMap.tvFrame * 6.28f * (i == 0 ? -5 : 5),
                                           new Vector2(64, 64),
                                           ScrollManager.GetSize(zoom) * scale * 0.5f + i / 2f,
                                           SpriteEffects.None, 1f); //twinkling stars
                                        }

                                        // A horizontal line at mapMonitorLoc.Y and a vertical one
                                        // at mapMonitorLoc.X, each 3 pixels thick and 25% opaque,
                                        // spanning the 512 by 256 screen.
                                        sprite.Draw(Game1.nullTex,
                                          loc + new Vector2(0f, gameMap.mapMonitorLoc.Y) * zoom * ScrollManager.GetSize(zoom) * scale,
                                          new Rectangle(0, 0, 1, 1),
                                          green ? new Color(0, 1f, 0, 0.25f) : new Color(1f, 1f, 1f, 0.25f),
                                          0,
                                          new Vector2(0, 0.5f),
                                          ScrollManager.GetSize(zoom) * scale * new Vector2(512, 3),
                                          SpriteEffects.None, 1f); //divide h 25%ish
                                        sprite.Draw(Game1.nullTex,
                                          loc + new Vector2(gameMap.mapMonitorLoc.X, 0f) * zoom * ScrollManager.GetSize(zoom) * scale,
                                          new Rectangle(0, 0, 1, 1),
                                          green ? new Color(0, 1f, 0, 0.25f) : new Color(1f, 1f, 1f, 0.25f),
                                          0,
                                          new Vector2(0.5f, 0),
                                          ScrollManager.GetSize(zoom) * scale * new Vector2(3, 256),
                                          SpriteEffects.None, 1f); //divide h 25%ish
                                        // The scan strip's source steps down 128 rows per unit of
                                        // tvFrame, placed 48 right of and 24 above the crossing
                                        // point.
                                        sprite.Draw(Game1.mapsTex[14],
                                                 loc + new Vector2(gameMap.mapMonitorLoc.X + 48, gameMap.mapMonitorLoc.Y - 24) * zoom * ScrollManager.GetSize(zoom) * scale,
                                                 new Rectangle(768, 256 + ((int)(gameMap.tvFrame * (128))), 64, 16),
                                                 green ? new Color(0, 1f, 0, 0.5f) : new Color(1f, 1f, 1f, 0.5f),
                                                 0,
                                                 new Vector2(0, 0),
                                                 ScrollManager.GetSize(zoom) * scale,
                                                 SpriteEffects.None, 1f); //scan
                                        sprite.Draw(Game1.mapsTex[14],
                                                 loc + new Vector2(494, 240) * zoom * ScrollManager.GetSize(zoom) * scale,
                                                 new Rectangle(832, 256 + ((int)(gameMap.tvFrame * (256)) % 128), 64, 32),
                                                green ? new Color(0, 1f, 0, 0.5f) : new Color(1f, 1f, 1f, 0.5f),
                                                 0,
                                                 new Vector2(64, 32),
                                                 ScrollManager.GetSize(zoom) * scale * 1.8f,
                                                 SpriteEffects.None, 1f); //ball
                                        // migrate is the fractional part of tvFrame * 3. The mask
                                        // grows to 256 * migrate tall while its alpha falls; at
                                        // 0.25 it is 64 pixels tall with alpha 0.225.
                                        float migrate = (gameMap.tvFrame * 3);
                                        migrate -= (int)migrate;
                                        sprite.Draw(Game1.nullTex,
                                                 loc,
                                                 new Rectangle(0, 0, 1, 1),
                        green ? new Color(0, 1f, 0, (1f - migrate) * 0.3f) : new Color(1f, 1f, 1f, (1f - migrate) * 0.3f),
                                                 0,
                                                 new Vector2(0, 0),
                                                 ScrollManager.GetSize(zoom) * scale * new Vector2(512, 256 * migrate),
                                                 SpriteEffects.None, 1f); //scrollmask~

                                        break;
                                    case 69: //time
                                    case 70: //second row time
                                        // Phase from tvFrame and the segment position, made
                                        // periodic by taking the fractional part of ten times it,
                                        // then spread over [0, 1.5) to pick a frame row.
                                        float abvizcl = gameMap.tvFrame + seg.loc.X * 0.11f + seg.loc.Y * 0.13f;
                                        abvizcl *= 10;
                                        abvizcl -= (int)abvizcl;
                                        int vizcl2 = 0;
                                        abvizcl *= 1.5f;
                                        // Draws twice: the second copy is shifted 0.02 in phase
                                        // and half as opaque, which gives a trailing ghost.
                                        for (int n = 0; n < 2; n++)
                                        {
                                            abvizcl += n * 0.02f;
                                            // Alternating bands choose the frame: rows 0 to 2
                                            // cycle in the long bands, and short bands flash rows
                                            // 3 to 4, 5 to 6 or 7 to 8. For example, 0.45 gives 3
                                            // + (157 % 2) = 4.
                                            if (abvizcl < 0.4f)
                                                vizcl2 = (int)(abvizcl * 20) % 3;
                                            else if (abvizcl < 0.5f)
                                                vizcl2 = 3 + (int)(abvizcl * 350) % 2;
                                            else if (abvizcl < 0.9f)
                                                vizcl2 = (int)(abvizcl * 20) % 3;
                                            else if (abvizcl < 1f)
                                                vizcl2 = 5 + (int)(abvizcl * 350) % 2;
                                            else if (abvizcl < 1.4f)
                                                vizcl2 = (int)(abvizcl * 20) % 3;
                                            else
                                                vizcl2 = 7 + (int)(abvizcl * 350) % 2;

                                            // Row height is 36 source pixels. Flag 70 reads the
                                            // column 64 further right, and one frame in ten is
                                            // nudged upward at random.
                                            DrawMapSeg(sprite, mapTex[16],
                                                loc
                                                + (Rand.CoinToss(0.1f) ? Rand.GetRandomVec2(0, 0, -5, -1) : Vector2.Zero),
                                                new Rectangle(672 + (sd.flags == 70 ? Map.ICELL : 0), vizcl2 * 36, 56, 36),
                                                green ? new Color(0, 1f, 0, 1f - n * 0.5f) : (new Color(1f, 1f, 1f, 1f - n * 0.5f)),
                                                0, new Vector2(0, 0), ScrollManager.GetSize(zoom) * scale, SpriteEffects.None, 1f);
                                        }

                                        break;
                                    case 61: //column
                                    case 62: //column+ (huge)
                                        // Periodic phase running at twice the rate of tvFrame,
                                        // phased by position and reduced to its fractional part.
                                        float krzzl = gameMap.tvFrame + seg.loc.X * 0.11f + seg.loc.Y * 0.13f;
                                        krzzl *= 2;
                                        krzzl -= (int)krzzl;
                                        //'kr' rate 1/2
                                        int vizcl22 = (int)(krzzl * 6);
                                        // vizcl22 is one of six frames and stat is the progress
                                        // within it. For example, 0.6 gives 3.6: frame 3 at source
                                        // (64, 1180), with stat 0.6.
                                        float stat = krzzl * 6 - vizcl22;
                                        // Frames sit in a two-column grid, 64 wide and 50 tall,
                                        // starting at Y 1130. Flag 62 scales this and every
                                        // overlay below by 1.5.
                                        DrawMapSeg(sprite, mapTex[15],
                                            loc
                                            + (Rand.CoinToss(0.1f) ? Rand.GetRandomVec2(0, 0, -5, -1) : Vector2.Zero),
                                            new Rectangle((vizcl22 % 2) * Map.ICELL, 1130 + (vizcl22 / 2)*50, Map.ICELL, 50),
                                            green ? new Color(0, 1f, 0, 1f) : new Color(1f, 1f, 1f, 1f),
                                            0, new Vector2(0, 0), ScrollManager.GetSize(zoom) * scale * (sd.flags == 62 ? 1.5f : 1f), SpriteEffects.None, 1f);

                                        // A 40% white flash covers the frame on alternate tenths
                                        // of its progress.
                                        if(((int)(stat*10))%2==0)
                                            sprite.Draw(Game1.nullTex,
                                                loc,
                                                new Rectangle(0, 0, 1, 1),
                               green ? new Color(0, 1f, 0, 0.4f) : new Color(1f, 1f, 1f, 0.4f),
                                                0,
                                                new Vector2(0, 0),
                                                ScrollManager.GetSize(zoom) * scale * new Vector2(Map.ICELL,50) * (sd.flags == 62 ? 1.5f : 1f),
                                                SpriteEffects.None, 1f);
                                        // In the first tenth of each frame, an extra white layer
                                        // fades from alpha 1 down to 0.
                                        if (stat < 0.1f)
                                        {
                                            stat = 0.1f - stat;
                                            sprite.Draw(Game1.nullTex,
                                                loc,
                                                new Rectangle(0, 0, 1, 1),
                                                green ? new Color(0, 1f, 0, stat*10) : new Color(1f, 1f, 1f, stat*10),
                                                0,
                                                new Vector2(0, 0),
                                                ScrollManager.GetSize(zoom) * scale * new Vector2(Map.ICELL, 50) * (sd.flags == 62 ? 1.5f : 1f),
                                                SpriteEffects.None, 1f);
                                        }

                                        //big warning
                                        krzzl = gameMap.tvFrame + seg.loc.X * 0.005f + seg.loc.Y * 0.006f;
                                        // A second, slower-phased cycle (smaller position factors,
                                        // so neighbouring columns stay close in step) drives the
                                        // warning graphics.
                                        krzzl *= 2;
                                        krzzl -= (int)krzzl;
                                        // From 0 to 0.4, a randomly chosen warning tile fades in
                                        // over 0 to 0.1, holds, then fades out over 0.3 to 0.4. It
                                        // is redrawn at a random position within its source area
                                        // and randomly mirrored each frame.
                                        if (krzzl >= 0 && krzzl < 0.4f)
                                        {
                                            float pan = 1; //fade 1/4 0.0~0.1, 0.1+0.3, 0.3-0.4
                                            if (krzzl < 0.1f)
                                                pan = (krzzl) * 10;
                                            if (krzzl > 0.3f)
                                                pan = (0.4f - krzzl) * 10;
                                            DrawMapSeg(sprite, mapTex[16],
                                            loc,
                                            new Rectangle(352+ (Rand.CoinToss(0.5f) ? 96 : 0) + Rand.GetRandomInt(0,48), 352+ Rand.GetRandomInt(0, 32), 48, 32),
                                            green ? new Color(0, 1f, 0, pan) : new Color(1f, 1f, 1f, pan),
                                            0, 
                                            new Vector2(0,0),
                                            ScrollManager.GetSize(zoom) * scale * new Vector2(0.68f, 0.78f) * 2 * (sd.flags == 62 ? 1.5f : 1f),
                                            (Rand.CoinToss(0.5f) ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 1f);
                                        }
                                        // From 0.5 to 0.52, a triangle source rectangle shrinks
                                        // and shifts as pan grows. The drawing scale grows by 96 /
                                        // width to compensate. For example, 0.51 gives pan 0.3,
                                        // width 78, height 52, and a scale factor of about 1.23.
                                        if (krzzl >= 0.5f && krzzl < 0.52f)
                                        {
                                            float pan = (krzzl - 0.5f); //triangle appear 1/50f
                                            pan *= 30f;
                                            Rectangle tri = new Rectangle(352 + ((int)(krzzl*400)%2) * 96 + (int)(pan*30f), 416 + (int)(pan*20f), 96 - (int)(pan*60f), Map.ICELL - (int)(pan*40f));
                                            // Skips the draw once the rectangle has no width,
                                            // which also keeps 96f / tri.Width from dividing by
                                            // zero.
                                            if(tri.Width>0)
                                                DrawMapSeg(sprite, mapTex[16],
                                                loc,
                                                tri,
                                                green ? new Color(0, 1f, 0, 1f) : new Color(1f, 1f, 1f, 1f),
                                                0, 
                                                new Vector2(0, 0),
                                                ScrollManager.GetSize(zoom) * scale * new Vector2(0.68f, 0.78f) * (96f/tri.Width) * (sd.flags == 62 ? 1.5f : 1f),
                                                (Rand.CoinToss(0.5f) ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 1f);
                                        }
                                        // The same shrinking effect with a second triangle row, in
                                        // two short windows around 0.6.
                                        if ((krzzl >= 0.6f && krzzl < 0.62f) || (krzzl > 0.63f && krzzl < 0.64f))
                                        {
                                            float pan = (krzzl - 0.6f); //triangle appear 2/50f
                                            pan *= 30f;
                                            Rectangle tri = new Rectangle(352 + ((int)(krzzl * 400) % 2) * 96 + (int)(pan * 30f), 480 + (int)(pan * 20f), 96 - (int)(pan * 60f), Map.ICELL - (int)(pan * 40f));
                                            if(tri.Width>0)
                                                DrawMapSeg(sprite, mapTex[16],
                                                loc,
                                                tri,
                                                green ? new Color(0, 1f, 0, 1f) : new Color(1f, 1f, 1f, 1f),
                                                0,
                                                new Vector2(0, 0),
                                                ScrollManager.GetSize(zoom) * scale * new Vector2(0.68f, 0.78f) * (96f / tri.Width) * (sd.flags == 62 ? 1.5f : 1f),
                                                (Rand.CoinToss(0.5f) ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 1f);
                                        }
                                        // A second warning fade from 0.7 to 1, with the same ramp
                                        // shape as the first.
                                        if (krzzl >= 0.7f && krzzl < 1f)
                                        {
                                            float pan = 1; //fade 1/4 0.7~0.8, 0.8+0.1, 0.9-1.0
                                            if (krzzl < 0.8f)
                                                pan = (krzzl-0.7f) * 10;
                                            if (krzzl > 0.9f)
                                                pan = (1f - krzzl) * 10;
                                            DrawMapSeg(sprite, mapTex[16],
                                            loc,
                                            new Rectangle(352 + (Rand.CoinToss(0.5f) ? 96 : 0) + Rand.GetRandomInt(0, 48), 352 + Rand.GetRandomInt(0, 32), 48, 32),
                                            green ? new Color(0, 1f, 0, pan) : new Color(1f, 1f, 1f, pan),
                                            0,
                                            new Vector2(0, 0),
                                            ScrollManager.GetSize(zoom) * scale * new Vector2(0.68f, 0.78f) * 2 * (sd.flags == 62 ? 1.5f : 1f),
                                            (Rand.CoinToss(0.5f) ? SpriteEffects.None : SpriteEffects.FlipHorizontally), 1f);
                                        }
                                        break;
                                    case 25: //dark
                                    case 26:
                                    case 27:
                                    case 28:
                                    case 29:
                                    case 30:
                                    case 31:
                                    case 32:
                                    case 33:
                                    case 34:
                                        // Shadow sheet animation: a phase from tvFrame and
                                        // position at twice the rate (eight times in the Dark
                                        // theme), reduced to [0, 1).
                                        float fb = Game1.gameMap.tvFrame + seg.loc.X * 0.11f + seg.loc.Y * 0.13f;
                                        fb *= 2;
                                        if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dark)
                                        {
                                            fb *= 4;
                                        }
                                        fb -= (int)fb;
                                        Rectangle dstRect = new Rectangle(1152, 0, 128, 128);
                                        // multi picks one of five 128-pixel rows. In the last
                                        // tenth of each row, the source slides down by 64 - 64 *
                                        // cos over 0 to π, reaching the next row. For example,
                                        // miniMulti 0.95 is about halfway, an offset of 64.
                                        float multi = fb * 5;
                                        float miniMulti = multi - (((int)multi));
                                        if (miniMulti > 0.9f)
                                        {
                                            float fuval = (miniMulti - 0.9f) * 10;
                                            fuval *= 3.14f;
                                            dstRect.Y += Map.ICELL + (int)(Math.Cos(fuval) * -64);
                                        }
                                        dstRect.Y += (128 * (int)multi);
                                        Vector2 scaleVT = new Vector2(1f, 1f);
                                        float shade = Rand.GetRandomFloat(0.6f, 0.7f);
                                        // On 2% of frames the source jumps 10 pixels for a glitch.
                                        if (Rand.CoinToss(0.02f))
                                            dstRect.Y += 10;
                                        // The Dark theme flips between two columns 128 apart on
                                        // alternate steps of fb * 80.
                                        if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dark)
                                        {
                                            if ((int)(fb * 20 * 4) % 2 == 0)
                                                dstRect.X -= 128;
                                        }
                                        // The Tank theme reads rows 256 lower. Rows 0 and 2 slide
                                        // one column left over miniMulti 0.4 to 0.5 and stay
                                        // there; rows 1 and 3 start one column left and slide
                                        // back. Row 4 is left unchanged.
                                        if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Tank)
                                        {
                                            dstRect.Y += 256;
                                            if ((int)multi != 4) //5th row should be a normal lobby shadow
                                            {
                                                if (((int)multi) % 2 == 0) //only 1, 3 rows
                                                {
                                                    if (miniMulti >= 0.4f)
                                                    {
                                                        if (miniMulti < 0.5f)
                                                        {
                                                            dstRect.X -= (int)((miniMulti - 0.4f) * 10 * 128);
                                                        }
                                                        else
                                                        {
                                                            dstRect.X -= 128; //normally stay there
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (miniMulti < 0.4f)
                                                    {
                                                        dstRect.X -= 128;
                                                    }
                                                    else if (miniMulti < 0.5f)
                                                    {
                                                        dstRect.X -= (int)((0.5f - miniMulti) * 10 * 128);
                                                    }
                                                }
                                            }
                                        }

                                        // Even flags draw square and odd flags draw 1.5 times as
                                        // wide; each pair steps down in size: 1, 0.75, 0.5, 0.375,
                                        // 0.25.
                                        switch (sd.flags)
                                        {
                                            case 26:
                                                scaleVT = new Vector2(1, 1);
                                                break;
                                            case 28:
                                                scaleVT = new Vector2(1, 1) * 0.75f;
                                                break;
                                            case 30:
                                                scaleVT = new Vector2(1, 1) * 0.5f;
                                                break;
                                            case 32:
                                                scaleVT = new Vector2(1, 1) * 0.75f * 0.5f;
                                                break;
                                            case 34:
                                                scaleVT = new Vector2(1, 1) * 0.25f;
                                                break;
                                            case 25:
                                                scaleVT = new Vector2(1.5f, 1f);
                                                break;
                                            case 27:
                                                scaleVT = new Vector2(1.5f, 1f) * 0.75f;
                                                break;
                                            case 29:
                                                scaleVT = new Vector2(1.5f, 1f) * 0.5f;
                                                break;
                                            case 31:
                                                scaleVT = new Vector2(1.5f, 1f) * 0.75f * 0.5f;
                                                break;
                                            case 33:
                                                scaleVT = new Vector2(1.5f, 1f) * 0.25f;
                                                break;
                                        }
                                        // The sheet depends on the theme: mapTex[10] for Dark,
                                        // [12] for Tank and [8] otherwise. Shade is a random 0.6
                                        // to 0.7 each frame, so the shadows flicker.
                                        DrawMapSeg(sprite, (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dark) ? mapTex[10] : (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Tank ? mapTex[12] : mapTex[8]),
                                          loc * scale,
                                          dstRect,
                                          green ? new Color(0f, shade, 0f, 1f) : (new Color(shade, shade, shade, 1f)),
                                          seg.rotation,
                                          new Vector2(0, 0),
                                          scaleVT * ScrollManager.GetSize(zoom) * scale,
                                          SpriteEffects.None, 1f);

                                        break;
                                }

                                // After a layer-1 refraction effect has been drawn, the images of
                                // the other layer-1 segments are left out here. The first one left
                                // out records its index for DrawPostBGRefract. The flag switch
                                // after this block still runs for them.
                                bool ditch = false;
                                if (lay == 1)
                                { //backlayer, bgRefract
                                    if (drewBGRefract)
                                    {
                                        if (sd.flags != 51)
                                        {
                                            if (bgRefractEndIdx < 0)
                                            {
                                                bgRefractEndIdx = ss;
                                            }
                                            ditch = true;
                                        }
                                    }
                                }
                                // Second switch: draws the segment's own image, with per-flag
                                // changes to colour, rotation or position.
                                if (!ditch)
                                {
                                    switch (sd.flags)
                                    {
                                        // No image here: flag 12 is drawn in the additive pass, 19
                                        // by DrawMapBlood, and 47 and 48 by the switch that
                                        // follows.
                                        case 12: //red xHz***
                                        case 19: //blood stain
                                        case 47: //greenturn
                                        case 48: //greenturn
                                            break;

                                        // With refraction mode on, three red scanline strips are
                                        // drawn over the segment, each scrolling at a different
                                        // speed. The first is mirrored and all are drawn at double
                                        // height. Without the mode, this only turns it on, so the
                                        // effect first appears on the following Draw; Reset turns
                                        // the mode off again.
                                        case 51: //bgrefraction heheh
                                            if (gameMap.bgRefractMode)
                                            {
                                                for (int aa = 0; aa < 3; aa++)
                                                {
                                                    Rectangle r2 = new Rectangle();
                                                    r2.X = 880;
                                                    r2.Y = 243;
                                                    r2.Height = 384;
                                                    r2.Width = 128;
                                                    r2.Y += 384;
                                                    // Scroll offset within a 384-pixel strip, built from
                                                    // position, slot index and tvFrame at speeds 4, 7
                                                    // and 10. For example, loc (100, 50), slot 3 and
                                                    // tvFrame 0 give 353, so the source starts at Y 627
                                                    // - 353 = 274.
                                                    int bbix = (int)((seg.loc.X * 3 + seg.loc.Y + ss + gameMap.tvFrame * 384 * (4 + aa * 3)));
                                                    bbix %= 384;
                                                    r2.Y -= bbix;

                                                    // Drawn at layer depth 0 without the scale factor,
                                                    // unlike most segments here.
                                                    DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                        loc,
                                                        r2,
                                                        new Color(1f, 0, 0, 1f),
                                                        seg.rotation,
                                                        sd.lockLoc,
                                                        ScrollManager.GetSize(zoom) * new Vector2(1, 2),
                                                        aa == 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0f); //scanlines exclusively overlaid img, to allow map lighting effects
                                                }
                                                drewBGRefract = true;
                                                bgRefractEndIdx = -1;
                                            }
                                            else
                                            {
                                                gameMap.bgRefractMode = true;
                                            }
                                            break;

                                        // Pulsing glow sprite whose alpha follows a cosine between
                                        // 0.4 and 1, phased by position and rotation and faded by
                                        // goryoAlpha. The Aquarium theme tints it cyan and sizes
                                        // it from cannedDepth[0] rather than the layer zoom.
                                        case 21: // cast glow!
                                            float di = 1f - Game1.gameMap.goryoAlpha;
                                            if(gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Aquarium)
                                            {
                                                DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                    loc * scale,
                                                    sd.sRect,
                                                    new Color(0.5f, 1f, 1f, di * (float)Math.Cos(Game1.gameMap.tvFrame * 6.28f * 7f + seg.loc.X + seg.loc.Y + seg.rotation) * 0.3f + 0.7f),
                                                    seg.rotation,
                                                    sd.lockLoc,
                                                    ScrollManager.cannedDepth[0] *
                                                    Rand.GetRandomFloat(0.99f, 1f) * scale,
                                                    SpriteEffects.None, 1f);
                                            } else
                                            {
                                                DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                    loc * scale,
                                                    sd.sRect,
                                                    new Color(1, 1, 1, ((float)Math.Cos(Game1.gameMap.tvFrame * 6.28f * 7f + seg.loc.X + seg.loc.Y + seg.rotation) * 0.3f + 0.7f) * di),
                                                    seg.rotation,
                                                    sd.lockLoc,
                                                    ScrollManager.GetSize(zoom) * Rand.GetRandomFloat(0.99f, 1f) * scale,
                                                    SpriteEffects.None, 1f);
                                            }
                                            break;
                                        // Random alpha between 50% and 100% each frame, plus a
                                        // large warm glow queued every frame.
                                        case 35: // anim flare
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                green ? new Color(0, 1f, 0, Rand.GetRandomFloat(0.5f, 1f)) : (new Color(1f, 1f, 1f, Rand.GetRandomFloat(0.5f, 1f))),
                                                seg.rotation,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);

                                            //WOAHA GLOW
                                            PostGlowMgr.AddGlow(loc, 1f, 0.6f, 0.3f, Rand.GetRandomFloat(3.8f, 3.9f), Rand.GetRandomFloat(0.2f, 0.25f) * 0.5f, 0f);
                                            break;

                                        // Flags 37 to 40 spin with tvFrame: 37 and 39 forward at
                                        // one and two turns per unit, 38 and 40 backward at the
                                        // same rates.
                                        case 40:
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                color,
                                                seg.rotation - gameMap.tvFrame * 6.28f * 2,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            break;
                                        case 39:
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                color,
                                                seg.rotation + gameMap.tvFrame * 6.28f * 2,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            break;
                                        case 38:
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                color,
                                                seg.rotation - gameMap.tvFrame * 6.28f,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            break;
                                        case 37:
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                color,
                                                seg.rotation + gameMap.tvFrame * 6.28f,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            break;
                                        // Drawn at full white regardless of layer colour, with a
                                        // reddish glow pulsing around it.
                                        case 55:
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                new Color(1f,1f,1f,1f),
                                                seg.rotation,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            PostGlowMgr.AddGlow(loc, 0.85f + 0.15f * (float)Math.Sin( ((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X))), 0.6f, 0.6f, 1f + 0.05f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X - seg.loc.Y))), 0.25f * 1.8f, 0.2f + 0.05f * (float)Math.Sin(((float)(Game1.gameMap.tvFrame * 6.28f + seg.loc.X * seg.loc.Y))));
                                            break;
                                        // Image of the shadow flags. With fadingblackscreen,
                                        // shades of grey are kept only within 200 pixels of either
                                        // map edge and black is used elsewhere; with blackscreen,
                                        // everything is black; otherwise the layer colour is used.
                                        case 25:
                                        case 26:
                                        case 27:
                                        case 28:
                                        case 29:
                                        case 30:
                                        case 31:
                                        case 32:
                                        case 33:
                                        case 34:
                                            if (gameMap.fadingblackscreen)
                                            {
                                                float gray = 1f;
                                                // Grey falls off away from the edge over 300 pixels;
                                                // for example, X = 50 gives (200 - 50) / 300 = 0.5.
                                                if (seg.loc.X < 200)
                                                {
                                                    gray = (200 - seg.loc.X) / 300;
                                                }
                                                else if (seg.loc.X > xSize * FCELL - 200)
                                                {
                                                    gray = (seg.loc.X - (xSize * FCELL - 200)) / 300;
                                                }
                                                else
                                                    gray = 0;
                                                DrawMapSeg(sprite, mapTex[sd.texIdx],
                    loc * scale,
                    sd.sRect,
                     green ? new Color(0f, gray, 0f, 1f) : new Color(gray, gray, gray, 1f),
                    seg.rotation,
                    sd.lockLoc,
                    ScrollManager.GetSize(zoom) * scale,
                    SpriteEffects.None, 1f);
                                            }
                                            else if (gameMap.blackscreen)
                                            {
                                                DrawMapSeg(sprite, mapTex[sd.texIdx],
                     loc * scale,
                     sd.sRect,
                      new Color(0f,0f, 0f, 1f),
                     seg.rotation,
                     sd.lockLoc,
                     ScrollManager.GetSize(zoom) * scale,
                     SpriteEffects.None, 1f);
                                            } else
                                            {
                                                DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                    loc * scale,
                                                    sd.sRect,
                                                    color,
                                                    seg.rotation,
                                                    sd.lockLoc,
                                                    ScrollManager.GetSize(zoom) * scale,
                                                    SpriteEffects.None, 1f);
                                            }
                                            break;
                                        // Sways by up to 0.02 radians, phased by idx and position
                                        // so neighbours move apart.
                                        case 36:
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                color,
                                                (float)Math.Cos(seg.idx + seg.loc.X * 0.3f + seg.loc.Y * 0.7f + gameMap.tvFrame * 5f * 6.28f) * 0.02f,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            break;
                                        // While descentSpeed is above 0, the segment bobs
                                        // vertically by up to descentSpeed * 0.7 * zoom screen
                                        // pixels.
                                        case 41:
                                            Vector2 descentV = loc;
                                            if (gameMap.descentSpeed > 0)
                                                descentV.Y += (float)Math.Sin(gameMap.descentFrame * gameMap.descentSpeed * 2) * gameMap.descentSpeed * 0.7f * zoom;
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                descentV * scale,
                                                sd.sRect,
                                                color,
                                                seg.rotation,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            break;
                                        // Small sway on top of the segment's rotation: 0.1 radians
                                        // for flag 42, and 0.015 for 43 and 46, with flag 46
                                        // phased by slot and zoom as well.
                                        case 42:
                                        case 43:
                                        case 46: //tanklight
                                            float roat = seg.rotation;
                                            if (sd.flags == 42)
                                            {
                                                roat += (float)Math.Cos(gameMap.tvFrame * 6.28f * 7 + seg.loc.X + seg.loc.Y) * 0.1f;
                                            }
                                            if (sd.flags == 43)
                                            {
                                                roat += (float)Math.Cos(gameMap.tvFrame * 6.28f * 7 + seg.loc.X + seg.loc.Y) * 0.015f;
                                            }
                                            if (sd.flags == 46)
                                            {
                                                roat += (float)Math.Cos(gameMap.tvFrame * 6.28f * 4 + ss + zoom + seg.loc.X + seg.loc.Y) * 0.015f;
                                            }
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                            loc * scale,
                            sd.sRect,
                            color,
                            roat,
                            sd.lockLoc,
                            ScrollManager.GetSize(zoom) * scale,
                            SpriteEffects.None, 1f);
                                            break;
                                        // Turns a full circle per unit of tankFrame, but only in
                                        // the Tank and TankBrite themes; elsewhere it keeps its
                                        // stored rotation.
                                        case 44: //bubble 
                                        case 49: //tankstop
                                            float tankSpin = gameMap.tankFrame * 6.28f;
                                            if (gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.Tank && gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.TankBrite)
                                                tankSpin = 0;
                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                color,
                                                seg.rotation + tankSpin,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            break;
                                        // Slides along its own rotation direction by up to 128
                                        // world pixels as tankFrame runs, then recomputes the
                                        // screen location. Outside the Tank themes the fraction
                                        // stays at 0.5, a fixed 64-pixel offset.
                                        case 45:
                                            if (sd.flags == 45)
                                            {
                                                float gearangle = gameMap.tankFrame * 12f;
                                                if (gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.Tank && gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.TankBrite)
                                                    gearangle = 0;
                                                // Adding 0.5 before taking the fractional part
                                                // starts the cycle halfway.
                                                gearangle += 0.5f;
                                                gearangle -= (int)gearangle;
                                                Vector2 offset = new Vector2((float)Math.Cos(seg.rotation) * gearangle * 128, (float)Math.Sin(seg.rotation) * gearangle * 128);

                                                loc = ScrollManager.GetScreenLoc(seg.loc + offset, zoom);
                                            }

                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                color,
                                                seg.rotation,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            break;

                                        // Plain segments, with sliding and smashed handling driven
                                        // by the open, frame and smashed fields that Reset clears.
                                        default:
                                            if (seg.open)
                                            {
                                                // Wraps the stored rotation back by one turn of 6.28
                                                // when it is outside [0, 6.28], so the range tests
                                                // below work. This writes to the segment itself.
                                                if (seg.rotation < 0)
                                                    seg.rotation += 6.28f;
                                                if (seg.rotation > 6.28f)
                                                    seg.rotation -= 6.28f;
                                                // Rotations near 4.71 or 1.57 slide along X, and all
                                                // others along Y, by the image height times frame.
                                                // When open, the offset runs from -H at frame 0 to 0
                                                // at frame 1 (sign depends on axis); when closed, it
                                                // runs from 0 to H. For example, with H = 64, size 1
                                                // and a vertical slide, open at frame 0.25 is -48.
                                                if (seg.rotation > 4.46f && seg.rotation < 4.96f)
                                                {
                                                    loc.X -= sd.sRect.Height * ScrollManager.GetSize(zoom);
                                                    loc.X += sd.sRect.Height * ScrollManager.GetSize(zoom) * seg.frame;
                                                }
                                                else
                                                if (seg.rotation > 1.32f && seg.rotation < 1.82f)
                                                {
                                                    loc.X += sd.sRect.Height * ScrollManager.GetSize(zoom);
                                                    loc.X -= sd.sRect.Height * ScrollManager.GetSize(zoom) * seg.frame;
                                                }
                                                else
                                                {
                                                    loc.Y -= sd.sRect.Height * ScrollManager.GetSize(zoom);
                                                    loc.Y += sd.sRect.Height * ScrollManager.GetSize(zoom) * seg.frame;
                                                }

                                            }
                                            else
                                            {
                                                // When closed, the offset applies only while frame
                                                // is above 0; at frame 0 the segment sits at its
                                                // stored place.
                                                if (seg.frame > 0)
                                                {
                                                    if (seg.rotation > 4.46f && seg.rotation < 4.96f)
                                                    {
                                                        loc.X += sd.sRect.Height * ScrollManager.GetSize(zoom) * seg.frame;
                                                    }
                                                    else
                                                    if (seg.rotation > 1.32f && seg.rotation < 1.82f)
                                                    {
                                                        loc.X -= sd.sRect.Height * ScrollManager.GetSize(zoom) * seg.frame;
                                                    }
                                                    else
                                                    {
                                                        loc.Y -= sd.sRect.Height * ScrollManager.GetSize(zoom) * seg.frame;
                                                    }
                                                }
                                            }

                                            // A smashed segment reads its image 576 units further
                                            // right in the source, which is 1152 texels after
                                            // DrawMapSeg doubles it.
                                            if (seg.smashed)
                                            {
                                                Rectangle r = sd.sRect;
                                                r.X += 576/2*2;
                                                DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                r,
                                                color,
                                                seg.rotation,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            } else
                                            {
                                                DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                sd.sRect,
                                                color,
                                                seg.rotation,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                            }
                                            break;
                                    }
                                }
                                // Third switch: extra drawing after the image. Flags 45, 46 and 49
                                // stop here, and the remaining cases add overlays.
                                switch (sd.flags)
                                {
                                    case 45:
                                    case 46:
                                    case 49:
                                        continue;

                                    // Two overlay frames cycle half a period apart. Each picks one
                                    // of three 50-pixel rows below the image and fades its alpha
                                    // at the ends of its cycle. For example, angle 0.4 gives row a
                                    // = 1 (source moved down 100) and a sub-phase of 0.2, so full
                                    // alpha 221.
                                    case 50:
                                        for (int aa = 0; aa < 2; aa++)
                                        {
                                            float angle = gameMap.tvFrame + seg.loc.X * 0.3f + seg.loc.Y * 0.3f;
                                            angle *= 8;
                                            angle += (aa * 0.5f);
                                            angle -= (int)angle;
                                            int a = (int)(angle * 3f);
                                            angle *= 3;
                                            angle -= (int)angle;
                                            Rectangle rect = sd.sRect;
                                            rect.Y += 50 * (a + 1);
                                            Color c = color;
                                            // Alpha ramps over the first and last 5% of the
                                            // sub-cycle, up to a peak of 221.
                                            if (angle < 0.05f) c.A = (byte)(angle * 20 * 221);
                                            else if (angle > 0.95f) c.A = (byte)((1f - angle) * 20 * 221);
                                            else c.A = 221; //opacity

                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                                loc * scale,
                                                rect,
                                                c,
                                                seg.rotation,
                                                sd.lockLoc,
                                                ScrollManager.GetSize(zoom) * scale,
                                                SpriteEffects.None, 1f);
                                        }

                                        continue;

                                    // Closes the layer's alpha batch for an additive one, queues a
                                    // red or green glow depending on leftgreensensors, draws eight
                                    // flickering rays, then reopens an alpha batch. The rest of
                                    // the layer continues in that new batch.
                                    case 47: //green turn glows
                                        SpriteTools.End();
                                        SpriteTools.BeginAdditive();
                                        PostGlowMgr.AddGlow(loc, gameMap.leftgreensensors ? 0 : 1f, gameMap.leftgreensensors ? 1f : 0, 0f, 2f, 0.25f, 1f);

                                        // Each ray's rotation waves with tvFrame and its own
                                        // index; flag 47 tilts them by -0.6, and each ray's alpha
                                        // is random up to 0.2.
                                        for (int ee = 0; ee < 8; ee++)
                                        {
                                            sprite.Draw(Game1.spritesTex,
                                                            loc,
                                                            new Rectangle(0, 320, 385, 64),
                                                            new Color(gameMap.leftgreensensors ? 0.1f : 1f, gameMap.leftgreensensors ? 1f : 0.1f, 0.1f, Rand.GetRandomFloat(0, 0.2f)), //transparancy
                                                            ((float)Math.Cos(gameMap.tvFrame * 6.28f * 2 + ee) * 0.2f + (sd.flags == 48 ? 0.6f : -0.6f) + 1.57f),
                                                            new Vector2(20, 32),
                                                            new Vector2(2, 0.1f) * ScrollManager.GetSize(zoom), 
                                                            SpriteEffects.None, 1f);
                                        }
                                        // Reopening the alpha batch here keeps the pairing with
                                        // the sprite.End that closes the layer.
                                        SpriteTools.End();
                                        SpriteTools.BeginAlpha();
                                        continue;

                                    // Same as flag 47 but driven by rightgreensensors, with the
                                    // rays tilted +0.6.
                                    case 48: //green turn glows
                                        SpriteTools.End();
                                        SpriteTools.BeginAdditive();
                                        PostGlowMgr.AddGlow(loc, gameMap.rightgreensensors ? 0 : 1f, gameMap.rightgreensensors ? 1f : 0, 0f, 2f, 0.25f, 1f);

                                        for (int ee = 0; ee < 8; ee++)
                                        {
                                            sprite.Draw(Game1.spritesTex,
                                                            loc,
                                                            new Rectangle(0, 320, 385, 64),
                                                            new Color(gameMap.rightgreensensors ? 0.1f : 1f, gameMap.rightgreensensors ? 1f : 0.1f, 0.1f, Rand.GetRandomFloat(0, 0.2f)), //transparancy
                                                            ((float)Math.Cos(gameMap.tvFrame * 6.28f * 2 + ee) * 0.2f + (sd.flags == 48 ? 0.6f : -0.6f) + 1.57f),
                                                            new Vector2(20, 32),
                                                            new Vector2(2, 0.1f) * ScrollManager.GetSize(zoom),
                                                            SpriteEffects.None, 1f);
                                        }
                                        SpriteTools.End();
                                        SpriteTools.BeginAlpha();
                                        continue;

                                    // Six bubbles swing around the origin (43, 256), far below the
                                    // 84 by 80 source image, so changing rotation moves them along
                                    // an arc. They move with tvFrame only in the Tank themes.
                                    case 44: //tank bubbles
                                        for (int aa = 0; aa < 6; aa++)
                                        {
                                            float gg = aa * 6.28f / 12f + gameMap.tvFrame * 6.28f + (3.14f / 12f);
                                            if(gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.Tank && gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.TankBrite)
                                            {
                                                gg = aa * 6.28f / 12f + (3.14f / 12f);
                                            }
                                            // Brings the angle down to at most 3.14 and then adds
                                            // 3.14, which keeps every bubble on one half of the
                                            // arc. For example, aa 0 at tvFrame 0 gives 0.26 and
                                            // then 3.40.
                                            for (; gg > 3.14f; gg -= 3.14f)
                                            {
                                            }
                                            gg += 3.14f;

                                            Rectangle rect = new Rectangle(14, 938, 84, 80);

                                            DrawMapSeg(sprite, mapTex[sd.texIdx],
                                            loc,
                                            rect,
                                            color,
                                            seg.rotation + gg,
                                            new Vector2(43, 256),
                                            ScrollManager.GetSize(zoom),
                                            SpriteEffects.None, 0f);
                                        }
                                        continue;

                                    // On layers 0 to 2, a single red beam dot lights up at one of
                                    // four positions 79.5 world pixels apart along rotation -
                                    // 1.57, in its own additive batch.
                                    case 20: //sprite segment -> draw rays
                                        {
                                            if (lay <= 2)
                                            {
                                                // offsetOld steps four positions per eighth of
                                                // tvFrame. offset fades from 1 to 0 within each
                                                // step. For example, tvFrame 0.1 gives 3.2: position
                                                // 3 (238.5 pixels out) at alpha 0.8 * 0.65.
                                                float offsetOld = Game1.gameMap.tvFrame * 32;
                                                float offset = 1f - (offsetOld - (int)offsetOld);
                                                Vector2 beamStart = seg.loc;
                                                for (int x = 0; x < 4; x++)
                                                {
                                                    // Only the index matching the current step draws, so
                                                    // one dot is lit at a time.
                                                    if ((int)offsetOld % 4 == x)
                                                    {
                                                        SpriteTools.End();
                                                        SpriteTools.BeginAdditive();

                                                        float ang = (seg.rotation - 1.57f);
                                                        Vector2 end = beamStart + new Vector2((float)Math.Cos(ang), (float)Math.Sin(ang)) * (x * 79.5f);
                                                        sprite.Draw(Game1.spritesTex,
                                                            ScrollManager.GetScreenLoc(end, zoom) * scale,
                                                            new Rectangle(320, 0, 128, 128),
                                                            new Color(1, 0.2f, 0.2f, offset * 0.65f),
                                                            0,
                                                            new Vector2(64, 64),
                                                            ScrollManager.GetSize(zoom) * 0.8f * scale,
                                                            SpriteEffects.None,
                                                            1);
                                                        sprite.Draw(Game1.spritesTex,
                                                            ScrollManager.GetScreenLoc(end, zoom) * scale,
                                                            new Rectangle(320, 0, 128, 128),
                                                            new Color(1, 0.5f, 0.5f, offset * 0.65f),
                                                            0,
                                                            new Vector2(64, 64),
                                                            ScrollManager.GetSize(zoom) * 0.3f * scale,
                                                            SpriteEffects.None,
                                                            1);
                                                        sprite.Draw(Game1.spritesTex,
                                                            ScrollManager.GetScreenLoc(end, zoom) * scale,
                                                            new Rectangle(512, 64, 128, 128),
                                                            new Color(1, 0.5f, 0.5f, offset * 0.65f),
                                                           Rand.GetRandomFloat(0, 3.14f * 2),
                                                            new Vector2(64, 64),
                                                            ScrollManager.GetSize(zoom) * 0.3f * scale,
                                                            SpriteEffects.None,
                                                            1);

                                                        SpriteTools.End();
                                                        SpriteTools.BeginAlpha();
                                                    }
                                                }
                                            }
                                        }

                                        break;

                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }

                // Closes the alpha batch for this layer, or the one reopened by a green-turn or
                // beam segment.
                sprite.End();
            }

            // When the draw ends at layer 5 in PrisonOut, two large glows are drawn at the far
            // bottom-right of the map, but only if the map is wider than 10 cells. The quake is
            // set every such frame either way.
            if (e == 5 && gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.PrisonOut)
            {
                if (xSize > 10)
                {
                    SpriteTools.BeginAdditive(); sprite.Draw(Game1.spritesTex, global::director.ScrollManager.GetScreenLoc(new Vector2(Map.FCELL * xSize, Map.FCELL * ySize * 0.95f)), new Rectangle(320, 0, 128, 128), new Color(1, 0, 0, Rand.GetRandomFloat(0.25f, 0.26f)), 0, new Vector2(64, 64), global::director.ScrollManager.cannedDepth[0] * Rand.GetRandomFloat(21f, 22f), SpriteEffects.None, 1);
                    sprite.Draw(Game1.spritesTex, global::director.ScrollManager.GetScreenLoc(new Vector2(Map.FCELL * xSize, Map.FCELL * ySize * 0.95f)), new Rectangle(320, 0, 128, 128), new Color(1, 1, 1, Rand.GetRandomFloat(0.5f, 0.6f)), 0, new Vector2(64, 64), global::director.ScrollManager.cannedDepth[0] * Rand.GetRandomFloat(16f, 17f), SpriteEffects.None, 1);
                    sprite.End();
                }

                QuakeManager.SetQuake(0.1f);
            }
            // EscapeOut draws the same pair of glows at the map's left edge, halfway down.
            if (e == 5 && gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.EscapeOut)
            {
                SpriteTools.BeginAdditive(); sprite.Draw(Game1.spritesTex, global::director.ScrollManager.GetScreenLoc(new Vector2(0, Map.FCELL * ySize * 0.5f)), new Rectangle(320, 0, 128, 128), new Color(1, 0, 0, Rand.GetRandomFloat(0.25f, 0.26f)), 0, new Vector2(64, 64), global::director.ScrollManager.cannedDepth[0] * Rand.GetRandomFloat(11f, 12f), SpriteEffects.None, 1);
                sprite.Draw(Game1.spritesTex, global::director.ScrollManager.GetScreenLoc(new Vector2(0, Map.FCELL * ySize * 0.5f)), new Rectangle(320, 0, 128, 128), new Color(1, 1, 1, Rand.GetRandomFloat(0.5f, 0.6f)), 0, new Vector2(64, 64), global::director.ScrollManager.cannedDepth[0] * Rand.GetRandomFloat(12f, 13f), SpriteEffects.None, 1);
                sprite.End();
            }

            // Blacks out the screen outside the map rectangle (0, 0) to (xSize * 64, ySize * 64)
            // as placed by layer 2. Gradient strips soften each edge. The Final theme is left
            // unmasked.
            if (e == 5 && gameMap.theme.theme != IxdaRo.maps.Themes.ThemeType.Final)
            {
                //hide extra space
                {
                    // The map's corners in screen space, then clamped to the screen; for example,
                    // a left edge at screen X 100 yields a black strip 100 pixels wide.
                    Vector2 constrain = global::director.ScrollManager.GetScreenLoc(new Vector2(0, 0), layer[2].adjustedZoom);
                    Vector2 constrain2 = global::director.ScrollManager.GetScreenLoc(new Vector2(xSize * Map.FCELL, ySize * Map.FCELL), layer[2].adjustedZoom);
                    Vector2 screenSize = global::director.ScrollManager.screenSize;
                    // Unclamped copies keep the true edge positions for the gradients.
                    Vector2 const1b = constrain;
                    Vector2 const2b = constrain2;
                    // Clamping keeps the black rectangles on screen with non-negative sizes.
                    if (constrain.X < 0)
                        constrain.X = 0;
                    if (constrain.Y < 0)
                        constrain.Y = 0;

                    if (constrain2.X > screenSize.X)
                        constrain2.X = screenSize.X;
                    if (constrain2.Y > screenSize.Y)
                        constrain2.Y = screenSize.Y;

                    SpriteTools.BeginAlpha();
                    // Vector4.UnitW is opaque black. The left strip runs to the screen bottom and
                    // the top strip runs to the screen's right side, so together with the right,
                    // bottom and lower-right pieces, every off-map area is covered once.
                    if (constrain.X > 0 && constrain.Y > 0) //upper left
                        sprite.Draw(nullTex, new Vector2(0, 0), new Rectangle(0, 0, 1, 1), new Color(Vector4.UnitW), 0, new Vector2(0, 0), new Vector2(constrain.X, constrain.Y), SpriteEffects.None, 1);

                    if (constrain.X > 0) //left
                        sprite.Draw(nullTex, new Vector2(0, constrain.Y), new Rectangle(0, 0, 1, 1), new Color(Vector4.UnitW), 0, new Vector2(0, 0), new Vector2(constrain.X, screenSize.Y - constrain.Y), SpriteEffects.None, 1);

                    // Each gradient is drawn only while its edge is less than one cell beyond the
                    // screen. It is stretched twice its width along the edge, from the edge to the
                    // screen's far side.
                    if (const1b.X > -Map.FCELL)
                        sprite.Draw(vGradTex, new Vector2(const1b.X, const1b.Y), new Rectangle(0, 0, 32, 4), new Color(Vector4.UnitW), 0, new Vector2(0, 0), new Vector2(2, (screenSize.Y - const1b.Y) / 4), SpriteEffects.None, 1);

                    if (constrain.Y > 0) //top
                        sprite.Draw(nullTex, new Vector2(constrain.X, 0), new Rectangle(0, 0, 1, 1), new Color(Vector4.UnitW), 0, new Vector2(0, 0), new Vector2(screenSize.X - constrain.X, constrain.Y), SpriteEffects.None, 1);

                    if (const1b.Y > -Map.FCELL)
                        sprite.Draw(hGradTex, new Vector2(const1b.X, const1b.Y), new Rectangle(0, 0, 4, 32), new Color(Vector4.UnitW), 0, new Vector2(0, 0), new Vector2((screenSize.X - const1b.X) / 4, 2), SpriteEffects.FlipVertically, 1);

                    // The right, bottom and lower-right pieces start at the clamped far corner of
                    // the map.
                    if (constrain2.X < screenSize.X && constrain2.Y < screenSize.Y) //lower right
                        sprite.Draw(nullTex, new Vector2(constrain2.X, constrain2.Y), new Rectangle(1, 1, 1, 1), new Color(Vector4.UnitW), 0, new Vector2(0, 0), new Vector2(screenSize.X - constrain2.X, screenSize.Y - constrain2.Y), SpriteEffects.None, 1);

                    if (constrain2.X < screenSize.X) //right
                        sprite.Draw(nullTex, new Vector2(constrain2.X, constrain.Y), new Rectangle(1, 1, 1, 1), new Color(Vector4.UnitW), 0, new Vector2(0, 0), new Vector2(screenSize.X - constrain2.X, constrain2.Y - constrain.Y), SpriteEffects.None, 1);

                    if (const2b.X < screenSize.X + Map.FCELL)
                        sprite.Draw(vGradTex, new Vector2(const2b.X, const1b.Y), new Rectangle(0, 0, 32, 4), new Color(Vector4.UnitW), 0, new Vector2(32, 0), new Vector2(2, (screenSize.Y - const1b.Y) / 4), SpriteEffects.FlipHorizontally, 1);

                    if (constrain2.Y < screenSize.Y) //bottom
                        sprite.Draw(nullTex, new Vector2(constrain.X, constrain2.Y), new Rectangle(1, 1, 1, 1), new Color(Vector4.UnitW), 0, new Vector2(0, 0), new Vector2(constrain2.X - constrain.X, screenSize.Y - constrain2.Y), SpriteEffects.None, 1);

                    if (const2b.Y < screenSize.Y + Map.FCELL)
                        sprite.Draw(hGradTex, new Vector2(const1b.X, const2b.Y), new Rectangle(0, 0, 4, 32), new Color(Vector4.UnitW), 0, new Vector2(0, 32), new Vector2((screenSize.X - const1b.X) / 4, 2), SpriteEffects.None, 1);
                    sprite.End();
                }
            }
        }

        /// <summary>
        /// Draws a SegDef-described image from mapsTex[7] at orig plus an offset given in unscaled
        /// pixels. The colour is scaled per channel by r, g, b and a.
        /// </summary>
        private void TVDraw(SpriteBatch sprite, Vector2 orig, Vector2 offset, float aZ, int idx, Color color, float r, float g, float b, float a, float scale)
        {
            // Converts byte channels to 0 to 1 and multiplies by the factors; for example, white
            // with alpha 255 and a = 0.5 gives alpha about 0.5.
            Color c = new Color(r * color.R / 256, g * color.G / 256, b * color.B / 256, a * color.A / 256);
            // The offset is scaled by the layer size and draw scale, so offsets match the image's
            // on-screen size.
            DrawMapSeg(sprite, Game1.mapsTex[7], orig + offset * global::director.ScrollManager.GetSize(aZ) * scale,
                Game1.segDefMgr.segDef[idx].sRect, c, 0f,
                Game1.segDefMgr.segDef[idx].lockLoc,
                global::director.ScrollManager.GetSize(aZ) * scale,
                SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Sets path and reloads; name keeps its previous value.
        /// </summary>
        public void Read(string path)
        {
            this.path = path;
            Read();
        }

        /// <summary>
        /// Takes a bare map name and builds the relative path with the .zkx extension, so the file
        /// must sit under maps/data relative to the working directory.
        /// </summary>
        public void ReadName(string name)
        {
            path = "maps/data/" + name + ".zkx";
            this.name = name;
            Read();
        }

        /// <summary>
        /// Reads the binary map in a fixed order: two int32 sizes, then for every layer and every
        /// segment slot a bool plus, when it is true, an int32 idx and three floats. Then one byte
        /// per collision cell, then the script data. The reader must consume exactly this sequence
        /// for the script data to line up.
        /// </summary>
        public void Read()
        {
            BinaryReader r = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read));

            // Sets the cell counts that all later loops and queries use.
            xSize = r.ReadInt32();
            ySize = r.ReadInt32();

            // The slot count comes from Layer.segment.Length, not from the file, so a file must
            // hold one bool per slot for that same length.
            for (int lay = 0; lay < layer.Length; lay++)
            {
                for (int s = 0; s < layer[lay].segment.Length; s++)
                {
                    // A false slot stores nothing further and empties the slot.
                    bool onn = r.ReadBoolean();

                    if (onn)
                    {
                        // An existing Segment object is reused and only idx, loc and rotation are
                        // overwritten, so on a reload hidden, open, frame and smashed keep their
                        // values until Reset.
                        if (layer[lay].segment[s] == null)
                        {
                            layer[lay].segment[s] = new Segment();
                        }
                        layer[lay].segment[s].idx = r.ReadInt32();
                        layer[lay].segment[s].loc.X = r.ReadSingle();
                        layer[lay].segment[s].loc.Y = r.ReadSingle();
                        layer[lay].segment[s].rotation = r.ReadSingle();
                        // Only mid-layer segments get a rectangle from their SegDef, so
                        // Game1.segDefMgr must be loaded before any map is read.
                        if (lay == (int)Layer.Level.Mid)
                        {
                            layer[lay].segment[s].CalculateRect(Game1.segDefMgr.segDef[layer[lay].segment[s].idx]);
                        }
                    }
                    else if (layer[lay].segment[s] != null)
                    {
                        // Clears a slot left over from an earlier load.
                        layer[lay].segment[s] = null;
                    }
                }
            }
            // Integer division, so sizes that are not multiples of ten round down.
            mapWidth = xSize / 10;
            mapHeight = ySize / 10;

            // ocol is allocated to the exact file size on every read, while collision keeps its
            // fixed allocation from the constructor.
            ocol = new Collision[xSize, ySize * 2];
            // Cells are stored column by column: for each x, all ySize * 2 rows. Each byte is
            // copied into both grids so Reset can restore it.
            for (int x = 0; x < xSize; x++)
            {
                for (int y = 0; y < ySize * 2; y++)
                {
                    collision[x, y] = (Collision)r.ReadByte();
                    ocol[x, y] = collision[x, y];
                }
            }
            // Hands the reader to the scripts for the data after the collision bytes; the file is
            // closed only after this.
            scriptMgr.Init(r); //trials&rituals
            r.Close();

            // Textures load after the file is closed, once the segment definitions are in place.
            Game1.loader.LoadMapTextures(this);
        }
    }
}
