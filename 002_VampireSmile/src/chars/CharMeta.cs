/*
 * Loads one character's settings from either a line-based text file or a binary stream and exposes
 * them as public fields: stats, behaviour flags, animation clip names, sound names and texture
 * indices. Both constructors turn each entry into a command index (a position in CharMetaCommands)
 * plus an optional string parameter, and hand the pair to DoCommand. DoCommand turns that pair
 * into a field assignment. Fields start at their initialiser defaults, so a file only needs the
 * entries that differ from them. Entries are applied in order: a later entry for the same value
 * field replaces an earlier one, and a flag, once set true, is never set back to false. The class
 * also holds integer id constants for character kinds and for spark kinds, and GetSpark and
 * GetSparks choose a spark kind from the robot and cyborg flags.
 */
using System.IO;
using System;
using IxdaRo.chars.charMeta;
using Microsoft.Xna.Framework;

namespace IxdaRo.chars {
    /// <summary>
    /// Holds the settings of a single character, built only through one of the two constructors
    /// below. There is no parameterless constructor. Every setting is a public mutable field, so
    /// other code can still change it after loading.
    /// </summary>
    public class CharMeta {

        /// <summary>
        /// Lies outside the 0 to 99 range used by the character ids below, so it never equals any
        /// of them.
        /// </summary>
        public const int None = -1;

        /// <summary>
        /// The character ids are numbered 0 to 99 in declaration order, with no gaps or repeats. A
        /// new id needs a value not already taken, such as 100, to stay distinct.
        /// </summary>
        public const int Welnovo_Katana=0;
        public const int Guard=1;
        public const int Welnovo_Kama=2;
        public const int Swat=3;
        public const int Tank=4;
        public const int Dish=5;
        public const int Blade=6;
        public const int Neko=7;
        public const int Gown_Crawl=8;
        public const int Gown_Chair=9;
        public const int Gown_Walk=10;
        public const int Prison=11;
        public const int Chaironly=12;
        public const int Pod=13;
        public const int Ninja=14;
        public const int Dish_Hammer=15;
        public const int Dish_Cleaver=16;
        public const int Zombie=17;
        public const int Crow=18;
        public const int Cretin=19;
        public const int Warden=20;
        public const int Lich=21;
        public const int Gown_Arm=22;
        public const int Goreface=23;
        public const int Dish_Scissor=24;
        public const int Welnovo_Cloud=25;
        public const int Dish_Toaster=26;
        public const int Loic_Katana=27;
        public const int Loic_Hammer=28;
        public const int Loic_Cleaver=29;
        public const int Loic_Scissors=30;
        public const int Loic_Toaster=31;
        public const int Hargreaves_Katana=32;
        public const int Hargreaves_Hammer=33;
        public const int Hargreaves_Cleaver=34;
        public const int Hargreaves_Scissors=35;
        public const int Hargreaves_Toaster=36;
        public const int Mara_Katana=37;
        public const int Mara_Kama=38;
        public const int Mara_Cloud=39;
        public const int Apple2=40;
        public const int PodBot=41;
        public const int Slava=42;
        public const int Pumpkinhead=43;
        public const int Skeletank=44;
        public const int Banker=45;
        public const int Welnovo_Syringe=46;
        public const int Force=47;
        public const int Box=48;
        public const int Murderfly=49;
        public const int Warclone=50;
        public const int Pyro=51;
        public const int General=52;
        public const int Goon=53;
        public const int Freak=54;
        public const int Hockey=55;
        public const int Ghost=56;
        public const int Mook=57;
        public const int Shark=58;
        public const int Dragon=59;
        public const int DragonClaw=60;
        public const int SackBoy=61;
        public const int Invalid=62;
        public const int Shop=63;
        public const int Samurai=64;
        public const int SquidFace=65;
        public const int Corpse=66;
        public const int Judge=67;
        public const int Engineer=68;
        public const int GoonPuppet=69;
        public const int SwatPuppet=70;
        public const int BigEngie=71;
        public const int Horse=72;
        public const int Engie2=73;
        public const int MidEngie=74;
        public const int Murderbug=75;
        public const int Mara_Syringe=76;
        public const int Ghoul=77;
        public const int Welnovo_Claws=78;
        public const int Mara_Claws=79;
        public const int Swordsman=80;
        public const int Thug=81;
        public const int Hackbot=82;
        public const int Chef=83;
        public const int KnifeOnly=84;
        public const int Gown_Hobble=85;
        public const int Gown_Knife=86;
        public const int USlava=87;
        public const int Raven=88;
        public const int Transmara=89;
        public const int Hypno=90;
        public const int WelnovoNPC=91;
        public const int Dish_Hatless=92;
        public const int Dishc_Hatless=93;
        public const int Assassin=94;
        public const int GUITAR=95;
        public const int VIOLIN=96;
        public const int PREDATOR=97;
        public const int RAPTOR=98;
        public const int INMATE=99;

