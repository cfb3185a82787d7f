using System;
using Microsoft.Xna.Framework;

using WorldEdit;

namespace IxdaRo.maps
{
    public class NeighborManager
    {
        public string[,] neighbor;
        int origX, origY;

        public void Refresh(World world, Map map)
        {
            if (world == null)
            {
                // With no world, CheckIsNeighbor reports false for every move.
                neighbor = null;
                return;
            }

            //get current map
            String curPath = map.name;

            //create neighbor array
            origX = -1;
            origY = -1;
            // One extra cell on every side holds maps that touch this one from outside its own
            // cells.
            neighbor = new string[map.mapWidth + 2, map.mapHeight + 2];
            for (int i = 0; i < map.mapWidth + 2; i++)
            {
                for (int ii = 0; ii < map.mapHeight + 2; ii++)
                {
                    neighbor[i, ii] = "";
                }
            }

            //loop through world to find this map and figure out which are the neighbors
            for (int i = 1; i < world.width-1; i++)
            {
                for (int ii = 1; ii < world.height-1; ii++)
                {
                    if (world.GetPath(i, ii) == curPath)
                    {
                        //get orig x,y for this map
                        if (origX == -1)
                        {
                            origX = i;
                            origY = ii;
                        }

                        //check each direction
                        TestNeighbor(i, ii, i - 1, ii, world, curPath);
                        TestNeighbor(i, ii, i + 1, ii, world, curPath);
                        TestNeighbor(i, ii, i, ii-1, world, curPath);
                        TestNeighbor(i, ii, i, ii+1, world, curPath);
                    }
                }
            }
        }

        private void TestNeighbor(int sX, int sY, int dX, int dY, World world, string curPath)
        {
            if (neighbor == null)
            {
                return;
            }

            string n = world.GetPath(dX, dY);
            // Empty means no map, and cells of this map stay empty, so only other maps are
            // recorded.
            if (n != "" && n != curPath)
            {
                // Grid index is world cell minus this map's origin plus one, so origX 5 and a
                // neighbor at world x 4 lands in column 0.
                int mX = dX - origX+1;
                int mY = dY - origY+1;
                neighbor[mX, mY] = n;
            }
        }

        public Vector2 GetTransitionOffset(int sX, int sY, int dirX, int dirY, World world)
        {
            //get sX, sY in world coords
            int worldSX = sX + origX;
            int worldSY = sY + origY;

            //find where the cursor is moving to
            int worldDX = worldSX + dirX;
            int worldDY = worldSY + dirY;

            //find the orig location of the map the cursor is moving to
            int worldOrigX = world.GetOrigX(worldDX, worldDY);
            int worldOrigY = world.GetOrigY(worldDX, worldDY);

            //figure out the difference
            int deltaX = origX - worldOrigX;
            int deltaY = origY - worldOrigY;

            //return offset as vector2
            return new Vector2(deltaX * 10 * 64f, deltaY * 10 * 64f);
        }

        public bool CheckIsNeighbor(Vector2 loc, int dirX, int dirY)
        {
            if (neighbor == null)
            {
                return false;
            }

            //get orig x,y of cell of where we are
            int checkX = (int)(loc.X / 64) / 10;
            int checkY = (int)(loc.Y / 64) / 10;

            //apply dirX/dirY to see if its a neighbor
            int destCellX = checkX + dirX + 1;
            int destCellY = checkY + dirY + 1;

            // Clamping keeps out-of-range moves on the border row or column instead of throwing.
            if (destCellX < 0)
            {
                destCellX = 0;
            }
            if (destCellY < 0)
            {
                destCellY = 0;
            }

            if (destCellX >= neighbor.GetLength(0))
            {
                destCellX = neighbor.GetLength(0) - 1;
            }
            if (destCellY >= neighbor.GetLength(1))
            {
                destCellY = neighbor.GetLength(1) - 1;
            }

            if (destCellX < 0 || destCellY < 0 || destCellX >= neighbor.GetLength(0) || destCellY >= neighbor.GetLength(1))
            {
                return false;
            }

            //check for dest map
            if (neighbor[destCellX, destCellY] != "")
            {
                return true;
            }

            return false;
        }

        public string GetTransition(Vector2 loc, int dirX, int dirY)
        {
            //get orig x,y of cell of where we are
            int checkX = (int)(loc.X / 64) / 10;
            int checkY = (int)(loc.Y / 64) / 10;

            //apply dirX/dirY to see if its a neighbor
            int destCellX = checkX + dirX + 1;
            int destCellY = checkY + dirY + 1;

            if (destCellX < 0)
            {
                destCellX = 0;
            }
            if (destCellY < 0)
            {
                destCellY = 0;
            }

            if (destCellX >= neighbor.GetLength(0))
            {
                destCellX = neighbor.GetLength(0)-1;
            }
            if (destCellY >= neighbor.GetLength(1))
            {
                destCellY = neighbor.GetLength(1)-1;
            }

            //return dest map
            return neighbor[destCellX, destCellY];
        }
    }
}
