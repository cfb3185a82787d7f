/*
 * Decides terrain blocking and pushes overlapping characters apart. TestCol turns a world point
 * into a cell of the map's collision grid (cells 64 wide and 32 tall). It then decides whether the
 * point is blocked from the cell type, the point's fractional position inside the cell, and
 * whether the character is falling or warping. TestCollision resets the mover's colVal to 0 and
 * then, for each qualifying overlap, writes horizontal push values into colVal on the mover and
 * often on the other character. Because the loop overwrites rather than adds, the last overlapping
 * character in array order decides the mover's push.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using IxdaRo;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using director;
using xCharEdit;

using IxdaRo.maps;
using IxdaRo.eightbit;

namespace IxdaRo.chars.update
{
    public class CharCols
    {
        /// <summary>
        /// Example: v (200, 50) gives cell (3, 1), xCheck (200-192)/64 = 0.125 and yCheck
        /// (50-32)/32 = 0.5625. The int cast truncates toward zero, so X between -64 and 0 also
        /// maps to column 0, with a negative xCheck. Points outside the grid (rows bounded by ySize
        /// * 2) are never blocked.
        /// </summary>
        public bool TestCol(Vector2 v, Map map, bool falling, bool warping)
        {


            int xIdx = (int)((v.X + 0) / 64);
            int yIdx = (int)((v.Y + 0) / 32);

            float xCheck = (v.X - xIdx * 64) / 64f;
            float yCheck = (v.Y - yIdx * 32) / 32f;

            if (xIdx >= 0 && yIdx >= 0 && xIdx < map.xSize && yIdx < map.ySize * 2)
            {
                switch (map.collision[xIdx, yIdx])
                {
                    case Map.Collision.Full:
                        {
                            return true;
                        }
                    case Map.Collision.Null:
                        {
                            return true;
                        }
                    // Solid below the line from the cell's bottom-left to its top-right. With the
                    // example fractions, 0.5625 > 0.875 fails, so that point is free.
                    case Map.Collision.Rise:
                        {
                            if (yCheck > 1 - (xCheck))
                            {
                                return true;
                            }
                            break;

                        }
                    // Solid below the line from the top-left to the bottom-right.
                    case Map.Collision.Fall:
                        {
                            if (yCheck > (xCheck))
                            {
                                

                                return true;
                            }

                            break;
                        }
                    // Ceiling slopes test the same lines with the comparison reversed, so the part
                    // above the line is solid.
                    case Map.Collision.CeilingRise:
                        {
                            if (yCheck < 1 - (xCheck))
                            {
                                return true;
                            }
                            break;

                        }
                    case Map.Collision.CeilingFall:
                        {
                            if (yCheck < (xCheck))
                            {
                                return true;
                            }
                            break;
                        }
                    // Ceiling blocks unless falling, Pipe blocks unless warping, and Ledge blocks
                    // only while falling.
                    case Map.Collision.Ceiling:
                        {
                            if (!falling) { return true; }
                            break;
                        }
                    case Map.Collision.Pipe:
                        {
                            if (!warping) { return true; }  //can only traverse by warping
                            break;
                        }
                    case Map.Collision.Ledge:
                        {
                            if (falling) { return true; } //can ONLY collide from falling
                            break;
                        }
                }

            }

            return false;

        } //end TestCol()



        /// <summary>
        /// Does nothing when the mover is ethereal, dying, or flagged neko, crow, guitar or violin.
        /// These flags are read through c[me.ID], so me is expected to be that array entry.
        /// </summary>
        public void TestCollision(Character me, Character[] c, CharUpdate cUpdate)
        {
            if (cUpdate.ethereal)
            {
                return;
            }
            if (c[me.ID].GetMeta().isNeko)
            {
                return;
            }
            if(c[me.ID].GetMeta().isCrow)
            {
                return;
            }
            if (cUpdate.dyingFrame > 0)
            {
                return;
            }
            if(c[me.ID].GetMeta().isGuitar || c[me.ID].GetMeta().isViolin)
            {
                return;
            }

            // Reset on each call so colVal only holds pushes found in this pass.
            cUpdate.colVal = 0;
            for (int i = 0; i < c.Length; i++)
            {
                if (me.ID != i && c[i].exists)
                {
                    // A candidate must not be ethereal, inactive, dying or one of the excluded
                    // kinds.
                    if (!c[i].charUpdate.ethereal && !c[i].charUpdate.inactive && !c[i].GetMeta().isNeko && !c[i].GetMeta().isCrow
                        && !c[i].GetMeta().isGuitar && !c[i].GetMeta().isViolin && c[i].charUpdate.dyingFrame <= 0)
                    {
                        // Pushing needs at least one side on the bad-guys team. Two bad guys push
                        // each other only when their autoGroundSplode flags are equal.
                        if (me.team == Character.Team.BadGuys || c[i].team == Character.Team.BadGuys)
                        {
                            if (me.GetMeta().autoGroundSplode == c[i].GetMeta().autoGroundSplode || c[i].team != Character.Team.BadGuys || me.team != Character.Team.BadGuys)
                            {
                                // Bosses are skipped while the map's freakout mode is on.
                                if (c[i].GetMeta().isBoss && Game1.gameMap.lichFreakoutMode == true)
                                {
                                    continue;
                                }
                                // Compares the mover's pre-move location with the other
                                // character's current location.
                                Vector2 v = me.charUpdate.cPreLoc;
                                Vector2 l = c[i].charUpdate.loc;
                                bool collides = false;
                                float widthbuffer = 40;
                                if (c[i].GetMeta().widthbuffer > 0)
                                {
                                    widthbuffer += c[i].GetMeta().widthbuffer;
                                }
                                // Overlap box: strictly within 80 vertically and within 40 plus
                                // any positive widthbuffer horizontally. Example: widthbuffer 10
                                // gives 50, so centres 49 apart collide and centres 50 apart do
                                // not.
                                if (v.Y > l.Y - 80 && v.Y < l.Y + 80 && v.X > l.X - widthbuffer && v.X < l.X + widthbuffer)
                                {
                                    collides = true;

                                }

                                if (collides == false)
                                {
                                    // Giants get a second chance through their hit rects, testing
                                    // a point 30 higher, widened by 50 plus their widthbuffer. A
                                    // hit on any rect type counts.
                                    if (c[i].GetMeta().isGiant && c[i].charRect.CheckHit(v + new Vector2(0, -30), true, c[i].GetMeta().widthbuffer) > -1)
                                    {
                                        collides = true;
                                    }
                                }




                                if (collides)
                                {
                                    // Mover on the left: the mover is pushed left at -100 and the
                                    // other right at 100. If the mover already moves right faster
                                    // than 100, its push becomes its negated speed minus 1800
                                    // times frame time, e.g. traj.X 300 at frameTime 0.016 gives
                                    // -300 - 28.8 = -328.8. Boxes add 30 more.
                                    if (v.X < l.X)
                                    {
                                        cUpdate.colVal = -100;
                                        if (cUpdate.traj.X > 100)
                                        {
                                            cUpdate.colVal = -cUpdate.traj.X - 1800 * FMan.frameTime; //force acceleration left
                                        }
                                        if (c[i].GetMeta().isBox) { cUpdate.colVal -= 30; };


                                        c[i].charUpdate.colVal = 100;
                                    }
                                    else
                                    {
                                        cUpdate.colVal = 100;
                                        if (cUpdate.traj.X < -100)
                                        {
                                            cUpdate.colVal = -cUpdate.traj.X + 1800 * FMan.frameTime; //force acceleration right because it overshot
                                        }
                                        if (c[i].GetMeta().isBox) { cUpdate.colVal += 30; };
                                        c[i].charUpdate.colVal = -100;
                                    }
                                }
                            }



                        }
                    }
                    // Runs for any existing character, even one rejected by the filters above: a
                    // grabbed teammate pushes the mover away at 200. The box is 150 wider, and
                    // current locations are used.
                    if (c[i].team == me.team && c[i].charUpdate.charGrab.grabbedByChar > -1)
                    {
                        float widthbuffer = 40;
                        if (c[i].GetMeta().widthbuffer > 0)
                        {
                            widthbuffer += c[i].GetMeta().widthbuffer;
                        }
                        Vector2 v = me.charUpdate.loc;
                        Vector2 o = c[i].charUpdate.loc;
                        widthbuffer += 150;
                        if (v.Y > o.Y - 80 && v.Y < o.Y + 80 && v.X > o.X - widthbuffer && v.X < o.X + widthbuffer)
                        {
                            if (v.X < o.X)
                            {
                                cUpdate.colVal = -200;
                                // If the mover already heads toward the teammate faster than 200,
                                // the push exactly cancels that speed.
                                if (cUpdate.traj.X > 200)
                                {
                                    cUpdate.colVal = -cUpdate.traj.X; //force acceleration left
                                }

                            }
                            else
                            {
                                cUpdate.colVal = 200;
                                if (cUpdate.traj.X < -200)
                                {
                                    cUpdate.colVal = -cUpdate.traj.X; //force acceleration right because it overshot
                                }

                            }
                        }
                    }


                }

            }
        } //end TestCollision()





    } //end CharCols
}
