/*
 * Holds a move's name and description text, both set by the constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.menu.levels.moveslist
{
    public class Move
    {
        public string name;
        public string desc;

        public Move(string name, string desc)
        {
            this.name = name;
            this.desc = desc;
        }
    }
}
