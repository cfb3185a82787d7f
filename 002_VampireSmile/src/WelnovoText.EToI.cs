/*
 * Exposes part of the WelnovoText string table as static read-only properties, each passing its
 * own name as the key to the shared ResourceManager in the partial that also declares resourceMan
 * and resourceCulture. A read goes through that ResourceManager getter, which creates the manager
 * over IxdaRo.WelnovoText on first use, and then asks it for the key under resourceCulture. None
 * of these getters stores anything, so every read is a fresh lookup that reflects the culture in
 * effect at that moment. No call order is required: the first property read from either partial
 * creates the manager, and later reads reuse it.
 */
namespace IxdaRo {
    internal partial class WelnovoText {
        
        /// <summary>
        /// Second of the eb_grabbed entries; eb_grabbed1 is in the other partial and eb_grabbed3
        /// follows. Each is an independent resource key rather than an indexed slot, so a caller
        /// choosing among them has to name the property itself.
        /// </summary>
        internal static string eb_grabbed2 {
            get {
                // The literal must match the resx entry name exactly, because ResourceManager
                // compares keys case-sensitively while IgnoreCase is at its default of false.
                // Renaming the property is harmless, but changing this string to eb_Grabbed2 would
                // make the lookup miss and return null.
                return ResourceManager.GetString("eb_grabbed2", resourceCulture);
            }
        }
        