        /// <summary>
        /// Spark kind codes: BLOOD is 0, CYBLOOD is 1, FULL is 2 and NULL is 3. GetSpark and
        /// GetSparks return one of the first three.
        /// </summary>
        public const int SPARKS_FULL = 2;
        public const int SPARKS_CYBLOOD = 1;
        public const int SPARKS_BLOOD = 0;
        public const int SPARKS_NULL = 3;


        /// <summary>
        /// Set by the mhp command from an integer parameter and stored as a float, so "120" gives
        /// 120f. It stays 0 when the file has no mhp entry.
        /// </summary>
        public float mHP;
        /// <summary>
        /// Multiplier that defaults to 1. The damage command reads a percentage, so "150" gives
        /// 1.5f and "50" gives 0.5f.
        /// </summary>
        public float damage = 1;

        /// <summary>
        /// Filled by the speed and jump commands through Convert.ToInt32. A fractional parameter
        /// such as "2.5" throws a FormatException instead of being stored.
        /// </summary>
        public float speed;
        public float jump;

        /// <summary>
        /// Starts as an empty string. The name command replaces it with the text after the
        /// separator, exactly as written in the file.
        /// </summary>
        public string name = "";

        public bool isThermop;

        /// <summary>
        /// Integer read by the heightminus command. widthbuffer is read the same way; altdefault is
        /// a flag set by the command of the same name.
        /// </summary>
        public int heightMinus;
        public bool altdefault;
        public int widthbuffer;

        //specialty boolies that stay default
        public int mapWidthBuffer;
        /// <summary>
        /// The map buffers are integers set by their own commands and are 0 when absent. Every bool
        /// in the block below starts false and only turns true when its command appears.
        /// </summary>
        public int mapHeightBuffer;
        public bool isunaware;
        public bool nogroundzombie;
        public bool nomusic;
        public bool nobossmusic;
        public bool inactiveFaceCenter;
        /// <summary>
        /// Turned on by the ismagicsponge command, and also as a side effect of isboss.
        /// </summary>
        public bool isMagicSponge;
        public bool isTVCrazy;
        public bool isPuppet;
        public bool isDragon;
        /// <summary>
        /// Checked first by both spark methods: a robot gets FULL sparks even when isCyborg is also
        /// set.
        /// </summary>
        public bool isRobot;
        public bool isZombie;
        public bool isGhost;
        /// <summary>
        /// The isboss command sets this and isMagicSponge together, so a boss always has both
        /// flags.
        /// </summary>
        public bool isBoss;
        public bool isBlocker;
        public bool isHeavy;
        /// <summary>
        /// The isgiant command also sets isJuggernaut, so every giant is a juggernaut, though
        /// isjuggernaut alone does not make a giant.
        /// </summary>
        public bool isGiant;
        /// <summary>
        /// Gives CYBLOOD sparks only when neither robot flag outranks it.
        /// </summary>
        public bool isCyborg;
        public bool isNeko;
        public bool alwaysRight;
        public bool isChair;
        public bool isCrow;
        public bool isKnife;
        public bool isJuggernaut;
        public bool isRoller;
        public bool isLoic;
        public bool isHargreaves;
        public bool isMara;
        public bool isPumpkin;
        /// <summary>
        /// GetSpark treats this like isRobot and returns FULL, but GetSparks does not look at it.
        /// </summary>
        public bool isJuicyRobot;
        public bool isMetalLegs;
        public bool isNoLegs;
        public bool isQuickGrabbable;
        public bool isInnerRect;
        public bool isBreaker;
        public bool isBox;
        public bool isForce;
        public bool isGlowyBlue;

        /// <summary>
        /// Texture indices parsed from the head_tex, torso_tex, legs_tex and weap_tex parameters;
        /// each is 0 when not given.
        /// </summary>
        public int headTex;
        public int torsoTex;
        public int legsTex;
        public int weapTex;

        /// <summary>
        /// Read as an integer and stored as a float, so "-40" gives -40f.
        /// </summary>
        public float introyadd;
        /// <summary>
        /// Set by the command named isyuki, not by a command of its own name.
        /// </summary>
        public bool isWelnovo;
        public bool isDish;

        //anim specification stuff
        public bool isstopbeforeattack;

        /// <summary>
        /// Set by the autogroundsplode command. Like the other flags here, it takes no parameter
        /// value.
        /// </summary>
        public bool autoGroundSplode;

        public bool issmallblood;

        public bool turnexetograb;


