using IxdaRo.sprites.debris;
using IxdaRo.sprites.env;
using IxdaRo.sprites.explosions;
using IxdaRo.sprites.freakingLasers;
using IxdaRo.sprites.glow;
using IxdaRo.sprites.gore;
using IxdaRo.sprites.guns;
using IxdaRo.sprites.hit;
using IxdaRo.sprites.items;
using IxdaRo.sprites.magic;
using IxdaRo.sprites.refract;
using IxdaRo.sprites.rockets;
using IxdaRo.sprites.rocks;
using IxdaRo.sprites.thrown;
using IxdaRo.sprites.warp;
using IxdaRo.sprites.zaps;

namespace IxdaRo.sprites
{
    /// <summary>
    /// The sprite types by number: SpriteManager.AddSprite(type, ...) and AddRefractSprite(type, ...)
    /// set Sprite.type, and SpriteManager and HitManager call spriteDef[type] to init, update and draw it.
    /// Every number that a caller adds has a class; the numbers that no caller adds hold a plain
    /// SpriteDef. ShockWave, Cloud and BlastGoo are at no number: nothing adds them.
    /// </summary>
    public class SpriteCatalog
    {
        /// <summary>
        /// One past the highest type number that a caller adds (103, the mega knife).
        /// </summary>
        public const int TYPES = 104;

        /// <summary>
        /// Indexed by Sprite.type. Nothing checks the range, so a type outside 0..TYPES-1 throws
        /// IndexOutOfRangeException when the queued add is made.
        /// </summary>
        public SpriteDef[] spriteDef;

