/*
 * Loads a world map from a .zax file and moves its own camera (scroll and zoom) toward a target
 * each frame. It then draws the map, a background, swaying sprites, the level's trail and its node
 * markers. MenuUpdate frames the selected level's nodes, and NextUpdate moves the camera along the
 * current level's path as trackFrame grows, playing a sound at each node passed. Draw swaps this
 * camera into the shared director.ScrollManager and restores the old values at the end. It renders
 * into comicTarg, then composites that onto a 3D target or the back buffer before drawing the
 * trail and dots. A level change seen by Draw restarts the trail.
 */
using System;
using IxdaRo.audio;

namespace IxdaRo.worldmap
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    using WorldMapEdit = global::WorldMapEdit;

    public class WorldMapMgr
    {
        /// <summary>
        /// Filled by Read, which sets its path and then loads it.
        /// </summary>
        public WorldMapEdit.WorldMap worldMap;

        /// <summary>
        /// Animation phase, wrapped at 6.28 (about 2π) by Update and NextUpdate, then fed to
        /// cosines for sway and pulsing.
        /// </summary>
        float frame;

        public Vector2 scroll;

        /// <summary>
        /// Progress along the current level's path: node k of N is reached at k/(N-1), so 1 is the
        /// last node. It is only advanced while below 2.
        /// </summary>
        float trackFrame;

        /// <summary>
        /// Last level Draw saw; Read sets it to -1 so the next Draw with any level of zero or more
        /// resets the track.
        /// </summary>
        int pCurLevel = -1;

        GraphicsDevice dev;

        /// <summary>
        /// Restarts the trail reveal and camera tracking from the first node.
        /// </summary>
        public void ResetTrack()
        {
            trackFrame = 0;
        }
        
        /// <summary>
        /// Eased toward a target by MenuUpdate and NextUpdate and installed into ScrollManager by
        /// Draw.
        /// </summary>
        public float zoom = 1;
        /// <summary>
        /// Starts with an empty map; the device is kept so Draw can switch render targets.
        /// </summary>
        public WorldMapMgr(GraphicsDevice dev)
        {
            worldMap = new WorldMapEdit.WorldMap();

            this.dev = dev;
        }
        
        public void Read(string path)
        {
            // For example, "forest" becomes "worldmap/data/forest.zax".
            worldMap.path = "worldmap/data/" + path + ".zax";
            worldMap.Read();
            pCurLevel = -1;
        }
        
        /// <param name="selected">
        ///     The selected.
        /// </param>
        public void MenuUpdate(int selected)
        {
            // A selection outside the level list leaves the camera where it is.
            if (worldMap.levels.Count > selected && selected > -1)
            {
                WorldMapEdit.WorldLevel l = worldMap.levels[selected];
                if (l != null)
                {
                    //doing it manually to get a shittier-looking center
                    Vector2 avg = new Vector2();
                    Vector2 min = new Vector2();
                    Vector2 max = new Vector2();
                    
                    // Builds the bounding box of the level's nodes: the first node seeds min and
                    // max, and later nodes widen them. A level with no nodes keeps both at zero.
                    int count = 0;

                    foreach (WorldMapEdit.WorldNode n in l.node)
                    {
                        avg += n.loc;

                        count++;

                        if (count == 1)
                        {
                            min = n.loc;
                            max = n.loc;
                        }
                        else
                        {
                            if (n.loc.X < min.X)
                            {
                                min.X = n.loc.X;
                            }

                            if (n.loc.Y < min.Y)
                            {
                                min.Y = n.loc.Y;
                            }

                            if (n.loc.X > max.X)
                            {
                                max.X = n.loc.X;
                            }

                            if (n.loc.Y > max.Y)
                            {
                                max.Y = n.loc.Y;
                            }
                        }
                    }

                    // Extends the box 100 units downward before taking its center, so the center
                    // moves 50 down.
                    max.Y = max.Y + 100;

                    avg = (min + max) / 2;

                    // Height is padded by a further 100 and scaled by 1280/720, and the larger of
                    // that and the width is used. Example: nodes 400 wide and 100 tall give
                    // (200+100)*1.78 ≈ 533, so size.X becomes 533.
                    Vector2 size = max - min;
                    size.Y = size.Y + 100;
                    size.Y = size.Y * (1280f / 720f);

                    if (size.Y > size.X)
                    {
                        size.X = size.Y;
                    }

                    if (size.X > 0)
                    {
                        // Continuing the example, targ is -533/100 ≈ -5.33.
                        float targ = -size.X / 100;

                        if (targ > 1.5f)
                        {
                            targ = 1.5f;
                        }

                        // Each call closes a 4*frameTime share of the gap, about 6.7% at 60 frames
                        // a second. The gap is measured from Game1.worldMapMgr's zoom.
                        zoom += (targ - Game1.worldMapMgr.zoom) * FMan.frameTime*4;

                        // With targ ≈ -5.33 this subtracts about -15, so the center moves 15 units
                        // down.
                        avg.Y = avg.Y - (80f / targ);
                    }

                    // Scroll eases toward the center even when size.X is 0, as with a single node.
                    scroll += (avg - Game1.worldMapMgr.scroll) * FMan.frameTime * 4;
                }
            }
        }

        public void Update()
        {
            // Nothing advances until the loader finishes.
            if (!Game1.loader.complete)
            {
                return;
            }

            frame += FMan.frameTime;

            if (frame > 6.28f)
            {
                frame -= 6.28f;
            }

            // Outside the transition, trackFrame runs at full rate until it reaches 2, so the
            // trail is fully shown.
            if (trackFrame < 2)
            {
                trackFrame += FMan.frameTime;
            }
        }

        /// <param name="curLevel">
        ///     The cur level.
        /// </param>
        /// <param name="advance">
        ///     The advance.
        /// </param>
        public void NextUpdate(int curLevel, bool advance)
        {
            // Unlike Update, this does not wait for the loader.
            frame += FMan.frameTime;

            if (frame > 6.28f)
            {
                frame -= 6.28f;
            }

            // Once trackFrame reaches 2, the camera is no longer moved here.
            if (trackFrame < 2)
            {
                // The old value lets a node crossing be detected only in the frame where
                // trackFrame passes it.
                float oldTrack = trackFrame;
                if (advance)
                {
                    // At a fifth of real time, walking the path from 0 to 1 takes five seconds of
                    // frameTime. Without advance the camera still eases but progress holds.
                    trackFrame += FMan.frameTime * 0.2f;
                }

                // Falls back to the current scroll, so the camera holds still when trackFrame is
                // past 1 or the level has fewer than two nodes.
                Vector2 trackTo = scroll;
                if (curLevel < worldMap.levels.Count)
                {
                    WorldMapEdit.WorldLevel l = worldMap.levels[curLevel];
                    for (int n = 0; n < l.node.Count-1; n++)
                    {
                        WorldMapEdit.WorldNode n1 = l.node[n];
                        WorldMapEdit.WorldNode n2 = l.node[n + 1];

                        // Segment n covers [n/(N-1), (n+1)/(N-1)). With 5 nodes, segment 2 spans
                        // 0.5 to 0.75, and trackFrame 0.6 gives val 0.4, 40% of the way from node
                        // 2 to node 3.
                        float lowFrame = n / (float)(l.node.Count - 1);
                        float highFrame = (n + 1) / (float)(l.node.Count - 1);

                        if (trackFrame >= lowFrame && trackFrame < highFrame)
                        {
                            //Track
                            float val = (trackFrame - lowFrame) / (highFrame - lowFrame);

                            trackTo = n1.loc + (n2.loc - n1.loc) * val;
                        }
                        // The sound played depends on the type of the node just reached.
                        if (trackFrame > highFrame && oldTrack <= highFrame)
                        {
                            switch (n2.type)
                            {
                                case WorldMapEdit.WorldNode.NodeType.Dot:
                                    Sound.PlaySnd(Sound.Category.FX, "foot1");
                                    break;
                                case WorldMapEdit.WorldNode.NodeType.Boss:
                                    Sound.PlaySnd(Sound.Category.FX, "jail");
                                    break;
                                case WorldMapEdit.WorldNode.NodeType.Mark:
                                    Sound.PlaySnd(Sound.Category.FX, "slash1");
                                    Sound.PlaySnd(Sound.Category.FX, "chunk");
                                    Sound.PlaySnd(Sound.Category.FX, "crush");
                                    break;
                            }
                        }
                    }

                    // While tracking, the camera zooms in toward 2 and follows trackTo at rate 3.
                    float targZoom = 2;

                    zoom += (targZoom - Game1.worldMapMgr.zoom) * FMan.frameTime * 4;

                    scroll += (trackTo - Game1.worldMapMgr.scroll) * FMan.frameTime * 3;
                }
            }
        }
        
        /// <param name="sprite">
        ///     The sprite.
        /// </param>
        /// <param name="drawMode">
        ///     The draw mode.
        /// </param>
        /// <param name="alpha">
        ///     The alpha.
        /// </param>
        /// <param name="curLevel">
        ///     The cur level.
        /// </param>
        public void Draw(SpriteBatch sprite, WorldMapMgr.WorldDrawMode drawMode, float alpha, int curLevel, int threedee)
        {
            // In either early return, nothing is drawn and ScrollManager is left untouched.
            if (alpha <= 0)
            {
                //Why bother?
                return;
            }

            if (!Game1.loader.complete) {
                alpha = 0;
                return;
            }

            // The caller must have begun sprite already: this first pass draws with it and ends it
            // before switching targets.
            dev.SetRenderTarget(Game1.sceneMgr.comicTarg);

            dev.Clear(Color.Black);

            // The shared camera is saved and replaced so that GetScreenLoc and GetSize use this
            // manager's view. UpdateCannedValues runs right after the swap, before any of those
            // calls.
            Vector2 origScroll = global::director.ScrollManager.scroll;
            float origZoom = global::director.ScrollManager.zoom;

            global::director.ScrollManager.scroll = scroll;
            global::director.ScrollManager.zoom = zoom;

            global::director.ScrollManager.UpdateCannedValues();
            
            // A level change restarts the trail reveal from the first node.
            if (curLevel != pCurLevel)
            {
                ResetTrack();

                pCurLevel = curLevel;
            }
            
            // Background layer placed with factor 0.5, flipped horizontally. It uses half the
            // screen width by its full height as source, the quarter screen as origin, and zoom*4
            // as scale.
            sprite.Draw(
                Game1.bgTex[1],
                global::director.ScrollManager.GetScreenLoc(
                    new Vector2(1000, 600),
                    0.5f), //size multiplier
                new Rectangle(
                    0,
                    0,
                    (int)global::director.ScrollManager.screenSize.X / 2,
                    (int)global::director.ScrollManager.screenSize.Y),
                new Color(alpha, alpha, alpha, alpha),
                0,
                global::director.ScrollManager.screenSize / 4,
                global::director.ScrollManager.zoom * 4,
                SpriteEffects.FlipHorizontally,
                1);

            // The 2000x1200 map image is anchored at world origin with factor 1.
            sprite.Draw(
                Game1.worldMapTex,
                global::director.ScrollManager.GetScreenLoc(new Vector2(), 1),
                new Rectangle(0, 0, 2000, 1200),
                new Color(alpha, alpha, alpha, alpha),
                0,
                new Vector2(0, 0),
                global::director.ScrollManager.GetSize(1f),
                SpriteEffects.None,
                1);

            // Snapshot of progress used for both the trail and the dot reveal.
            float drawFrame = trackFrame;

            // Four sprites sit at x = 250, 750, 1250, 1750 with factor 1.4. Each is turned about
            // -1.57 rad with a ±0.2 cosine sway offset by n, plus a fixed tilt from +0.15 (n=0) to
            // -0.15 (n=3).
            for (int n = 0; n < 4; n++) {
                Rectangle rect;

                rect = new Rectangle(
                    0,
                    256,
                    384,
                    192);

                sprite.Draw(
                    Game1.spritesTex,
                    global::director.ScrollManager.GetScreenLoc(new Vector2(n * 500 + 250, 1000), 1.4f),
                    rect,
                    new Color(alpha, alpha, alpha, alpha),
                    -1.57f + (float)Math.Cos(frame + n) * 0.2f + (0.15f - (n*0.1f)),
                    new Vector2(64, 96),
                    global::director.ScrollManager.GetSize(1f) * new Vector2(4.0f, 1.5f), 
                    SpriteEffects.None, 
                    1);
            }

            sprite.End();
            
            // Only 0, 1 and -1 change the target: 0 and 1 pick a threeDeeTarg entry, and -1 picks
            // the back buffer.
            switch (threedee)
            {
                case 0:
                case 1:
                    dev.SetRenderTarget(Game1.threeDeeTarg[threedee]);
                    break;

                case -1:
                    dev.SetRenderTarget(null);
                    break;
            }

            dev.Clear(Color.Black);
            
            // The whole comicTarg image is stretched over the screen through creepEffect.
            SpriteTools.BeginAlpha(Game1.sceneMgr.creepEffect);
            sprite.Draw(
                Game1.sceneMgr.comicTarg,
                new Rectangle(
                    0,
                    0,
                    (int)global::director.ScrollManager.screenSize.X,
                    (int)global::director.ScrollManager.screenSize.Y),
                Color.White);
            SpriteTools.End();

            // Targets 0 and 1 get opposite one-unit horizontal shifts for the trail and dots; -1
            // gets none.
            Vector2 moveAdd = new Vector2();

            switch (threedee)
            {
                case 0:
                    moveAdd.X = 1;
                    break;
                case 1:
                    moveAdd.X = -1;
                    break;
            }

            // Shared GetScreenLoc and GetSize factor for the trail and dots.
            float dotScale = 1.1f;

            SpriteTools.BeginAlpha();
            //Draw the trail dots

            //Line between each dot!
            for (int n = 0; n < this.worldMap.levels.Count; n++)
            {
                // Only the current level's trail is drawn.
                if (curLevel == n) {
                    WorldMapEdit.WorldLevel l = this.worldMap.levels[n];

                    for (int k = 0; k < l.node.Count-1; k++) //NOT AN ERROR
                    {
                        WorldMapEdit.WorldNode n1 = l.node[k];
                        WorldMapEdit.WorldNode n2 = l.node[k + 1];

                        // Segment k starts fading in once drawFrame passes k/(N-1) and is fully
                        // opaque 0.1 later. With 5 nodes, segment 2 at drawFrame 0.55 gets diff
                        // (0.55-0.5)*10 = 0.5.
                        float lineAlpha = (k / (float)(l.node.Count - 1));

                        if (drawFrame > lineAlpha)
                        {
                            float diff = (drawFrame - lineAlpha) * 10;

                            if (diff > 1)
                            {
                                diff = 1;
                            }

                            // Red strip placed at the segment midpoint and turned toward the next
                            // node. One of four 128x64 frames is chosen by (k+n)%4, and the x
                            // scale is the on-screen distance over 128 so it spans the two nodes.
                            sprite.Draw(
                                Game1.spritesTex,
                                global::director.ScrollManager.GetScreenLoc((n1.loc + n2.loc) / 2 + moveAdd, dotScale),
                                new Rectangle((k + n) % 4 * 128, 960, 128, 64),
                                new Color(1, 0, 0, diff * alpha),
                                Trig.GetAngle(n1.loc, n2.loc),
                                new Vector2(64, 32),
                                new Vector2(
                                    Trig.GetDist(
                                        global::director.ScrollManager.GetScreenLoc(n1.loc, dotScale),
                                        global::director.ScrollManager.GetScreenLoc(n2.loc, 1)) / 128f,
                                    global::director.ScrollManager.GetSize(dotScale) * 0.2f),
                                SpriteEffects.None,
                                1);
                        }
                    }
                }
            }
            
            //Draw the dots
            for (int n = 0; n < this.worldMap.levels.Count; n++)
            {
                // Every level's nodes get a shadow; only the current level also gets the lit
                // marker.
                WorldMapEdit.WorldLevel l = this.worldMap.levels[n];

                for (int k = 0; k < l.node.Count; k++)
                {
                    WorldMapEdit.WorldNode n1 = l.node[k];
                    
                    Rectangle rect = new Rectangle(0, 0, 64, 64);

                    // A wave sweeps the nodes five times per 6.28 cycle, and lineDiff is wrapped
                    // into [0,1). Dots within 0.1 of the wave grow by up to 0.2. Example: k=2 of 4
                    // gives 0.5; with framed 0.45, lineDiff is 0.05 and size becomes 0.6.
                    float lineAlpha = (k / (float)l.node.Count);
                    float framed = (this.frame / 6.28f) * 5;
                    framed -= (int)framed;
                    float lineDiff = lineAlpha - framed;

                    float size = 0.5f;
                    
                    while (lineDiff < 0)
                    {
                        lineDiff++;
                    }

                    if (lineDiff < 0.1f)
                    {
                        size += (0.1f - lineDiff) * 2;
                    }

                    if (lineDiff > 0.9f)
                    {
                        size += (lineDiff - 0.9f) * 2;
                    }

                    float subAngle = 0;

                    // Boss and Mark replace the wave size with a 1±0.1 pulse and use other cells
                    // of the sheet; only Boss also wobbles its angle.
                    switch (n1.type)
                    {
                        case WorldMapEdit.WorldNode.NodeType.Boss:
                            rect.X = 64;
                            size = 1 + (float)Math.Cos(frame * 7) * 0.1f;
                            subAngle = (float)Math.Cos(frame * 4) * 0.1f;
                            break;
                        case WorldMapEdit.WorldNode.NodeType.Mark:
                            rect.Y = 64;
                            size = 1 + (float)Math.Cos(frame * 7) * 0.1f;
                            break;
                        case WorldMapEdit.WorldNode.NodeType.Dot:
                            break;
                    }

                    Color col = new Color(1.0f, 1.0f, 1.0f, alpha);
                    float amt = 1;
                    // The shadow is black at 20% alpha and a fixed half size, unaffected by the
                    // pulse.
                    sprite.Draw(
                        Game1.worldSpritesTex,
                        global::director.ScrollManager.GetScreenLoc(n1.loc + moveAdd, dotScale),
                        rect,
                        new Color(0, 0, 0, alpha * 0.2f),
                        subAngle,
                        new Vector2(32, 32),
                        global::director.ScrollManager.GetSize(dotScale) * 0.5f,
                        SpriteEffects.None,
                        1);

                    //doing it here : (
                    if (curLevel == n)
                    {
                        // Uses the trail's k/(N-1) thresholds, so each dot fades in as the trail
                        // reaches it. With a single node this is 0/0 (NaN), the test fails and amt
                        // is 0.
                        lineAlpha = (k / (float)(l.node.Count - 1));

                        if (drawFrame > lineAlpha)
                        {
                            float diff = (drawFrame - lineAlpha) * 10;

                            if (diff > 1)
                            {
                                diff = 1;
                            }

                            amt = diff;
                        }
                        else
                        {
                            amt = 0;
                        }

                        // Alpha appears twice, so alpha 0.5 with amt 1 gives 0.25.
                        col = new Color(1.0f, 1.0f, 1.0f, alpha * amt * alpha);
                        sprite.Draw(
                            Game1.worldSpritesTex,
                            global::director.ScrollManager.GetScreenLoc(n1.loc + moveAdd, dotScale),
                            rect,
                            col,
                            subAngle,
                            new Vector2(32, 32),
                            global::director.ScrollManager.GetSize(dotScale) * size,
                            SpriteEffects.None,
                            1);
                    }
                }
            }
            
            // Puts back the camera saved before drawing.
            global::director.ScrollManager.scroll = origScroll;
            global::director.ScrollManager.zoom = origZoom;
        }
        
        /// <summary>
        /// Mode values passed to Draw.
        /// </summary>
        public enum WorldDrawMode
        {
            Menu = 0, 
            LevelTrans = 1
        }
    }
}
