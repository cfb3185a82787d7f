/*
 * Keeps one GoreInstance per map, keyed by Game1.gameMap.curMap. SetInstances creates the current
 * map's entry on first use and then calls Set on it. RestoreInstances calls Restore only when
 * arcade mode is off and an entry exists. Reset empties the whole dictionary.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace IxdaRo.sprites.goreInstance
{
    public class GoreInstanceMgr
    {
        private Dictionary<string, GoreInstance> goreInstance;
        public GoreInstanceMgr()
        {
            goreInstance = new Dictionary<string, GoreInstance>();
        }
        public void Reset()
        {
            goreInstance.Clear();
        }
        public void SetInstances()
        {
            string curMap = Game1.gameMap.curMap;
            if (!goreInstance.ContainsKey(curMap))
            {
                goreInstance.Add(curMap, new GoreInstance());
            }
            goreInstance[curMap].Set();
        }
        public void RestoreInstances()
        {
            if (Game1.arcade.arcadeMode != arcade.Arcade.ArcadeMode.Off)
            {
                return;
            }
            string curMap = Game1.gameMap.curMap;
            if (!goreInstance.ContainsKey(curMap))
            {
                return;
            }
            goreInstance[curMap].Restore();
        }
    }
}
