using System;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace xCharEdit
{
    /// <summary>
    /// The cells of one character texture (head, torso, legs or weapon sheet): where each
    /// part picture lies on the texture. A frame part's idx, less 64 times its sheet type,
    /// is its cell here.
    ///
    /// Binary format (BinaryReader: little-endian), the same in a file
    /// gfx/chars/&lt;type&gt;&lt;idx&gt;.zrx beside the texture in the content folder and after the
    /// name of a FAT_TEXTURE entry in chars/fat/fat.dw2:
    ///   int32 cols   cells to a row (the cells of the first row are the top of the sheet)
    ///   int32 cells, each: int32 x, y, width, height
    /// </summary>
    public class CharTexture
    {
        public int cols;
        Rectangle[] cell;

        /// <summary>
        /// Reads the cells of texture type + idx ("head", 3): from the content folder of
        /// content when inContent, else from the working folder (where the editor keeps them).
        /// </summary>
        public CharTexture(string type, int idx, ContentManager content, bool inContent)
        {
            // When inContent is false the path stays relative, so it resolves against the
            // process's working folder.
            string path = Path.Combine(inContent ? content.RootDirectory : "", "gfx/chars/" + type + idx + ".zrx");
            BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read));
            Read(reader);
            reader.Close();
        }

        public CharTexture(BinaryReader reader)
        {
            Read(reader);
        }

        private void Read(BinaryReader reader)
        {
            cols = reader.ReadInt32();
            // The cell count comes from the file after cols; a count of zero leaves a sheet with
            // no cells, and any GetRect call then throws.
            cell = new Rectangle[reader.ReadInt32()];
            for (int i = 0; i < cell.Length; i++)
            {
                cell[i] = new Rectangle(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
            }
        }

        public Rectangle GetRect(int idx)
        {
            // idx must already have 64 times the sheet type taken off; an index outside the cells
            // throws.
            return cell[idx];
        }
    }
}
