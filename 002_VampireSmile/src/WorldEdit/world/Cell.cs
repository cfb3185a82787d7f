/*
 * Stores one world-editor grid cell, which holds either a path or an integer X/Y origin (chosen by
 * orig), plus horizontal and vertical wall flags, and reads or writes it in binary.
 */
using System.IO;
using Microsoft.Xna.Framework;

namespace WorldEdit.world
{
    public class Cell
    {
        public Cell()
        {
        }

        /// <summary>
        /// Reads the fields in the order Write emits them after its leading marker: orig, then the
        /// path or the X/Y pair, then the two wall flags.
        /// </summary>
        public Cell(BinaryReader reader)
        {
            this.orig = reader.ReadBoolean();
            if (this.orig)
            {
                this.path = reader.ReadString();
            }
            else
            {
                this.origX = reader.ReadInt32();
                this.origY = reader.ReadInt32();
            }
            this.hWall = reader.ReadBoolean();
            this.vWall = reader.ReadBoolean();
        }

        public void Write(BinaryWriter writer)
        {
            // A true marker comes first. The reading constructor begins at orig, after this
            // marker.
            writer.Write(true);
            writer.Write(this.orig);
            if (this.orig)
            {
                // A null path is stored as the text "null", so reading it back gives that string,
                // not null.
                if (this.path == null)
                {
                    writer.Write("null");
                }
                else
                {
                    writer.Write(this.path);
                }
            }
            else
            {
                writer.Write(this.origX);
                writer.Write(this.origY);
            }
            writer.Write(this.hWall);
            writer.Write(this.vWall);
        }

        public string path;

        public bool orig;

        public int origX;

        public int origY;

        public bool hWall;

        public bool vWall;
    }
}