        /// <summary>
        /// Each *_anim field holds a clip name, and a matching command replaces it with the
        /// parameter text as given. This one starts empty, while the others start with a name.
        /// </summary>
        public string suicide_anim = "";
        public string fly_anim = "fly";
        public string idle_anim = "idle";
        public string run_anim = "run";
        public string runend_anim = "runend";
        public string runstart_anim = "runstart";
        public string jump_anim = "jump";
        public string idlet_anim = "idlet";
        public string land_anim = "land";
        public string fatk_anim = "fatk";
        public string hit_anim = "hit";
        public string grab_anim = "grab";
        public string attack_anim = "attack";
        public string strong_anim = "strong";
        public string secondary_anim = "sec";
        public string strong_kill_anim = "strongkill";
        /// <summary>
        /// Starts with the same clip name as strong_kill_anim but is a separate field. Overriding
        /// strong_kill_anim alone leaves this one at "strongkill" until strong_kill2_anim is given.
        /// </summary>
        public string strong_kill2_anim = "strongkill";
        public string wall_anim = "wall";
        public string wall_jump_anim = "walljump";
        public string wall_run_anim = "wallrun";
        public string flip_anim = "flip";
        public string wall_flip_anim = "wallflip";
        public string wall_slide_anim = "wallslide";
        public string wall_slam_anim = "wallslam";
        public string fstrong_anim = "fstrong";
        public string jgrab_anim = "jgrab";
        public string dying_anim = "dying";
        public string block_anim = "block";
        public string katgrabbed_anim = "katgrabbed";
        public string kamgrabbed_anim = "kamgrabbed";
        public string exer_anim="exer";
        public string walk_anim="walk";
        public string jog_anim = "jog";
        public string ceilrun_anim = "ceilrun";
        public string ceildrop_anim = "ceildrop";
        public string wallatk_anim = "wallatk";
        public string ceilatk_anim = "ceilatk";
        public string turn_anim ="turn";
        /// <summary>
        /// Defaults to the same clip as turn_anim. A turn_anim command does not carry over here, so
        /// the two only differ once altturn_anim is set.
        /// </summary>
        public string altturn_anim ="turn";
        public string spawn_anim = "spawn";
        public string jkatgrabbed_anim = "jkatgrabbed";
        public string jkamgrabbed_anim = "jkamgrabbed";
        public string roll_anim = "roll";
        public string lock_anim = "lock";
        public string lockdie_anim = "lockdie";
        /// <summary>
        /// Shares its default with runstart_anim and is changed only by the altrunstart_anim
        /// command.
        /// </summary>
        public string altRunStart_anim = "runstart";
        public string dishgrabbed_anim = "dishgrabbed";
        /// <summary>
        /// These grab variants all start as "dishgrabbed". Each one has its own command, so
        /// changing dishgrabbed_anim leaves the variants on the old default.
        /// </summary>
        public string dishbladegrabbed_anim = "dishgrabbed";
        public string dishkamagrabbed_anim = "dishgrabbed";
        public string dishsawgrabbed_anim = "dishgrabbed";
        public string dishhammergrabbed_anim = "dishgrabbed";
        public string dishhold2grabbed_anim = "dishgrabbed";
        public string switch_anim = "switch";
        public string fswitch_anim = "fswitch";
        public string inactive_anim = "inactive";
        public string groundsplode_anim = "groundsplode";
        /// <summary>
        /// Starts with the same clip as groundsplode_anim. A groundsplode_anim command does not
        /// change this field.
        /// </summary>
        public string groundsmashsplode_anim = "groundsplode";
        public string dishwalled_anim = "dishwalled";
        public string yukiwalled_anim= "yukiwalled";
        public string vampslammed_anim = "vampslammed";
        public string wall_land_anim = "wallland";
        public string dishslammed_anim = "dishslammed";
        public string activate_anim = "activate";
        public string hitland_anim = "hitland";
        public string exe_anim = "exe";

        /// <summary>
        /// Sound names start as empty strings and are replaced by the text after the matching
        /// command name.
        /// </summary>
        public string painsnd="";
        public string diesnd="";
        public string jabsnd="";
        public string fiercesnd="";
        public string laughsnd="";
        public string growlsnd="";
        public string screamsnd="";


        //flying guys
        public string launch_anim="launch";
        /// <summary>
        /// Set by the fturn_anim command. The other flight clip names in this group keep the
        /// defaults written here.
        /// </summary>
        public string fturn_anim="fturn";
        public string hover_anim="hover";
        public string takeoff_anim="takeoff";
        public string flight_anim="flight";
        /// <summary>
        /// Not taken from a parameter: the warpscissors, warphammer and warpcleavers commands each
        /// write a fixed name here. If several appear, the last one read wins.
        /// </summary>
        public string warp_anim= "warp";

        /// <summary>
        /// Flag set by the isflyinglanding command.
        /// </summary>
        public bool isFlyingLanding;

