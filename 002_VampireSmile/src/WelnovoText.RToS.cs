/*
 * Exposes localized text entries as read-only static string properties, one property per entry.
 * Each getter passes a fixed key to ResourceManager.GetString together with the shared
 * resourceCulture value and returns the result unchanged. The key literal is spelled exactly like
 * the property that holds it. Nothing is cached here, so every read repeats the lookup. The
 * properties are independent of one another and can be read in any order.
 */
namespace IxdaRo {
    internal partial class WelnovoText {
        /// <summary>
        /// Every property below has this same shape. The quoted literal, not the property name, is
        /// what the lookup uses. Renaming a property alone leaves its lookup working, but editing
        /// the literal makes the getter ask for a different entry. Adding a text therefore needs
        /// both a new property and a resource entry spelled exactly like its literal.
        /// </summary>
        internal static string raven_raven_0_text1_0_0 {
            // There is only a getter, so none of these properties can be assigned. Each read calls
            // GetString again instead of reusing an earlier result.
            get {
                // resourceCulture is read at the moment of each call, so the value it holds then
                // decides which text comes back. Whatever GetString returns, including for a key
                // it cannot find, goes straight to the caller. No fallback text or null check is
                // applied here.
                return ResourceManager.GetString("raven_raven_0_text1_0_0", resourceCulture);
            }
        }
        /// <summary>
        /// This run of keys differs only in its numeric parts, and each one is a separate entry.
        /// Reading one property fetches only its own text and never the neighbouring entries.
        /// </summary>
        internal static string raven_raven_0_text2_1_0 {
            get {
                return ResourceManager.GetString("raven_raven_0_text2_1_0", resourceCulture);
            }
        }
        internal static string raven_raven_0_text3_2_0 {
            get {
                return ResourceManager.GetString("raven_raven_0_text3_2_0", resourceCulture);
            }
        }
        internal static string raven_raven_0_text4_3_0 {
            get {
                return ResourceManager.GetString("raven_raven_0_text4_3_0", resourceCulture);
            }
        }
        internal static string raven_raven_0_text5_4_0 {
            get {
                return ResourceManager.GetString("raven_raven_0_text5_4_0", resourceCulture);
            }
        }
        internal static string raven_raven_0_text6_5_0 {
            get {
                return ResourceManager.GetString("raven_raven_0_text6_5_0", resourceCulture);
            }
        }
        internal static string raven_raven_0_text7_6_0 {
            get {
                return ResourceManager.GetString("raven_raven_0_text7_6_0", resourceCulture);
            }
        }
        internal static string raven_raven_0_text8_7_0 {
            get {
                return ResourceManager.GetString("raven_raven_0_text8_7_0", resourceCulture);
            }
        }
        /// <summary>
        /// A shorter run of the same form with four separate keys. Its keys share no lookup with
        /// the raven_raven_0 run above, even though the prefixes overlap.
        /// </summary>
        internal static string raven_welnovo_1_text1_0_0 {
            get {
                return ResourceManager.GetString("raven_welnovo_1_text1_0_0", resourceCulture);
            }
        }
        internal static string raven_welnovo_1_text2_1_0 {
            get {
                return ResourceManager.GetString("raven_welnovo_1_text2_1_0", resourceCulture);
            }
        }
        internal static string raven_welnovo_1_text3_2_0 {
            get {
                return ResourceManager.GetString("raven_welnovo_1_text3_2_0", resourceCulture);
            }
        }
        internal static string raven_welnovo_1_text4_3_0 {
            get {
                return ResourceManager.GetString("raven_welnovo_1_text4_3_0", resourceCulture);
            }
        }
        /// <summary>
        /// Single stand-alone keys like this one have no numbered companions. The property returns
        /// just the one entry.
        /// </summary>
        internal static string readFail {
            get {
                return ResourceManager.GetString("readFail", resourceCulture);
            }
        }
        /// <summary>
        /// Numbered keys such as remoteConnectionLost1 and remoteConnectionLost2 are distinct
        /// entries. Showing both texts takes two property reads, and the code here never joins
        /// them.
        /// </summary>
        internal static string remoteConnectionLost1 {
            get {
                return ResourceManager.GetString("remoteConnectionLost1", resourceCulture);
            }
        }
        internal static string remoteConnectionLost2 {
            get {
                return ResourceManager.GetString("remoteConnectionLost2", resourceCulture);
            }
        }
        internal static string remotelyPaused {
            get {
                return ResourceManager.GetString("remotelyPaused", resourceCulture);
            }
        }
        /// <summary>
        /// The four removedStorage keys follow the same numbered pattern. A gap or a fifth entry
        /// would need its own property, because nothing here builds keys from a number at run time.
        /// </summary>
        internal static string removedStorage1 {
            get {
                return ResourceManager.GetString("removedStorage1", resourceCulture);
            }
        }
        internal static string removedStorage2 {
            get {
                return ResourceManager.GetString("removedStorage2", resourceCulture);
            }
        }
        internal static string removedStorage3 {
            get {
                return ResourceManager.GetString("removedStorage3", resourceCulture);
            }
        }
        internal static string removedStorage4 {
            get {
                return ResourceManager.GetString("removedStorage4", resourceCulture);
            }
        }
        /// <summary>
        /// resetDefaults and the resetDefaultsMsg keys below are unrelated lookups despite the
        /// shared prefix. Each literal names its own entry.
        /// </summary>
        internal static string resetDefaults {
            get {
                return ResourceManager.GetString("resetDefaults", resourceCulture);
            }
        }
        internal static string resetDefaultsMsg1 {
            get {
                return ResourceManager.GetString("resetDefaultsMsg1", resourceCulture);
            }
        }
        internal static string resetDefaultsMsg2 {
            get {
                return ResourceManager.GetString("resetDefaultsMsg2", resourceCulture);
            }
        }
        internal static string restartLevel {
            get {
                return ResourceManager.GetString("restartLevel", resourceCulture);
            }
        }
        internal static string resubmit {
            get {
                return ResourceManager.GetString("resubmit", resourceCulture);
            }
        }
        internal static string resumeGame {
            get {
                return ResourceManager.GetString("resumeGame", resourceCulture);
            }
        }
        internal static string retry {
            get {
                return ResourceManager.GetString("retry", resourceCulture);
            }
        }
        internal static string returningToMain1 {
            get {
                return ResourceManager.GetString("returningToMain1", resourceCulture);
            }
        }
        internal static string returningToMain2 {
            get {
                return ResourceManager.GetString("returningToMain2", resourceCulture);
            }
        }
        internal static string returningToMultiplayer1 {
            get {
                return ResourceManager.GetString("returningToMultiplayer1", resourceCulture);
            }
        }
        internal static string returningToMultiplayer2 {
            get {
                return ResourceManager.GetString("returningToMultiplayer2", resourceCulture);
            }
        }
        /// <summary>
        /// The literal keeps a lowercase t in returningtoPause, unlike the returnTo keys further
        /// on. It has to match the resource entry exactly as spelled, so changing the case here
        /// without changing the entry points the getter at a different key.
        /// </summary>
        internal static string returningtoPause1 {
            get {
                return ResourceManager.GetString("returningtoPause1", resourceCulture);
            }
        }
        internal static string returningtoPause2 {
            get {
                return ResourceManager.GetString("returningtoPause2", resourceCulture);
            }
        }
        internal static string returningYouToLobby {
            get {
                return ResourceManager.GetString("returningYouToLobby", resourceCulture);
            }
        }
        internal static string returnToGame {
            get {
                return ResourceManager.GetString("returnToGame", resourceCulture);
            }
        }
        internal static string returnToGameLibrary {
            get {
                return ResourceManager.GetString("returnToGameLibrary", resourceCulture);
            }
        }
        /// <summary>
        /// returnToGameLibraryQ is its own key, separate from returnToGameLibrary just above. The
        /// trailing Q is part of the key text and is matched along with the rest.
        /// </summary>
        internal static string returnToGameLibraryQ {
            get {
                return ResourceManager.GetString("returnToGameLibraryQ", resourceCulture);
            }
        }
        internal static string returnToTitle1 {
            get {
                return ResourceManager.GetString("returnToTitle1", resourceCulture);
            }
        }
        internal static string returnToTitle2 {
            get {
                return ResourceManager.GetString("returnToTitle2", resourceCulture);
            }
        }
        internal static string robotBead {
            get {
                return ResourceManager.GetString("robotBead", resourceCulture);
            }
        }
        internal static string robotBeadDesc1 {
            get {
                return ResourceManager.GetString("robotBeadDesc1", resourceCulture);
            }
        }
        internal static string robotBeadDesc2 {
            get {
                return ResourceManager.GetString("robotBeadDesc2", resourceCulture);
            }
        }
        internal static string rocketBead {
            get {
                return ResourceManager.GetString("rocketBead", resourceCulture);
            }
        }
        internal static string rocketBeadDesc1 {
            get {
                return ResourceManager.GetString("rocketBeadDesc1", resourceCulture);
            }
        }
        internal static string rocketBeadDesc2 {
            get {
                return ResourceManager.GetString("rocketBeadDesc2", resourceCulture);
            }
        }
        internal static string roofKey {
            get {
                return ResourceManager.GetString("roofKey", resourceCulture);
            }
        }
        internal static string samurai {
            get {
                return ResourceManager.GetString("samurai", resourceCulture);
            }
        }
        internal static string saveDataWrongVersion1 {
            get {
                return ResourceManager.GetString("saveDataWrongVersion1", resourceCulture);
            }
        }
        internal static string saveDataWrongVersion2 {
            get {
                return ResourceManager.GetString("saveDataWrongVersion2", resourceCulture);
            }
        }
        /// <summary>
        /// The saw_machine keys carry an underscore-separated prefix that is simply part of the
        /// literal. The code does nothing to split or parse it.
        /// </summary>
        internal static string saw_machineAssault {
            get {
                return ResourceManager.GetString("saw_machineAssault", resourceCulture);
            }
        }
        internal static string saw_machineBarrage {
            get {
                return ResourceManager.GetString("saw_machineBarrage", resourceCulture);
            }
        }
        internal static string saw_machineDestroyer {
            get {
                return ResourceManager.GetString("saw_machineDestroyer", resourceCulture);
            }
        }
        internal static string saw_machineExecution {
            get {
                return ResourceManager.GetString("saw_machineExecution", resourceCulture);
            }
        }
        internal static string saw_machineGrindhaus {
            get {
                return ResourceManager.GetString("saw_machineGrindhaus", resourceCulture);
            }
        }
        internal static string saw_machineSplitter {
            get {
                return ResourceManager.GetString("saw_machineSplitter", resourceCulture);
            }
        }
        internal static string sawArmUpgradeDesc1 {
            get {
                return ResourceManager.GetString("sawArmUpgradeDesc1", resourceCulture);
            }
        }
        /// <summary>
        /// The scissor_ keys are independent lookups just like the rest. Their shared prefix only
        /// groups them by name in this listing.
        /// </summary>
        internal static string scissor_bastille {
            get {
                return ResourceManager.GetString("scissor_bastille", resourceCulture);
            }
        }
        internal static string scissor_ciseux {
            get {
                return ResourceManager.GetString("scissor_ciseux", resourceCulture);
            }
        }
        internal static string scissor_clouDeCercueil {
            get {
                return ResourceManager.GetString("scissor_clouDeCercueil", resourceCulture);
            }
        }
        internal static string scissor_cutCut {
            get {
                return ResourceManager.GetString("scissor_cutCut", resourceCulture);
            }
        }
        internal static string scissor_deathRazor {
            get {
                return ResourceManager.GetString("scissor_deathRazor", resourceCulture);
            }
        }
        internal static string scissor_deathSpike {
            get {
                return ResourceManager.GetString("scissor_deathSpike", resourceCulture);
            }
        }
        internal static string scissor_deathSquare {
            get {
                return ResourceManager.GetString("scissor_deathSquare", resourceCulture);
            }
        }
        internal static string scissor_decapitator {
            get {
                return ResourceManager.GetString("scissor_decapitator", resourceCulture);
            }
        }
        internal static string scissor_laRevolution {
            get {
                return ResourceManager.GetString("scissor_laRevolution", resourceCulture);
            }
        }
        internal static string scissor_masterImpaler {
            get {
                return ResourceManager.GetString("scissor_masterImpaler", resourceCulture);
            }
        }
        internal static string scissor_reignOfTerror {
            get {
                return ResourceManager.GetString("scissor_reignOfTerror", resourceCulture);
            }
        }
        internal static string scissor_rollingPiercer {
            get {
                return ResourceManager.GetString("scissor_rollingPiercer", resourceCulture);
            }
        }
        internal static string scissor_rollingSpike {
            get {
                return ResourceManager.GetString("scissor_rollingSpike", resourceCulture);
            }
        }
        internal static string scissor_skymower {
            get {
                return ResourceManager.GetString("scissor_skymower", resourceCulture);
            }
        }
        internal static string scissor_straightRazor {
            get {
                return ResourceManager.GetString("scissor_straightRazor", resourceCulture);
            }
        }
        internal static string scissor_voiesDeFait {
            get {
                return ResourceManager.GetString("scissor_voiesDeFait", resourceCulture);
            }
        }
        /// <summary>
        /// scissorTut1 through scissorTut6 are six fixed keys. Adding a seventh means declaring
        /// another property here, since there is no indexed access.
        /// </summary>
        internal static string scissorTut1 {
            get {
                return ResourceManager.GetString("scissorTut1", resourceCulture);
            }
        }
        internal static string scissorTut2 {
            get {
                return ResourceManager.GetString("scissorTut2", resourceCulture);
            }
        }
        internal static string scissorTut3 {
            get {
                return ResourceManager.GetString("scissorTut3", resourceCulture);
            }
        }
        internal static string scissorTut4 {
            get {
                return ResourceManager.GetString("scissorTut4", resourceCulture);
            }
        }
        internal static string scissorTut5 {
            get {
                return ResourceManager.GetString("scissorTut5", resourceCulture);
            }
        }
        internal static string scissorTut6 {
            get {
                return ResourceManager.GetString("scissorTut6", resourceCulture);
            }
        }
        /// <summary>
        /// From here the keys are again single names with no prefix family. Each getter works the
        /// same way as every other one.
        /// </summary>
        internal static string scoreUpdated {
            get {
                return ResourceManager.GetString("scoreUpdated", resourceCulture);
            }
        }
        internal static string searching {
            get {
                return ResourceManager.GetString("searching", resourceCulture);
            }
        }
        internal static string selectCampaign {
            get {
                return ResourceManager.GetString("selectCampaign", resourceCulture);
            }
        }
        internal static string selectDifficulty {
            get {
                return ResourceManager.GetString("selectDifficulty", resourceCulture);
            }
        }
        internal static string selectHero {
            get {
                return ResourceManager.GetString("selectHero", resourceCulture);
            }
        }
        internal static string selectLevel {
            get {
                return ResourceManager.GetString("selectLevel", resourceCulture);
            }
        }
        internal static string selectPlayer {
            get {
                return ResourceManager.GetString("selectPlayer", resourceCulture);
            }
        }
        internal static string selectPlayers {
            get {
                return ResourceManager.GetString("selectPlayers", resourceCulture);
            }
        }
        internal static string selectStorageDevice {
            get {
                return ResourceManager.GetString("selectStorageDevice", resourceCulture);
            }
        }
        internal static string selectWeapons {
            get {
                return ResourceManager.GetString("selectWeapons", resourceCulture);
            }
        }
        internal static string sendingScore {
            get {
                return ResourceManager.GetString("sendingScore", resourceCulture);
            }
        }
        internal static string settings {
            get {
                return ResourceManager.GetString("settings", resourceCulture);
            }
        }
        internal static string settingsDataWrongVersion1 {
            get {
                return ResourceManager.GetString("settingsDataWrongVersion1", resourceCulture);
            }
        }
        internal static string settingsDataWrongVersion2 {
            get {
                return ResourceManager.GetString("settingsDataWrongVersion2", resourceCulture);
            }
        }
        /// <summary>
        /// sfx has no number and is a different key from any of the numbered sfx entries that
        /// follow.
        /// </summary>
        internal static string sfx {
            get {
                return ResourceManager.GetString("sfx", resourceCulture);
            }
        }
        /// <summary>
        /// The numbered sfx keys are declared in plain text order, not numeric order. For example,
        /// sfx100 sits between sfx10 and sfx20 because "sfx10" sorts before "sfx100", which sorts
        /// before "sfx20". Declaration order has no effect on lookup, so moving these properties
        /// changes nothing at run time.
        /// </summary>
        internal static string sfx0 {
            get {
                return ResourceManager.GetString("sfx0", resourceCulture);
            }
        }
        internal static string sfx10 {
            get {
                return ResourceManager.GetString("sfx10", resourceCulture);
            }
        }
        /// <summary>
        /// This is the eleventh numbered sfx key, placed here by text order. It is looked up only
        /// by its own literal.
        /// </summary>
        internal static string sfx100 {
            get {
                return ResourceManager.GetString("sfx100", resourceCulture);
            }
        }
        internal static string sfx20 {
            get {
                return ResourceManager.GetString("sfx20", resourceCulture);
            }
        }
        internal static string sfx30 {
            get {
                return ResourceManager.GetString("sfx30", resourceCulture);
            }
        }
        internal static string sfx40 {
            get {
                return ResourceManager.GetString("sfx40", resourceCulture);
            }
        }
        internal static string sfx50 {
            get {
                return ResourceManager.GetString("sfx50", resourceCulture);
            }
        }
        internal static string sfx60 {
            get {
                return ResourceManager.GetString("sfx60", resourceCulture);
            }
        }
        internal static string sfx70 {
            get {
                return ResourceManager.GetString("sfx70", resourceCulture);
            }
        }
        internal static string sfx80 {
            get {
                return ResourceManager.GetString("sfx80", resourceCulture);
            }
        }
        internal static string sfx90 {
            get {
                return ResourceManager.GetString("sfx90", resourceCulture);
            }
        }
        internal static string shieldBead {
            get {
                return ResourceManager.GetString("shieldBead", resourceCulture);
            }
        }
        internal static string shieldBeadDesc1 {
            get {
                return ResourceManager.GetString("shieldBeadDesc1", resourceCulture);
            }
        }
        /// <summary>
        /// The shift_ keys form a prefixed family like saw_machine and scissor_. Each one is still
        /// its own lookup.
        /// </summary>
        internal static string shift_acroDrop {
            get {
                return ResourceManager.GetString("shift_acroDrop", resourceCulture);
            }
        }
        internal static string shift_airShadowLift {
            get {
                return ResourceManager.GetString("shift_airShadowLift", resourceCulture);
            }
        }
        internal static string shift_airShadowSlash {
            get {
                return ResourceManager.GetString("shift_airShadowSlash", resourceCulture);
            }
        }
        internal static string shift_bladeSmash {
            get {
                return ResourceManager.GetString("shift_bladeSmash", resourceCulture);
            }
        }
        internal static string shift_cleanSplitter {
            get {
                return ResourceManager.GetString("shift_cleanSplitter", resourceCulture);
            }
        }
        internal static string shift_defierLaunch {
            get {
                return ResourceManager.GetString("shift_defierLaunch", resourceCulture);
            }
        }
        internal static string shift_defierSlam {
            get {
                return ResourceManager.GetString("shift_defierSlam", resourceCulture);
            }
        }
        internal static string shift_dishKick {
            get {
                return ResourceManager.GetString("shift_dishKick", resourceCulture);
            }
        }
        internal static string shift_messySever {
            get {
                return ResourceManager.GetString("shift_messySever", resourceCulture);
            }
        }
        internal static string shift_predatorDrop {
            get {
                return ResourceManager.GetString("shift_predatorDrop", resourceCulture);
            }
        }
        internal static string shift_rapidLaunch {
            get {
                return ResourceManager.GetString("shift_rapidLaunch", resourceCulture);
            }
        }
        internal static string shift_shadowLift {
            get {
                return ResourceManager.GetString("shift_shadowLift", resourceCulture);
            }
        }
        internal static string shift_shadowSlash {
            get {
                return ResourceManager.GetString("shift_shadowSlash", resourceCulture);
            }
        }
        internal static string shift_shiftLifter {
            get {
                return ResourceManager.GetString("shift_shiftLifter", resourceCulture);
            }
        }
        internal static string shift_splitterDrop {
            get {
                return ResourceManager.GetString("shift_splitterDrop", resourceCulture);
            }
        }
        internal static string shift_splitterSlash {
            get {
                return ResourceManager.GetString("shift_splitterSlash", resourceCulture);
            }
        }
        /// <summary>
        /// shiftBlade and shiftBladeUpgradeDesc1 have no underscore and so belong to different keys
        /// from the shift_ family above. Matching is done on the full literal.
        /// </summary>
        internal static string shiftBlade {
            get {
                return ResourceManager.GetString("shiftBlade", resourceCulture);
            }
        }
        internal static string shiftBladeUpgradeDesc1 {
            get {
                return ResourceManager.GetString("shiftBladeUpgradeDesc1", resourceCulture);
            }
        }
        /// <summary>
        /// The shop keys are three tutorial texts plus two labels. Each text is read on its own.
        /// </summary>
        internal static string shopBuy {
            get {
                return ResourceManager.GetString("shopBuy", resourceCulture);
            }
        }
        internal static string shopDone {
            get {
                return ResourceManager.GetString("shopDone", resourceCulture);
            }
        }
        internal static string shopTut1 {
            get {
                return ResourceManager.GetString("shopTut1", resourceCulture);
            }
        }
        internal static string shopTut2 {
            get {
                return ResourceManager.GetString("shopTut2", resourceCulture);
            }
        }
        internal static string shopTut3 {
            get {
                return ResourceManager.GetString("shopTut3", resourceCulture);
            }
        }
        internal static string shotgun {
            get {
                return ResourceManager.GetString("shotgun", resourceCulture);
            }
        }
        /// <summary>
        /// The shottyArmTut and shottyTut keys are separate numbered runs whose names differ only
        /// by Arm. Mixing them up fetches a different entry without any error from this code.
        /// </summary>
        internal static string shottyArmTut1 {
            get {
                return ResourceManager.GetString("shottyArmTut1", resourceCulture);
            }
        }
        internal static string shottyArmTut2 {
            get {
                return ResourceManager.GetString("shottyArmTut2", resourceCulture);
            }
        }
        internal static string shottyArmTut3 {
            get {
                return ResourceManager.GetString("shottyArmTut3", resourceCulture);
            }
        }
        internal static string shottyTut1 {
            get {
                return ResourceManager.GetString("shottyTut1", resourceCulture);
            }
        }
        internal static string shottyTut2 {
            get {
                return ResourceManager.GetString("shottyTut2", resourceCulture);
            }
        }
        internal static string shottyTut3 {
            get {
                return ResourceManager.GetString("shottyTut3", resourceCulture);
            }
        }
        internal static string shottyUpgrade {
            get {
                return ResourceManager.GetString("shottyUpgrade", resourceCulture);
            }
        }
        /// <summary>
        /// showGamercard and SHOWGAMERCARDCAPS, just below, are two separate properties whose
        /// literals differ in letter case and in the CAPS suffix. Each getter asks only for its own
        /// literal.
        /// </summary>
        internal static string showGamercard {
            get {
                return ResourceManager.GetString("showGamercard", resourceCulture);
            }
        }
        /// <summary>
        /// This key is written in capitals and must match its entry as spelled. It does not reuse
        /// showGamercard.
        /// </summary>
        internal static string SHOWGAMERCARDCAPS {
            get {
                return ResourceManager.GetString("SHOWGAMERCARDCAPS", resourceCulture);
            }
        }
        internal static string showScore {
            get {
                return ResourceManager.GetString("showScore", resourceCulture);
            }
        }
        internal static string showTime {
            get {
                return ResourceManager.GetString("showTime", resourceCulture);
            }
        }
        internal static string signedInFail {
            get {
                return ResourceManager.GetString("signedInFail", resourceCulture);
            }
        }
        /// <summary>
        /// The four signedOutOrSwitched keys are numbered separately in the same way as
        /// removedStorage. Each one needs its own read.
        /// </summary>
        internal static string signedOutOrSwitched1 {
            get {
                return ResourceManager.GetString("signedOutOrSwitched1", resourceCulture);
            }
        }
        internal static string signedOutOrSwitched2 {
            get {
                return ResourceManager.GetString("signedOutOrSwitched2", resourceCulture);
            }
        }
        internal static string signedOutOrSwitched3 {
            get {
                return ResourceManager.GetString("signedOutOrSwitched3", resourceCulture);
            }
        }
        internal static string signedOutOrSwitched4 {
            get {
                return ResourceManager.GetString("signedOutOrSwitched4", resourceCulture);
            }
        }
        /// <summary>
        /// In the sin_sin_0 family some text numbers come with both a _0 and a _1 ending, such as
        /// text1_0_0 and text1_0_1, while others such as text2 have only _0. Only the combinations
        /// listed here have properties. Asking for any other combination means adding one.
        /// </summary>
        internal static string sin_sin_0_text1_0_0 {
            get {
                return ResourceManager.GetString("sin_sin_0_text1_0_0", resourceCulture);
            }
        }
        internal static string sin_sin_0_text1_0_1 {
            get {
                return ResourceManager.GetString("sin_sin_0_text1_0_1", resourceCulture);
            }
        }
        internal static string sin_sin_0_text2_1_0 {
            get {
                return ResourceManager.GetString("sin_sin_0_text2_1_0", resourceCulture);
            }
        }
        internal static string sin_sin_0_text3_2_0 {
            get {
                return ResourceManager.GetString("sin_sin_0_text3_2_0", resourceCulture);
            }
        }
        internal static string sin_sin_0_text3_2_1 {
            get {
                return ResourceManager.GetString("sin_sin_0_text3_2_1", resourceCulture);
            }
        }
        internal static string sin_sin_0_text4_3_0 {
            get {
                return ResourceManager.GetString("sin_sin_0_text4_3_0", resourceCulture);
            }
        }
        internal static string sin_sin_0_text5_4_0 {
            get {
                return ResourceManager.GetString("sin_sin_0_text5_4_0", resourceCulture);
            }
        }
        internal static string sin_sin_0_text5_4_1 {
            get {
                return ResourceManager.GetString("sin_sin_0_text5_4_1", resourceCulture);
            }
        }
        internal static string sin_sin_0_text6_5_0 {
            get {
                return ResourceManager.GetString("sin_sin_0_text6_5_0", resourceCulture);
            }
        }
        internal static string sin_sin_0_text7_6_0 {
            get {
                return ResourceManager.GetString("sin_sin_0_text7_6_0", resourceCulture);
            }
        }
        internal static string singlePlayer {
            get {
                return ResourceManager.GetString("singlePlayer", resourceCulture);
            }
        }
        internal static string skip {
            get {
                return ResourceManager.GetString("skip", resourceCulture);
            }
        }
        internal static string skullBead {
            get {
                return ResourceManager.GetString("skullBead", resourceCulture);
            }
        }
        internal static string skullBeadDesc1 {
            get {
                return ResourceManager.GetString("skullBeadDesc1", resourceCulture);
            }
        }
        internal static string skullBeadDesc2 {
            get {
                return ResourceManager.GetString("skullBeadDesc2", resourceCulture);
            }
        }
        /// <summary>
        /// The slava_hurt_slava_0 run mixes single and paired endings in the same way, with text3
        /// having both _0 and _1. Each property maps to exactly one literal.
        /// </summary>
        internal static string slava_hurt_slava_0_text1_0_0 {
            get {
                return ResourceManager.GetString("slava_hurt_slava_0_text1_0_0", resourceCulture);
            }
        }
        internal static string slava_hurt_slava_0_text2_1_0 {
            get {
                return ResourceManager.GetString("slava_hurt_slava_0_text2_1_0", resourceCulture);
            }
        }
        internal static string slava_hurt_slava_0_text3_2_0 {
            get {
                return ResourceManager.GetString("slava_hurt_slava_0_text3_2_0", resourceCulture);
            }
        }
        internal static string slava_hurt_slava_0_text3_2_1 {
            get {
                return ResourceManager.GetString("slava_hurt_slava_0_text3_2_1", resourceCulture);
            }
        }
        internal static string slava_hurt_slava_0_text4_3_0 {
            get {
                return ResourceManager.GetString("slava_hurt_slava_0_text4_3_0", resourceCulture);
            }
        }
        internal static string slava_hurt_slava_0_text5_4_0 {
            get {
                return ResourceManager.GetString("slava_hurt_slava_0_text5_4_0", resourceCulture);
            }
        }
        internal static string slava_hurt_slava_0_text6_5_0 {
            get {
                return ResourceManager.GetString("slava_hurt_slava_0_text6_5_0", resourceCulture);
            }
        }
        /// <summary>
        /// The slava_kill_slava_0 keys are separate from the slava_hurt run despite the shared
        /// slava parts. A property from one run never returns text from the other.
        /// </summary>
        internal static string slava_kill_slava_0_text1_0_0 {
            get {
                return ResourceManager.GetString("slava_kill_slava_0_text1_0_0", resourceCulture);
            }
        }
        internal static string slava_kill_slava_0_text2_1_0 {
            get {
                return ResourceManager.GetString("slava_kill_slava_0_text2_1_0", resourceCulture);
            }
        }
        internal static string slava_kill_slava_0_text2_1_1 {
            get {
                return ResourceManager.GetString("slava_kill_slava_0_text2_1_1", resourceCulture);
            }
        }
        internal static string slava_kill_slava_0_text3_2_0 {
            get {
                return ResourceManager.GetString("slava_kill_slava_0_text3_2_0", resourceCulture);
            }
        }
        internal static string slava_kill_slava_0_text4_3_0 {
            get {
                return ResourceManager.GetString("slava_kill_slava_0_text4_3_0", resourceCulture);
            }
        }
        internal static string slava_kill_slava_0_text4_3_1 {
            get {
                return ResourceManager.GetString("slava_kill_slava_0_text4_3_1", resourceCulture);
            }
        }
        /// <summary>
        /// smg and smgUpgradeDesc1 are independent keys. The upgrade text is not built from the
        /// base name.
        /// </summary>
        internal static string smg {
            get {
                return ResourceManager.GetString("smg", resourceCulture);
            }
        }
        internal static string smgUpgradeDesc1 {
            get {
                return ResourceManager.GetString("smgUpgradeDesc1", resourceCulture);
            }
        }
        /// <summary>
        /// The solo_ keys are eight separate entries with a shared prefix. As elsewhere, that
        /// prefix plays no part in how the lookup works.
        /// </summary>
        internal static string solo_heavyMental {
            get {
                return ResourceManager.GetString("solo_heavyMental", resourceCulture);
            }
        }
        internal static string solo_ninjaRiffer {
            get {
                return ResourceManager.GetString("solo_ninjaRiffer", resourceCulture);
            }
        }
        internal static string solo_perfect {
            get {
                return ResourceManager.GetString("solo_perfect", resourceCulture);
            }
        }
        internal static string solo_poisonousPotential {
            get {
                return ResourceManager.GetString("solo_poisonousPotential", resourceCulture);
            }
        }
        internal static string solo_rockFail {
            get {
                return ResourceManager.GetString("solo_rockFail", resourceCulture);
            }
        }
        internal static string solo_skillDeficient {
            get {
                return ResourceManager.GetString("solo_skillDeficient", resourceCulture);
            }
        }
        internal static string solo_sonicSamurai {
            get {
                return ResourceManager.GetString("solo_sonicSamurai", resourceCulture);
            }
        }
        internal static string solo_spuriousStrings {
            get {
                return ResourceManager.GetString("solo_spuriousStrings", resourceCulture);
            }
        }
        /// <summary>
        /// speedRun, speedRunDishwasher and speedRunWelnovo are three distinct literals. A read of
        /// speedRun does not also fetch the longer keys.
        /// </summary>
        internal static string speedRun {
            get {
                return ResourceManager.GetString("speedRun", resourceCulture);
            }
        }
        internal static string speedRunDishwasher {
            get {
                return ResourceManager.GetString("speedRunDishwasher", resourceCulture);
            }
        }
        internal static string speedRunWelnovo {
            get {
                return ResourceManager.GetString("speedRunWelnovo", resourceCulture);
            }
        }
        internal static string spiderBead {
            get {
                return ResourceManager.GetString("spiderBead", resourceCulture);
            }
        }
        internal static string spiderBeadDesc1 {
            get {
                return ResourceManager.GetString("spiderBeadDesc1", resourceCulture);
            }
        }
        internal static string spiderBeadDesc2 {
            get {
                return ResourceManager.GetString("spiderBeadDesc2", resourceCulture);
            }
        }
        internal static string spiritBloodMagic {
            get {
                return ResourceManager.GetString("spiritBloodMagic", resourceCulture);
            }
        }
        internal static string spiritDishMagic {
            get {
                return ResourceManager.GetString("spiritDishMagic", resourceCulture);
            }
        }
        /// <summary>
        /// splitAerials has four numbered description keys that use an underscore before desc. That
        /// differs from the Desc spelling of the bead keys, and each literal must stay as written
        /// to find its entry.
        /// </summary>
        internal static string splitAerials {
            get {
                return ResourceManager.GetString("splitAerials", resourceCulture);
            }
        }
        internal static string splitAerials_desc1 {
            get {
                return ResourceManager.GetString("splitAerials_desc1", resourceCulture);
            }
        }
        internal static string splitAerials_desc2 {
            get {
                return ResourceManager.GetString("splitAerials_desc2", resourceCulture);
            }
        }
        internal static string splitAerials_desc3 {
            get {
                return ResourceManager.GetString("splitAerials_desc3", resourceCulture);
            }
        }
        internal static string splitAerials_desc4 {
            get {
                return ResourceManager.GetString("splitAerials_desc4", resourceCulture);
            }
        }
        internal static string squidBead {
            get {
                return ResourceManager.GetString("squidBead", resourceCulture);
            }
        }
        internal static string squidBeadDesc1 {
            get {
                return ResourceManager.GetString("squidBeadDesc1", resourceCulture);
            }
        }
        internal static string squidBeadDesc2 {
            get {
                return ResourceManager.GetString("squidBeadDesc2", resourceCulture);
            }
        }
        /// <summary>
        /// squidChips and its descriptions are separate from the squidBead keys above. Both sets
        /// are matched on their full literal.
        /// </summary>
        internal static string squidChips {
            get {
                return ResourceManager.GetString("squidChips", resourceCulture);
            }
        }
        internal static string squidChipsDesc1 {
            get {
                return ResourceManager.GetString("squidChipsDesc1", resourceCulture);
            }
        }
        internal static string squidChipsDesc2 {
            get {
                return ResourceManager.GetString("squidChipsDesc2", resourceCulture);
            }
        }
        internal static string stadiumKey {
            get {
                return ResourceManager.GetString("stadiumKey", resourceCulture);
            }
        }
        /// <summary>
        /// This single key has a numeric form like the dialogue families but no siblings here. Only
        /// this one literal is looked up.
        /// </summary>
        internal static string start_1_0_text_0_0 {
            get {
                return ResourceManager.GetString("start_1_0_text_0_0", resourceCulture);
            }
        }
        /// <summary>
        /// steelBloodMagicTut1 through steelBloodMagicTut8 are eight fixed keys that follow
        /// steelBloodMagic. Each tutorial text is read separately, by number.
        /// </summary>
        internal static string steelBloodMagic {
            get {
                return ResourceManager.GetString("steelBloodMagic", resourceCulture);
            }
        }
        internal static string steelBloodMagicTut1 {
            get {
                return ResourceManager.GetString("steelBloodMagicTut1", resourceCulture);
            }
        }
        internal static string steelBloodMagicTut2 {
            get {
                return ResourceManager.GetString("steelBloodMagicTut2", resourceCulture);
            }
        }
        internal static string steelBloodMagicTut3 {
            get {
                return ResourceManager.GetString("steelBloodMagicTut3", resourceCulture);
            }
        }
        internal static string steelBloodMagicTut4 {
            get {
                return ResourceManager.GetString("steelBloodMagicTut4", resourceCulture);
            }
        }
        internal static string steelBloodMagicTut5 {
            get {
                return ResourceManager.GetString("steelBloodMagicTut5", resourceCulture);
            }
        }
        internal static string steelBloodMagicTut6 {
            get {
                return ResourceManager.GetString("steelBloodMagicTut6", resourceCulture);
            }
        }
        internal static string steelBloodMagicTut7 {
            get {
                return ResourceManager.GetString("steelBloodMagicTut7", resourceCulture);
            }
        }
        internal static string steelBloodMagicTut8 {
            get {
                return ResourceManager.GetString("steelBloodMagicTut8", resourceCulture);
            }
        }
        /// <summary>
        /// steelDishMagic and its eight tutorial keys mirror the steelBloodMagic run but use
        /// different literals. Reading one set never touches the other.
        /// </summary>
        internal static string steelDishMagic {
            get {
                return ResourceManager.GetString("steelDishMagic", resourceCulture);
            }
        }
        internal static string steelDishMagicTut1 {
            get {
                return ResourceManager.GetString("steelDishMagicTut1", resourceCulture);
            }
        }
        internal static string steelDishMagicTut2 {
            get {
                return ResourceManager.GetString("steelDishMagicTut2", resourceCulture);
            }
        }
        internal static string steelDishMagicTut3 {
            get {
                return ResourceManager.GetString("steelDishMagicTut3", resourceCulture);
            }
        }
        internal static string steelDishMagicTut4 {
            get {
                return ResourceManager.GetString("steelDishMagicTut4", resourceCulture);
            }
        }
        internal static string steelDishMagicTut5 {
            get {
                return ResourceManager.GetString("steelDishMagicTut5", resourceCulture);
            }
        }
        internal static string steelDishMagicTut6 {
            get {
                return ResourceManager.GetString("steelDishMagicTut6", resourceCulture);
            }
        }
        internal static string steelDishMagicTut7 {
            get {
                return ResourceManager.GetString("steelDishMagicTut7", resourceCulture);
            }
        }
        internal static string steelDishMagicTut8 {
            get {
                return ResourceManager.GetString("steelDishMagicTut8", resourceCulture);
            }
        }
        /// <summary>
        /// The two storageDeviceChanged keys are numbered like the other two-part messages. Each
        /// needs its own property read.
        /// </summary>
        internal static string storageDeviceChanged1 {
            get {
                return ResourceManager.GetString("storageDeviceChanged1", resourceCulture);
            }
        }
        internal static string storageDeviceChanged2 {
            get {
                return ResourceManager.GetString("storageDeviceChanged2", resourceCulture);
            }
        }
        internal static string storyMode {
            get {
                return ResourceManager.GetString("storyMode", resourceCulture);
            }
        }
        internal static string strongSaw {
            get {
                return ResourceManager.GetString("strongSaw", resourceCulture);
            }
        }
        /// <summary>
        /// The three stunnedTut keys close the class and are built the same way as the rest. Each
        /// read calls GetString with its literal and the current resourceCulture.
        /// </summary>
        internal static string stunnedTut1 {
            get {
                return ResourceManager.GetString("stunnedTut1", resourceCulture);
            }
        }
        internal static string stunnedTut2 {
            get {
                return ResourceManager.GetString("stunnedTut2", resourceCulture);
            }
        }
        internal static string stunnedTut3 {
            get {
                return ResourceManager.GetString("stunnedTut3", resourceCulture);
            }
        }
    }
}
