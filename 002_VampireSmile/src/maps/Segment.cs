/*
 * Holds one placed map segment: its position, rotation, definition index and per-instance flags.
 * Update lets frame decay toward zero. CalculateRect fills rect with the axis-aligned box around
 * the segment definition's source rectangle after rotating that rectangle about loc.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace IxdaRo.maps
{
    public class Segment
    {
        public Vector2 loc;
        public float rotation;
        public int idx;

        public bool open;
        public float frame;
        public bool hidden;
        public bool smashed;

        public Rectangle rect;

        public void Update()
        {
            if (frame > 0)
            {
                // Counts down at twice frameTime while positive; the last decrement can leave it
                // slightly below zero, after which it stops changing.
                frame -= FMan.frameTime * 2.0f;
            }
        }

        public Segment()
        {
            // Starts at -1 rather than the int default of 0.
            idx = -1;
        }

        public void CalculateRect(yMapEdit.segdef.SegDef segDef)
        {
            //Calculate the rotated rectangle of this area using some stored data from yMapSegDef to fill in the X and Y of 'rect'
            //also, Left/Top loc is used for Rotation...

            Vector2 origin = loc;
            // origLoc is the pivot inside sRect. xExtent and yExtent reach from the pivot to the
            // right and bottom edges along the rotated axes, and tlOffs and tlOffsY reach to the
            // left and top edges. Adding 1.57 to rotation turns the axis by about a quarter turn.
            Vector2 xExtent = new Vector2((float)Math.Cos(rotation) * (segDef.sRect.Right - segDef.origLoc.X), (float)Math.Sin(rotation) * (segDef.sRect.Right - segDef.origLoc.X));
            Vector2 yExtent = new Vector2((float)Math.Cos(rotation + 1.57f) * (segDef.sRect.Bottom - segDef.origLoc.Y), (float)Math.Sin(rotation + 1.57f) * (segDef.sRect.Bottom - segDef.origLoc.Y));
            Vector2 tlOffs = new Vector2((float)Math.Cos(rotation) * (segDef.origLoc.X - segDef.sRect.X), (float)Math.Sin(rotation) * (segDef.origLoc.X - segDef.sRect.X));
            Vector2 tlOffsY = new Vector2((float)Math.Cos(rotation + 1.57f) * (segDef.origLoc.Y - segDef.sRect.Y), (float)Math.Sin(rotation + 1.57f) * (segDef.origLoc.Y - segDef.sRect.Y));

            //this promises very simple math
            Vector2 topLeft = origin - tlOffs - tlOffsY;
            Vector2 topRight = origin + xExtent - tlOffsY;
            Vector2 botLeft = origin - tlOffs + yExtent;
            Vector2 botRight = origin + xExtent + yExtent;

            //also, init topLeft and botRight vars to the origin
            Vector2 max = origin;
            // Despite the names, max gathers the smallest X and Y of the four corners and min
            // gathers the largest; both start at loc, so the box always contains loc.
            Vector2 min = origin;

            if (topRight.X < max.X) max.X = topRight.X;
            if (topRight.Y < max.Y) max.Y = topRight.Y;
            if (botLeft.X < max.X) max.X = botLeft.X;
            if (botLeft.Y < max.Y) max.Y = botLeft.Y;
            if (botRight.X < max.X) max.X = botRight.X;
            if (botRight.Y < max.Y) max.Y = botRight.Y;
            if (topLeft.X < max.X) max.X = topLeft.X;
            if (topLeft.Y < max.Y) max.Y = topLeft.Y;

            if (topRight.X > min.X) min.X = topRight.X;
            if (topRight.Y > min.Y) min.Y = topRight.Y;
            if (botLeft.X > min.X) min.X = botLeft.X;
            if (botLeft.Y > min.Y) min.Y = botLeft.Y;
            if (botRight.X > min.X) min.X = botRight.X;
            if (botRight.Y > min.Y) min.Y = botRight.Y;
            if (topLeft.X > min.X) min.X = topLeft.X;
            if (topLeft.Y > min.Y) min.Y = topLeft.Y;

            // With rotation 0, sRect (0,0,64,32), origLoc (16,8) and loc (100,100), the corners
            // span about (84,92) to (148,124), so rect comes out close to (84,92,64,32). The int
            // casts truncate, so a fractional corner can shift an edge by one pixel.
            rect = new Rectangle((int)max.X, (int)max.Y, (int)(min.X - max.X), (int)(min.Y - max.Y));
        }
    }
}