        /// <summary>
        /// Both start at -1 and are replaced by integer parameters from the fakeceiling and faketop
        /// commands.
        /// </summary>
        public float fakeCeiling=-1;
        public float fakeTop=-1;

        /// <summary>
        /// Returns FULL if either robot flag is set, else CYBLOOD if isCyborg is set, else BLOOD.
        /// For example, isJuicyRobot with isCyborg gives FULL, and only isCyborg gives CYBLOOD.
        /// </summary>
        public int GetSpark() {
            if (isRobot|| isJuicyRobot) {
                return SPARKS_FULL;
            } else if (isCyborg) {
                return SPARKS_CYBLOOD;
            }
            return SPARKS_BLOOD;
        }


        /// <summary>
        /// Flags set by the isinvalid and isshop commands. They are stored independently of the
        /// Invalid and Shop id constants above.
        /// </summary>
        public bool isInvalid;
        public bool isShop;
        public bool isPuppeteer;
        public bool burnentry;
        public bool isfists;
        public bool isfriendly;
        public bool isHatless;
        /// <summary>
        /// Each warp flag is set together with its warp_anim name by the same command.
        /// </summary>
        public bool warpcleavers;
        public bool warphammer;
        public bool warpscissors;
        public bool isGuitar;
        public bool isViolin;
        /// <summary>
        /// Each eye colour has its own command and flag, so several can be true at once.
        /// </summary>
        public bool greenEyes;
        public bool blueEyes;
        public bool redEyes;
        /// <summary>
        /// The weapon flags are set by their own is* commands and are independent of the special
        /// code, which comes from the special command.
        /// </summary>
        public bool isKatana;
        public bool isKama;
        public bool isCloud;
        public bool isSyringe;
        public bool ishypno;
        public bool isCleaver;
        public bool isHammer;
        public bool isScissors;
        public bool isToaster;
        public bool isSpeeder;
        public bool isBigSpeeder;
        public bool isSawer;
        public bool isNoGold;

        /// <summary>
        /// Code from the special command: katana 1, kama 2, cloud 3, other 4, fists 5. It is 0 if
        /// no recognised value was read.
        /// </summary>
        public int special;
        /// <summary>
        /// Has no initialiser, so it stays null when no toast command appears, unlike the anim and
        /// sound strings, which start non-null.
        /// </summary>
        public string toast1;
        public string toast2;

