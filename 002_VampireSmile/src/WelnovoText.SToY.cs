/*
 * Supplies display text as static read-only string properties, each backed by one named entry in a
 * resource table. Every getter sends a fixed key literal and the class-wide resourceCulture value
 * to ResourceManager.GetString and returns the result unchanged. The getters keep no state of
 * their own and cache nothing, so each read performs a fresh lookup. The culture in
 * resourceCulture at the moment of the read decides which text comes back. Assigning a different
 * culture before later reads changes what those reads return, and reads made before the change are
 * not affected.
 */
namespace IxdaRo {
    internal partial class WelnovoText {

        /// <summary>
        /// The string literal passed to GetString is what binds this property to its resource
        /// entry; the property name is only the C# handle. Renaming summitKey in code leaves the
        /// lookup of "summitKey" working. Editing the literal instead points the getter at a
        /// different entry, and the old text is no longer reached. In this file every property's
        /// name is spelled the same as its key, and that match is what lets a reader find the
        /// resource entry from the property.
        /// </summary>
        internal static string summitKey {
            get {
                return ResourceManager.GetString("summitKey", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each getter is a separate static member with no parameters, so callers cannot pass a key
        /// at run time. Text that is not listed here as a property cannot be reached through this
        /// class by name, and adding a new entry means adding both the resource and a matching
        /// getter.
        /// </summary>
        internal static string sunkenArmory {
            get {
                return ResourceManager.GetString("sunkenArmory", resourceCulture);
            }
        }
        
        /// <summary>
        /// switchLoadouts and switchWeapons are two independent entries. Neither getter reads the
        /// other or shares a value with it, so changing one entry's text leaves the other as it
        /// was.
        /// </summary>
        internal static string switchLoadouts {
            get {
                return ResourceManager.GetString("switchLoadouts", resourceCulture);
            }
        }
        
        internal static string switchWeapons {
            get {
                return ResourceManager.GetString("switchWeapons", resourceCulture);
            }
        }
        
        /// <summary>
        /// Twenty-two consecutive properties share the "syringe_" prefix, running from
        /// addictsImpaler to wallPlunger. The prefix is only part of each literal key. Nothing here
        /// groups, lists or enumerates the entries by prefix, so a caller that needs all of them
        /// must name each property itself.
        /// </summary>
        internal static string syringe_addictsImpaler {
            get {
                return ResourceManager.GetString("syringe_addictsImpaler", resourceCulture);
            }
        }
        
        internal static string syringe_airPunch {
            get {
                return ResourceManager.GetString("syringe_airPunch", resourceCulture);
            }
        }
        
        internal static string syringe_bloodCocktail {
            get {
                return ResourceManager.GetString("syringe_bloodCocktail", resourceCulture);
            }
        }
        
        internal static string syringe_bonePunch {
            get {
                return ResourceManager.GetString("syringe_bonePunch", resourceCulture);
            }
        }
        
        /// <summary>
        /// clinicalShot, quickShot, sterilShot and straightShot end in the same word, but each is
        /// looked up by its own full key. No text is shared or derived between them, and each
        /// resolves against resourceCulture on its own.
        /// </summary>
        internal static string syringe_clinicalShot {
            get {
                return ResourceManager.GetString("syringe_clinicalShot", resourceCulture);
            }
        }
        
        internal static string syringe_eyestabber {
            get {
                return ResourceManager.GetString("syringe_eyestabber", resourceCulture);
            }
        }
        
        internal static string syringe_finalDrain {
            get {
                return ResourceManager.GetString("syringe_finalDrain", resourceCulture);
            }
        }
        
        /// <summary>
        /// hypodermicRain and hypodermicStorm differ only in their last word and are separate keys.
        /// Replacing the text of one entry in the resource table does not touch the other.
        /// </summary>
        internal static string syringe_hypodermicRain {
            get {
                return ResourceManager.GetString("syringe_hypodermicRain", resourceCulture);
            }
        }
        
        internal static string syringe_hypodermicStorm {
            get {
                return ResourceManager.GetString("syringe_hypodermicStorm", resourceCulture);
            }
        }
        
        internal static string syringe_immunoUppercut {
            get {
                return ResourceManager.GetString("syringe_immunoUppercut", resourceCulture);
            }
        }
        
        internal static string syringe_morbidDrain {
            get {
                return ResourceManager.GetString("syringe_morbidDrain", resourceCulture);
            }
        }
        
        internal static string syringe_numbingDrain {
            get {
                return ResourceManager.GetString("syringe_numbingDrain", resourceCulture);
            }
        }
        
        internal static string syringe_plasticDevour {
            get {
                return ResourceManager.GetString("syringe_plasticDevour", resourceCulture);
            }
        }
        
        internal static string syringe_plungerDrop {
            get {
                return ResourceManager.GetString("syringe_plungerDrop", resourceCulture);
            }
        }
        
        internal static string syringe_quickShot {
            get {
                return ResourceManager.GetString("syringe_quickShot", resourceCulture);
            }
        }
        
        internal static string syringe_skyPlunger {
            get {
                return ResourceManager.GetString("syringe_skyPlunger", resourceCulture);
            }
        }
        
        internal static string syringe_sterilShot {
            get {
                return ResourceManager.GetString("syringe_sterilShot", resourceCulture);
            }
        }
        
        internal static string syringe_sterilUppercut {
            get {
                return ResourceManager.GetString("syringe_sterilUppercut", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal is passed exactly as written, character for character. Whatever is done
        /// to the spelling must be done to the resource entry and to this literal together, or the
        /// lookup stops matching.
        /// </summary>
        internal static string syringe_sterlize {
            get {
                return ResourceManager.GetString("syringe_sterlize", resourceCulture);
            }
        }
        
        internal static string syringe_straightShot {
            get {
                return ResourceManager.GetString("syringe_straightShot", resourceCulture);
            }
        }
        
        internal static string syringe_viciousStab {
            get {
                return ResourceManager.GetString("syringe_viciousStab", resourceCulture);
            }
        }
        
        internal static string syringe_wallPlunger {
            get {
                return ResourceManager.GetString("syringe_wallPlunger", resourceCulture);
            }
        }
        
        /// <summary>
        /// theDishwasher, theGuillotine, thePit, theprisoner and theStagnantNightmare mix letter
        /// case in their keys. Each literal is sent as spelled, so code that builds one of these
        /// names from pieces, instead of using the property, must reproduce the exact casing.
        /// </summary>
        internal static string theDishwasher {
            get {
                return ResourceManager.GetString("theDishwasher", resourceCulture);
            }
        }
        
        internal static string theGuillotine {
            get {
                return ResourceManager.GetString("theGuillotine", resourceCulture);
            }
        }
        
        internal static string thePit {
            get {
                return ResourceManager.GetString("thePit", resourceCulture);
            }
        }
        
        internal static string theprisoner {
            get {
                return ResourceManager.GetString("theprisoner", resourceCulture);
            }
        }
        
        internal static string theStagnantNightmare {
            get {
                return ResourceManager.GetString("theStagnantNightmare", resourceCulture);
            }
        }
        
        /// <summary>
        /// threedee, threedeeBead and threedeeBeadDesc1 are three distinct entries. The description
        /// is its own key and is not composed from the bead name, so the two texts are translated
        /// and changed separately.
        /// </summary>
        internal static string threedee {
            get {
                return ResourceManager.GetString("threedee", resourceCulture);
            }
        }
        
        internal static string threedeeBead {
            get {
                return ResourceManager.GetString("threedeeBead", resourceCulture);
            }
        }
        
        internal static string threedeeBeadDesc1 {
            get {
                return ResourceManager.GetString("threedeeBeadDesc1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The off and on states come from two separate keys rather than one entry with a flag. The
        /// caller picks threedeetvoff or threedeetvon from its own state, because these getters
        /// receive no value that could choose for them.
        /// </summary>
        internal static string threedeetvoff {
            get {
                return ResourceManager.GetString("threedeetvoff", resourceCulture);
            }
        }
        
        internal static string threedeetvon {
            get {
                return ResourceManager.GetString("threedeetvon", resourceCulture);
            }
        }
        
        /// <summary>
        /// The timebridge keys carry numeric segments, but each key is written out in full as a
        /// literal and no getter builds a key from numbers. A caller cannot loop over these by
        /// index. For example, the group named timebridge_3_4 has exactly three properties:
        /// text1_0_0, text1_0_1 and text2_1_0, and reaching the third means naming it directly.
        /// </summary>
        internal static string timebridge_1_0_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_1_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string timebridge_2_2_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_2_2_text1_0_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// timebridge_3_4_text1_0_0 and timebridge_3_4_text1_0_1 differ only in the final digit.
        /// They are still separate resource entries, and one does not fall back to the other when
        /// its text is missing.
        /// </summary>
        internal static string timebridge_3_4_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_3_4_text1_0_0", resourceCulture);
            }
        }
        
        internal static string timebridge_3_4_text1_0_1 {
            get {
                return ResourceManager.GetString("timebridge_3_4_text1_0_1", resourceCulture);
            }
        }
        
        internal static string timebridge_3_4_text2_1_0 {
            get {
                return ResourceManager.GetString("timebridge_3_4_text2_1_0", resourceCulture);
            }
        }
        
        internal static string timebridge_4_6_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_4_6_text1_0_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The group named timebridge_5_8 has two properties here, text1_0_0 and text2_1_0. There
        /// is no text1_0_1 getter in this group, so that key, even if the table held it, has no
        /// property to reach it by.
        /// </summary>
        internal static string timebridge_5_8_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_5_8_text1_0_0", resourceCulture);
            }
        }
        
        internal static string timebridge_5_8_text2_1_0 {
            get {
                return ResourceManager.GetString("timebridge_5_8_text2_1_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// timebridge_board_3 has five properties. Two of them, text3_2_0 and text3_2_1, share the
        /// text3_2 stem and differ only in their last segment, which is the same suffix pattern
        /// used by the numbered groups above.
        /// </summary>
        internal static string timebridge_board_3_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_board_3_text1_0_0", resourceCulture);
            }
        }
        
        internal static string timebridge_board_3_text2_1_0 {
            get {
                return ResourceManager.GetString("timebridge_board_3_text2_1_0", resourceCulture);
            }
        }
        
        internal static string timebridge_board_3_text3_2_0 {
            get {
                return ResourceManager.GetString("timebridge_board_3_text3_2_0", resourceCulture);
            }
        }
        
        internal static string timebridge_board_3_text3_2_1 {
            get {
                return ResourceManager.GetString("timebridge_board_3_text3_2_1", resourceCulture);
            }
        }
        
        internal static string timebridge_board_3_text4_3_0 {
            get {
                return ResourceManager.GetString("timebridge_board_3_text4_3_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The church, in, news and prison timebridge groups follow the same key scheme.
        /// timebridge_church_1 has three entries, timebridge_in_9 has two, and both
        /// timebridge_news_5 and timebridge_prison_7 have five, each ending in _0 only.
        /// </summary>
        internal static string timebridge_church_1_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_church_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string timebridge_church_1_text2_1_0 {
            get {
                return ResourceManager.GetString("timebridge_church_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string timebridge_church_1_text3_2_0 {
            get {
                return ResourceManager.GetString("timebridge_church_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string timebridge_in_9_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_in_9_text1_0_0", resourceCulture);
            }
        }
        
        internal static string timebridge_in_9_text2_1_0 {
            get {
                return ResourceManager.GetString("timebridge_in_9_text2_1_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each property returns only the stored text. None of these getters takes arguments or
        /// formats values, so any filling of numbers or names into the text happens in the calling
        /// code after the read.
        /// </summary>
        internal static string timebridge_news_5_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_news_5_text1_0_0", resourceCulture);
            }
        }
        
        internal static string timebridge_news_5_text2_1_0 {
            get {
                return ResourceManager.GetString("timebridge_news_5_text2_1_0", resourceCulture);
            }
        }
        
        internal static string timebridge_news_5_text3_2_0 {
            get {
                return ResourceManager.GetString("timebridge_news_5_text3_2_0", resourceCulture);
            }
        }
        
        internal static string timebridge_news_5_text4_3_0 {
            get {
                return ResourceManager.GetString("timebridge_news_5_text4_3_0", resourceCulture);
            }
        }
        
        internal static string timebridge_news_5_text5_4_0 {
            get {
                return ResourceManager.GetString("timebridge_news_5_text5_4_0", resourceCulture);
            }
        }
        
        internal static string timebridge_prison_7_text1_0_0 {
            get {
                return ResourceManager.GetString("timebridge_prison_7_text1_0_0", resourceCulture);
            }
        }
        
        internal static string timebridge_prison_7_text2_1_0 {
            get {
                return ResourceManager.GetString("timebridge_prison_7_text2_1_0", resourceCulture);
            }
        }
        
        internal static string timebridge_prison_7_text3_2_0 {
            get {
                return ResourceManager.GetString("timebridge_prison_7_text3_2_0", resourceCulture);
            }
        }
        
        internal static string timebridge_prison_7_text4_3_0 {
            get {
                return ResourceManager.GetString("timebridge_prison_7_text4_3_0", resourceCulture);
            }
        }
        
        internal static string timebridge_prison_7_text5_4_0 {
            get {
                return ResourceManager.GetString("timebridge_prison_7_text5_4_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Ten properties share the "toaster_" prefix, from aerialAppliance to toasterInTheTub, and
        /// each is looked up independently. Note that toasterTut1 to toasterTut3 below start with
        /// "toaster" but have no underscore, so they do not share this prefix.
        /// </summary>
        internal static string toaster_aerialAppliance {
            get {
                return ResourceManager.GetString("toaster_aerialAppliance", resourceCulture);
            }
        }
        
        internal static string toaster_airpliance {
            get {
                return ResourceManager.GetString("toaster_airpliance", resourceCulture);
            }
        }
        
        internal static string toaster_breakfastBash {
            get {
                return ResourceManager.GetString("toaster_breakfastBash", resourceCulture);
            }
        }
        
        internal static string toaster_clobber {
            get {
                return ResourceManager.GetString("toaster_clobber", resourceCulture);
            }
        }
        
        internal static string toaster_electricUppercut {
            get {
                return ResourceManager.GetString("toaster_electricUppercut", resourceCulture);
            }
        }
        
        internal static string toaster_flyingSoak {
            get {
                return ResourceManager.GetString("toaster_flyingSoak", resourceCulture);
            }
        }
        
        internal static string toaster_kitchenCombo {
            get {
                return ResourceManager.GetString("toaster_kitchenCombo", resourceCulture);
            }
        }
        
        internal static string toaster_razorCord {
            get {
                return ResourceManager.GetString("toaster_razorCord", resourceCulture);
            }
        }
        
        internal static string toaster_superSoak {
            get {
                return ResourceManager.GetString("toaster_superSoak", resourceCulture);
            }
        }
        
        internal static string toaster_toasterInTheTub {
            get {
                return ResourceManager.GetString("toaster_toasterInTheTub", resourceCulture);
            }
        }
        
        /// <summary>
        /// toasterTut1 to toasterTut3 are numbered, yet no getter accepts an index. A caller
        /// stepping through them in order must map a step number to the right property itself; for
        /// example, step 2 maps to toasterTut2, and nothing here handles a step 4.
        /// </summary>
        internal static string toasterTut1 {
            get {
                return ResourceManager.GetString("toasterTut1", resourceCulture);
            }
        }
        
        internal static string toasterTut2 {
            get {
                return ResourceManager.GetString("toasterTut2", resourceCulture);
            }
        }
        
        internal static string toasterTut3 {
            get {
                return ResourceManager.GetString("toasterTut3", resourceCulture);
            }
        }
        
        /// <summary>
        /// totalentries and totalPlayers differ in casing style, but each literal is sent exactly
        /// as written, so the casing in each key must match its resource entry.
        /// </summary>
        internal static string totalentries {
            get {
                return ResourceManager.GetString("totalentries", resourceCulture);
            }
        }
        
        internal static string totalPlayers {
            get {
                return ResourceManager.GetString("totalPlayers", resourceCulture);
            }
        }
        
        internal static string tourney {
            get {
                return ResourceManager.GetString("tourney", resourceCulture);
            }
        }
        
        /// <summary>
        /// towerKey, summitKey and vaultKey share a suffix but sit apart in this list. They are
        /// ordered by name rather than by meaning, so related entries are not always next to each
        /// other.
        /// </summary>
        internal static string towerKey {
            get {
                return ResourceManager.GetString("towerKey", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three unlock messages are separate entries. unlockedsamuraiDiff1 and
        /// unlockedsamuraiDiff2 differ only in their final digit and are chosen by name, not by a
        /// number passed in.
        /// </summary>
        internal static string unlockedDishwasherCampaign {
            get {
                return ResourceManager.GetString("unlockedDishwasherCampaign", resourceCulture);
            }
        }
        
        internal static string unlockedsamuraiDiff1 {
            get {
                return ResourceManager.GetString("unlockedsamuraiDiff1", resourceCulture);
            }
        }
        
        internal static string unlockedsamuraiDiff2 {
            get {
                return ResourceManager.GetString("unlockedsamuraiDiff2", resourceCulture);
            }
        }
        
        internal static string unlockFullGame {
            get {
                return ResourceManager.GetString("unlockFullGame", resourceCulture);
            }
        }
        
        /// <summary>
        /// Short keys such as updating, use and used are plain identifiers. Each returns its text
        /// under the current resourceCulture like every other getter, and none is treated
        /// differently.
        /// </summary>
        internal static string updating {
            get {
                return ResourceManager.GetString("updating", resourceCulture);
            }
        }
        
        internal static string use {
            get {
                return ResourceManager.GetString("use", resourceCulture);
            }
        }
        
        /// <summary>
        /// use and used are two separate entries, and one is not derived from the other by
        /// appending text. Each has its own translation in the resource table.
        /// </summary>
        internal static string used {
            get {
                return ResourceManager.GetString("used", resourceCulture);
            }
        }
        
        /// <summary>
        /// uziTut1 to uziTut5 form a numbered set of five properties. As with the other tutorial
        /// sets, no getter takes an index, so any sequencing is the caller's job.
        /// </summary>
        internal static string uziTut1 {
            get {
                return ResourceManager.GetString("uziTut1", resourceCulture);
            }
        }
        
        internal static string uziTut2 {
            get {
                return ResourceManager.GetString("uziTut2", resourceCulture);
            }
        }
        
        internal static string uziTut3 {
            get {
                return ResourceManager.GetString("uziTut3", resourceCulture);
            }
        }
        
        internal static string uziTut4 {
            get {
                return ResourceManager.GetString("uziTut4", resourceCulture);
            }
        }
        
        internal static string uziTut5 {
            get {
                return ResourceManager.GetString("uziTut5", resourceCulture);
            }
        }
        
        /// <summary>
        /// vampire is followed by vampire_desc1 to vampire_desc4, four description entries. The
        /// getters do not join them, so a caller that shows the full text must read each part and
        /// combine them itself.
        /// </summary>
        internal static string vampire {
            get {
                return ResourceManager.GetString("vampire", resourceCulture);
            }
        }
        
        internal static string vampire_desc1 {
            get {
                return ResourceManager.GetString("vampire_desc1", resourceCulture);
            }
        }
        
        internal static string vampire_desc2 {
            get {
                return ResourceManager.GetString("vampire_desc2", resourceCulture);
            }
        }
        
        internal static string vampire_desc3 {
            get {
                return ResourceManager.GetString("vampire_desc3", resourceCulture);
            }
        }
        
        internal static string vampire_desc4 {
            get {
                return ResourceManager.GetString("vampire_desc4", resourceCulture);
            }
        }
        
        internal static string vaultKey {
            get {
                return ResourceManager.GetString("vaultKey", resourceCulture);
            }
        }
        
        /// <summary>
        /// vibration, vibrationoff and vibrationon are three keys: one for a label and two for
        /// state text. The caller chooses between off and on, since these getters take no setting
        /// as input.
        /// </summary>
        internal static string vibration {
            get {
                return ResourceManager.GetString("vibration", resourceCulture);
            }
        }
        
        internal static string vibrationoff {
            get {
                return ResourceManager.GetString("vibrationoff", resourceCulture);
            }
        }
        
        internal static string vibrationon {
            get {
                return ResourceManager.GetString("vibrationon", resourceCulture);
            }
        }
        
        /// <summary>
        /// viewGamercard and viewLeaderboards return only their text and perform no action. Any
        /// behavior tied to these entries lives with the code that displays them.
        /// </summary>
        internal static string viewGamercard {
            get {
                return ResourceManager.GetString("viewGamercard", resourceCulture);
            }
        }
        
        internal static string viewLeaderboards {
            get {
                return ResourceManager.GetString("viewLeaderboards", resourceCulture);
            }
        }
        
        /// <summary>
        /// violenceHammerUpgradeDesc1 has its own key and is not built from the violenceHammer
        /// text, so renaming the item in the resource table does not change the description.
        /// </summary>
        internal static string violenceHammer {
            get {
                return ResourceManager.GetString("violenceHammer", resourceCulture);
            }
        }
        
        internal static string violenceHammerUpgradeDesc1 {
            get {
                return ResourceManager.GetString("violenceHammerUpgradeDesc1", resourceCulture);
            }
        }
        
        /// <summary>
        /// waiting and waitingForHost are two separate entries. Showing the longer one does not
        /// involve the shorter one.
        /// </summary>
        internal static string waiting {
            get {
                return ResourceManager.GetString("waiting", resourceCulture);
            }
        }
        
        internal static string waitingForHost {
            get {
                return ResourceManager.GetString("waitingForHost", resourceCulture);
            }
        }
        
        /// <summary>
        /// warpRoll stands apart from warpTut1 to warpTut5, which form a five-step numbered set.
        /// These getters give no way to count the set, so the number of steps is fixed by the
        /// properties present.
        /// </summary>
        internal static string warpRoll {
            get {
                return ResourceManager.GetString("warpRoll", resourceCulture);
            }
        }
        
        internal static string warpTut1 {
            get {
                return ResourceManager.GetString("warpTut1", resourceCulture);
            }
        }
        
        internal static string warpTut2 {
            get {
                return ResourceManager.GetString("warpTut2", resourceCulture);
            }
        }
        
        internal static string warpTut3 {
            get {
                return ResourceManager.GetString("warpTut3", resourceCulture);
            }
        }
        
        internal static string warpTut4 {
            get {
                return ResourceManager.GetString("warpTut4", resourceCulture);
            }
        }
        
        internal static string warpTut5 {
            get {
                return ResourceManager.GetString("warpTut5", resourceCulture);
            }
        }
        
        internal static string weeklyRush {
            get {
                return ResourceManager.GetString("weeklyRush", resourceCulture);
            }
        }
        
        /// <summary>
        /// Welcome is the one key in this list that starts with a capital letter. Its literal is
        /// sent exactly as written, and the same holds for every other key.
        /// </summary>
        internal static string Welcome {
            get {
                return ResourceManager.GetString("Welcome", resourceCulture);
            }
        }
        
        /// <summary>
        /// whoContinues reads like a prompt, but the getter only returns text. Gathering and
        /// handling any answer happens elsewhere.
        /// </summary>
        internal static string whoContinues {
            get {
                return ResourceManager.GetString("whoContinues", resourceCulture);
            }
        }
        
        /// <summary>
        /// wineBead is followed by wineBeadDesc1 and wineBeadDesc2. These are two description
        /// parts, compared with the single description part for threedeeBead above.
        /// </summary>
        internal static string wineBead {
            get {
                return ResourceManager.GetString("wineBead", resourceCulture);
            }
        }
        
        internal static string wineBeadDesc1 {
            get {
                return ResourceManager.GetString("wineBeadDesc1", resourceCulture);
            }
        }
        
        internal static string wineBeadDesc2 {
            get {
                return ResourceManager.GetString("wineBeadDesc2", resourceCulture);
            }
        }
        
        /// <summary>
        /// writeFail and writeFailed are two distinct keys with separate texts. A caller must pick
        /// the intended one, because neither getter falls back to the other.
        /// </summary>
        internal static string writeFail {
            get {
                return ResourceManager.GetString("writeFail", resourceCulture);
            }
        }
        
        internal static string writeFailed {
            get {
                return ResourceManager.GetString("writeFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// xboxLive, xboxLiveArcade and xboxLiveMultiplayer are independent entries. The longer
        /// keys are not formed by adding text to the shortest one.
        /// </summary>
        internal static string xboxLive {
            get {
                return ResourceManager.GetString("xboxLive", resourceCulture);
            }
        }
        
        internal static string xboxLiveArcade {
            get {
                return ResourceManager.GetString("xboxLiveArcade", resourceCulture);
            }
        }
        
        internal static string xboxLiveMultiplayer {
            get {
                return ResourceManager.GetString("xboxLiveMultiplayer", resourceCulture);
            }
        }
        
        /// <summary>
        /// youAreDead returns its stored text with no check added. Whatever GetString yields for
        /// this key passes to the caller unchanged, so any guard against an unexpected result
        /// belongs to the caller.
        /// </summary>
        internal static string youAreDead {
            get {
                return ResourceManager.GetString("youAreDead", resourceCulture);
            }
        }
        
        /// <summary>
        /// youMustBeSignedInLive1 to youMustBeSignedInLive3 are three numbered parts. The caller
        /// decides whether to show them separately or joined, because no getter here combines them.
        /// </summary>
        internal static string youMustBeSignedInLive1 {
            get {
                return ResourceManager.GetString("youMustBeSignedInLive1", resourceCulture);
            }
        }
        
        internal static string youMustBeSignedInLive2 {
            get {
                return ResourceManager.GetString("youMustBeSignedInLive2", resourceCulture);
            }
        }
        
        internal static string youMustBeSignedInLive3 {
            get {
                return ResourceManager.GetString("youMustBeSignedInLive3", resourceCulture);
            }
        }
        
        /// <summary>
        /// youWillLose1 and youWillLose2 follow the same numbered pattern. Each part is looked up
        /// on its own, so the two parts can come back in a matching culture only if resourceCulture
        /// stays the same between the two reads.
        /// </summary>
        internal static string youWillLose1 {
            get {
                return ResourceManager.GetString("youWillLose1", resourceCulture);
            }
        }
        
        internal static string youWillLose2 {
            get {
                return ResourceManager.GetString("youWillLose2", resourceCulture);
            }
        }
        
        /// <summary>
        /// The bare key "welnovo" is a different entry from the many keys below that begin with
        /// "welnovo_". Lookups match whole keys and never prefixes, so reading this property never
        /// returns any of those entries.
        /// </summary>
        internal static string welnovo {
            get {
                return ResourceManager.GetString("welnovo", resourceCulture);
            }
        }
        
        /// <summary>
        /// The aqua group uses the form text_0_0 through text_4_0, with an underscore right after
        /// "text". Groups that follow, such as cafe, use text1_0_0 with a digit right after "text".
        /// Code that builds key strings by hand must follow the exact form of each group; the
        /// properties avoid this by spelling every key out in full.
        /// </summary>
        internal static string welnovo_aqua_welnovo_0_text_0_0 {
            get {
                return ResourceManager.GetString("welnovo_aqua_welnovo_0_text_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_aqua_welnovo_0_text_1_0 {
            get {
                return ResourceManager.GetString("welnovo_aqua_welnovo_0_text_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_aqua_welnovo_0_text_2_0 {
            get {
                return ResourceManager.GetString("welnovo_aqua_welnovo_0_text_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_aqua_welnovo_0_text_2_1 {
            get {
                return ResourceManager.GetString("welnovo_aqua_welnovo_0_text_2_1", resourceCulture);
            }
        }
        
        internal static string welnovo_aqua_welnovo_0_text_3_0 {
            get {
                return ResourceManager.GetString("welnovo_aqua_welnovo_0_text_3_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Six aqua entries exist. Only text_2 has two variants, _2_0 and _2_1, and every other
        /// step has a single _0 entry.
        /// </summary>
        internal static string welnovo_aqua_welnovo_0_text_4_0 {
            get {
                return ResourceManager.GetString("welnovo_aqua_welnovo_0_text_4_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The cafe group has five entries, text1_0_0 to text5_4_0, and each ends in _0. This group
        /// has no second variant for any step.
        /// </summary>
        internal static string welnovo_cafe_welnovo_0_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_cafe_welnovo_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_cafe_welnovo_0_text2_1_0 {
            get {
                return ResourceManager.GetString("welnovo_cafe_welnovo_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_cafe_welnovo_0_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_cafe_welnovo_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_cafe_welnovo_0_text4_3_0 {
            get {
                return ResourceManager.GetString("welnovo_cafe_welnovo_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string welnovo_cafe_welnovo_0_text5_4_0 {
            get {
                return ResourceManager.GetString("welnovo_cafe_welnovo_0_text5_4_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The closet group has six entries. Steps text2 and text3 each have a _0 and a _1 variant,
        /// while steps text1 and text4 have only _0.
        /// </summary>
        internal static string welnovo_closet_welnovo_0_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_closet_welnovo_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_closet_welnovo_0_text2_1_0 {
            get {
                return ResourceManager.GetString("welnovo_closet_welnovo_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_closet_welnovo_0_text2_1_1 {
            get {
                return ResourceManager.GetString("welnovo_closet_welnovo_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string welnovo_closet_welnovo_0_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_closet_welnovo_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_closet_welnovo_0_text3_2_1 {
            get {
                return ResourceManager.GetString("welnovo_closet_welnovo_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string welnovo_closet_welnovo_0_text4_3_0 {
            get {
                return ResourceManager.GetString("welnovo_closet_welnovo_0_text4_3_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The crypt group holds eight properties. Variant pairs appear at text2_1 and text6_5, and
        /// the other steps have a single entry.
        /// </summary>
        internal static string welnovo_crypt_welnovo_0_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_crypt_welnovo_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_crypt_welnovo_0_text2_1_0 {
            get {
                return ResourceManager.GetString("welnovo_crypt_welnovo_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_crypt_welnovo_0_text2_1_1 {
            get {
                return ResourceManager.GetString("welnovo_crypt_welnovo_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string welnovo_crypt_welnovo_0_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_crypt_welnovo_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_crypt_welnovo_0_text4_3_0 {
            get {
                return ResourceManager.GetString("welnovo_crypt_welnovo_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string welnovo_crypt_welnovo_0_text5_4_0 {
            get {
                return ResourceManager.GetString("welnovo_crypt_welnovo_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string welnovo_crypt_welnovo_0_text6_5_0 {
            get {
                return ResourceManager.GetString("welnovo_crypt_welnovo_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string welnovo_crypt_welnovo_0_text6_5_1 {
            get {
                return ResourceManager.GetString("welnovo_crypt_welnovo_0_text6_5_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The gross group runs from text1_0_0 to text9_8_0, ten properties in all. Only text2_1
        /// has a second variant, _1. Each entry is still a separate lookup with no link to the
        /// others.
        /// </summary>
        internal static string welnovo_gross_gross_0_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_gross_gross_0_text2_1_0 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_gross_gross_0_text2_1_1 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string welnovo_gross_gross_0_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_gross_gross_0_text4_3_0 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string welnovo_gross_gross_0_text5_4_0 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string welnovo_gross_gross_0_text6_5_0 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string welnovo_gross_gross_0_text7_6_0 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text7_6_0", resourceCulture);
            }
        }
        
        internal static string welnovo_gross_gross_0_text8_7_0 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text8_7_0", resourceCulture);
            }
        }
        
        internal static string welnovo_gross_gross_0_text9_8_0 {
            get {
                return ResourceManager.GetString("welnovo_gross_gross_0_text9_8_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ohno_dish_0 group has five entries, with variant pairs at text2_1 and text3_2.
        /// </summary>
        internal static string welnovo_ohno_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_0_text2_1_1 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_0_text3_2_1 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_0_text3_2_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// ohno_dish_2 is the only group here with three variants of one step: text2_1_0, text2_1_1
        /// and text2_1_2. A caller choosing among them must name the property it wants, since
        /// nothing here selects a variant.
        /// </summary>
        internal static string welnovo_ohno_dish_2_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_2_text1_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_2_text1_0_1 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_2_text1_0_1", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_2_text2_1_0 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_2_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_2_text2_1_1 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_2_text2_1_1", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_2_text2_1_2 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_2_text2_1_2", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_2_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_2_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_dish_2_text3_2_1 {
            get {
                return ResourceManager.GetString("welnovo_ohno_dish_2_text3_2_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// ohno_welnovo_1 has four entries, and only its last step, text3_2, has a second variant.
        /// </summary>
        internal static string welnovo_ohno_welnovo_1_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_ohno_welnovo_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_welnovo_1_text2_1_0 {
            get {
                return ResourceManager.GetString("welnovo_ohno_welnovo_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_welnovo_1_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_ohno_welnovo_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_ohno_welnovo_1_text3_2_1 {
            get {
                return ResourceManager.GetString("welnovo_ohno_welnovo_1_text3_2_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// prison_hockey uses the same underscore form as aqua, text_0_0 to text_5_0. It has seven
        /// properties, with a second variant only at text_3.
        /// </summary>
        internal static string welnovo_prison_hockey_0_text_0_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_hockey_0_text_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_hockey_0_text_1_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_hockey_0_text_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_hockey_0_text_2_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_hockey_0_text_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_hockey_0_text_3_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_hockey_0_text_3_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_hockey_0_text_3_1 {
            get {
                return ResourceManager.GetString("welnovo_prison_hockey_0_text_3_1", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_hockey_0_text_4_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_hockey_0_text_4_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_hockey_0_text_5_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_hockey_0_text_5_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// prison_prison_1 is the largest group shown, with thirteen properties. Steps text6_5,
        /// text7_6, text8_7 and text9_8 each come in _0 and _1 variants.
        /// </summary>
        internal static string welnovo_prison_prison_1_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text2_1_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text4_3_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text5_4_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text5_4_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text6_5_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text6_5_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text6_5_1 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text6_5_1", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text7_6_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text7_6_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text7_6_1 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text7_6_1", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text8_7_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text8_7_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text8_7_1 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text8_7_1", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text9_8_0 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text9_8_0", resourceCulture);
            }
        }
        
        internal static string welnovo_prison_prison_1_text9_8_1 {
            get {
                return ResourceManager.GetString("welnovo_prison_prison_1_text9_8_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// puppets_puppet_0_text1_0_0 is the only puppets entry shown and follows the text1_0_0
        /// form. Like every getter above, it resolves against resourceCulture each time it is read.
        /// </summary>
        internal static string welnovo_puppets_puppet_0_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_puppets_puppet_0_text1_0_0", resourceCulture);
            }
        }
    }
}
