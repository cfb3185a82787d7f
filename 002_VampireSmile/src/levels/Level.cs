/*
 * Describes one playable level of one of four kinds: Welnovo campaign, solo dishwasher, co-op or
 * arcade. Each constructor overload fills only the fields its kind uses and sets levelType. The
 * remaining fields keep their defaults: zero phases, null strings and arrays, None for the enums,
 * and {1, 0} for arcadePlayer. levelType therefore tells which fields carry meaning.
 */
using Microsoft.Xna.Framework;

using IxdaRo.player;

namespace IxdaRo.levels
{
    public class Level
    {
        public enum LevelType
        {
            WelnovoLevel,
            DishLevel,
            CoopLevel,
            ArcadeLevel
        }

        public enum ArcadeSpecial
        {
            None = 0,
            Instakill,
            Vampire,
            Aerials,
            ColorKeys,
            PowerPlayer,
            Blitz,
            Slow,
            SplitAerials,
            HotPotato,
            CrackingSkull,
            NomNom,
            TurboBlitz
        }

        public enum ArcadeMagic
        {
            None = 0,
            Electric,
            Steel,
            Devouring,
            Holy
        }

        public enum GunMode
        {
            None = 0,
            SMG,
            Shotty,
        }

        public enum SpecialIntro
        {
            None = 0,
            Getup,
            SawGetup,
            SawCrazyGetup
        }

        /// <summary>
        /// name is a snapshot taken with ToString at construction, while nameStr keeps the builder
        /// itself. In three overloads that builder is the caller's own, so later edits to it show
        /// through nameStr but not through name.
        /// </summary>
        public string name;
        public System.Text.StringBuilder nameStr;
        public string world;
        public string map;
        /// <summary>
        /// Holds two description builders, filled only by the arcade constructor; other kinds leave
        /// this null.
        /// </summary>
        public System.Text.StringBuilder[] desc;

        public int welnovoPhase;
        public int dishPhase;
        public ArcadeSpecial arcadeSpecial;
        public LevelType levelType;

        public Vector2 startLoc;
        public string[] startFlags;

        public SpecialIntro intro;

        /// <summary>
        /// Indices 0 and 1 are the first and second arcade player slots. Only the arcade
        /// constructor replaces the {1, 0} default.
        /// </summary>
        public int[] arcadePlayer = { 1, 0, };
        /// <summary>
        /// The first index is the player slot (0 or 1) and the second is the weapon slot (0 or 1),
        /// matching the arcade constructor's arguments player1weap1 through player2weap2.
        /// </summary>
        public InvCatalog.InvItemName[,] arcadeWeapon = new InvCatalog.InvItemName[2, 2];

        public ArcadeMagic magic;
        public GunMode gunMode;

        public int track;

        // Arcade levels.
        public Level(System.Text.StringBuilder name, System.Text.StringBuilder desc,
            System.Text.StringBuilder desc2, string map, ArcadeSpecial arcadeMode,
            int player1, InvCatalog.InvItemName player1weap1, InvCatalog.InvItemName player1weap2,
            int player2, InvCatalog.InvItemName player2weap1, InvCatalog.InvItemName player2weap2,
            ArcadeMagic magic, GunMode gunMode, int track)
        {
            this.map = map;
            this.name = name.ToString();
            this.desc = new System.Text.StringBuilder[] { desc, desc2 };
            this.nameStr = name;
            this.arcadeSpecial = arcadeMode;

            this.levelType = LevelType.ArcadeLevel;

            this.arcadePlayer[0] = player1;
            this.arcadeWeapon[0, 0] = player1weap1;
            this.arcadeWeapon[0, 1] = player1weap2;

            this.arcadePlayer[1] = player2;
            this.arcadeWeapon[1, 0] = player2weap1;
            this.arcadeWeapon[1, 1] = player2weap2;

            this.gunMode = gunMode;

            this.magic = magic;
            this.track = track;

            // This runs after gunMode is stored, so in either demo mode every arcade level uses
            // Shotty whatever gunMode was passed. Placed before the assignment, it would be
            // overwritten.
            if (GameState.paxDemoMode || GameState.longDemoMode)
                this.gunMode = GunMode.Shotty;
        }

        // Welnovo campaign levels.
        public Level(System.Text.StringBuilder name, string world, string map, int phase,
            Vector2 startLoc, SpecialIntro intro, string[] startFlags = null)
        {
            this.name = name.ToString();
            this.nameStr = name;
            this.world = world;
            this.map = map;
            this.welnovoPhase = phase;
            this.startLoc = startLoc;
            this.intro = intro;
            // startFlags may be null here, because the parameter defaults to null when omitted.
            this.startFlags = startFlags;

            this.levelType = LevelType.WelnovoLevel;
        }

        // Solo dishwasher levels.
        public Level(System.Text.StringBuilder name, string world, string map, int phase,
            Vector2 startLoc, SpecialIntro intro, string[] startFlags, bool dishwasher)
        {
            // Callers reach this overload by passing the extra bool after startFlags; with seven
            // arguments the call resolves to the Welnovo overload instead. The phase goes to
            // dishPhase rather than welnovoPhase.
            this.name = name.ToString();
            this.nameStr = name;
            this.world = world;
            this.map = map;
            this.dishPhase = phase;
            this.startLoc = startLoc;
            this.intro = intro;
            this.startFlags = startFlags;

            this.levelType = LevelType.DishLevel;
        }

        // Co-op levels.
        public Level(string name, string world, string map, int yukiphase, int dishphase,
            Vector2 startLoc, SpecialIntro intro, string[] startFlags)
        {
            this.name = name;
            // A new builder is made from the plain string, so unlike the other overloads, nameStr
            // is not shared with the caller.
            this.nameStr = new System.Text.StringBuilder(name);
            this.world = world;
            this.map = map;
            // Co-op keeps both phases: yukiphase in welnovoPhase and dishphase in dishPhase.
            this.welnovoPhase = yukiphase;
            this.dishPhase = dishphase;
            this.startLoc = startLoc;
            this.intro = intro;
            this.startFlags = startFlags;

            this.levelType = LevelType.CoopLevel;
        }
    }
}