        /// <summary>
        /// Casts idx to CharMetaCommands.Command and applies that one command. There is no default
        /// case, so an index that matches no case leaves the object unchanged. p may be null:
        /// binary records without a parameter pass null, and so does a text line holding only the
        /// command name. Flag commands ignore p, and string commands store p as is, null included.
        /// </summary>
        private void DoCommand(int idx, string p) {
            // The cast never fails in C#: any int becomes an enum value, even one with no named
            // member, and such a value simply matches no case.
            switch ((CharMetaCommands.Command)idx) {
                case CharMetaCommands.Command.speeder:
                    this.isSpeeder = true;
                    break;
                case CharMetaCommands.Command.bigspeeder:
                    this.isBigSpeeder = true;
                    break;
                case CharMetaCommands.Command.nogold:
                    this.isNoGold = true;
                    break;
                case CharMetaCommands.Command.speed:
                    // Convert.ToInt32 returns 0 for null. For text that is not an integer, or is
                    // outside the int range, it throws FormatException or OverflowException, and
                    // the exception leaves the constructor unhandled. The other integer commands
                    // below behave the same way.
                    this.speed = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.mhp:
                    this.mHP = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.jump:
                    this.jump = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.fatk_anim:
                    this.fatk_anim = p;
                    break;
                case CharMetaCommands.Command.hit_anim:
                    this.hit_anim = p;
                    break;
                case CharMetaCommands.Command.name:
                    this.name = p;
                    break;
                case CharMetaCommands.Command.fly_anim:
                    this.fly_anim = p;
                    break;
                case CharMetaCommands.Command.idle_anim:
                    this.idle_anim = p;
                    break;
                case CharMetaCommands.Command.jump_anim:
                    this.jump_anim = p;
                    break;
                case CharMetaCommands.Command.isinnerrect:
                    this.isInnerRect = true;
                    break;
                case CharMetaCommands.Command.run_anim:
                    this.run_anim = p;
                    break;
                case CharMetaCommands.Command.walk_anim:
                    this.walk_anim = p;
                    break;
                case CharMetaCommands.Command.jog_anim:
                    this.jog_anim = p;
                    break;
                case CharMetaCommands.Command.runend_anim:
                    runend_anim = p;
                    break;
                case CharMetaCommands.Command.lock_anim:
                    lock_anim = p;
                    break;
                case CharMetaCommands.Command.lockdie_anim:
                    lockdie_anim = p;
                    break;
                case CharMetaCommands.Command.runstart_anim:
                    this.runstart_anim = p;
                    break;
                case CharMetaCommands.Command.idlet_anim:
                    this.idlet_anim = p;
                    break;
                case CharMetaCommands.Command.altturn_anim:
                    this.altturn_anim = p;
                    break;
                case CharMetaCommands.Command.land_anim:
                    this.land_anim = p;
                    break;
                case CharMetaCommands.Command.grab_anim:
                    this.grab_anim = p;
                    break;
                case CharMetaCommands.Command.jgrab_anim:
                    this.jgrab_anim = p;
                    break;
                case CharMetaCommands.Command.attack_anim:
                    this.attack_anim = p;
                    break;
                case CharMetaCommands.Command.strong_anim:
                    this.strong_anim = p;
                    break;
                case CharMetaCommands.Command.secondary_anim:
                    this.secondary_anim = p;
                    break;
                case CharMetaCommands.Command.turn_anim:
                    this.turn_anim = p;
                    break;
                case CharMetaCommands.Command.switch_anim:
                    this.switch_anim = p;
                    break;
                case CharMetaCommands.Command.fswitch_anim:
                    this.fswitch_anim = p;
                    break;
                case CharMetaCommands.Command.groundsplode_anim:
                    this.groundsplode_anim = p;
                    break;
                case CharMetaCommands.Command.nobossmusic:
                    nobossmusic = true;
                    break;
                case CharMetaCommands.Command.dishwalled_anim:
                    this.dishwalled_anim = p;
                    break;
                case CharMetaCommands.Command.yukiwalled_anim:
                    this.yukiwalled_anim = p;
                    break;
                case CharMetaCommands.Command.hitland_anim:
                    this.hitland_anim = p;
                    break;
                case CharMetaCommands.Command.vampslammed_anim:
                    this.vampslammed_anim = p;
                    break;
                case CharMetaCommands.Command.dishslammed_anim:
                    this.dishslammed_anim = p;
                    break;
                case CharMetaCommands.Command.strong_kill_anim:
                    this.strong_kill_anim = p;
                    break;
                case CharMetaCommands.Command.strong_kill2_anim:
                    this.strong_kill2_anim = p;
                    break;
                case CharMetaCommands.Command.block_anim:
                    this.block_anim = p;
                    break;
                // The warp commands take no parameter value. They set a flag and a fixed warp_anim
                // name, and a later warp command overwrites the name set by an earlier one.
                case CharMetaCommands.Command.warpscissors:
                    warpscissors = true;
                    warp_anim = "warps";
                    break;
                case CharMetaCommands.Command.warphammer:
                    warphammer = true;
                    warp_anim = "warph";
                    break;
                case CharMetaCommands.Command.warpcleavers:
                    warpcleavers = true;
                    warp_anim = "warpc";
                    break;
                case CharMetaCommands.Command.wall_anim:
                    wall_anim = p;
                    break;
                case CharMetaCommands.Command.wall_jump_anim:
                    wall_jump_anim = p;
                    break;
                case CharMetaCommands.Command.exer_anim:
                    exer_anim = p;
                    break;
                case CharMetaCommands.Command.wall_run_anim:
                    wall_run_anim = p;
                    break;
                case CharMetaCommands.Command.flip_anim:
                    flip_anim = p;
                    break;
                case CharMetaCommands.Command.wall_flip_anim:
                    wall_flip_anim = p;
                    break;
                case CharMetaCommands.Command.wall_slide_anim:
                    this.wall_slide_anim = p;
                    break;
                case CharMetaCommands.Command.wall_land_anim:
                    this.wall_land_anim = p;
                    break;
                case CharMetaCommands.Command.isunaware:
                    this.isunaware = true;
                    break;
                case CharMetaCommands.Command.wall_slam_anim:
                    this.wall_slam_anim = p;
                    break;
                case CharMetaCommands.Command.fstrong_anim:
                    this.fstrong_anim = p;
                    break;
                case CharMetaCommands.Command.special:
                    // Exact, case-sensitive match: "Katana", null, or any unlisted word matches no
                    // case and leaves special as it was.
                    switch (p) {
                        case "katana":
                            this.special = 1;
                            break;
                        case "kama":
                            this.special = 2;
                            break;
                        case "cloud":
                            this.special = 3;
                            break;
                        case "other":
                            this.special = 4;
                            break;
                        case "fists":
                            this.special = 5;
                            break;
                    }
                    break;
                case CharMetaCommands.Command.fturn_anim:
                    fturn_anim = p;
                    break;
                case CharMetaCommands.Command.isfriendly:
                    isfriendly = true;
                    break;
                case CharMetaCommands.Command.isknife:
                    isKnife = true;
                    break;
                case CharMetaCommands.Command.activate_anim:
                    this.activate_anim = p;
                    break;
                case CharMetaCommands.Command.suicide_anim:
                    this.suicide_anim = p;
                    break;
                case CharMetaCommands.Command.head_tex:
                    this.headTex = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.torso_tex:
                    this.torsoTex = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.legs_tex:
                    this.legsTex = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.weap_tex:
                    this.weapTex = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.widthbuffer:
                    this.widthbuffer = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.fakeceiling:
                    this.fakeCeiling = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.faketop:
                    this.fakeTop = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.mapwidthbuffer:
                    this.mapWidthBuffer = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.mapheightbuffer:
                    this.mapHeightBuffer = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.isflyinglanding:
                    isFlyingLanding = true;
                    break;
                case CharMetaCommands.Command.ispuppeteer:
                    this.isPuppeteer = true;
                    break;
                case CharMetaCommands.Command.dying_anim:
                    this.dying_anim = p;
                    break;
                case CharMetaCommands.Command.isrobot:
                    this.isRobot = true;
                    break;
                case CharMetaCommands.Command.iszombie:
                    this.isZombie = true;
                    break;
                case CharMetaCommands.Command.isdragon:
                    this.isDragon = true;
                    break;
                case CharMetaCommands.Command.ispuppet:
                    this.isPuppet = true;
                    break;
                case CharMetaCommands.Command.isghost:
                    this.isGhost = true;
                    break;
                case CharMetaCommands.Command.isboss:
                    // Turns on two flags at once. A boss entry therefore needs no separate
                    // ismagicsponge line.
                    this.isBoss = true;
                    this.isMagicSponge = true;
                    break;
                case CharMetaCommands.Command.ismetallegs:
                    this.isMetalLegs = true;
                    break;
                case CharMetaCommands.Command.isquickgrabbable:
                    this.isQuickGrabbable = true;
                    break;
                case CharMetaCommands.Command.isnolegs:
                    this.isNoLegs = true;
                    break;
                case CharMetaCommands.Command.isblocker:
                    this.isBlocker = true;
                    break;
                case CharMetaCommands.Command.isjuggernaut:
                    this.isJuggernaut = true;
                    break;
                case CharMetaCommands.Command.iscyborg:
                    this.isCyborg = true;
                    break;
                case CharMetaCommands.Command.alwaysright:
                    this.alwaysRight = true;
                    break;
                case CharMetaCommands.Command.isRoller:
                    this.isRoller = true;
                    break;
                case CharMetaCommands.Command.ispumpkin:
                    this.isPumpkin = true;
                    break;
                case CharMetaCommands.Command.isGuitar:
                    this.isGuitar = true;
                    break;
                case CharMetaCommands.Command.isViolin:
                    this.isViolin = true;
                    break;
                case CharMetaCommands.Command.isThermop:
                    isThermop = true;
                    break;
                case CharMetaCommands.Command.isNeko:
                    this.isNeko = true;
                    break;
                case CharMetaCommands.Command.isCrow:
                    this.isCrow = true;
                    break;
                case CharMetaCommands.Command.isheavy:
                    this.isHeavy = true;
                    break;
                case CharMetaCommands.Command.isgiant:
                    // Also sets isJuggernaut, so code that checks only isJuggernaut treats giants
                    // the same way.
                    this.isGiant = true;
                    this.isJuggernaut = true;
                    break;
                case CharMetaCommands.Command.kamgrabbed_anim:
                    this.kamgrabbed_anim = p;
                    break;
                case CharMetaCommands.Command.katgrabbed_anim:
                    this.katgrabbed_anim = p;
                    break;
                case CharMetaCommands.Command.jkamgrabbed_anim:
                    this.jkamgrabbed_anim = p;
                    break;
                case CharMetaCommands.Command.jkatgrabbed_anim:
                    this.jkatgrabbed_anim = p;
                    break;
                case CharMetaCommands.Command.ceilrun_anim:
                    this.ceilrun_anim = p;
                    break;
                case CharMetaCommands.Command.ceildrop_anim:
                    this.ceildrop_anim = p;
                    break;
                case CharMetaCommands.Command.wallatk_anim:
                    this.wallatk_anim = p;
                    break;
                case CharMetaCommands.Command.ceilatk_anim:
                    this.ceilatk_anim = p;
                    break;
                case CharMetaCommands.Command.ischair:
                    this.isChair = true;
                    break;
                // The command is named isyuki but the flag it sets is isWelnovo.
                case CharMetaCommands.Command.isyuki:
                    this.isWelnovo = true;
                    break;
                case CharMetaCommands.Command.isdish:
                    this.isDish = true;
                    break;
                case CharMetaCommands.Command.ismara:
                    this.isMara = true;
                    break;
                case CharMetaCommands.Command.ishargreaves:
                    this.isHargreaves = true;
                    break;
                case CharMetaCommands.Command.isloic:
                    this.isLoic = true;
                    break;
                case CharMetaCommands.Command.isjuicyrobot:
                    isJuicyRobot = true;
                    break;
                case CharMetaCommands.Command.spawn_anim:
                    this.spawn_anim = p;
                    break;
                case CharMetaCommands.Command.autogroundsplode:
                    this.autoGroundSplode = true;
                    break;
                case CharMetaCommands.Command.damage:
                    // Divides by 100.0f so the value becomes a fraction: "125" gives 1.25f, and
                    // "0" gives 0f.
                    this.damage = Convert.ToInt32(p) / 100.0f;
                    break;
                case CharMetaCommands.Command.roll_anim:
                    this.roll_anim = p;
                    break;
                case CharMetaCommands.Command.isstopbeforeattack:
                    this.isstopbeforeattack = true;
                    break;
                case CharMetaCommands.Command.issmallblood:
                    issmallblood = true;
                    break;
                case CharMetaCommands.Command.dishgrabbed_anim:
                    this.dishgrabbed_anim = p;
                    break;
                case CharMetaCommands.Command.dishbladegrabbed_anim:
                    this.dishbladegrabbed_anim = p;
                    break;
                case CharMetaCommands.Command.dishkamagrabbed_anim:
                    this.dishkamagrabbed_anim = p;
                    break;
                case CharMetaCommands.Command.dishsawgrabbed_anim:
                    this.dishsawgrabbed_anim = p;
                    break;
                case CharMetaCommands.Command.dishhammergrabbed_anim:
                    this.dishhammergrabbed_anim = p;
                    break;
                case CharMetaCommands.Command.dishhold2grabbed_anim:
                    this.dishhold2grabbed_anim = p;
                    break;
                case CharMetaCommands.Command.altrunstart_anim:
                    this.altRunStart_anim = p;
                    break;
                case CharMetaCommands.Command.painsnd:
                    this.painsnd = p;
                    break;
                case CharMetaCommands.Command.greeneyes:
                    greenEyes = true;
                    break;
                case CharMetaCommands.Command.redeyes:
                    redEyes = true;
                    break;
                case CharMetaCommands.Command.ishypno:
                    ishypno = true;
                    break;
                case CharMetaCommands.Command.blueeyes:
                    blueEyes = true;
                    break;
                case CharMetaCommands.Command.diesnd:
                    this.diesnd = p;
                    break;
                case CharMetaCommands.Command.fiercesnd:
                    this.fiercesnd = p;
                    break;
                case CharMetaCommands.Command.jabsnd:
                    this.jabsnd = p;
                    break;
                case CharMetaCommands.Command.laughsnd:
                    this.laughsnd = p;
                    break;
                case CharMetaCommands.Command.growlsnd:
                    this.growlsnd = p;
                    break;
                case CharMetaCommands.Command.screamsnd:
                    this.screamsnd = p;
                    break;
                case CharMetaCommands.Command.inactive_anim:
                    this.inactive_anim = p;
                    break;
                case CharMetaCommands.Command.nomusic:
                    this.nomusic = true;
                    break;
                case CharMetaCommands.Command.isbreaker:
                    isBreaker = true;
                    break;
                case CharMetaCommands.Command.isbox:
                    isBox = true;
                    break;
                case CharMetaCommands.Command.isforce:
                    isForce = true;
                    break;
                case CharMetaCommands.Command.isglowyblue:
                    isGlowyBlue = true;
                    break;
                case CharMetaCommands.Command.isinvalid:
                    this.isInvalid = true;
                    break;
                case CharMetaCommands.Command.isshop:
                    this.isShop = true;
                    break;
                case CharMetaCommands.Command.toast1:
                    this.toast1 = p;
                    break;
                case CharMetaCommands.Command.toast2:
                    this.toast2 = p;
                    break;
                case CharMetaCommands.Command.introyadd:
                    // Parsed as an int and widened to the float field, so a fractional value is
                    // rejected rather than rounded.
                    this.introyadd = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.exe_anim:
                    this.exe_anim = p;
                    break;
                case CharMetaCommands.Command.turnexetograb:
                    this.turnexetograb = true;
                    break;
                case CharMetaCommands.Command.heightminus:
                    this.heightMinus = Convert.ToInt32(p);
                    break;
                case CharMetaCommands.Command.burnentry:
                    this.burnentry = true;
                    break;
                case CharMetaCommands.Command.istvcrazy:
                    this.isTVCrazy = true;
                    break;
                case CharMetaCommands.Command.iskatana:
                    this.isKatana = true;
                    break;
                case CharMetaCommands.Command.iskama:
                    this.isKama = true;
                    break;
                case CharMetaCommands.Command.isfists:
                    this.isfists = true;
                    break;
                case CharMetaCommands.Command.iscloud:
                    this.isCloud = true;
                    break;
                case CharMetaCommands.Command.issyringe:
                    this.isSyringe = true;
                    break;
                case CharMetaCommands.Command.iscleavers:
                    this.isCleaver = true;
                    break;
                case CharMetaCommands.Command.ishammer:
                    this.isHammer = true;
                    break;
                case CharMetaCommands.Command.isscissors:
                    this.isScissors = true;
                    break;
                case CharMetaCommands.Command.istoaster:
                    this.isToaster = true;
                    break;
                case CharMetaCommands.Command.ismagicsponge:
                    this.isMagicSponge = true;
                    break;
                case CharMetaCommands.Command.inactivefacecenter:
                    this.inactiveFaceCenter = true;
                    break;
                case CharMetaCommands.Command.nogroundzombie:
                    this.nogroundzombie = true;
                    break;
                case CharMetaCommands.Command.issawer:
                    this.isSawer = true;
                    break;
                case CharMetaCommands.Command.ishatless:
                    this.isHatless = true;
                    break;
                case CharMetaCommands.Command.altdefault:
                    this.altdefault = true;
                    break;
            }
        }

