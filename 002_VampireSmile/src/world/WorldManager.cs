/*
 * Keeps loaded world layouts by name, with the name of the current one, and draws a block of world
 * cells by drawing the map each cell refers to. Init must run first, because LoadWorld and
 * DrawWorld both use the dictionary it creates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using WorldEdit;
using IxdaRo.maps;

namespace IxdaRo.world {
	public class WorldManager {
		public static Dictionary<string, World> worldMap;

		public static string curWorld;

		public static void Init() {
			worldMap = new Dictionary<string, World>();
		}

		public static World GetWorld() {
			if (curWorld == null) {
				return null;
			}
			// The dictionary indexer throws if curWorld names a world that was never loaded.
			return worldMap[curWorld];
		}

		public static void LoadWorld(string name) {
			// Dictionary.Add throws if a world with this name is already loaded.
			worldMap.Add(name, new World());
			worldMap[name].path = "world/data/" + name + ".zwx";
			worldMap[name].Read();
		}

		public static void DrawWorld(SpriteBatch sprite, string name, int x, int y, int w, int h) {
			for (int i = y; i < y + h; i++) {
				for (int j = x; j < x + w; j++) {
					// A cell is drawn only when it has a non-empty path and is its own origin
					// cell, so each multi-cell entry is drawn once, from its origin.
					if (!(worldMap[name].GetPath(j, i) == "") && worldMap[name].GetOrigX(j, i) == j && worldMap[name].GetOrigY(j, i) == i) {
						if (Game1.gameMap.mapMap.ContainsKey(worldMap[name].GetPath(j, i))) {
							Map map = Game1.gameMap.mapMap[worldMap[name].GetPath(j, i)];
							// Each cell gets its own scroll: cell (2,1) gives (-1280,-640)+7500 =
							// (6220,6860).
							global::director.ScrollManager.scroll = new Vector2(j * 64 * -1, i * 64 * -1 * 1) * 10f + new Vector2(1f, 1f) * 7500f;
							global::director.ScrollManager.zoom = 1f;
							map.UpdateLayerZoom();
							map.Draw(sprite, 2, 4, false, Game1.gameMap, Game1.nullTex, Game1.vGradTex, Game1.hGradTex, Game1.mapsTex, 0.1f);
						} else {
							// A map not yet cached is requested here and skipped on this draw.
							Game1.gameMap.CacheMap(worldMap[name].GetPath(j, i));
						}
					}
				}
			}
		}
	}
}
