/*
 * Saves and loads world levels at path in one binary layout that Write and Read walk in the same
 * order: a level count, then per level its name, two description strings and a node count, then
 * per node an int type and two float coordinates. path must be set before either call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace WorldMapEdit
{
    public class WorldMap
    {
        public List<WorldLevel> levels;
        public string path;

        public WorldMap()
        {
            levels = new List<WorldLevel>();
        }

        public void Write()
        {
            BinaryWriter bw = new BinaryWriter(File.Open(path, FileMode.OpenOrCreate, FileAccess.Write));
            bw.Write(levels.Count);
            foreach (WorldLevel wl in levels)
            {
                bw.Write(wl.name);
                bw.Write(wl.desc1);
                bw.Write(wl.desc2);
                bw.Write(wl.node.Count);
                foreach (WorldNode wn in wl.node)
                {
                    // The enum is stored as its int value, so reordering NodeType members changes
                    // how existing files read back.
                    bw.Write((int)wn.type);
                    bw.Write(wn.loc.X);
                    bw.Write(wn.loc.Y);
                }
            }
            bw.Close();
        }

        public void Read()
        {
            BinaryReader br = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read));
            // Read replaces the levels in memory rather than appending to them.
            levels = new List<WorldLevel>();
            int nChunk = br.ReadInt32();
            for (int iChunk = 0; iChunk < nChunk; iChunk++)
            {
                WorldLevel wl = new WorldLevel();
                wl.name = br.ReadString();
                wl.desc1 = br.ReadString();
                wl.desc2 = br.ReadString();
                int nNode = br.ReadInt32();
                for (int iNode = 0; iNode < nNode; iNode++)
                {
                    // Arguments are evaluated left to right, so X is read before Y, matching the
                    // write order.
                    WorldNode wn = new WorldNode((WorldNode.NodeType)br.ReadInt32(), new Microsoft.Xna.Framework.Vector2(br.ReadSingle(), br.ReadSingle()));
                    wl.node.Add(wn);
                }
                levels.Add(wl);
            }
            br.Close();
        }
    }
}
