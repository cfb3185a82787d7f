/*
 * Takes a snapshot of existing gibs and wall blood from the sprite manager and later writes it
 * back. Set copies each live entry into a list, and Restore refills the manager arrays from index
 * 0 in list order, so Set must run before Restore.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using IxdaRo;
using IxdaRo.maps;
using IxdaRo.sprites.gibs;
using IxdaRo.sprites.wallblood;

namespace IxdaRo.sprites.goreInstance
{
	public class GoreInstance
	{
		public struct GibInstance
		{
			public Vector2 loc;

			public int face;

			public int headTex;

			public int torsoTex;

			public int legsTex;

			public int weaponTex;

			public int charDef;

			public int landAnim;

			public int key;

			public float size;

			public int owner;
		}

		public struct WallBloodInstance
		{
			public Vector2 loc;

			public float r;

			public float size;

			public int idx;

			public int dripIdx;

			public float frame;

			public int dripTest;
		}

		public List<GibInstance> gibInstance;

		public List<WallBloodInstance> wallBloodInstance;

		public GoreInstance()
		{
			gibInstance = new List<GibInstance>();
			wallBloodInstance = new List<WallBloodInstance>();
		}

		internal void Set()
		{
			gibInstance.Clear();
			wallBloodInstance.Clear();
			for (int i = 0; i < Game1.spriteMan.gib.Length; i++)
			{
				Gib g = Game1.spriteMan.gib[i];
				if (!g.exists)
				{
					continue;
				}
				// Gibs of type 4 and 6 are left out of the snapshot.
				switch (g.gibType)
				{
				case 4:
					continue;
				case 6:
					continue;
				}
				gibInstance.Add(g.GetInstance());
			}
			for (int j = 0; j < Game1.spriteMan.wallBlood.Length; j++)
			{
				WallBlood wb = Game1.spriteMan.wallBlood[j];
				if (wb.exists)
				{
					wallBloodInstance.Add(wb.GetInstance());
				}
			}
		}

		/// <summary>
		/// Entries go back to slots 0 to Count - 1, not to their original slots. Slots past the
		/// saved count are left as they are.
		/// </summary>
		internal void Restore()
		{
			// The current map is passed to each gib as it is restored.
			Map currentMap = Game1.gameMap.CurMap();
			for (int i = 0; i < gibInstance.Count; i++)
			{
				Game1.spriteMan.gib[i].SetFromInstance(gibInstance[i], currentMap);
			}
			for (int j = 0; j < wallBloodInstance.Count; j++)
			{
				WallBloodInstance wbi = wallBloodInstance[j];
				// Each saved wall blood field is passed back to its slot.
				Game1.spriteMan.wallBlood[j].SetFromInstance(wbi.loc, wbi.r, wbi.size, wbi.idx, wbi.dripIdx, wbi.dripTest, wbi.frame);
			}
		}
	}
}