        internal static string eb_grabbed3 {
            get {
                return ResourceManager.GetString("eb_grabbed3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three eb_magicked keys follow the same numbering as eb_grabbed. Nothing in these
        /// getters links them, so a new eb_magicked4 entry in the resx has no typed property until
        /// one is written here.
        /// </summary>
        internal static string eb_magicked1 {
            get {
                // When resourceCulture is null, GetString resolves against the calling thread's
                // CurrentUICulture and walks the fallback chain. For example, with fr-FR current
                // it tries fr-FR, then fr, then the neutral strings embedded as
                // IxdaRo.WelnovoText.resources, and returns the first match.
                return ResourceManager.GetString("eb_magicked1", resourceCulture);
            }
        }
        
        internal static string eb_magicked2 {
            get {
                return ResourceManager.GetString("eb_magicked2", resourceCulture);
            }
        }
        
        internal static string eb_magicked3 {
            get {
                return ResourceManager.GetString("eb_magicked3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The eb_stunattack trio repeats the one-to-three numbering. The property itself caches
        /// nothing between reads; any reuse of already loaded resources happens inside
        /// ResourceManager.
        /// </summary>
        internal static string eb_stunattack1 {
            get {
                return ResourceManager.GetString("eb_stunattack1", resourceCulture);
            }
        }
        
        internal static string eb_stunattack2 {
            get {
                return ResourceManager.GetString("eb_stunattack2", resourceCulture);
            }
        }
        
        internal static string eb_stunattack3 {
            get {
                return ResourceManager.GetString("eb_stunattack3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing 1 in eb_victory1 is part of the key text, not an index, so the property has
        /// to be called by that exact name to reach the entry.
        /// </summary>
        internal static string eb_victory1 {
            get {
                return ResourceManager.GetString("eb_victory1", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like the other eb_ groups, the eb_viking keys return null rather than throwing when a
        /// key is absent from every culture in the fallback chain. A caller that concatenates or
        /// measures the result therefore needs to handle null.
        /// </summary>
        internal static string eb_viking1 {
            get {
                return ResourceManager.GetString("eb_viking1", resourceCulture);
            }
        }
        
        internal static string eb_viking2 {
            get {
                return ResourceManager.GetString("eb_viking2", resourceCulture);
            }
        }
        
        internal static string eb_viking3 {
            get {
                return ResourceManager.GetString("eb_viking3", resourceCulture);
            }
        }
        
        /// <summary>
        /// electricBloodMagic is the bare key. The electricBloodMagicTut entries below share its
        /// prefix only by naming, and ResourceManager treats each of them as an unrelated lookup.
        /// </summary>
        internal static string electricBloodMagic {
            get {
                return ResourceManager.GetString("electricBloodMagic", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tut1 through Tut8 are eight distinct getters. A caller stepping through them reads eight
        /// keys in turn. If the UI culture changes between reads, the later entries come back in
        /// the new language while the earlier ones stay as already returned.
        /// </summary>
        internal static string electricBloodMagicTut1 {
            get {
                return ResourceManager.GetString("electricBloodMagicTut1", resourceCulture);
            }
        }
        
        internal static string electricBloodMagicTut2 {
            get {
                return ResourceManager.GetString("electricBloodMagicTut2", resourceCulture);
            }
        }
        
        internal static string electricBloodMagicTut3 {
            get {
                return ResourceManager.GetString("electricBloodMagicTut3", resourceCulture);
            }
        }
        
        internal static string electricBloodMagicTut4 {
            get {
                return ResourceManager.GetString("electricBloodMagicTut4", resourceCulture);
            }
        }
        
        internal static string electricBloodMagicTut5 {
            get {
                return ResourceManager.GetString("electricBloodMagicTut5", resourceCulture);
            }
        }
        
        internal static string electricBloodMagicTut6 {
            get {
                return ResourceManager.GetString("electricBloodMagicTut6", resourceCulture);
            }
        }
        
        internal static string electricBloodMagicTut7 {
            get {
                return ResourceManager.GetString("electricBloodMagicTut7", resourceCulture);
            }
        }
        
        internal static string electricBloodMagicTut8 {
            get {
                return ResourceManager.GetString("electricBloodMagicTut8", resourceCulture);
            }
        }
        
        /// <summary>
        /// electricDishMagic and its Tut1 to Tut8 entries mirror the electricBloodMagic block key
        /// for key, differing only in the Dish word. A typo in any one literal breaks only that one
        /// property.
        /// </summary>
        internal static string electricDishMagic {
            get {
                return ResourceManager.GetString("electricDishMagic", resourceCulture);
            }
        }
        
        internal static string electricDishMagicTut1 {
            get {
                return ResourceManager.GetString("electricDishMagicTut1", resourceCulture);
            }
        }
        
        internal static string electricDishMagicTut2 {
            get {
                return ResourceManager.GetString("electricDishMagicTut2", resourceCulture);
            }
        }
        
        internal static string electricDishMagicTut3 {
            get {
                return ResourceManager.GetString("electricDishMagicTut3", resourceCulture);
            }
        }
        
        internal static string electricDishMagicTut4 {
            get {
                return ResourceManager.GetString("electricDishMagicTut4", resourceCulture);
            }
        }
        
        internal static string electricDishMagicTut5 {
            get {
                return ResourceManager.GetString("electricDishMagicTut5", resourceCulture);
            }
        }
        
        internal static string electricDishMagicTut6 {
            get {
                return ResourceManager.GetString("electricDishMagicTut6", resourceCulture);
            }
        }
        
        internal static string electricDishMagicTut7 {
            get {
                return ResourceManager.GetString("electricDishMagicTut7", resourceCulture);
            }
        }
        
        internal static string electricDishMagicTut8 {
            get {
                return ResourceManager.GetString("electricDishMagicTut8", resourceCulture);
            }
        }
        
        /// <summary>
        /// endCurrentGame and endGame are separate keys. Neither getter falls back to the other, so
        /// giving them the same text takes an edit in the resx.
        /// </summary>
        internal static string endCurrentGame {
            get {
                return ResourceManager.GetString("endCurrentGame", resourceCulture);
            }
        }
        
        internal static string endGame {
            get {
                return ResourceManager.GetString("endGame", resourceCulture);
            }
        }
        
        /// <summary>
        /// Underscore-separated keys such as this one are opaque to ResourceManager. No segment is
        /// parsed or split; the whole literal is matched against the resx entry name as one string.
        /// </summary>
        internal static string engiehand_engie_0_text1_0_0 {
            get {
                return ResourceManager.GetString("engiehand_engie_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string engiehand_engie_0_text2_1_0 {
            get {
                return ResourceManager.GetString("engiehand_engie_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string engiehand_engie_0_text3_2_0 {
            get {
                return ResourceManager.GetString("engiehand_engie_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string engiehand_engie_0_text4_3_0 {
            get {
                return ResourceManager.GetString("engiehand_engie_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string engiehand_engie_0_text5_4_0 {
            get {
                return ResourceManager.GetString("engiehand_engie_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string engiehand_engie_0_text6_5_0 {
            get {
                return ResourceManager.GetString("engiehand_engie_0_text6_5_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// epicDataFailure and epicFail are distinct entries. GetString throws
        /// InvalidOperationException when the value stored under a key is not a string, so these
        /// properties work only while the resx keeps them as string entries.
        /// </summary>
        internal static string epicDataFailure {
            get {
                return ResourceManager.GetString("epicDataFailure", resourceCulture);
            }
        }
        
        internal static string epicFail {
            get {
                return ResourceManager.GetString("epicFail", resourceCulture);
            }
        }
        
        /// <summary>
        /// exit is an ordinary identifier in C#, not a keyword, so it needs no @ prefix. exitGame
        /// and exitGameSession are separate keys, each looked up independently.
        /// </summary>
        internal static string exit {
            get {
                return ResourceManager.GetString("exit", resourceCulture);
            }
        }
        
        internal static string exitGame {
            get {
                return ResourceManager.GetString("exitGame", resourceCulture);
            }
        }
        
        internal static string exitGameSession {
            get {
                return ResourceManager.GetString("exitGameSession", resourceCulture);
            }
        }
        
        /// <summary>
        /// eyeBead has a Desc1 entry and no Desc2 here, unlike flowerBead or goatBead. How many
        /// descriptions a bead has is set only by which keys and getters exist; no code enforces a
        /// pair.
        /// </summary>
        internal static string eyeBead {
            get {
                return ResourceManager.GetString("eyeBead", resourceCulture);
            }
        }
        
        internal static string eyeBeadDesc1 {
            get {
                return ResourceManager.GetString("eyeBeadDesc1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The five filter keys are plain labels. Their order in this class has no effect, since
        /// lookup depends only on the literal passed to GetString.
        /// </summary>
        internal static string filterAll {
            get {
                return ResourceManager.GetString("filterAll", resourceCulture);
            }
        }
        
        internal static string filterFriends {
            get {
                return ResourceManager.GetString("filterFriends", resourceCulture);
            }
        }
        
        internal static string filterMe {
            get {
                return ResourceManager.GetString("filterMe", resourceCulture);
            }
        }
        
        internal static string filterMyScore {
            get {
                return ResourceManager.GetString("filterMyScore", resourceCulture);
            }
        }
        
        internal static string filterOverall {
            get {
                return ResourceManager.GetString("filterOverall", resourceCulture);
            }
        }
        
        internal static string flipped {
            get {
                return ResourceManager.GetString("flipped", resourceCulture);
            }
        }
        
        /// <summary>
        /// The floor_floor_0 keys use a talk segment where the general and engiehand keys use text.
        /// The middle number runs one below the talk number, as in talk3_2_0, and talk3 carries
        /// both _2_0 and _2_1 as separate keys.
        /// </summary>
        internal static string floor_floor_0_talk1_0_0 {
            get {
                return ResourceManager.GetString("floor_floor_0_talk1_0_0", resourceCulture);
            }
        }
        
        internal static string floor_floor_0_talk2_1_0 {
            get {
                return ResourceManager.GetString("floor_floor_0_talk2_1_0", resourceCulture);
            }
        }
        
        internal static string floor_floor_0_talk3_2_0 {
            get {
                return ResourceManager.GetString("floor_floor_0_talk3_2_0", resourceCulture);
            }
        }
        
        internal static string floor_floor_0_talk3_2_1 {
            get {
                return ResourceManager.GetString("floor_floor_0_talk3_2_1", resourceCulture);
            }
        }
        
        internal static string floor_floor_0_talk4_3_0 {
            get {
                return ResourceManager.GetString("floor_floor_0_talk4_3_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// floor_talk_2 has five talk entries, while floor_floor_0 has four. Nothing here relates
        /// the two groups; each getter exists only because its key does.
        /// </summary>
        internal static string floor_talk_2_talk1_0_0 {
            get {
                return ResourceManager.GetString("floor_talk_2_talk1_0_0", resourceCulture);
            }
        }
        
        internal static string floor_talk_2_talk2_1_0 {
            get {
                return ResourceManager.GetString("floor_talk_2_talk2_1_0", resourceCulture);
            }
        }
        
        internal static string floor_talk_2_talk3_2_0 {
            get {
                return ResourceManager.GetString("floor_talk_2_talk3_2_0", resourceCulture);
            }
        }
        
        internal static string floor_talk_2_talk3_2_1 {
            get {
                return ResourceManager.GetString("floor_talk_2_talk3_2_1", resourceCulture);
            }
        }
        
        internal static string floor_talk_2_talk4_3_0 {
            get {
                return ResourceManager.GetString("floor_talk_2_talk4_3_0", resourceCulture);
            }
        }
        
        internal static string floor_talk_2_talk5_4_0 {
            get {
                return ResourceManager.GetString("floor_talk_2_talk5_4_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// floor_wakeup_1 runs from talk1_0_0 to talk4_3_0 with no _1 variants. Key numbering is
        /// not checked anywhere, so a skipped number would simply be a key with no property.
        /// </summary>
        internal static string floor_wakeup_1_talk1_0_0 {
            get {
                return ResourceManager.GetString("floor_wakeup_1_talk1_0_0", resourceCulture);
            }
        }
        
        internal static string floor_wakeup_1_talk2_1_0 {
            get {
                return ResourceManager.GetString("floor_wakeup_1_talk2_1_0", resourceCulture);
            }
        }
        
        internal static string floor_wakeup_1_talk3_2_0 {
            get {
                return ResourceManager.GetString("floor_wakeup_1_talk3_2_0", resourceCulture);
            }
        }
        
        internal static string floor_wakeup_1_talk4_3_0 {
            get {
                return ResourceManager.GetString("floor_wakeup_1_talk4_3_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The floor2_ block repeats the floor_ block's three groups with the same talk numbering.
        /// These are separate resx entries, so changing a floor_ value leaves the matching floor2_
        /// value unchanged.
        /// </summary>
        internal static string floor2_floor_0_talk1_0_0 {
            get {
                return ResourceManager.GetString("floor2_floor_0_talk1_0_0", resourceCulture);
            }
        }
        
        internal static string floor2_floor_0_talk2_1_0 {
            get {
                return ResourceManager.GetString("floor2_floor_0_talk2_1_0", resourceCulture);
            }
        }
        
        internal static string floor2_floor_0_talk3_2_0 {
            get {
                return ResourceManager.GetString("floor2_floor_0_talk3_2_0", resourceCulture);
            }
        }
        
        internal static string floor2_floor_0_talk3_2_1 {
            get {
                return ResourceManager.GetString("floor2_floor_0_talk3_2_1", resourceCulture);
            }
        }
        
        internal static string floor2_floor_0_talk4_3_0 {
            get {
                return ResourceManager.GetString("floor2_floor_0_talk4_3_0", resourceCulture);
            }
        }
        
        internal static string floor2_talk_2_talk1_0_0 {
            get {
                return ResourceManager.GetString("floor2_talk_2_talk1_0_0", resourceCulture);
            }
        }
        
        internal static string floor2_talk_2_talk2_1_0 {
            get {
                return ResourceManager.GetString("floor2_talk_2_talk2_1_0", resourceCulture);
            }
        }
        
        internal static string floor2_talk_2_talk3_2_0 {
            get {
                return ResourceManager.GetString("floor2_talk_2_talk3_2_0", resourceCulture);
            }
        }
        
        internal static string floor2_talk_2_talk3_2_1 {
            get {
                return ResourceManager.GetString("floor2_talk_2_talk3_2_1", resourceCulture);
            }
        }
        
        internal static string floor2_talk_2_talk4_3_0 {
            get {
                return ResourceManager.GetString("floor2_talk_2_talk4_3_0", resourceCulture);
            }
        }
        
        internal static string floor2_talk_2_talk5_4_0 {
            get {
                return ResourceManager.GetString("floor2_talk_2_talk5_4_0", resourceCulture);
            }
        }
        
        internal static string floor2_wakeup_1_talk1_0_0 {
            get {
                return ResourceManager.GetString("floor2_wakeup_1_talk1_0_0", resourceCulture);
            }
        }
        
        internal static string floor2_wakeup_1_talk2_1_0 {
            get {
                return ResourceManager.GetString("floor2_wakeup_1_talk2_1_0", resourceCulture);
            }
        }
        
        internal static string floor2_wakeup_1_talk3_2_0 {
            get {
                return ResourceManager.GetString("floor2_wakeup_1_talk3_2_0", resourceCulture);
            }
        }
        
        internal static string floor2_wakeup_1_talk4_3_0 {
            get {
                return ResourceManager.GetString("floor2_wakeup_1_talk4_3_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// flowerBead follows the bead pattern of a name key plus Desc1 and Desc2. Showing all
        /// three means three separate GetString calls.
        /// </summary>
        internal static string flowerBead {
            get {
                return ResourceManager.GetString("flowerBead", resourceCulture);
            }
        }
        
        internal static string flowerBeadDesc1 {
            get {
                return ResourceManager.GetString("flowerBeadDesc1", resourceCulture);
            }
        }
        
        internal static string flowerBeadDesc2 {
            get {
                return ResourceManager.GetString("flowerBeadDesc2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, forstadtLobby passes resourceCulture. If that field is given a
        /// culture, this text is pinned to that culture whatever the thread's UI culture is.
        /// </summary>
        internal static string forstadtLobby {
            get {
                return ResourceManager.GetString("forstadtLobby", resourceCulture);
            }
        }
        
        internal static string gameEnded {
            get {
                return ResourceManager.GetString("gameEnded", resourceCulture);
            }
        }
        
        internal static string gamerpicFailed1 {
            get {
                return ResourceManager.GetString("gamerpicFailed1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The general_general_0 block has seven text entries, with _1 variants at text2 and text3.
        /// For example, text2_1_0 and text2_1_1 are distinct keys, not two halves of one value
        /// joined by this code.
        /// </summary>
        internal static string general_general_0_text1_0_0 {
            get {
                return ResourceManager.GetString("general_general_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string general_general_0_text2_1_0 {
            get {
                return ResourceManager.GetString("general_general_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string general_general_0_text2_1_1 {
            get {
                return ResourceManager.GetString("general_general_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string general_general_0_text3_2_0 {
            get {
                return ResourceManager.GetString("general_general_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string general_general_0_text3_2_1 {
            get {
                return ResourceManager.GetString("general_general_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string general_general_0_text4_3_0 {
            get {
                return ResourceManager.GetString("general_general_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string general_general_0_text5_4_0 {
            get {
                return ResourceManager.GetString("general_general_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string general_general_0_text6_5_0 {
            get {
                return ResourceManager.GetString("general_general_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string general_general_0_text7_6_0 {
            get {
                return ResourceManager.GetString("general_general_0_text7_6_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The kill in the first segment makes these keys unrelated to the general_general_0 ones.
        /// In this block, text1, text2, text5 and text7 each have a _1 companion.
        /// </summary>
        internal static string generalkill_general_0_text1_0_0 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text1_0_1 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text1_0_1", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text2_1_0 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text2_1_1 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text3_2_0 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text4_3_0 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text5_4_0 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text5_4_1 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text5_4_1", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text6_5_0 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text7_6_0 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text7_6_0", resourceCulture);
            }
        }
        
        internal static string generalkill_general_0_text7_6_1 {
            get {
                return ResourceManager.GetString("generalkill_general_0_text7_6_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// go and got are short keys one letter apart. A mismatch between a property name and its
        /// literal would not be caught by the compiler, because the key is only a string.
        /// </summary>
        internal static string go {
            get {
                return ResourceManager.GetString("go", resourceCulture);
            }
        }
        
        internal static string goatBead {
            get {
                return ResourceManager.GetString("goatBead", resourceCulture);
            }
        }
        
        internal static string goatBeadDesc1 {
            get {
                return ResourceManager.GetString("goatBeadDesc1", resourceCulture);
            }
        }
        
        internal static string goatBeadDesc2 {
            get {
                return ResourceManager.GetString("goatBeadDesc2", resourceCulture);
            }
        }
        
        internal static string got {
            get {
                return ResourceManager.GetString("got", resourceCulture);
            }
        }
        
        /// <summary>
        /// grabCancel is looked up again on every access. A caller that shows it every frame
        /// repeats the lookup each time, since nothing here holds the result.
        /// </summary>
        internal static string grabCancel {
            get {
                return ResourceManager.GetString("grabCancel", resourceCulture);
            }
        }
        
        /// <summary>
        /// The grate_grate_0 keys use welnovoN segments in place of text or talk. welnovo2 and
        /// welnovo4 each carry both a _0 and a _1 trailing entry.
        /// </summary>
        internal static string grate_grate_0_welnovo1_0_0 {
            get {
                return ResourceManager.GetString("grate_grate_0_welnovo1_0_0", resourceCulture);
            }
        }
        
        internal static string grate_grate_0_welnovo2_1_0 {
            get {
                return ResourceManager.GetString("grate_grate_0_welnovo2_1_0", resourceCulture);
            }
        }
        
        internal static string grate_grate_0_welnovo2_1_1 {
            get {
                return ResourceManager.GetString("grate_grate_0_welnovo2_1_1", resourceCulture);
            }
        }
        
        internal static string grate_grate_0_welnovo3_2_0 {
            get {
                return ResourceManager.GetString("grate_grate_0_welnovo3_2_0", resourceCulture);
            }
        }
        
        internal static string grate_grate_0_welnovo4_3_0 {
            get {
                return ResourceManager.GetString("grate_grate_0_welnovo4_3_0", resourceCulture);
            }
        }
        
        internal static string grate_grate_0_welnovo4_3_1 {
            get {
                return ResourceManager.GetString("grate_grate_0_welnovo4_3_1", resourceCulture);
            }
        }
        
        internal static string grate_grate_0_welnovo5_4_0 {
            get {
                return ResourceManager.GetString("grate_grate_0_welnovo5_4_0", resourceCulture);
            }
        }
        
        internal static string grimTower {
            get {
                return ResourceManager.GetString("grimTower", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two numbered keys read separately. Any joining into one message happens in the caller,
        /// not in these getters.
        /// </summary>
        internal static string guestProfilesNotAllowed1 {
            get {
                return ResourceManager.GetString("guestProfilesNotAllowed1", resourceCulture);
            }
        }
        
        internal static string guestProfilesNotAllowed2 {
            get {
                return ResourceManager.GetString("guestProfilesNotAllowed2", resourceCulture);
            }
        }
        
        internal static string guillotineUpgradeDesc1 {
            get {
                return ResourceManager.GetString("guillotineUpgradeDesc1", resourceCulture);
            }
        }
        
        /// <summary>
        /// gun is the base key, and gun_firingSquad and gun_machineGun extend it with an
        /// underscore. They resolve independently, so an absent gun entry does not affect the other
        /// two.
        /// </summary>
        internal static string gun {
            get {
                return ResourceManager.GetString("gun", resourceCulture);
            }
        }
        
        internal static string gun_firingSquad {
            get {
                return ResourceManager.GetString("gun_firingSquad", resourceCulture);
            }
        }
        
        internal static string gun_machineGun {
            get {
                return ResourceManager.GetString("gun_machineGun", resourceCulture);
            }
        }
        
        internal static string gunArmUpgrade {
            get {
                return ResourceManager.GetString("gunArmUpgrade", resourceCulture);
            }
        }
        
        /// <summary>
        /// gunArmUpgradeDesc1 uses the same UpgradeDesc1 suffix as guillotineUpgradeDesc1 and
        /// healthUpgradeDesc1. Each of these is still a separate key with its own getter.
        /// </summary>
        internal static string gunArmUpgradeDesc1 {
            get {
                return ResourceManager.GetString("gunArmUpgradeDesc1", resourceCulture);
            }
        }
        
        internal static string gunBead {
            get {
                return ResourceManager.GetString("gunBead", resourceCulture);
            }
        }
        
        internal static string gunBeadDesc1 {
            get {
                return ResourceManager.GetString("gunBeadDesc1", resourceCulture);
            }
        }
        
        /// <summary>
        /// gunTut runs from one to five, shorter than the eight-step magic series. The length of a
        /// series is fixed only by how many getters exist.
        /// </summary>
        internal static string gunTut1 {
            get {
                return ResourceManager.GetString("gunTut1", resourceCulture);
            }
        }
        
        internal static string gunTut2 {
            get {
                return ResourceManager.GetString("gunTut2", resourceCulture);
            }
        }
        
        internal static string gunTut3 {
            get {
                return ResourceManager.GetString("gunTut3", resourceCulture);
            }
        }
        
        internal static string gunTut4 {
            get {
                return ResourceManager.GetString("gunTut4", resourceCulture);
            }
        }
        
        internal static string gunTut5 {
            get {
                return ResourceManager.GetString("gunTut5", resourceCulture);
            }
        }
        
        internal static string hacksaw {
            get {
                return ResourceManager.GetString("hacksaw", resourceCulture);
            }
        }
        
        /// <summary>
        /// hacksaw and hacksawDesc1 are a label and a description by naming alone. The getters
        /// never check that both entries exist.
        /// </summary>
        internal static string hacksawDesc1 {
            get {
                return ResourceManager.GetString("hacksawDesc1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The hammer_ keys follow the same weapon_move shape as gun_firingSquad. There are fifteen
        /// of them, from hammer_brainsmash to hammer_violenceDrop, each a standalone getter.
        /// </summary>
        internal static string hammer_brainsmash {
            get {
                return ResourceManager.GetString("hammer_brainsmash", resourceCulture);
            }
        }
        
        internal static string hammer_carcassLaunch {
            get {
                return ResourceManager.GetString("hammer_carcassLaunch", resourceCulture);
            }
        }
        
        internal static string hammer_clawHammer {
            get {
                return ResourceManager.GetString("hammer_clawHammer", resourceCulture);
            }
        }
        
        internal static string hammer_facePummel {
            get {
                return ResourceManager.GetString("hammer_facePummel", resourceCulture);
            }
        }
        
        internal static string hammer_fracasCrash {
            get {
                return ResourceManager.GetString("hammer_fracasCrash", resourceCulture);
            }
        }
        
        internal static string hammer_mayhemLaunch {
            get {
                return ResourceManager.GetString("hammer_mayhemLaunch", resourceCulture);
            }
        }
        
        internal static string hammer_meatapult {
            get {
                return ResourceManager.GetString("hammer_meatapult", resourceCulture);
            }
        }
        
        internal static string hammer_meatPummel {
            get {
                return ResourceManager.GetString("hammer_meatPummel", resourceCulture);
            }
        }
        
        internal static string hammer_pulverize {
            get {
                return ResourceManager.GetString("hammer_pulverize", resourceCulture);
            }
        }
        
        internal static string hammer_scatterCrash {
            get {
                return ResourceManager.GetString("hammer_scatterCrash", resourceCulture);
            }
        }
        
        internal static string hammer_skyHammer {
            get {
                return ResourceManager.GetString("hammer_skyHammer", resourceCulture);
            }
        }
        
        internal static string hammer_skySmasher {
            get {
                return ResourceManager.GetString("hammer_skySmasher", resourceCulture);
            }
        }
        
        internal static string hammer_smashingPummel {
            get {
                return ResourceManager.GetString("hammer_smashingPummel", resourceCulture);
            }
        }
        
        internal static string hammer_ultimateDoom {
            get {
                return ResourceManager.GetString("hammer_ultimateDoom", resourceCulture);
            }
        }
        
        internal static string hammer_violenceDrop {
            get {
                return ResourceManager.GetString("hammer_violenceDrop", resourceCulture);
            }
        }
        
        internal static string hammerTut1 {
            get {
                return ResourceManager.GetString("hammerTut1", resourceCulture);
            }
        }
        
        /// <summary>
        /// hammerTut10 to hammerTut12 are declared between hammerTut1 and hammerTut2, as string
        /// sorting places 10 before 2. Declaration order has no effect, because each key is found
        /// by name.
        /// </summary>
        internal static string hammerTut10 {
            get {
                return ResourceManager.GetString("hammerTut10", resourceCulture);
            }
        }
        
        internal static string hammerTut11 {
            get {
                return ResourceManager.GetString("hammerTut11", resourceCulture);
            }
        }
        
        internal static string hammerTut12 {
            get {
                return ResourceManager.GetString("hammerTut12", resourceCulture);
            }
        }
        
        internal static string hammerTut2 {
            get {
                return ResourceManager.GetString("hammerTut2", resourceCulture);
            }
        }
        
        internal static string hammerTut3 {
            get {
                return ResourceManager.GetString("hammerTut3", resourceCulture);
            }
        }
        
        internal static string hammerTut4 {
            get {
                return ResourceManager.GetString("hammerTut4", resourceCulture);
            }
        }
        
        internal static string hammerTut5 {
            get {
                return ResourceManager.GetString("hammerTut5", resourceCulture);
            }
        }
        
        internal static string hammerTut6 {
            get {
                return ResourceManager.GetString("hammerTut6", resourceCulture);
            }
        }
        
        internal static string hammerTut7 {
            get {
                return ResourceManager.GetString("hammerTut7", resourceCulture);
            }
        }
        
        internal static string hammerTut8 {
            get {
                return ResourceManager.GetString("hammerTut8", resourceCulture);
            }
        }
        
        internal static string hammerTut9 {
            get {
                return ResourceManager.GetString("hammerTut9", resourceCulture);
            }
        }
        
        /// <summary>
        /// hammeryTut1 to hammeryTut5 differ from the hammerTut keys by the single letter y and are
        /// separate resx entries. Using hammerTut3 where hammeryTut3 is meant compiles without
        /// complaint and returns the other text.
        /// </summary>
        internal static string hammeryTut1 {
            get {
                return ResourceManager.GetString("hammeryTut1", resourceCulture);
            }
        }
        
        internal static string hammeryTut2 {
            get {
                return ResourceManager.GetString("hammeryTut2", resourceCulture);
            }
        }
        
        internal static string hammeryTut3 {
            get {
                return ResourceManager.GetString("hammeryTut3", resourceCulture);
            }
        }
        
        internal static string hammeryTut4 {
            get {
                return ResourceManager.GetString("hammeryTut4", resourceCulture);
            }
        }
        
        internal static string hammeryTut5 {
            get {
                return ResourceManager.GetString("hammeryTut5", resourceCulture);
            }
        }
        
        internal static string health {
            get {
                return ResourceManager.GetString("health", resourceCulture);
            }
        }
        
        /// <summary>
        /// healthUpgradeDesc1 pairs with health only through its name. Each of the two getters
        /// returns null on its own if its key is absent.
        /// </summary>
        internal static string healthUpgradeDesc1 {
            get {
                return ResourceManager.GetString("healthUpgradeDesc1", resourceCulture);
            }
        }
        
        internal static string heartBead {
            get {
                return ResourceManager.GetString("heartBead", resourceCulture);
            }
        }
        
        internal static string heartBeadDesc1 {
            get {
                return ResourceManager.GetString("heartBeadDesc1", resourceCulture);
            }
        }
        
        internal static string heartBeadDesc2 {
            get {
                return ResourceManager.GetString("heartBeadDesc2", resourceCulture);
            }
        }
        
        internal static string hellChambers {
            get {
                return ResourceManager.GetString("hellChambers", resourceCulture);
            }
        }
        
        internal static string helpAndOptions {
            get {
                return ResourceManager.GetString("helpAndOptions", resourceCulture);
            }
        }
        
        internal static string hits {
            get {
                return ResourceManager.GetString("hits", resourceCulture);
            }
        }
        
        /// <summary>
        /// The holyBloodMagicTut series resolves on its own. Its keys do not depend on any base
        /// holyBloodMagic entry being present.
        /// </summary>
        internal static string holyBloodMagicTut1 {
            get {
                return ResourceManager.GetString("holyBloodMagicTut1", resourceCulture);
            }
        }
        
        internal static string holyBloodMagicTut2 {
            get {
                return ResourceManager.GetString("holyBloodMagicTut2", resourceCulture);
            }
        }
        
        internal static string holyBloodMagicTut3 {
            get {
                return ResourceManager.GetString("holyBloodMagicTut3", resourceCulture);
            }
        }
        
        internal static string holyBloodMagicTut4 {
            get {
                return ResourceManager.GetString("holyBloodMagicTut4", resourceCulture);
            }
        }
        
        internal static string holyBloodMagicTut5 {
            get {
                return ResourceManager.GetString("holyBloodMagicTut5", resourceCulture);
            }
        }
        
        internal static string holyBloodMagicTut6 {
            get {
                return ResourceManager.GetString("holyBloodMagicTut6", resourceCulture);
            }
        }
        
        internal static string holyBloodMagicTut7 {
            get {
                return ResourceManager.GetString("holyBloodMagicTut7", resourceCulture);
            }
        }
        
        internal static string holyBloodMagicTut8 {
            get {
                return ResourceManager.GetString("holyBloodMagicTut8", resourceCulture);
            }
        }
        
        /// <summary>
        /// holyDishMagicTut mirrors holyBloodMagicTut step for step, eight entries each, matching
        /// the pattern of the electric Blood and Dish blocks.
        /// </summary>
        internal static string holyDishMagicTut1 {
            get {
                return ResourceManager.GetString("holyDishMagicTut1", resourceCulture);
            }
        }
        
        internal static string holyDishMagicTut2 {
            get {
                return ResourceManager.GetString("holyDishMagicTut2", resourceCulture);
            }
        }
        
        internal static string holyDishMagicTut3 {
            get {
                return ResourceManager.GetString("holyDishMagicTut3", resourceCulture);
            }
        }
        
        internal static string holyDishMagicTut4 {
            get {
                return ResourceManager.GetString("holyDishMagicTut4", resourceCulture);
            }
        }
        
        internal static string holyDishMagicTut5 {
            get {
                return ResourceManager.GetString("holyDishMagicTut5", resourceCulture);
            }
        }
        
        internal static string holyDishMagicTut6 {
            get {
                return ResourceManager.GetString("holyDishMagicTut6", resourceCulture);
            }
        }
        
        internal static string holyDishMagicTut7 {
            get {
                return ResourceManager.GetString("holyDishMagicTut7", resourceCulture);
            }
        }
        
        internal static string holyDishMagicTut8 {
            get {
                return ResourceManager.GetString("holyDishMagicTut8", resourceCulture);
            }
        }
        
        internal static string hostLeft1 {
            get {
                return ResourceManager.GetString("hostLeft1", resourceCulture);
            }
        }
        
        internal static string hostLeft2 {
            get {
                return ResourceManager.GetString("hostLeft2", resourceCulture);
            }
        }
        
        /// <summary>
        /// hotPotato and its three _desc keys put an underscore before desc, while the bead keys
        /// write Desc with no underscore. The two styles cannot be swapped, because key matching is
        /// exact.
        /// </summary>
        internal static string hotPotato {
            get {
                return ResourceManager.GetString("hotPotato", resourceCulture);
            }
        }
        
        internal static string hotPotato_desc1 {
            get {
                return ResourceManager.GetString("hotPotato_desc1", resourceCulture);
            }
        }
        
        internal static string hotPotato_desc2 {
            get {
                return ResourceManager.GetString("hotPotato_desc2", resourceCulture);
            }
        }
        
        internal static string hotPotato_desc3 {
            get {
                return ResourceManager.GetString("hotPotato_desc3", resourceCulture);
            }
        }
        
        /// <summary>
        /// howToPlay is the bare key, and howToPlay1 to howToPlay6 are six more. The unnumbered key
        /// is a separate entry, not another name for howToPlay1.
        /// </summary>
        internal static string howToPlay {
            get {
                return ResourceManager.GetString("howToPlay", resourceCulture);
            }
        }
        
        internal static string howToPlay1 {
            get {
                return ResourceManager.GetString("howToPlay1", resourceCulture);
            }
        }
        
        internal static string howToPlay2 {
            get {
                return ResourceManager.GetString("howToPlay2", resourceCulture);
            }
        }
        
        internal static string howToPlay3 {
            get {
                return ResourceManager.GetString("howToPlay3", resourceCulture);
            }
        }
        
        internal static string howToPlay4 {
            get {
                return ResourceManager.GetString("howToPlay4", resourceCulture);
            }
        }
        
        internal static string howToPlay5 {
            get {
                return ResourceManager.GetString("howToPlay5", resourceCulture);
            }
        }
        
        internal static string howToPlay6 {
            get {
                return ResourceManager.GetString("howToPlay6", resourceCulture);
            }
        }
        
        internal static string iceBead {
            get {
                return ResourceManager.GetString("iceBead", resourceCulture);
            }
        }
        
        internal static string iceBeadDesc1 {
            get {
                return ResourceManager.GetString("iceBeadDesc1", resourceCulture);
            }
        }
        
        internal static string iffenhauseSpacePrison {
            get {
                return ResourceManager.GetString("iffenhauseSpacePrison", resourceCulture);
            }
        }
        
        /// <summary>
        /// To ResourceManager, instakill and its three _desc entries are four unrelated lookups,
        /// just like the hotPotato group.
        /// </summary>
        internal static string instakill {
            get {
                return ResourceManager.GetString("instakill", resourceCulture);
            }
        }
        
        internal static string instakill_desc1 {
            get {
                return ResourceManager.GetString("instakill_desc1", resourceCulture);
            }
        }
        
        internal static string instakill_desc2 {
            get {
                return ResourceManager.GetString("instakill_desc2", resourceCulture);
            }
        }
        
        internal static string instakill_desc3 {
            get {
                return ResourceManager.GetString("instakill_desc3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The first GetString from any getter can throw MissingManifestResourceException if no
        /// IxdaRo.WelnovoText.resources can be found for the neutral culture. Even a plain message
        /// like this one depends on that embedded resource being present.
        /// </summary>
        internal static string insufficientSpace {
            get {
                return ResourceManager.GetString("insufficientSpace", resourceCulture);
            }
        }
        
        /// <summary>
        /// intro_cell_1 runs here from died1_0_0 to died3_2_1, with _1 variants at died1 and died3.
        /// died4_3_0 and died4_3_1 are in the partial that declares ResourceManager, so one key
        /// family can span both partials.
        /// </summary>
        internal static string intro_cell_1_died1_0_0 {
            get {
                return ResourceManager.GetString("intro_cell_1_died1_0_0", resourceCulture);
            }
        }
        
        internal static string intro_cell_1_died1_0_1 {
            get {
                return ResourceManager.GetString("intro_cell_1_died1_0_1", resourceCulture);
            }
        }
        
        internal static string intro_cell_1_died2_1_0 {
            get {
                return ResourceManager.GetString("intro_cell_1_died2_1_0", resourceCulture);
            }
        }
        
        internal static string intro_cell_1_died3_2_0 {
            get {
                return ResourceManager.GetString("intro_cell_1_died3_2_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every property in either partial shares the one ResourceManager instance and the one
        /// resourceCulture field. That field is therefore the single place that fixes the lookup
        /// culture for all of them.
        /// </summary>
        internal static string intro_cell_1_died3_2_1 {
            get {
                return ResourceManager.GetString("intro_cell_1_died3_2_1", resourceCulture);
            }
        }
    }
}