        /// <summary>
        /// Builds the path "chars/charMeta/" + path + ".zex", so "Dish" opens
        /// chars/charMeta/Dish.zex relative to the process's current directory. A missing file
        /// makes the StreamReader constructor throw. Each line is handled by itself, and at most
        /// one command is applied per line.
        /// </summary>
        public CharMeta(String path) {
            StreamReader r= new StreamReader("chars/charMeta/" + path + ".zex");
            while (!r.EndOfStream) {
                String line = r.ReadLine();
                // The array position i is passed to DoCommand and cast to the enum. So entry i of
                // CharMetaCommands.command has to describe enum value i for the right field to be
                // set.
                for (int i = 0; i < CharMetaCommands.command.Length; i++) {
                    var c = CharMetaCommands.command[i];
                    // Null slots are skipped, so a command can exist in the enum with no text name
                    // to match.
                    if (c == null) continue;

                    // Without this length check, the Substring below would throw on lines shorter
                    // than the name.
                    if (c.name.Length > line.Length) continue;

                    // This is a case-sensitive prefix test, and the first name in array order that
                    // the line starts with wins. A line starting with a longer name therefore also
                    // matches any shorter name it begins with, if that shorter name comes earlier
                    // in the array. Lines that match no name, such as comments or typos, are
                    // silently ignored.
                    bool found = line.Substring(0, c.name.Length) == c.name;
                    if (!found) continue;

                    // Skips exactly one separator character after the name without checking what
                    // it is. With "speed 12" the name length is 5, so index is 6 and p is "12";
                    // "speed=12" gives the same result.
                    int index = c.name.Length + 1;
                    // A line that is only the name has length equal to the name, so index is one
                    // past the end and the parameter is null. With one trailing character, index
                    // equals the length and p becomes an empty string, which Convert.ToInt32
                    // rejects.
                    if (index > line.Length) {
                        DoCommand(i, null);
                        break;
                    }

                    String p = line.Substring(index);
                    DoCommand(i, p);
                    // Stops the scan after the first match, so later entries in the array are
                    // never tried against this line.
                    break;
                }
            }
        }

