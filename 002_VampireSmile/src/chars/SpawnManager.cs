/*
 * Keeps a fixed table of monsters, each tying a script name to the CharDef body, CharMeta
 * behaviour and AI type it spawns with, and places monsters and familiars into slots of
 * Game1.character. Map scripts turn a name into a table index with StringToMonster. SpawnMonster
 * or SpawnLockedMonster then turn that index into a live character in the first free slot from
 * FIRST_MONSTER up. SpawnFamiliar fills the slot two above a player with a cat or a crow beside
 * that player. Only the host spawns monsters, while familiars are placed on whichever side calls.
 */
using System;

using Microsoft.Xna.Framework;

using IxdaRo.ai;
using IxdaRo.pet;

namespace IxdaRo.chars
{
    /// <summary>
    /// Brings monsters and familiars into the level.
    ///
    /// A monster is a number (map scripts name it by its behaviour's file name, StringToMonster)
    /// standing for a behaviour (CharMeta), the body it plays on (CharDef) and the AI type that drives it.
    /// Characters 0 and 1 are the players, 2 and 3 their familiars, 4 and up the monsters.
    /// </summary>
    public class SpawnManager
    {
        /// <summary>
        /// SpawnMonster never hands out slots below this index, which leaves the players and their
        /// familiars alone.
        /// </summary>
        public const int FIRST_MONSTER = 4;

        struct Monster
        {
            public string name;
            public int cDef;
            public int charMeta;
            public int ai;

            public Monster(string name, int cDef, int charMeta, int ai)
            {
                this.name = name;
                this.cDef = cDef;
                this.charMeta = charMeta;
                this.ai = ai;
            }
        }

        /// <summary>
        /// A monster's number is its position here, and the trailing comments count every fifth
        /// entry; the 62 entries make the valid numbers 0 to 61. Several monsters share a body with
        /// different behaviours, such as guard, swat and zom on CharDef 1. Five entries carry -1 as
        /// their AI type, which Init receives as it stands.
        /// </summary>
        static Monster[] monster = new Monster[]
        {
            new Monster("guard",        1,  1, AICatalog.SWAT),           //  0
            new Monster("swat",         1,  3, AICatalog.SWAT),
            new Monster("tank",         2,  4, AICatalog.KILL_CENTER),
            new Monster("blade",        4,  6, AICatalog.SWAT),
            new Monster("pod",          8, 13, AICatalog.POD),
            new Monster("ninja",        4, 14, AICatalog.SWAT),           //  5
            new Monster("zom",          1, 17, AICatalog.SWAT),
            new Monster("cretin",      10, 19, AICatalog.SWAT),
            new Monster("warden",      12, 20, AICatalog.SWAT),
            new Monster("lich",        11, 21, AICatalog.SWAT),
            new Monster("goreface",    13, 23, AICatalog.SWAT),           // 10
            new Monster("apple2",      20, 40, AICatalog.MURDERFLY),
            new Monster("podbot",       8, 41, AICatalog.POD),
            new Monster("slava",       14, 42, AICatalog.SWAT),
            new Monster("pumpkin",      1, 43, AICatalog.SWAT),
            new Monster("skeletank",   15, 44, AICatalog.KILL_CENTER),    // 15
            new Monster("banker",       1, 45, AICatalog.SWAT),
            new Monster("force",       16, 47, AICatalog.SWAT),
            new Monster("box",         17, 48, AICatalog.BOX),
            new Monster("murderfly",   18, 49, AICatalog.MURDERFLY),
            new Monster("warclone",     1, 50, AICatalog.SWAT),           // 20
            new Monster("pyro",         1, 51, AICatalog.SWAT),
            new Monster("general",      1, 52, AICatalog.SWAT),
            new Monster("goon",         1, 53, AICatalog.SWAT),
            new Monster("freak",       10, 54, AICatalog.SWAT),
            new Monster("hockey",      19, 55, AICatalog.SWAT),           // 25
            new Monster("corpse",       1, 66, -1),
            new Monster("mook",         1, 57, AICatalog.SWAT),
            new Monster("shark",       24, 58, AICatalog.SWAT),
            new Monster("dragonclaw",  20, 60, AICatalog.SWAT),
            new Monster("dragon",      20, 59, AICatalog.SWAT),           // 30
            new Monster("sackboy",     10, 61, AICatalog.SWAT),
            new Monster("invalid",     21, 62, AICatalog.SWAT),
            new Monster("shop",        22, 63, -1),
            new Monster("samurai",     23, 64, AICatalog.SWAT),
            new Monster("squid",       25, 65, AICatalog.SWAT),           // 35
            new Monster("ghost",        6, 56, AICatalog.SWAT),
            new Monster("judge",        1, 67, AICatalog.SWAT),
            new Monster("engineer",    26, 68, AICatalog.SWAT),
            new Monster("goonpuppet",  27, 69, AICatalog.PUPPET),
            new Monster("swatpuppet",  27, 70, AICatalog.PUPPET),         // 40
            new Monster("bigengie",    28, 71, AICatalog.SWAT),
            new Monster("horse",       29, 72, AICatalog.KILL_CENTER),
            new Monster("engie2",      26, 73, AICatalog.SWAT),
            new Monster("midengie",    30, 74, AICatalog.SWAT),
            new Monster("murderbug",   18, 75, AICatalog.MURDERFLY),      // 45
            new Monster("ghoul",        1, 77, AICatalog.SWAT),
            new Monster("swordsman",   31, 80, AICatalog.SWAT),
            new Monster("thug",         1, 81, AICatalog.SWAT),
            new Monster("hackbot",      8, 82, AICatalog.KILL_MYSELF),
            new Monster("chef",        32, 83, AICatalog.SWAT),           // 50
            new Monster("uslava",      14, 87, AICatalog.SWAT),
            new Monster("raven",       33, 88, AICatalog.SWAT),
            new Monster("transmara",   34, 89, AICatalog.SWAT),
            new Monster("hypno",       35, 90, AICatalog.SWAT),
            new Monster("yukinpc",      0, 91, -1),                       // 55
            new Monster("assassin",    36, 94, AICatalog.SWAT),
            new Monster("guitar",      17, 95, -1),
            new Monster("violin",      17, 96, -1),
            new Monster("predator",    20, 97, AICatalog.SWAT),
            new Monster("raptor",      20, 98, AICatalog.SWAT),           // 60
            new Monster("inmate",       7, 99, AICatalog.SWAT)
        };

