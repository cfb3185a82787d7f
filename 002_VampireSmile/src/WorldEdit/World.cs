/*
 * Holds an editable grid of cells with a name and description, and loads or saves it as a binary
 * file at path, which must be set before Read or Write. The file holds name and desc as strings,
 * then width and height as 32-bit integers, then width*height cell entries in x-outer, y-inner
 * order. Read expects a boolean presence flag before each entry. Write emits false for an empty
 * cell and otherwise leaves the whole entry to Cell.Write, so that output must begin with a true
 * flag followed by what the Cell reader constructor consumes. GetPath and the GetOrig helpers
 * resolve a cell that refers to an origin cell.
 */
using WorldEdit.world;
using System.IO;

namespace WorldEdit
{
    public class World
    {
        public string path;
        public Cell[,] cell;
        public int width, height;
        public string name;
        public string desc;
        
        public World()
        {
            // The array is fixed at 128x128, while width and height are the loop bounds for
            // reading and writing, so both must stay within 1..128.
            cell = new Cell[128, 128];
            width = 10;
            height = 10;
            name = "New";
            desc = "New world.";
        }

        public void Read()
        {
            BinaryReader readbin = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read));
            name = readbin.ReadString();
            desc = readbin.ReadString();
            width = readbin.ReadInt32();
            height = readbin.ReadInt32();

            // Clear it
            for (int x = 0; x < 128; x++)
            {
                for (int y = 0; y < 128; y++)
                    cell[x, y] = null;
            }
            // Read it
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    if (readbin.ReadBoolean())
                        cell[x, y] = new Cell(readbin);
                }
            }

            readbin.Close();
        }

        public void Write()
        {
            BinaryWriter writebin = new BinaryWriter(File.Open(path, FileMode.OpenOrCreate, FileAccess.Write));
            writebin.Write(name);
            writebin.Write(desc);
            writebin.Write(width);
            writebin.Write(height);

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    if (cell[x, y] == null)
                        writebin.Write(false);
                    else
                        cell[x, y].Write(writebin);
                }
            }

            writebin.Close();
        }

        /// <summary>
        /// Returns "" outside the bounds or for an empty cell. A non-origin cell is followed one
        /// step to the cell at its origX, origY, and that cell's path is returned.
        /// </summary>
        public string GetPath(int x, int y)
        {
            if (x < 0 || y < 0 || x >= width || y >= height)
                return "";

            if (cell[x, y] != null)
            {
                if (cell[x, y].orig)
                    return cell[x, y].path;
                else
                    return cell[cell[x, y].origX, cell[x, y].origY].path;
            }
            else
                return "";
        }

        /// <summary>
        /// No bounds or null check: the caller must pass an in-range, non-empty cell. For a
        /// non-origin cell at (3,4) with origX 2, the result is 2.
        /// </summary>
        public int GetOrigX(int x, int y)
        {
            if (cell[x, y].orig)
                return x;
            return cell[x, y].origX;
        }

        public int GetOrigY(int x, int y)
        {
            if (cell[x, y].orig)
                return y;
            return cell[x, y].origY;
        }
    }
}
