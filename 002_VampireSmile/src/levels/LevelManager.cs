/*
 * Defines every playable level, grouped into tracks keyed by the constants below, and moves the
 * game into and through them. NewLevel, or NextLevel which steps the index, records the track and
 * index, resets per-level state, loads the level's world and map and calls Init, which removes all
 * characters and rebuilds the players the level type needs. Continue re-enters the current level
 * without starting it fresh, so InitPlayer restores HP and MP saved by SetMapEnterVals. Saved
 * loadouts are clamped to each character's weapons and phase, and Update counts play time only
 * while no pause-like screen is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IxdaRo.director;
using IxdaRo.maps;
using IxdaRo.chars;
using IxdaRo.player;
using IxdaRo.physics;
using IxdaRo.arcade;
using IxdaRo.world;
using Microsoft.Xna.Framework;
using InvItemName = IxdaRo.player.InvCatalog.InvItemName;

namespace IxdaRo.levels
{
    /// <summary>
    /// Holds mutable state that the play methods depend on: currentTrack and currentLevel select
    /// the level being played, startHP and startMP carry values into Continue, and globalFlags live
    /// for one level.
    /// </summary>
    public class LevelManager
    {

        /// <summary>
        /// Keys into levels; currentTrack holds one of these values and NewLevel takes one as its
        /// track argument. A value with no list in levels makes the Dictionary lookup throw
        /// KeyNotFoundException.
        /// </summary>
        public const int WELNOVO_CAMPAIGN = 0;
        public const int DISH_CAMPAIGN = 1;
        public const int COOP_CAMPAIGN = 2;
        public const int ARCADE = 3;
        /// <summary>
        /// DISH_CHALLENGE has a single entry, and InitArcadePlayer always takes that entry's index
        /// 0 for the character meta on this track, whatever currentLevel is.
        /// </summary>
        public const int DISH_CHALLENGE = 4;
        /// <summary>
        /// On either practice track Init zeroes Game1.practice.nodeCount, and InitPlayer swaps in
        /// player 0's highest reached phase for the character being built.
        /// </summary>
        public const int WELNOVO_PRACTICE = 5;
        public const int DISH_PRACTICE = 6;

        /// <summary>
        /// Time spent in active play on the current level, summed from FMan.frameTime. NewLevel
        /// zeroes it; Continue does not, so time keeps counting across a continue within the same
        /// level.
        /// </summary>
        public float elapsedTime;
        /// <summary>
        /// Reset to false at the start of each level by NewLevel; Continue leaves it unchanged.
        /// </summary>
        public bool guitarEmpty;
        /// <summary>
        /// Track key to an ordered list of levels, filled entirely in the constructor. Position
        /// within each list is play order: NewLevel takes an index into it and NextLevel adds one
        /// to that index.
        /// </summary>
        public Dictionary<int, List<Level>> levels;

        /// <summary>
        /// Puts player ID's stored entry values back to the -1 marker, so a later Continue keeps
        /// the HP and MP that InitPlayer sets up. InitPlayer calls this whenever a level or a game
        /// starts new.
        /// </summary>
        public void ResetMapEnterVals(int ID)
        {
            this.startHP[ID] = -1.0f;
            this.startMP[ID] = -1;
        }

        /// <summary>
        /// Records the HP and MP player ID should have when the current level is re-entered through
        /// Continue. Example: SetMapEnterVals(1, 42.5f, 3) followed by Continue gives player 1 hp
        /// 42.5 and mp 3 after InitPlayer's setup; storing mp 0 restores nothing, because the
        /// restore needs a value above 0.
        /// </summary>
        public void SetMapEnterVals(int ID, float hp, int mp)
        {
            this.startHP[ID] = hp;
            this.startMP[ID] = mp;
        }

        /// <summary>
        /// Adds FMan.frameTime to elapsedTime once per call, but only when every pause-like
        /// condition is clear: the end-of-level screen, the arcade intro, the menu state, a playing
        /// scene, the open inventory and the open shop each stop the clock.
        /// </summary>
        public void Update()
        {
            // Once the end-of-level screen is up nothing is added, so the total freezes at the
            // moment the level ends.
            if (!Game1.hud.IsEndLevel())
            {
                if (Game1.hud.IsArcadeIn()) return;
                if (GameState.state == GameState.State.Menu) return;

                if (!Game1.sceneMgr.playing)
                {
                    if (!Game1.hud.invMgr.IsActive())
                    {
                        // The shop check sits inside the inventory check, so an open inventory
                        // alone also stops the clock; either screen being active skips the add.
                        if (Game1.hud.shopMgr.IsActive()) return;
                        this.elapsedTime += FMan.frameTime;
                    }
                }
            }
        }

        /// <summary>
        /// Fills levels once with every track. Entries read strings from Game1.locs and WelnovoText
        /// at construction time, so those must already exist when a LevelManager is created. Within
        /// each list, entry order is the order NextLevel plays them in.
        /// </summary>
        public LevelManager()
        {
            this.levels = new Dictionary<int, List<Level>>();
            // Welnovo track: opens in the prison with the Getup intro, then runs through the same
            // sequence of locations as the Dish track. The integer argument rises along the track
            // (0, 6, 7, 9 … 15) and the last four entries share 15.
            this.levels[WELNOVO_CAMPAIGN] = new List<Level>();
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.iffenhauseSpacePrison, "prison", "church1", 0, new Vector2(100, 300), Level.SpecialIntro.Getup));
            // The literal 0 passed in this position by most other entries converts implicitly to
            // the enum's zero value, so only the three entries that name a SpecialIntro get an
            // intro animation from InitPlayer.
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.lunarWastes, "main", "workshop", 6, new Vector2(300, 300), Level.SpecialIntro.SawGetup, new string[2] { "welnovo", "moon1" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.omodoCrash, "main", "moon11", 7, new Vector2(500, 300), 0, new string[2] { "welnovo", "bank1" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.omodosExecution, "main", "bank0", 9, new Vector2(800, 500), 0, new string[2] { "welnovo", "bank2" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.thePit, "main", "board2", 10, new Vector2(600, 300), 0, new string[2] { "welnovo", "crypt1" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.sunkenArmory, "main", "crypt2", 11, new Vector2(900, 300), 0, new string[2] { "welnovo", "cryptc" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.hellChambers, "main", "crypt8", 12, new Vector2(600, 300), 0, new string[2] { "welnovo", "crypt2" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.grimTower, "main", "dark1", 13, new Vector2(600, 300), 0, new string[2] { "welnovo", "crypt3" }));
            // This entry differs from the Dish and coop versions of the same location: it starts
            // from "dark14" at (300, 300) with SawCrazyGetup, where the others use "dark10" at
            // (600, 300). InitPlayer plays "screamup" and sets QuakeManager brightness for this
            // intro on a fresh level.
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.landcruiserStadium, "main", "dark14", 14, new Vector2(300, 300), Level.SpecialIntro.SawCrazyGetup, new string[2] { "welnovo", "tank1" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.forstadtLobby, "main", "tankin6", 15, new Vector2(1200, 300), 0, new string[2] { "welnovo", "lobby1" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.aquaMarina, "main", "freaky1", 15, new Vector2(1200, 300), 0, new string[2] { "welnovo", "lobby2" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.justiceSummit, "main", "aqua10", 15, new Vector2(600, 300), 0, new string[2] { "welnovo", "lobby3" }));
            this.levels[WELNOVO_CAMPAIGN].Add(new Level(Game1.locs.theStagnantNightmare, "dish", "dish1", 15, new Vector2(300, 300), 0, new string[2] { "welnovo", "dish1" }));

            // Dish track: the Welnovo sequence without the opening prison level, with a smaller
            // rising integer (1 … 10) and a trailing true that the Welnovo entries lack.
            this.levels[DISH_CAMPAIGN] = new List<Level>();
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.lunarWastes, "main", "workshop", 1, new Vector2(300, 300), 0, new string[2] { "dish", "moon1" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.omodoCrash, "main", "moon11", 2, new Vector2(500, 300), 0, new string[2] { "dish", "bank1" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.omodosExecution, "main", "bank0", 4, new Vector2(800, 500), 0, new string[2] { "dish", "bank2" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.thePit, "main", "board2", 5, new Vector2(600, 300), 0, new string[2] { "dish", "crypt1" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.sunkenArmory, "main", "crypt2", 6, new Vector2(900, 300), 0, new string[2] { "dish", "cryptc" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.hellChambers, "main", "crypt8", 7, new Vector2(600, 300), 0, new string[2] { "dish", "crypt2" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.grimTower, "main", "dark1", 8, new Vector2(600, 300), 0, new string[2] { "dish", "crypt3" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.landcruiserStadium, "main", "dark10", 9, new Vector2(600, 300), 0, new string[2] { "dish", "tank1" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.forstadtLobby, "main", "tankin6", 10, new Vector2(1200, 300), 0, new string[2] { "dish", "lobby1" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.aquaMarina, "main", "freaky1", 10, new Vector2(1200, 300), 0, new string[2] { "dish", "lobby2" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.justiceSummit, "main", "aqua10", 10, new Vector2(600, 300), 0, new string[2] { "dish", "lobby3" }, true));
            this.levels[DISH_CAMPAIGN].Add(new Level(Game1.locs.theStagnantNightmare, "dish", "dish1", 10, new Vector2(300, 300), 0, new string[2] { "dish", "dish1" }, true));

            // Coop track: Init sets up player 0 as Welnovo and player 1 as Dishwasher for these
            // entries.
            this.levels[COOP_CAMPAIGN] = new List<Level>();
            // Uses the overload with two integers: the first sequence matches the Welnovo track's
            // (6 … 15), the second the Dish track's (1 … 10). Text comes from WelnovoText instead
            // of Game1.locs.
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.lunarWastes, "main", "workshop", 6, 1, new Vector2(300, 300), 0, new string[2] { "coop", "moon1" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.omodoCrash, "main", "moon11", 7, 2, new Vector2(500, 300), 0, new string[2] { "coop", "bank1" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.omodosExecution, "main", "bank0", 9, 4, new Vector2(800, 500), 0, new string[2] { "coop", "bank2" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.thePit, "main", "board2", 10, 5, new Vector2(600, 300), 0, new string[2] { "coop", "crypt1" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.sunkenArmory, "main", "crypt2", 11, 6, new Vector2(900, 300), 0, new string[2] { "coop", "cryptc" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.hellChambers, "main", "crypt8", 12, 7, new Vector2(600, 300), 0, new string[2] { "coop", "crypt2" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.grimTower, "main", "dark1", 13, 8, new Vector2(600, 300), 0, new string[2] { "coop", "crypt3" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.landcruiserStadium, "main", "dark10", 14, 9, new Vector2(600, 300), 0, new string[2] { "coop", "tank1" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.forstadtLobby, "main", "tankin6", 15, 10, new Vector2(1200, 300), 0, new string[2] { "coop", "lobby1" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.aquaMarina, "main", "freaky1", 15, 10, new Vector2(1200, 300), 0, new string[2] { "coop", "lobby2" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.justiceSummit, "main", "aqua10", 15, 10, new Vector2(600, 300), 0, new string[2] { "coop", "lobby3" }));
            this.levels[COOP_CAMPAIGN].Add(new Level(WelnovoText.theStagnantNightmare, "dish", "dish1", 15, 10, new Vector2(300, 300), 0, new string[2] { "coop", "dish1" }));

            // Arcade track: InitArcadePlayer reads each entry's per-player values through
            // arcadePlayer[ID] and arcadeWeapon[ID, 0] and [ID, 1].
            this.levels[ARCADE] = new List<Level>();

            // Each arcade entry takes its title and two descriptions from the same index k of
            // arcadeTitle, arcadeDesc1 and arcadeDesc2, so list position k must stay aligned with
            // those tables. The remaining arguments are a special rule, two groups of an integer
            // from 0 to 4 with two items, a magic kind, a gun mode and a final integer.
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[0], Game1.locs.arcadeDesc1[0], Game1.locs.arcadeDesc2[0], "arcade1", Level.ArcadeSpecial.None, 1, InvItemName.ShiftBlade, InvItemName.MeatCleavers, 0, InvItemName.Conviction, InvItemName.CloudSword, Level.ArcadeMagic.None, Level.GunMode.None, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[1], Game1.locs.arcadeDesc1[1], Game1.locs.arcadeDesc2[1], "arcade2", Level.ArcadeSpecial.None, 0, InvItemName.Conviction, InvItemName.CloudSword, 2, InvItemName.MeatCleavers, InvItemName.ViolenceHammer, Level.ArcadeMagic.None, Level.GunMode.SMG, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[2], Game1.locs.arcadeDesc1[2], Game1.locs.arcadeDesc2[2], "arcade3", Level.ArcadeSpecial.None, 2, InvItemName.MeatCleavers, InvItemName.TheGuillotine, 3, InvItemName.MeatCleavers, InvItemName.TheGuillotine, Level.ArcadeMagic.None, Level.GunMode.SMG, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[3], Game1.locs.arcadeDesc1[3], Game1.locs.arcadeDesc2[3], "arcade4", Level.ArcadeSpecial.None, 1, InvItemName.MeatCleavers, InvItemName.ViolenceHammer, 0, InvItemName.Conviction, InvItemName.CloudSword, Level.ArcadeMagic.None, Level.GunMode.SMG, 3));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[4], Game1.locs.arcadeDesc1[4], Game1.locs.arcadeDesc2[4], "arcade5", Level.ArcadeSpecial.Blitz, 2, InvItemName.ShiftBlade, InvItemName.MeatCleavers, 3, InvItemName.TheGuillotine, InvItemName.ViolenceHammer, Level.ArcadeMagic.None, Level.GunMode.SMG, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[5], Game1.locs.arcadeDesc1[5], Game1.locs.arcadeDesc2[5], "arcade6", Level.ArcadeSpecial.Instakill, 4, InvItemName.Kamakazi, InvItemName.None, 3, InvItemName.MeatCleavers, InvItemName.None, Level.ArcadeMagic.None, Level.GunMode.SMG, 8));
            // List position, not the map name, is what currentLevel indexes: position 6 loads
            // "arcade36", and names jump around from here on, so reorder entries and the loc
            // tables together.
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[6], Game1.locs.arcadeDesc1[6], Game1.locs.arcadeDesc2[6], "arcade36", Level.ArcadeSpecial.HotPotato, 0, InvItemName.Conviction, InvItemName.Painkiller, 1, InvItemName.ShiftBlade, InvItemName.MeatCleavers, Level.ArcadeMagic.Electric, Level.GunMode.SMG, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[7], Game1.locs.arcadeDesc1[7], Game1.locs.arcadeDesc2[7], "arcade7", Level.ArcadeSpecial.Vampire, 3, InvItemName.MeatCleavers, InvItemName.TheGuillotine, 4, InvItemName.Conviction, InvItemName.Kamakazi, Level.ArcadeMagic.None, Level.GunMode.SMG, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[8], Game1.locs.arcadeDesc1[8], Game1.locs.arcadeDesc2[8], "arcade8", Level.ArcadeSpecial.Aerials, 2, InvItemName.ShiftBlade, InvItemName.TheGuillotine, 3, InvItemName.ShiftBlade, InvItemName.ViolenceHammer, Level.ArcadeMagic.None, Level.GunMode.SMG, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[9], Game1.locs.arcadeDesc1[9], Game1.locs.arcadeDesc2[9], "arcade9", Level.ArcadeSpecial.Slow, 0, InvItemName.Conviction, InvItemName.Kamakazi, 4, InvItemName.Kamakazi, InvItemName.CloudSword, Level.ArcadeMagic.None, Level.GunMode.SMG, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[10], Game1.locs.arcadeDesc1[10], Game1.locs.arcadeDesc2[10], "arcade10", Level.ArcadeSpecial.None, 1, InvItemName.ViolenceHammer, InvItemName.MeatCleavers, 4, InvItemName.Kamakazi, InvItemName.CloudSword, Level.ArcadeMagic.Steel, Level.GunMode.SMG, 8));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[11], Game1.locs.arcadeDesc1[11], Game1.locs.arcadeDesc2[11], "arcade11", Level.ArcadeSpecial.HotPotato, 2, InvItemName.ShiftBlade, InvItemName.TheGuillotine, 0, InvItemName.Conviction, InvItemName.CloudSword, Level.ArcadeMagic.Holy, Level.GunMode.SMG, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[12], Game1.locs.arcadeDesc1[12], Game1.locs.arcadeDesc2[12], "arcade12", Level.ArcadeSpecial.Vampire, 2, InvItemName.ShiftBlade, InvItemName.MeatCleavers, 3, InvItemName.ViolenceHammer, InvItemName.TheGuillotine, Level.ArcadeMagic.Electric, Level.GunMode.SMG, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[13], Game1.locs.arcadeDesc1[13], Game1.locs.arcadeDesc2[13], "arcade13", Level.ArcadeSpecial.Blitz, 0, InvItemName.Conviction, InvItemName.Painkiller, 3, InvItemName.MeatCleavers, InvItemName.ViolenceHammer, Level.ArcadeMagic.Devouring, Level.GunMode.SMG, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[14], Game1.locs.arcadeDesc1[14], Game1.locs.arcadeDesc2[14], "arcade14", Level.ArcadeSpecial.None, 2, InvItemName.ShiftBlade, InvItemName.MeatCleavers, 4, InvItemName.Conviction, InvItemName.Painkiller, Level.ArcadeMagic.Holy, Level.GunMode.SMG, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[15], Game1.locs.arcadeDesc1[15], Game1.locs.arcadeDesc2[15], "arcade37", Level.ArcadeSpecial.Blitz, 1, InvItemName.ShiftBlade, InvItemName.ViolenceHammer, 0, InvItemName.Kamakazi, InvItemName.CloudSword, Level.ArcadeMagic.Steel, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[16], Game1.locs.arcadeDesc1[16], Game1.locs.arcadeDesc2[16], "arcade38", Level.ArcadeSpecial.Vampire, 2, InvItemName.ViolenceHammer, InvItemName.MeatCleavers, 4, InvItemName.Kamakazi, InvItemName.Painkiller, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 8));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[17], Game1.locs.arcadeDesc1[17], Game1.locs.arcadeDesc2[17], "arcade42", Level.ArcadeSpecial.Aerials, 2, InvItemName.ShiftBlade, InvItemName.TheGuillotine, 3, InvItemName.ShiftBlade, InvItemName.MeatCleavers, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[18], Game1.locs.arcadeDesc1[18], Game1.locs.arcadeDesc2[18], "arcade16", Level.ArcadeSpecial.Blitz, 2, InvItemName.TheGuillotine, InvItemName.MeatCleavers, 3, InvItemName.ShiftBlade, InvItemName.ViolenceHammer, Level.ArcadeMagic.Steel, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[19], Game1.locs.arcadeDesc1[19], Game1.locs.arcadeDesc2[19], "arcade17", Level.ArcadeSpecial.NomNom, 0, InvItemName.Conviction, InvItemName.None, 4, InvItemName.Kamakazi, InvItemName.None, Level.ArcadeMagic.Holy, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[20], Game1.locs.arcadeDesc1[20], Game1.locs.arcadeDesc2[20], "arcade18", Level.ArcadeSpecial.Slow, 2, InvItemName.ShiftBlade, InvItemName.TheGuillotine, 4, InvItemName.Kamakazi, InvItemName.Painkiller, Level.ArcadeMagic.Steel, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[21], Game1.locs.arcadeDesc1[21], Game1.locs.arcadeDesc2[21], "arcade19", Level.ArcadeSpecial.Instakill, 0, InvItemName.Conviction, InvItemName.None, 1, InvItemName.TheGuillotine, InvItemName.None, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[22], Game1.locs.arcadeDesc1[22], Game1.locs.arcadeDesc2[22], "arcade20", Level.ArcadeSpecial.Vampire, 4, InvItemName.Conviction, InvItemName.CloudSword, 3, InvItemName.ShiftBlade, InvItemName.ViolenceHammer, Level.ArcadeMagic.Electric, Level.GunMode.Shotty, 3));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[23], Game1.locs.arcadeDesc1[23], Game1.locs.arcadeDesc2[23], "arcade21", Level.ArcadeSpecial.TurboBlitz, 2, InvItemName.ViolenceHammer, InvItemName.None, 3, InvItemName.TheGuillotine, InvItemName.None, Level.ArcadeMagic.None, Level.GunMode.Shotty, 8));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[24], Game1.locs.arcadeDesc1[24], Game1.locs.arcadeDesc2[24], "arcade22", Level.ArcadeSpecial.CrackingSkull, 1, InvItemName.ShiftBlade, InvItemName.MeatCleavers, 2, InvItemName.TheGuillotine, InvItemName.ViolenceHammer, Level.ArcadeMagic.Holy, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[25], Game1.locs.arcadeDesc1[25], Game1.locs.arcadeDesc2[25], "arcade23", Level.ArcadeSpecial.Blitz, 0, InvItemName.Conviction, InvItemName.CloudSword, 2, InvItemName.ShiftBlade, InvItemName.TheGuillotine, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[26], Game1.locs.arcadeDesc1[26], Game1.locs.arcadeDesc2[26], "arcade24", Level.ArcadeSpecial.Slow, 1, InvItemName.ShiftBlade, InvItemName.TheGuillotine, 4, InvItemName.Kamakazi, InvItemName.CloudSword, Level.ArcadeMagic.Electric, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[27], Game1.locs.arcadeDesc1[27], Game1.locs.arcadeDesc2[27], "arcade25", Level.ArcadeSpecial.Vampire, 0, InvItemName.Conviction, InvItemName.CloudSword, 2, InvItemName.ShiftBlade, InvItemName.TheGuillotine, Level.ArcadeMagic.Steel, Level.GunMode.Shotty, 3));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[28], Game1.locs.arcadeDesc1[28], Game1.locs.arcadeDesc2[28], "arcade39", Level.ArcadeSpecial.Blitz, 3, InvItemName.MeatCleavers, InvItemName.TheGuillotine, 2, InvItemName.ShiftBlade, InvItemName.ViolenceHammer, Level.ArcadeMagic.Electric, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[29], Game1.locs.arcadeDesc1[29], Game1.locs.arcadeDesc2[29], "arcade26", Level.ArcadeSpecial.HotPotato, 4, InvItemName.Kamakazi, InvItemName.Painkiller, 3, InvItemName.ShiftBlade, InvItemName.Dekkentozter, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[30], Game1.locs.arcadeDesc1[30], Game1.locs.arcadeDesc2[30], "arcade27", Level.ArcadeSpecial.Instakill, 1, InvItemName.ShiftBlade, InvItemName.None, 0, InvItemName.Conviction, InvItemName.None, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 8));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[31], Game1.locs.arcadeDesc1[31], Game1.locs.arcadeDesc2[31], "arcade28", Level.ArcadeSpecial.None, 2, InvItemName.MeatCleavers, InvItemName.TheGuillotine, 3, InvItemName.MeatCleavers, InvItemName.TheGuillotine, Level.ArcadeMagic.Steel, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[32], Game1.locs.arcadeDesc1[32], Game1.locs.arcadeDesc2[32], "arcade29", Level.ArcadeSpecial.Blitz, 0, InvItemName.Conviction, InvItemName.Painkiller, 4, InvItemName.Kamakazi, InvItemName.CloudSword, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 8));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[33], Game1.locs.arcadeDesc1[33], Game1.locs.arcadeDesc2[33], "arcade30", Level.ArcadeSpecial.Aerials, 1, InvItemName.ShiftBlade, InvItemName.None, 0, InvItemName.Conviction, InvItemName.None, Level.ArcadeMagic.Steel, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[34], Game1.locs.arcadeDesc1[34], Game1.locs.arcadeDesc2[34], "arcade43", Level.ArcadeSpecial.Blitz, 4, InvItemName.Conviction, InvItemName.CloudSword, 2, InvItemName.MeatCleavers, InvItemName.Dekkentozter, Level.ArcadeMagic.Electric, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[35], Game1.locs.arcadeDesc1[35], Game1.locs.arcadeDesc2[35], "arcade15", Level.ArcadeSpecial.HotPotato, 3, InvItemName.TheGuillotine, InvItemName.MeatCleavers, 0, InvItemName.Conviction, InvItemName.CloudSword, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 3));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[36], Game1.locs.arcadeDesc1[36], Game1.locs.arcadeDesc2[36], "arcade31", Level.ArcadeSpecial.Vampire, 2, InvItemName.ShiftBlade, InvItemName.MeatCleavers, 3, InvItemName.ShiftBlade, InvItemName.TheGuillotine, Level.ArcadeMagic.Electric, Level.GunMode.Shotty, 8));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[37], Game1.locs.arcadeDesc1[37], Game1.locs.arcadeDesc2[37], "arcade32", Level.ArcadeSpecial.Blitz, 1, InvItemName.ShiftBlade, InvItemName.ViolenceHammer, 4, InvItemName.Conviction, InvItemName.CloudSword, Level.ArcadeMagic.Holy, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[38], Game1.locs.arcadeDesc1[38], Game1.locs.arcadeDesc2[38], "arcade44", Level.ArcadeSpecial.Instakill, 1, InvItemName.TheGuillotine, InvItemName.None, 3, InvItemName.TheGuillotine, InvItemName.None, Level.ArcadeMagic.Holy, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[39], Game1.locs.arcadeDesc1[39], Game1.locs.arcadeDesc2[39], "arcade33", Level.ArcadeSpecial.None, 2, InvItemName.Dekkentozter, InvItemName.None, 3, InvItemName.Dekkentozter, InvItemName.None, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 5));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[40], Game1.locs.arcadeDesc1[40], Game1.locs.arcadeDesc2[40], "arcade45", Level.ArcadeSpecial.Blitz, 0, InvItemName.Kamakazi, InvItemName.Painkiller, 2, InvItemName.ShiftBlade, InvItemName.ViolenceHammer, Level.ArcadeMagic.Steel, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[41], Game1.locs.arcadeDesc1[41], Game1.locs.arcadeDesc2[41], "arcade34", Level.ArcadeSpecial.HotPotato, 0, InvItemName.Conviction, InvItemName.Painkiller, 1, InvItemName.ShiftBlade, InvItemName.MeatCleavers, Level.ArcadeMagic.Electric, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[42], Game1.locs.arcadeDesc1[42], Game1.locs.arcadeDesc2[42], "arcade35", Level.ArcadeSpecial.Instakill, 2, InvItemName.MeatCleavers, InvItemName.None, 3, InvItemName.MeatCleavers, InvItemName.None, Level.ArcadeMagic.Holy, Level.GunMode.Shotty, 1));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[43], Game1.locs.arcadeDesc1[43], Game1.locs.arcadeDesc2[43], "arcade46", Level.ArcadeSpecial.None, 2, InvItemName.ShiftBlade, InvItemName.MeatCleavers, 3, InvItemName.ShiftBlade, InvItemName.ViolenceHammer, Level.ArcadeMagic.Electric, Level.GunMode.Shotty, 8));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[44], Game1.locs.arcadeDesc1[44], Game1.locs.arcadeDesc2[44], "arcade40", Level.ArcadeSpecial.None, 0, InvItemName.Conviction, InvItemName.Painkiller, 1, InvItemName.ShiftBlade, InvItemName.MeatCleavers, Level.ArcadeMagic.Electric, Level.GunMode.Shotty, 3));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[45], Game1.locs.arcadeDesc1[45], Game1.locs.arcadeDesc2[45], "arcade47", Level.ArcadeSpecial.Vampire, 2, InvItemName.ShiftBlade, InvItemName.TheGuillotine, 3, InvItemName.TheGuillotine, InvItemName.ViolenceHammer, Level.ArcadeMagic.Holy, Level.GunMode.Shotty, 8));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[46], Game1.locs.arcadeDesc1[46], Game1.locs.arcadeDesc2[46], "arcade41", Level.ArcadeSpecial.HotPotato, 1, InvItemName.ShiftBlade, InvItemName.TheGuillotine, 0, InvItemName.Conviction, InvItemName.CloudSword, Level.ArcadeMagic.Holy, Level.GunMode.Shotty, 7));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[47], Game1.locs.arcadeDesc1[47], Game1.locs.arcadeDesc2[47], "arcade48", Level.ArcadeSpecial.None, 0, InvItemName.Kamakazi, InvItemName.Painkiller, 4, InvItemName.Conviction, InvItemName.CloudSword, Level.ArcadeMagic.Devouring, Level.GunMode.Shotty, 8));
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[48], Game1.locs.arcadeDesc1[48], Game1.locs.arcadeDesc2[48], "arcade49", Level.ArcadeSpecial.None, 4, InvItemName.Conviction, InvItemName.CloudSword, 3, InvItemName.ShiftBlade, InvItemName.ViolenceHammer, Level.ArcadeMagic.Electric, Level.GunMode.Shotty, 3));
            // Position 49 is the last arcade entry; if any of the three loc tables has fewer than
            // 50 entries, construction throws at this index or earlier.
            this.levels[ARCADE].Add(new Level(Game1.locs.arcadeTitle[49], Game1.locs.arcadeDesc1[49], Game1.locs.arcadeDesc2[49], "arcade50", Level.ArcadeSpecial.None, 1, InvItemName.ShiftBlade, InvItemName.MeatCleavers, 0, InvItemName.Conviction, InvItemName.CloudSword, Level.ArcadeMagic.Holy, Level.GunMode.Shotty, 11));

            this.levels[DISH_CHALLENGE] = new List<Level>();
            // Built with the arcade overload and an empty third description; InitArcadePlayer
            // reads its per-player choices and weapons the same way as for ARCADE entries.
            this.levels[DISH_CHALLENGE].Add(new Level(Game1.locs.dishChallenge, Game1.locs.dishChallengeDesc, new StringBuilder(""), "dishchallenge", Level.ArcadeSpecial.None, 1, InvItemName.ShiftBlade, InvItemName.MeatCleavers, 0, InvItemName.Conviction, InvItemName.CloudSword, Level.ArcadeMagic.Holy, Level.GunMode.Shotty, 7));

            this.levels[DISH_PRACTICE] = new List<Level>();
            // Dish practice passes null in place of the two-string array, which NewLevel's
            // startFlags null check skips; the trailing true matches the Dish campaign entries.
            this.levels[DISH_PRACTICE].Add(new Level(Game1.locs.practiceRoom, "main", "practice", 0, new Vector2(300, 300), 0, null, true));


            this.levels[WELNOVO_PRACTICE] = new List<Level>();
            // Welnovo practice entry, built with the shortest overload; InitPlayer treats this
            // track specially when choosing Character.Init arguments and the render machine.
            this.levels[WELNOVO_PRACTICE].Add(new Level(Game1.locs.practiceRoom, "main", "practice", 4, new Vector2(300, 300), 0));

        }

        /// <summary>
        /// Per-player HP and MP captured for re-entry, indexed by player ID. There are only two
        /// slots, so only IDs 0 and 1 may reach ResetMapEnterVals, SetMapEnterVals and the restore
        /// in InitPlayer. -1 marks nothing stored; InitPlayer restores only values greater than 0.
        /// </summary>
        float[] startHP = new float[] { -1.0f, -1.0f };
        int[] startMP = new int[] { -1, -1 };

        /// <summary>
        /// Re-enters the current level without treating it as new: the map may be swapped, out of
        /// the asylum theme or to the entry point held by transMgr, then reset, and Init runs with
        /// newLevel and newGame false. Characters are then placed at transMgr's entry position, or
        /// arcade players respawned. globalFlags, elapsedTime and guitarEmpty are left as they
        /// were.
        /// </summary>
        public void Continue()
        {
            string autoMap;
            // If the current map uses the Asylum theme, its script manager supplies a replacement
            // map name and that map is loaded before anything else.
            if (Game1.gameMap.theme.theme == Themes.ThemeType.Asylum)
            {
                autoMap = Game1.gameMap.CurMap().scriptMgr.AutoDesylum();
                Game1.gameMap.SetMap(autoMap);
            }

            // usedAutoMap is set only by the transMgr branch below, not by the asylum swap above;
            // it later decides whether the map script runs once and whether the gown setup can
            // apply.
            bool usedAutoMap = false;
            // A pending entry map from the transition manager replaces both the current map and
            // any asylum replacement, and also switches the world to transMgr.enterWorld before
            // the map is set.
            if (Game1.transMgr.enterMap != null)
            {
                WorldManager.curWorld = Game1.transMgr.enterWorld;
                Game1.gameMap.SetMap(Game1.transMgr.enterMap);
                usedAutoMap = true;
            }

            // Read runs before Reset whenever the script manager flags resetNecessary; otherwise
            // only Reset runs.
            if (Game1.gameMap.CurMap().scriptMgr.resetNecessary)
                Game1.gameMap.CurMap().Read();

            Game1.gameMap.CurMap().Reset();
            MainPlayer.uberDyingFrame = 0;

            // Init removes every character and rebuilds the players, so all positioning below must
            // come after it; with both flags false, InitPlayer restores HP and MP stored by
            // SetMapEnterVals.
            Init(this.levels[currentTrack][currentLevel], false, false); // Dont start new level, or new game

            // In arcade mode each of Game1.arcade.players is rebuilt by InitArcadePlayer at its
            // centre-of-map spawn point and the arcade is reinitialised; transMgr's entry position
            // is not used.
            if (Game1.arcade.arcadeMode == Arcade.ArcadeMode.Arcade)
            {
                for (int i = 0; i < Game1.arcade.players; i++)
                {
                    InitArcadePlayer(i);   
                }
                Game1.arcade.Init();
            }
            else
            {
                // Outside arcade mode, every character slot 0 to 3 marked exists is moved to the
                // transition entry point with its facing and state, so all players enter together.
                for (int i = 0; i < 4; i++)
                {
                    if (Game1.character[i].exists)
                    {
                        Game1.character[i].charUpdate.loc = Game1.transMgr.enterVec;
                        Game1.character[i].charUpdate.face = Game1.transMgr.enterFace;
                        Game1.character[i].charUpdate.state = Game1.transMgr.enterState;
                        // Animation follows the entry state: Grounded gets the character's idle
                        // animation, any other state its flying animation.
                        if (Game1.character[i].charUpdate.state == CharUpdate.State.Grounded)
                            Game1.character[i].charAnim.SetAnim(Game1.character[i].GetMeta().idle_anim, Game1.character[i].charUpdate);
                        else
                            Game1.character[i].charAnim.SetAnim(Game1.character[i].GetMeta().fly_anim, Game1.character[i].charUpdate);
                    }
                }
            }

            // The map script runs once right away when entry came through transMgr, after the
            // characters are placed and before the gown check.
            if (usedAutoMap)
            {
                Game1.gameMap.CurMap().scriptMgr.Update();

                // An asylum-themed entry map dresses player 0 in a gown chosen by welnovoPhase:
                // below 6 Gown_Walk, 6 to 12 Gown_Arm, 13 or more Gown_Hobble. Example: phase 9
                // passes the first test and fails the second, giving Gown_Arm.
                if (Game1.gameMap.theme.theme == Themes.ThemeType.Asylum)
                {
                    Character player = Game1.character[0];
                    
                    // charMeta is written to both the character and its animator so they stay in
                    // step; each later assignment overwrites the earlier one, which is why the
                    // higher threshold is tested last.
                    player.charMeta = player.charAnim.charMeta = CharMeta.Gown_Walk;
                    if (Game1.player.welnovoPhase >= 6)
                        player.charMeta = player.charAnim.charMeta = CharMeta.Gown_Arm;
                    if (Game1.player.welnovoPhase >= 13)
                        player.charMeta = player.charAnim.charMeta = CharMeta.Gown_Hobble;

                    // The def is set to 6 on both the character and its animator before SetAnim
                    // picks the idle animation from GetMeta.
                    player.cDef = player.charAnim.charDef = 6;
                    player.charAnim.SetAnim(player.GetMeta().idle_anim, player.charUpdate);
                    
                }
            }
            // Ends in Playing with levelInFrame at 2.0, the same values Init and NewLevel leave.
            GameState.state = GameState.State.Playing;
            Game1.transMgr.levelInFrame = 2.0f;
        }

        /// <summary>
        /// Sets up arcade player ID: clears its score counters, takes the character choice and two
        /// weapons from the current track's entry, picks a meta matching the first weapon, finds a
        /// spawn point near the map's horizontal centre and initialises the character there. The
        /// meta comes from the ARCADE entry at currentLevel, or DISH_CHALLENGE's only entry on that
        /// track, while the loadout weapons come from the current track's entry; on the ARCADE
        /// track both are the same entry.
        /// </summary>
        void InitArcadePlayer(int ID)
        {
            Level curArcade = this.levels[currentTrack][currentLevel];
            Level curLevel;
            int charMeta = 0;
            int charDef;

            // Score, kills, combos and their timers start at zero for every arcade start,
            // including a Continue.
            Game1.gamePlayerMgr.gamePlayer[ID].score = 0;
            Game1.gamePlayerMgr.gamePlayer[ID].totalKills = 0;
            Game1.gamePlayerMgr.gamePlayer[ID].maxCombos = 0;
            Game1.gamePlayerMgr.gamePlayer[ID].comboFrame = 0;
            Game1.gamePlayerMgr.gamePlayer[ID].comboCashFrame = 0;
            Game1.gamePlayerMgr.gamePlayer[ID].scoreFrame = 0;

            // The character choice is copied into Game1.arcade.player[ID] and drives the meta
            // switch below: 1 picks Dish metas, 2 Loic, 3 Hargreaves, 4 Mara, and any other value
            // Welnovo.
            Game1.arcade.player[ID] = curArcade.arcadePlayer[ID];
            // The ARCADE lookup runs before the challenge check, so currentLevel must also be a
            // valid ARCADE index when on the challenge track.
            curLevel = this.levels[ARCADE][currentLevel];
            if (currentTrack == DISH_CHALLENGE)
            {
                curLevel = this.levels[DISH_CHALLENGE][0];
            }
            // Within each character the first weapon picks the variant; a weapon not listed for
            // that character keeps the base meta set before the inner switch. Example: choice 4
            // with ShiftBlade matches no Mara case and stays Mara_Katana.
            switch (Game1.arcade.player[ID])
            {
                case 1:
                    charMeta = CharMeta.Dish;
                    switch (curLevel.arcadeWeapon[ID, 0])
                    {
                        case InvItemName.ShiftBlade:
                            charMeta = CharMeta.Dish;
                            break;
                        case InvItemName.MeatCleavers:
                            charMeta = CharMeta.Dish_Cleaver;
                            break;
                        case InvItemName.ViolenceHammer:
                            charMeta = CharMeta.Dish_Hammer;
                            break;
                        case InvItemName.TheGuillotine:
                            charMeta = CharMeta.Dish_Scissor;
                            break;
                        case InvItemName.Dekkentozter:
                            charMeta = CharMeta.Dish_Toaster;
                            break;
                    }
                    break;
                case 2:
                    charMeta = CharMeta.Loic_Katana;
                    switch (curLevel.arcadeWeapon[ID, 0])
                    {
                        case InvItemName.ShiftBlade:
                            charMeta = CharMeta.Loic_Katana;
                            break;
                        case InvItemName.MeatCleavers:
                            charMeta = CharMeta.Loic_Cleaver;
                            break;
                        case InvItemName.ViolenceHammer:
                            charMeta = CharMeta.Loic_Hammer;
                            break;
                        case InvItemName.TheGuillotine:
                            charMeta = CharMeta.Loic_Scissors;
                            break;
                        case InvItemName.Dekkentozter:
                            charMeta = CharMeta.Loic_Toaster;
                            break;
                    }
                    break;
                case 3:
                    charMeta = CharMeta.Hargreaves_Katana;
                    switch(curLevel.arcadeWeapon[ID, 0])
                    {
                        case InvItemName.ShiftBlade:
                            charMeta = CharMeta.Hargreaves_Katana;
                            break;
                        case InvItemName.MeatCleavers:
                            charMeta = CharMeta.Hargreaves_Cleaver;
                            break;
                        case InvItemName.ViolenceHammer:
                            charMeta = CharMeta.Hargreaves_Hammer;
                            break;
                        case InvItemName.TheGuillotine:
                            charMeta = CharMeta.Hargreaves_Scissors;
                            break;
                        case InvItemName.Dekkentozter:
                            charMeta = CharMeta.Hargreaves_Toaster;
                            break;
                    }
                    break;
                case 4:
                    charMeta = CharMeta.Mara_Katana;
                    switch (curLevel.arcadeWeapon[ID, 0])
                    {
                        case InvItemName.Conviction:
                            charMeta = CharMeta.Mara_Katana;
                            break;
                        case InvItemName.Kamakazi:
                            charMeta = CharMeta.Mara_Kama;
                            break;
                        case InvItemName.CloudSword:
                            charMeta = CharMeta.Mara_Cloud;
                            break;
                        case InvItemName.Painkiller:
                            charMeta = CharMeta.Mara_Syringe;
                            break;
                        case InvItemName.Claws:
                            charMeta = CharMeta.Mara_Claws;
                            break;
                    }
                    break;
                default:
                    charMeta = CharMeta.Welnovo_Katana;
                    switch (curLevel.arcadeWeapon[ID, 0])
                    {
                        case InvItemName.Conviction:
                            charMeta = CharMeta.Welnovo_Katana;
                            break;
                        case InvItemName.Kamakazi:
                            charMeta = CharMeta.Welnovo_Kama;
                            break;
                        case InvItemName.CloudSword:
                            charMeta = CharMeta.Welnovo_Cloud;
                            break;
                        case InvItemName.Painkiller:
                            charMeta = CharMeta.Welnovo_Syringe;
                            break;
                        case InvItemName.Claws:
                            charMeta = CharMeta.Welnovo_Claws;
                            break;
                    }
                    break;
            }
            // Choices 1 to 3 use def 3 and every other choice def 0; both branches copy the same
            // two weapons into loadout 0, so only charDef differs.
            switch (curArcade.arcadePlayer[ID])
            {
                case 1:
                case 2:
                case 3:
                    charDef = 3;
                    Game1.gamePlayerMgr.gamePlayer[ID].loadOut[0].weapon[0] = curArcade.arcadeWeapon[ID, 0];
                    Game1.gamePlayerMgr.gamePlayer[ID].loadOut[0].weapon[1] = curArcade.arcadeWeapon[ID, 1];
                    break;
                default:
                    charDef = 0;
                    Game1.gamePlayerMgr.gamePlayer[ID].loadOut[0].weapon[0] = curArcade.arcadeWeapon[ID, 0];
                    Game1.gamePlayerMgr.gamePlayer[ID].loadOut[0].weapon[1] = curArcade.arcadeWeapon[ID, 1];
                    break;
            }

            // The character starts on loadout 0 and weapon index 0, the slots just filled.
            Game1.character[ID].loadOut = 0;
            Game1.character[ID].weapIdx = 0;

            // Spawn x is the map's centre in pixels, counting 64 per tile: a map 40 tiles across
            // gives 40 × 64 × 0.5 = 1280. With two players they stand 50 to either side, at 1230
            // and 1330.
            float xPos = Game1.gameMap.CurMap().xSize * 64 * 0.5f;
            if (Game1.arcade.players == 2)
            {
                if (ID == 0)
                {
                    xPos -= 50;
                }
                else
                {
                    xPos += 50;
                }
            }
            // The search starts at the map's bottom edge, 64 × ySize, and climbs until TestCol
            // reports no collision; GetMaxY then settles the height at that point.
            float yPos = 64 * Game1.gameMap.CurMap().ySize;
            bool pass = false;

            while (!pass)
            {
                // The 32-pixel step happens before the first test, so the bottom edge itself is
                // never checked; a map 10 tiles high tests 608 first, then 576, and so on.
                yPos -= 32;
                if (!Game1.gameMap.CurMap().TestCol(new Vector2(xPos, yPos)))
                {
                    yPos = Game1.gameMap.CurMap().GetMaxY(new Vector2(xPos, yPos));
                    pass = true;
                }
                // If every tested point collides, y passes below 0 and falls back to a fixed 300,
                // which also ends the loop.
                if (yPos < 0)
                {
                    yPos = 300;
                    pass = true;
                }
            }

            // Arcade characters join the GoodGuys team; FloorMe then settles the character from
            // its spawn location.
            Game1.character[ID].Init(charDef, new Vector2(xPos, yPos), charMeta, 0, Character.Team.GoodGuys);
            Game1.character[ID].FloorMe(Game1.character[ID].charUpdate.loc);
            Game1.character[ID].charKeys.idx = ID;
            // The input index follows the player ID, except that on a network client player 1
            // reads input index 0.
            if (Game1.netSession.IsClient() && ID == 1)
            {
                Game1.character[ID].charKeys.idx = 0;
            }
            // MP starts at 0, and the story phases are pinned at 15 and 10, the highest integers
            // used in the Welnovo and Dish campaign entries.
            Game1.character[ID].charUpdate.mp = 0;
            Game1.player.welnovoPhase = 15;
            Game1.player.dishPhase = 10;
            Game1.hud.arcadeIn.Init();
        }

        /// <summary>
        /// Which story character InitPlayer, SetDefaultLoadout and SetLoadoutFromData build; coop
        /// levels use Welnovo for player 0 and Dishwasher for player 1.
        /// </summary>
        public enum PlayerType { Welnovo, Dishwasher }

        /// <summary>
        /// Rebuilds player ID's two loadouts from scratch: after ResetLoadout, each loop calls
        /// SetLoadout on slot 0 or 1 of both loadouts by character and, for Welnovo, the current
        /// welnovoPhase. Unlike SetLoadoutFromData, saved loadouts play no part.
        /// </summary>
        void SetDefaultLoadout(int ID, PlayerType type)
        {
            Game1.gamePlayerMgr.gamePlayer[ID].ResetLoadout();
            Game1.character[ID].loadOut = 0;
            Game1.character[ID].weapIdx = 0;
            
            switch (type)
            {
                case PlayerType.Welnovo:
                    // Phase 0 gives Welnovo the same ShiftBlade and MeatCleavers pair the
                    // Dishwasher gets, phase 1 leaves both loadouts as ResetLoadout left them,
                    // phase 2 gives Claws in slot 0, and any other phase Conviction, plus
                    // CloudSword in slot 1 from WELNOVO_PHASE_CLOUD on.
                    switch (Game1.player.welnovoPhase)
                    {
                        case 0:
                            for (int i = 0; i < 2; i++)
                            {
                                Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.ShiftBlade, 0);
                            }
                            for (int i = 0; i < 2; i++)
                            {
                                Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 1, InvItemName.MeatCleavers, 0);
                            }
                            break;
                        case 1:
                            break;
                        case 2:
                            for (int i = 0; i < 2; i++)
                            {
                                Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.Claws, 0);
                            }
                            break;
                        default:
                            for (int i = 0; i < 2; i++)
                            {
                                Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.Conviction, 0);
                            }
                            if (Game1.player.welnovoPhase >= MainPlayer.WELNOVO_PHASE_CLOUD)
                            {
                                for (int i = 0; i < 2; i++)
                                {
                                    Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 1, InvItemName.CloudSword, 0);
                                }
                            }
                            break;
                    }
                    break;
                case PlayerType.Dishwasher:
                    for (int i = 0; i < 2; i++)
                    {
                        Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.ShiftBlade, 0);
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 1, InvItemName.MeatCleavers, 0);
                    }
                    // Demo modes overwrite loadout 1 directly with TheGuillotine and
                    // ViolenceHammer, so the second loadout differs from the first; loadout 0
                    // keeps the defaults.
                    if (GameState.paxDemoMode || GameState.longDemoMode)
                    {
                        Game1.gamePlayerMgr.gamePlayer[ID].loadOut[1].weapon[0] = InvItemName.TheGuillotine;
                        Game1.gamePlayerMgr.gamePlayer[ID].loadOut[1].weapon[1] = InvItemName.ViolenceHammer;
                    }
                    break;

            }
            
        }
        /// <summary>
        /// Builds story player ID for the current level: takes the phase from the level on a fresh
        /// level, initialises the character by phase at the start location, sets the render
        /// machine, facing and intro animation, fills loadouts from saved data, then picks the meta
        /// from the first weapon. It ends by setting input, upgrades and the familiar, and clearing
        /// or restoring the HP and MP stored for Continue. The level comes from currentTrack and
        /// currentLevel, not from Init's argument.
        /// </summary>
        void InitPlayer(int ID, PlayerType type, bool newLevel, bool newGame)
        {
            
            Level curLevel = this.levels[currentTrack][currentLevel];
            
            switch (type)
            {
                case PlayerType.Welnovo:
                    // Only a fresh level copies the phase from the level; a Continue keeps
                    // Game1.player.welnovoPhase as it currently stands.
                    if (newLevel)
                        Game1.player.welnovoPhase = curLevel.welnovoPhase;
                    // The phase decides which arguments Character.Init gets: 0, 1 and 2 to 3 each
                    // have their own, and later phases share one set. On the Welnovo practice
                    // track a player whose highest reached phase is 2 or less gets the phase 2 to
                    // 3 arguments instead.
                    switch (Game1.player.welnovoPhase)
                    {
                        case 0:
                            Game1.character[ID].Init(3, curLevel.startLoc, 92, 0, Character.Team.GoodGuys);
                            break;
                        case 1:
                            Game1.character[ID].Init(7, curLevel.startLoc, 11, 0, Character.Team.GoodGuys);
                            break;
                        case 2:
                        case 3:
                            Game1.character[ID].Init(0, curLevel.startLoc, 78, 0, Character.Team.GoodGuys);
                            break;
                        default:
                            if (currentTrack == WELNOVO_PRACTICE)
                            {
                                if (Game1.gamePlayerMgr.gamePlayer[ID].highestWelnovoPhase <= 2)
                                {
                                    Game1.character[ID].Init(0, curLevel.startLoc, 78, 0, Character.Team.GoodGuys);
                                }
                                else
                                {
                                    Game1.character[ID].Init(0, curLevel.startLoc, 0, 0, Character.Team.GoodGuys);
                                }
                            }
                            else
                            {
                                Game1.character[ID].Init(0, curLevel.startLoc, 0, 0, Character.Team.GoodGuys);
                            }
                            break;
                    }
                    // charRender.machine is set only for levels whose phase is below 8: below 6 it
                    // becomes 0, 6 and 7 give 1, and from 8 on it keeps its existing value.
                    if (curLevel.welnovoPhase < 8)
                    {
                        if (curLevel.welnovoPhase < 6)
                        {
                            Game1.character[ID].charRender.machine = 0;
                            if (currentTrack == WELNOVO_PRACTICE)
                            {
                                // Only when the level's phase is below 6, Welnovo practice
                                // replaces the phase with player 0's highest reached phase, after
                                // Character.Init above has used the level's phase; the machine
                                // turns on when that highest phase is 6 or more. Player 0's record
                                // is used whatever ID is being built.
                                Game1.player.welnovoPhase = Game1.gamePlayerMgr.gamePlayer[0].highestWelnovoPhase;
                                if (Game1.gamePlayerMgr.gamePlayer[0].highestWelnovoPhase >= 6)
                                {
                                    Game1.character[ID].charRender.machine = 1;
                                }
                            }
                        }
                        else
                        {
                            Game1.character[ID].charRender.machine = 1;
                        }
                    }
                    // Facing 1 and FloorMe on the start location place the player on the ground at
                    // the level's entry.
                    Game1.character[ID].charUpdate.face = 1;

                    Game1.character[ID].FloorMe(curLevel.startLoc);
                    // Intro animations play only on a fresh level; SawCrazyGetup also sets
                    // QuakeManager brightness to 1.0. Any other intro value leaves the animation
                    // alone here.
                    if (newLevel)
                    {
                        switch (curLevel.intro)
                        {
                            case Level.SpecialIntro.Getup:
                                Game1.character[ID].charAnim.SetAnim("getup", Game1.character[ID].charUpdate);
                                break;
                            case Level.SpecialIntro.SawGetup:
                                Game1.character[ID].charAnim.SetAnim("screamup", Game1.character[ID].charUpdate);
                                break;
                            case Level.SpecialIntro.SawCrazyGetup:
                                Game1.character[ID].charAnim.SetAnim("screamup", Game1.character[ID].charUpdate);
                                QuakeManager.SetBright(1.0f);
                                break;
                        }
                    }

                break;
                case PlayerType.Dishwasher:
                    // As with Welnovo, only a fresh level copies the level's phase; Character.Init
                    // gets the same arguments for every Dishwasher phase.
                    if (newLevel)
                        Game1.player.dishPhase = curLevel.dishPhase;
                    Game1.character[ID].Init(3, curLevel.startLoc, 5, 0, Character.Team.GoodGuys);

                    Game1.character[ID].charUpdate.face = 1;

                    Game1.character[ID].FloorMe(curLevel.startLoc);
                    // Dish practice replaces the phase with player 0's highest reached Dish phase
                    // on every entry, including a Continue.
                    if (currentTrack == DISH_PRACTICE)
                    {
                        Game1.player.dishPhase = Game1.gamePlayerMgr.gamePlayer[0].highestDishPhase;
                    }

                break;
            }

            // Loadouts must be filled before the meta selection below, which reads loadout 0's
            // first weapon.
            SetLoadoutFromData(ID, type);

            switch (type)
            {
                case PlayerType.Welnovo:
                    // Levels of phase 0 to 2 keep the meta Character.Init set; from phase 3 the
                    // first weapon chooses it. Claws is not listed, so a Claws loadout also keeps
                    // the meta from Character.Init.
                    switch (curLevel.welnovoPhase)
                    {
                        case 0:
                        case 1:
                        case 2:
                            break;
                        default:
                            switch (Game1.gamePlayerMgr.gamePlayer[ID].loadOut[0].weapon[0])
                            {
                                case InvItemName.Conviction:
                                    Game1.character[ID].charMeta = CharMeta.Welnovo_Katana;
                                    break;
                                case InvItemName.Kamakazi:
                                    Game1.character[ID].charMeta = CharMeta.Welnovo_Kama;
                                    break;
                                case InvItemName.CloudSword:
                                    Game1.character[ID].charMeta = CharMeta.Welnovo_Cloud;
                                    break;
                                case InvItemName.Painkiller:
                                    Game1.character[ID].charMeta = CharMeta.Welnovo_Syringe;
                                    break;
                            }
                            // A fresh level without a special intro starts idle in the new meta;
                            // the three getup intros are skipped so the animation started earlier
                            // is not replaced. Adding an intro kind means updating both this list
                            // and the intro switch above.
                            if (newLevel)
                            {
                                switch (curLevel.intro)
                                {
                                    case Level.SpecialIntro.Getup:
                                    case Level.SpecialIntro.SawGetup:
                                    case Level.SpecialIntro.SawCrazyGetup:
                                        break;
                                    default:
                                        Game1.character[ID].charAnim.SetAnim(Game1.character[ID].GetMeta().idle_anim, Game1.character[ID].charUpdate);
                                        break;
                                }
                            }
                            break;
                    }
                    break;
                case PlayerType.Dishwasher:
                    // The Dishwasher meta always follows the first weapon of loadout 0; any weapon
                    // outside these five keeps the meta from Character.Init.
                    switch (Game1.gamePlayerMgr.gamePlayer[ID].loadOut[0].weapon[0])
                    {
                        case InvItemName.ShiftBlade:
                            Game1.character[ID].charMeta = CharMeta.Dish;
                            break;
                        case InvItemName.MeatCleavers:
                            Game1.character[ID].charMeta = CharMeta.Dish_Cleaver;
                            break;
                        case InvItemName.ViolenceHammer:
                            Game1.character[ID].charMeta = CharMeta.Dish_Hammer;
                            break;
                        case InvItemName.TheGuillotine:
                            Game1.character[ID].charMeta = CharMeta.Dish_Scissor;
                            break;
                        case InvItemName.Dekkentozter:
                            Game1.character[ID].charMeta = CharMeta.Dish_Toaster;
                            break;
                    }
                    // The Dishwasher has no intro animation here; a fresh level always starts
                    // idle.
                    if (newLevel)
                    {
                        Game1.character[ID].charAnim.SetAnim(Game1.character[ID].GetMeta().idle_anim, Game1.character[ID].charUpdate);
                    }
                    break;
            }

            // Same input mapping as for arcade players: on a network client, player 1 reads input
            // index 0.
            Game1.character[ID].charKeys.idx = ID;
            if (Game1.netSession.IsClient() && ID == 1)
            {
                Game1.character[ID].charKeys.idx = 0;
            }
            // Upgrade health and magic are applied before the HP and MP restore below, so a
            // restored value overwrites whatever these calls set.
            Game1.character[ID].SetUpgradeHealth(true);
            Game1.character[ID].SetUpgradeMagic(true);

            // The familiar is spawned for each story player initialised, on a continue as well as
            // a fresh level.
            Game1.spawnMgr.SpawnFamiliar(ID);

            // Every start, fresh or continued, begins on loadout 0 and its first weapon.
            Game1.character[ID].loadOut = 0;
            Game1.character[ID].weapIdx = 0;

            // A new game or new level forgets the stored entry values; otherwise stored values
            // above 0 overwrite the fresh ones. Example: startHP[0] is -1 after a new level, so a
            // later Continue with no SetMapEnterVals call keeps the HP set up above.
            if (newGame || newLevel)
            {
                ResetMapEnterVals(ID);
            }
            else
            {
                if (startHP[ID] > 0)
                    Game1.character[ID].charUpdate.hp = startHP[ID];
                if (startMP[ID] > 0)
                    Game1.character[ID].charUpdate.mp = startMP[ID];
            }
        }

        /// <summary>
        /// Copies the saved per-character loadouts, welnovoLoadOut or dishLoadOut, into the active
        /// loadOut for both loadouts and both weapon slots, first replacing any saved item that
        /// character may not hold. The replacement is written back into the saved array as well.
        /// Phase rules then fill or override slots of the active loadout.
        /// </summary>
        void SetLoadoutFromData(int ID, PlayerType type)
        {
            switch (type)
            {
                case PlayerType.Welnovo:
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            // Allowed Welnovo items pass unchanged; anything else becomes, in slot
                            // 0, Conviction from WELNOVO_PHASE_KATANA on or Claws before it, and
                            // in slot 1, CloudSword from WELNOVO_PHASE_CLOUD on or None before it.
                            switch (Game1.gamePlayerMgr.gamePlayer[ID].welnovoLoadOut[i].weapon[j])
                            {
                                case InvItemName.None:
                                case InvItemName.Conviction:
                                case InvItemName.Kamakazi:
                                case InvItemName.CloudSword:
                                case InvItemName.Painkiller:
                                case InvItemName.Claws:
                                    break;
                                default:
                                    if (j == 0)
                                    {
                                        if (Game1.player.welnovoPhase >= MainPlayer.WELNOVO_PHASE_KATANA)
                                        {
                                            Game1.gamePlayerMgr.gamePlayer[ID].welnovoLoadOut[i].weapon[j] = InvItemName.Conviction;
                                        }
                                        else
                                        {
                                            Game1.gamePlayerMgr.gamePlayer[ID].welnovoLoadOut[i].weapon[j] = InvItemName.Claws;
                                        }
                                    }
                                    else
                                    {
                                        if (Game1.player.welnovoPhase >= MainPlayer.WELNOVO_PHASE_CLOUD)
                                        {
                                            Game1.gamePlayerMgr.gamePlayer[ID].welnovoLoadOut[i].weapon[j] = InvItemName.CloudSword;
                                        }
                                        else
                                        {
                                            Game1.gamePlayerMgr.gamePlayer[ID].welnovoLoadOut[i].weapon[j] = InvItemName.None;
                                        }
                                    }
                                    break;
                            }
                            // The saved item, corrected or not, is copied into the active slot;
                            // the phase rules below act only on loadOut.
                            Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[j] = Game1.gamePlayerMgr.gamePlayer[ID].welnovoLoadOut[i].weapon[j];
                        }

                        // Phase 0 overrides both slots with ShiftBlade and MeatCleavers whatever
                        // was saved, phase 1 changes nothing, phases 2 to 3 fill an empty slot 0
                        // with Claws, 4 to 6 with Conviction, and every other phase fills an empty
                        // slot 0 with Conviction and an empty slot 1 with CloudSword.
                        switch (Game1.player.welnovoPhase)
                        {
                            case 0:
                                Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.ShiftBlade, 0);
                                Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 1, InvItemName.MeatCleavers, 0);
                                break;
                            case 2:
                            case 3:
                                if (Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[0] == InvItemName.None)
                                    Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.Claws, ID);
                                break;
                            case 4:
                            case 5:
                            case 6:
                                if (Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[0] == InvItemName.None)
                                {
                                    Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.Conviction, ID);
                                }
                                break;
                            case 1:
                                break;
                            // Example: at phase 9 with saved [None, None], both items pass the
                            // allowed check, the copy gives [None, None], and this branch calls
                            // SetLoadout for Conviction in slot 0 and CloudSword in slot 1.
                            default:
                                if (Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[0] == InvItemName.None)
                                {
                                    Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.Conviction, ID);
                                }
                                if (Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[1] == InvItemName.None)
                                {
                                    Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 1, InvItemName.CloudSword, ID);
                                }
                                break;
                        }

                        // A loadout still holding Claws once the katana phase is reached gets
                        // Conviction instead, including Claws that passed the allowed-item check
                        // above.
                        if (Game1.player.welnovoPhase >= MainPlayer.WELNOVO_PHASE_KATANA && Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[0] == InvItemName.Claws)
                        {
                            Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.Conviction, ID);
                        }
                    }
                    break;
                case PlayerType.Dishwasher:
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            // Dishwasher items outside these five and None become ShiftBlade in
                            // slot 0 and MeatCleavers in slot 1, written back to dishLoadOut too.
                            switch (Game1.gamePlayerMgr.gamePlayer[ID].dishLoadOut[i].weapon[j])
                            {
                                case InvItemName.None:
                                case InvItemName.ShiftBlade:
                                case InvItemName.MeatCleavers:
                                case InvItemName.ViolenceHammer:
                                case InvItemName.TheGuillotine:
                                case InvItemName.Dekkentozter:
                                    break;
                                default:
                                    if (j == 0)
                                    {
                                        Game1.gamePlayerMgr.gamePlayer[ID].dishLoadOut[i].weapon[j] = InvItemName.ShiftBlade;
                                    }
                                    else
                                    {
                                        Game1.gamePlayerMgr.gamePlayer[ID].dishLoadOut[i].weapon[j] = InvItemName.MeatCleavers;
                                    }
                                    break;
                            }
                            Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[j] = Game1.gamePlayerMgr.gamePlayer[ID].dishLoadOut[i].weapon[j];
                        }
                        // Empty slots after the copy get the same defaults; unlike Welnovo, the
                        // Dishwasher's loadout does not depend on phase.
                        if (Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[0] == InvItemName.None)
                        {
                            Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 0, InvItemName.ShiftBlade, ID);
                        }
                        if (Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[1] == InvItemName.None)
                        {
                            Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(i, 1, InvItemName.MeatCleavers, ID);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Common start for fresh and continued levels: clears HUD end-of-level, arcade intro, shop
        /// and tutorial state, marks every character absent, resets sprites, then rebuilds the
        /// players the level type needs. Only level.levelType is read from the argument; the player
        /// setup reads the level through currentTrack and currentLevel, which callers set first.
        /// </summary>
        void Init(Level level, bool newLevel, bool newGame)
        {
            
            Game1.hud.ResetEndLevel();
            Game1.hud.arcadeIn.active = false;
            Game1.hud.shopMgr.Clear();
            Game1.hud.ClearTut();
            // Gore instances are reset only for a new game, not for a new level or a continue.
            if (newGame)
            {
                Game1.spriteMan.goreInstanceMgr.Reset();
            }
            

            // Every character slot is marked absent before the players are rebuilt below.
            for (int i = 0; i < Game1.character.Length; i++)
            {
                Game1.character[i].exists = false;
            }
            Game1.spriteMan.Reset();
            // Practice tracks restart their node count at zero on every Init, fresh or continued.
            if (currentTrack == WELNOVO_PRACTICE || currentTrack == DISH_PRACTICE)
            {
                Game1.practice.nodeCount = 0;
            }
            // Story types set up player 0 only, coop sets up Welnovo as player 0 and Dishwasher as
            // player 1, and arcade sets up Game1.arcade.players players. A level type not listed
            // sets up no player.
            switch (level.levelType)
            {
                case Level.LevelType.WelnovoLevel:
                    InitPlayer(0, PlayerType.Welnovo, newLevel, newGame);
                    break;
                case Level.LevelType.DishLevel:
                    InitPlayer(0, PlayerType.Dishwasher, newLevel, newGame);
                    break;
                case Level.LevelType.CoopLevel:
                    InitPlayer(0, PlayerType.Welnovo, newLevel, newGame);
                    InitPlayer(1, PlayerType.Dishwasher, newLevel, newGame);
                    break;
                // Arcade levels do not use PlayerType; each arcade player is set up from the
                // arcade tables, then the arcade itself is initialised.
                case Level.LevelType.ArcadeLevel:
                    for (int i = 0; i < Game1.arcade.players; i++)
                    {
                        InitArcadePlayer(i);
                    }
                    Game1.arcade.Init();
                    break;
            }
            // Leaves the game in Playing with levelInFrame 2.0 and resets the scene manager;
            // Update's clock runs only while sceneMgr.playing is false.
            GameState.state = GameState.State.Playing;
            Game1.transMgr.levelInFrame = 2.0f;
            Game1.sceneMgr.Reset();

        }

        /// <summary>
        /// Index into levels[currentTrack] of the level being played; with currentTrack it is what
        /// Init, InitPlayer, InitArcadePlayer and Continue read.
        /// </summary>
        public int currentLevel;
        public int currentTrack;
        /// <summary>
        /// Starts a level without marking a new game.
        /// </summary>
        public void NewLevel(int currentlevel, int currentTrack)
        {
            NewLevel(currentlevel, currentTrack, false);
        }
        /// <summary>
        /// Starts entry currentlevel of track currentTrack from scratch: records both, clears
        /// global flags and several managers, loads the level's world and map, resets every game
        /// player with newGame, zeroes the clock, runs Init as a new level, then adds the level's
        /// start flags. An unknown track throws KeyNotFoundException and an index past the list
        /// throws ArgumentOutOfRangeException, after the earlier resets have already run.
        /// </summary>
        public void NewLevel(int currentlevel, int currentTrack, bool newGame)
        {
            Game1.hud.ResetInv();

            this.currentTrack = currentTrack;
            // Flags from the previous level are dropped first; the new level's start flags are
            // added only after Init.
            this.globalFlags.Clear();
            Game1.soloMgr.Reset();

            Game1.gamePlayerMgr.ResetGamertags();
            // Demo modes clear MainPlayer's uber flags on every level start.
            if (GameState.paxDemoMode || GameState.longDemoMode)
                MainPlayer.ClearUberFlags();

            Game1.petPlayerMgr.Reset();

            // Both indices are stored before the lookup because Init, InitPlayer and
            // InitArcadePlayer read the fields rather than curLevel.
            currentLevel = currentlevel;

            Level curLevel = this.levels[currentTrack][currentLevel];

            MainPlayer.uberDyingFrame = 0;
            Game1.hud.PickupDeathReset();

            // The level's world and map are loaded before Init places players at the level's start
            // location.
            WorldManager.curWorld = curLevel.world;
            Game1.gameMap.SetMap(curLevel.map);

            Game1.player.levelType = curLevel.levelType;
            for (int i = 0; i < Game1.gamePlayerMgr.gamePlayer.Length; i++ )
            {
                Game1.gamePlayerMgr.gamePlayer[i].Reset(newGame);
            }
            
            // The play clock and guitarEmpty restart for each level; Continue leaves both alone.
            this.elapsedTime = 0.0f;
            this.guitarEmpty = false;
            Init(curLevel, true, newGame);
            // Start flags go into the list cleared above; a null startFlags adds nothing, and a
            // flag listed twice is stored once by SetGlobalFlag.
            if (curLevel.startFlags != null)
            {
                for (int i = 0; i < curLevel.startFlags.Length; i++)
                {
                    SetGlobalFlag(curLevel.startFlags[i]);
                }
            }

            // Repeats Init's final state so the level starts in Playing with levelInFrame 2.0
            // after the flags are set.
            GameState.state = GameState.State.Playing;
            Game1.transMgr.levelInFrame = 2.0f;
        }

        /// <summary>
        /// Advances to the next entry of the current track as a new level, not a new game. The
        /// caller must know a next entry exists: on the last entry the incremented index is past
        /// the list, NewLevel's lookup throws, and currentLevel stays incremented.
        /// </summary>
        internal void NextLevel()
        {
            this.currentLevel++;
            NewLevel(this.currentLevel, this.currentTrack);
        }

        /// <summary>
        /// Adds a flag once; setting it again leaves the list unchanged, so GetGlobalFlag is a
        /// plain membership test.
        /// </summary>
        public void SetGlobalFlag(string s)
        {
            if (!this.globalFlags.Contains(s))
            {
                this.globalFlags.Add(s);
            }

        }
        /// <summary>
        /// True once the flag has been set since the last NewLevel; matching is exact and
        /// case-sensitive, as List&lt;string&gt;.Contains uses default string equality.
        /// </summary>
        public bool GetGlobalFlag(string s)
        {
            return this.globalFlags.Contains(s);
        }

        /// <summary>
        /// Named flags for the current level, cleared by NewLevel and seeded from the level's start
        /// flags; Continue keeps them, so flags set before a continue still hold.
        /// </summary>
        public List<string> globalFlags = new List<string>();
    }
}
