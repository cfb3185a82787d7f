/*
 * Holds up to 512 guitar nodes in a preallocated array, with nodeCount marking how many are live.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using IxdaRo.sprites;
using IxdaRo.storage;

namespace IxdaRo.solo
{
    public class NodeRow
    {
        public GuitarEdit.guitar.Node[] node;
        public int nodeCount;

        public NodeRow()
        {
            node = new GuitarEdit.guitar.Node[512];
            nodeCount = 0;
        }

        public void AddNode( int beats, GuitarEdit.guitar.Node.Event e )
        {
            // Once 512 nodes are held, further adds are ignored without error.
            if( nodeCount < node.Length )
            {
                node[nodeCount] = new GuitarEdit.guitar.Node( beats, e );
                nodeCount++;
            }
        }

        public void AddNode( System.IO.BinaryReader reader )
        {
            // When full, no Node is built, so nothing is consumed from the reader.
            if( nodeCount < node.Length )
            {
                node[nodeCount] = new GuitarEdit.guitar.Node( reader );
                nodeCount++;
            }
        }

        public void Reset()
        {
            // Only the count is cleared; old entries stay in the array until they are overwritten.
            nodeCount = 0;
        }
    }
}
