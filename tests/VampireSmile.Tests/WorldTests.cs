/*
 * Round-trips a 3x2 World through a temp file, then checks that a fresh World reads back the name,
 * size, walls and map paths, including a cell that refers to its origin and slots left empty.
 */
using System.IO;
using WorldEdit;
using WorldEdit.world;
using Xunit;

namespace VampireSmile.Tests
{
    public class WorldTests
    {
        [Fact]
        public void WrittenWorldReadsBackItsSizeCellsAndMapPaths()
        {
            string path = Path.GetTempFileName();
            World world = new World();
            world.path = path;
            world.name = "crypt";
            world.width = 3;
            world.height = 2;
            world.cell[0, 0] = new Cell { orig = true, path = "crypt1", hWall = true };
            // This cell has no path of its own; the GetPath(1, 0) check below expects it to report
            // the path of its origin cell (0, 0).
            world.cell[1, 0] = new Cell { orig = false, origX = 0, origY = 0, vWall = true };
            world.cell[2, 1] = new Cell { orig = true, path = "crypt2" };
            world.Write();

            World read = new World();
            read.path = path;
            read.Read();
            // Deleting before the asserts removes the temp file even when an assert fails.
            File.Delete(path);

            Assert.Equal(("crypt", 3, 2), (read.name, read.width, read.height));
            Assert.Equal("crypt1", read.GetPath(0, 0));
            Assert.Equal("crypt1", read.GetPath(1, 0));
            Assert.Equal(0, read.GetOrigX(1, 0));
            Assert.True(read.cell[0, 0].hWall && read.cell[1, 0].vWall);
            Assert.Equal("crypt2", read.GetPath(2, 1));
            Assert.Null(read.cell[0, 1]);
            // (3, 0) is outside the 3-wide grid; the test expects an empty string, not an
            // exception.
            Assert.Equal("", read.GetPath(3, 0));
        }
    }
}