        /// <summary>
        /// Reads records of a bool, an Int32 command index and, when the bool is true, a
        /// length-prefixed string read by BinaryReader.ReadString. The indices are the same ones
        /// the text form uses. The caller owns the reader, and this constructor does not close it.
        /// </summary>
        public CharMeta(BinaryReader reader) {
            bool isDone = false;
            // Loops until the terminator record. If the stream ends before one arrives,
            // ReadBoolean or ReadInt32 throws EndOfStreamException.
            while (!isDone) {
                bool withParam = reader.ReadBoolean();
                int i = reader.ReadInt32();

                // A record with a parameter is applied whatever its index, so a negative index
                // here does not end the loop.
                if (withParam) {
                    String s = reader.ReadString();
                    DoCommand(i, s);
                } else if (i < 0) {
                    isDone = true;
                    break;
                } else {
                    // A record with no parameter and a non-negative index is a flag-style command,
                    // applied with a null parameter.
                    DoCommand(i, null);
                }
            }
        }

        /// <summary>
        /// Same choice as GetSpark except that isJuicyRobot is not checked. A character with only
        /// isJuicyRobot set gets FULL from GetSpark but BLOOD from this method.
        /// </summary>
        internal int GetSparks() {
            if (isRobot) {
                return SPARKS_FULL;
            } else if (isCyborg) {
                return SPARKS_CYBLOOD;
            }
            return SPARKS_BLOOD;
        }
    }
}
