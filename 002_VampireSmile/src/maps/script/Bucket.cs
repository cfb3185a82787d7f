using System.Collections.Generic;
using Microsoft.Xna.Framework;

using IxdaRo.chars;

namespace IxdaRo.maps.script
{
    /// <summary>
    /// A wave of monsters that a map script fills ("makebucket"/"fixbucket" size, then "addbucket"
    /// monster x y for each one) and that lets no more than size of them fight at once: whenever
    /// one of its monsters is down, the next one comes in at its place. A made bucket takes its
    /// monsters in random order, a fixed one in the order they were added. When the last one is
    /// down the wave is defeated ("bucketwait" waits for that).
    /// Only the host (or a game without network) spawns; clients get the monsters through the net.
    /// </summary>
    public class Bucket
    {
        /// <summary>
        /// One queued spawn: a world spot and a monster index.
        /// </summary>
        struct Item
        {
            public Vector2 loc;
            public int monster;

            public Item(Vector2 loc, int monster)
            {
                this.loc = loc;
                this.monster = monster;
            }
        }

        List<Item> items;
        List<int> spawned;
        int size;
        bool fixedOrder;
        bool active;

        public Bucket()
        {
            items = new List<Item>();
            spawned = new List<int>();
        }

        public void Init(int size, bool fixedOrder)
        {
            items.Clear();
            spawned.Clear();
            this.size = size;
            this.fixedOrder = fixedOrder;
            active = true;
        }

        public void AddItem(Vector2 loc, int monster)
        {
            items.Add(new Item(loc, monster));
        }

        int GetFighting()
        {
            int fighting = 0;
            // Walks backward so RemoveAt does not skip entries. Monsters that are gone or
            // effectively dead leave the list and stop counting.
            for (int i = spawned.Count - 1; i >= 0; i--)
            {
                Character c = Game1.character[spawned[i]];
                if (c.exists && !c.effectivelyDead)
                    fighting++;
                else
                    spawned.RemoveAt(i);
            }
            return fighting;
        }

        public void Update()
        {
            if (!active)
                return;
            if (Game1.netSession.IsClient())
                return;

            int fighting = GetFighting();
            // Fills up to size fighters per frame. With size 0 nothing spawns, and the wave stays
            // active while items are queued.
            while (fighting < size && items.Count > 0)
            {
                // Fixed buckets always take the oldest item; made buckets take a random one.
                int next = fixedOrder ? 0 : Rand.GetRandomInt(0, items.Count);
                Item item = items[next];

                int idx = Game1.spawnMgr.SpawnMonster(item.loc, item.monster);
                // A real monster that could not spawn stays queued. An item with monster -1 is
                // dropped without being counted.
                if (idx < 0 && item.monster > -1)
                    break; // no free character now: try again next frame

                items.RemoveAt(next);
                if (idx > -1)
                {
                    spawned.Add(idx);
                    fighting++;
                }
            }

            // Turning active off here makes DefeatWave fire only once per wave.
            if (items.Count == 0 && fighting == 0)
            {
                active = false;
                Game1.hud.DefeatWave();
            }
        }

        public bool IsDone()
        {
            return !active;
        }

        /// <summary>
        /// Ends the wave where it stands: nothing more comes in, and the monsters still about no longer
        /// count as a fight (the music calms down).
        /// </summary>
        public void KillBucket()
        {
            items.Clear();
            spawned.Clear();
            active = false;
            // Unlike BossKillBucket, this also sets bucketKillMode on the map.
            Game1.gameMap.bucketKillMode = true;
        }

        /// <summary>
        /// The boss of the wave is dead: the rest of the wave stays out (the caller removes the monsters left).
        /// </summary>
        public void BossKillBucket()
        {
            items.Clear();
            spawned.Clear();
            active = false;
        }

        public void Clear()
        {
            items.Clear();
            spawned.Clear();
            // Also zeroes size, so an Init is needed before the bucket spawns again.
            size = 0;
            active = false;
        }
    }
}