        /// <summary>
        /// Each number gets its own instance, even where numbers share a class. SpriteManager adds
        /// many types by literal number (5 to 9, 16, 18, 20, 31, 46, 99, 100, 102) and tests 4, 13
        /// and 16. Moving a class to another number means changing those calls too.
        /// </summary>
        public SpriteCatalog() {
            // Every slot is filled first, so a number without its own class still has an Init,
            // Update and Draw to call instead of a null.
            spriteDef = new SpriteDef[TYPES];
            for (int i = 0; i < spriteDef.Length; i++)
                spriteDef[i] = new SpriteDef();

            // Must stay at 0: SpriteManager.Index.Spark is 0, and MakeSquirt, MakeJunk and
            // MakeExplosion add sparks through it.
            spriteDef[0] = new Spark();                 // SpriteManager.Index.Spark; flags is its Sprite.Color
            spriteDef[1] = new WarpCleaver();          // warpcleavers: thrown off while warping
            // ProcessAddSprites makes at most one 4 per update, because canBloodArc lets only the
            // first queued one through.
            spriteDef[4] = new BloodArc();              // spin trig, canBloodArc; sprays 6, 7, 8, 9
            spriteDef[5] = new Drop();                 // blood bits of MakeSquirt, MakeJunk and trigger 63
            spriteDef[6] = new Drop();                 // blood bits of MakeSquirt, MakeJunk and BloodArc
            spriteDef[7] = new Mist();                  // GoreSplode at size 11, MakeSquirt, gib sprays
            spriteDef[8] = new Drop();                  // blood drops falling off gibs
            spriteDef[9] = new Squirt();                // the fast squirt of MakeSquirt
            // Must stay at 10 to match SpriteManager.Index.Fire.
            spriteDef[10] = new Fire();                // Index.Fire: MakeMuzzleFlash, the gas can, 83
            spriteDef[11] = new Bullet();               // blam: a hitter that ends on a hit
            spriteDef[12] = new Hit();                  // trig hits: flags is the hit kind, HitManager's type 12
            // DrawThresh tests this number and skips the thresh render point for it.
            spriteDef[13] = new WelnovoWarpBurst();    // Welnovo's warp breaking; thresh, no thresh point
            spriteDef[14] = new WarpStreak();          // Welnovo's warp trail
            spriteDef[15] = new DirtWalkSmoke();       // trigger 105 (dust at the feet), shottygun smoke
            // DrawThresh also skips the thresh render point for 16, testing it by number.
            spriteDef[16] = new BlackSmoke();           // rocket trails and the explosion's clouds
            spriteDef[17] = new Dagger();               // knife flick and throw
            spriteDef[18] = new WhiteSmoke();           // gun smoke, ghost smoke, robot ouch
            // MakeExplosion adds it with size 150 and a zero traj when splash is set.
            spriteDef[20] = new Blast();               // MakeExplosion splash, incubate: hits within size
            spriteDef[21] = new Bullet();               // handgun, auto and silenced shots: the same hitter as 11
            spriteDef[22] = new SparkArc();            // metal's BloodArc: robot spin, HitManager sparks 2
            spriteDef[23] = new Rocket();               // missile: a hitter that explodes
            spriteDef[24] = new Homer();               // trigger 34: a rocket to HitManager; explodes
            spriteDef[25] = new Star();                // CheckSparks: a hurt robot's sparks
            spriteDef[27] = new Drip();                 // GameMap drips falling at 1500
            spriteDef[28] = new Glow();                // GameMap glows, PrisonOut
            spriteDef[29] = new Ash();                  // GameMap ashes
            // 31 is the most added gore: GoreSplode adds 20, MakeMiniBloodSplode adds 8 and
            // MakeJunk adds 2 per call.
            spriteDef[31] = new Drop();                // gore of MakeJunk, GoreSplode, MakeMiniBloodSplode
            spriteDef[32] = new DishWarpIn();           // warp burst drawn back in to its owner
            spriteDef[33] = new WarpStreak();          // with each 70 of a warp
            spriteDef[35] = new Shell();                // ejected with vel 0.05..0.15
            spriteDef[36] = new DrumClip();             // ejected on "cockit"
            spriteDef[37] = new Shotty();               // shotgun pellets (HitManager: 3 sparks for 37)
            spriteDef[38] = new Brass();                // ejected on "click3"
            spriteDef[39] = new Brass();               // ejected on "click3" (trigger 58), as 38
            spriteDef[40] = new Feather();              // crow feathers while airborne
            spriteDef[41] = new SparkArc();            // cloud discharge swing
            spriteDef[42] = new ZapWave();              // cloud discharge bolts
            spriteDef[43] = new Ice();                 // ouch, sawn flesh, a dragon head's trail
            spriteDef[44] = new CircularSaw();         // truck: HitManager treats it as 53
            spriteDef[45] = new HelmetNade();          // helmet nade: as 53 to HitManager; explodes
            spriteDef[46] = new Shell();               // lever and hammer junk (size 0)
            spriteDef[47] = new Pickup();              // Reward.Pickup: flags item, owner co-op item
            spriteDef[49] = new Confetti();             // 500 at once, thrown up
            spriteDef[50] = new Spark();               // knife throw glints
            spriteDef[51] = new BladeFarm();            // exslashy; adds 52 along the ground
            spriteDef[52] = new GroundBlade();         // added by 51 along the ground
            spriteDef[53] = new CircularSaw();          // slashy, thrown at the target
            spriteDef[54] = new ScytheTrail();         // warpscissors, warphammer: swipes while warping
            spriteDef[55] = new Glass();                // smashed glass ("glass")
            spriteDef[56] = new GlassSmoke();           // with 55
            spriteDef[57] = new MagicHealth();          // grab magic: flies to its owner and heals
            spriteDef[58] = new Magicglow();            // glows of the magic and of slammed characters
            spriteDef[59] = new MagicLightning();       // attack magic and zaps: a bolt from loc along traj
            spriteDef[61] = new Smasher();              // jump magic: slams the bad guys
            spriteDef[62] = new MagicSlash();           // added by 63 every frame
            spriteDef[63] = new MagicSlashFarm();       // strong magic
            spriteDef[65] = new MagicHealthGlow();      // trail of 57
            spriteDef[66] = new DragonSpark();          // dragon flame spray
            spriteDef[67] = new Gold();                // a coin of 68; a player who touches it gets 2 gold a size
            spriteDef[68] = new GoldFarm();            // kill gold, MakeGoldFarm: adds size coins (67)
            spriteDef[69] = new Zap();                  // refract, from Skull and ZapBall
            spriteDef[70] = new DishWarpRefract();      // refract, the warp's streaks
            spriteDef[71] = new Heart();                // flies to its owner, +5 hp; trail 72
            spriteDef[72] = new HeartTrail();           // trail of 71, health regen
            spriteDef[73] = new HeartFarm();           // killsToHealth reward: 5 hearts to the killer
            spriteDef[74] = new DishWarpOutRefract();   // refract, warp and gold pickup puff
            spriteDef[75] = new Skull();                // magic refill; trail 76, refract 69
            spriteDef[76] = new SkullTrail();           // trail of 75
            spriteDef[77] = new WelnovoWarpRefract();   // refract, Welnovo's warp
            spriteDef[78] = new WarpStreak();          // with each 77 of Welnovo's warp
            spriteDef[79] = new CloudZap();             // zap glows
            spriteDef[80] = new ZapBall();              // zap ball: a hitter ("zbomb"); adds 81, refract 69
            spriteDef[81] = new ZapBallSrc();           // added by 80
            spriteDef[82] = new ZapStrike();           // trigger 116: hits within 140, above its foot
            spriteDef[83] = new FlameWave();           // trigger 115 "flame": a slanted column hitter
            spriteDef[87] = new Drip();                // CheckDrips: a drippy character
            spriteDef[89] = new TankSmoke();            // the tank stopping
            spriteDef[90] = new MoonRockFarm();         // MoonRocks script command; adds 91
            spriteDef[91] = new MoonRock();             // a hitter; breaks into 92
            spriteDef[92] = new MoonRockBit();          // added by 91
            spriteDef[93] = new CryptRockFarm();       // CryptRocks script command; adds 94
            spriteDef[94] = new CryptRock();           // a hitter as 91 is; breaks into 95
            spriteDef[95] = new CryptRockBit();        // added by 94
            spriteDef[96] = new Dagger();              // trigger 122: HitManager ends it on a hit
            spriteDef[98] = new GibHit();               // a flying gib's hit: flags is the gib, owner its hitOwner
            // MakeExplosion adds 3 of these per round for 6 + (int)(mag * 4) rounds, which is 42
            // at mag 2.
            spriteDef[99] = new BlastBit();             // the explosion's bits
            // MakeExplosion adds 3 per explosion, placed up to 10 * mag from loc.
            spriteDef[100] = new DarkSmoke();           // the explosion's rising smoke
            spriteDef[101] = new Bullet();            // the familiars' lasers: a hitter as 21 is
            // MakeLaserGlow adds two, at 50 and 150 times straj, with sizes 0.5 and 0.15 and owner
            // 0.
            spriteDef[102] = new LaserSrc();            // MakeLaserGlow
            spriteDef[103] = new Spark();             // mega knife glints
        }
    }
}