        /// <summary>
        /// The monster a map script names, or -1 (which spawns nothing).
        /// </summary>
        public static int StringToMonster(string name)
        {
            // This is a linear search with exact, case-sensitive matching: guard gives 0 and
            // inmate gives 61, while Guard or an unknown name gives -1.
            for (int i = 0; i < monster.Length; i++)
            {
                if (monster[i].name == name)
                {
                    return i;
                }
            }
            return -1;
        }

        public int SpawnMonster(Vector2 loc, int monsterIdx)
        {
            return SpawnMonster(loc, monsterIdx, null);
        }

        /// <summary>
        /// Puts the monster at loc in the first free character and answers which, or -1 when no
        /// character is free. On a client nothing spawns: the host's monsters come through their net updates.
        /// </summary>
        public int SpawnMonster(Vector2 loc, int monsterIdx, string tag)
        {
            // An index outside 0 to 61, or a call on a client, gives -1 without touching any
            // character.
            if (monsterIdx < 0 || monsterIdx >= monster.Length || Game1.netSession.IsClient())
            {
                return -1;
            }

            // The scan starts at FIRST_MONSTER, so when every slot from 4 up is in use the monster
            // is not spawned and -1 comes back.
            for (int i = FIRST_MONSTER; i < Game1.character.Length; i++)
            {
                Character c = Game1.character[i];
                if (!c.exists)
                {
                    Monster m = monster[monsterIdx];
                    // The side comes from the behaviour, not the table: a CharMeta marked friendly
                    // joins the good guys, and any other joins the bad guys.
                    Character.Team team = Game1.charMeta[m.charMeta].isfriendly ? Character.Team.GoodGuys : Character.Team.BadGuys;
                    // The slot may have held an earlier character, so its AI job and target are
                    // set to idle and none before Init. Input index -1 gives the monster no
                    // controller.
                    c.ai.job = AI.JOB_IDLE;
                    c.ai.targ = -1;
                    c.Init(m.cDef, loc, m.charMeta, -1, team, m.ai, tag);
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// A monster that holds the camera until it dies.
        /// </summary>
        public int SpawnLockedMonster(Vector2 loc, int monsterIdx, string tag)
        {
            int i = SpawnMonster(loc, monsterIdx, tag);
            if (i > -1)
            {
                // locked is set only when the spawn succeeded; a failed spawn passes -1 straight
                // back.
                Game1.character[i].charUpdate.locked = true;
            }
            return i;
        }

        /// <summary>
        /// Puts player ID's familiar at the player's side: the cat where the pet player's pet is Paka,
        /// else the crow (PetPlayer.PetType).
        /// </summary>
        public void SpawnFamiliar(int ID)
        {
            // With no owner present, the familiar slot is left as it is.
            Character owner = Game1.character[ID];
            if (!owner.exists)
            {
                return;
            }

            // Player 0's familiar lives in character 2 and player 1's in character 3, and the pet
            // player consulted uses the same index.
            Character familiar = Game1.character[ID + 2];
            bool cat = Game1.petPlayerMgr.GetPlayer(ID + 2).PetType() == PetPlayer.PET_PAKA;

            familiar.ai.job = AI.JOB_IDLE;
            familiar.ai.targ = -1;
            familiar.ai.owner = ID;
            if (cat)
            {
                // Both kinds appear 100 units above the owner on the good guys' side with NEKO AI
                // and no input. Only the body and behaviour differ: CharDef 5 with CharMeta 7 for
                // the cat, and CharDef 9 with CharMeta 18 for the crow.
                familiar.Init(5, owner.charUpdate.loc + new Vector2(0f, -100f), 7, -1, Character.Team.GoodGuys, AICatalog.NEKO);
            }
            else
            {
                familiar.Init(9, owner.charUpdate.loc + new Vector2(0f, -100f), 18, -1, Character.Team.GoodGuys, AICatalog.NEKO);
            }
        }
    }
}
