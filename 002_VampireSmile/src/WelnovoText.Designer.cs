namespace IxdaRo {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   The resource header of the WelnovoText partials: the ResourceManager over the strings embedded
    ///   from WelnovoText.resx (manifest name IxdaRo.WelnovoText.resources), and the properties that the
    ///   other partials do not hold.
    /// </summary>
    internal partial class WelnovoText {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("IxdaRo.WelnovoText", typeof(WelnovoText).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static string aback {
            get {
                return ResourceManager.GetString("aback", resourceCulture);
            }
        }
        
        internal static string accept {
            get {
                return ResourceManager.GetString("accept", resourceCulture);
            }
        }
        
        internal static string acceptInvitation {
            get {
                return ResourceManager.GetString("acceptInvitation", resourceCulture);
            }
        }
        
        internal static string achievablesBead {
            get {
                return ResourceManager.GetString("achievablesBead", resourceCulture);
            }
        }
        
        internal static string achievablesBeadDesc1 {
            get {
                return ResourceManager.GetString("achievablesBeadDesc1", resourceCulture);
            }
        }
        
        internal static string achievementFailed1 {
            get {
                return ResourceManager.GetString("achievementFailed1", resourceCulture);
            }
        }
        
        internal static string achievementFailed2 {
            get {
                return ResourceManager.GetString("achievementFailed2", resourceCulture);
            }
        }
        
        internal static string achievementFailed3 {
            get {
                return ResourceManager.GetString("achievementFailed3", resourceCulture);
            }
        }
        
        internal static string achievements {
            get {
                return ResourceManager.GetString("achievements", resourceCulture);
            }
        }
        
        internal static string aerials {
            get {
                return ResourceManager.GetString("aerials", resourceCulture);
            }
        }
        
        internal static string aerials_desc1 {
            get {
                return ResourceManager.GetString("aerials_desc1", resourceCulture);
            }
        }
        
        internal static string aerials_desc2 {
            get {
                return ResourceManager.GetString("aerials_desc2", resourceCulture);
            }
        }
        
        internal static string aquaMarina {
            get {
                return ResourceManager.GetString("aquaMarina", resourceCulture);
            }
        }
        
        internal static string arcade1 {
            get {
                return ResourceManager.GetString("arcade1", resourceCulture);
            }
        }
        
        internal static string arcade10 {
            get {
                return ResourceManager.GetString("arcade10", resourceCulture);
            }
        }
        
        internal static string arcade10desc1 {
            get {
                return ResourceManager.GetString("arcade10desc1", resourceCulture);
            }
        }
        
        internal static string arcade10desc2 {
            get {
                return ResourceManager.GetString("arcade10desc2", resourceCulture);
            }
        }
        
        internal static string arcade11 {
            get {
                return ResourceManager.GetString("arcade11", resourceCulture);
            }
        }
        
        internal static string arcade11desc1 {
            get {
                return ResourceManager.GetString("arcade11desc1", resourceCulture);
            }
        }
        
        internal static string arcade11desc2 {
            get {
                return ResourceManager.GetString("arcade11desc2", resourceCulture);
            }
        }
        
        internal static string arcade12 {
            get {
                return ResourceManager.GetString("arcade12", resourceCulture);
            }
        }
        
        internal static string arcade12desc1 {
            get {
                return ResourceManager.GetString("arcade12desc1", resourceCulture);
            }
        }
        
        internal static string arcade12desc2 {
            get {
                return ResourceManager.GetString("arcade12desc2", resourceCulture);
            }
        }
        
        internal static string arcade13 {
            get {
                return ResourceManager.GetString("arcade13", resourceCulture);
            }
        }
        
        internal static string arcade13desc1 {
            get {
                return ResourceManager.GetString("arcade13desc1", resourceCulture);
            }
        }
        
        internal static string arcade13desc2 {
            get {
                return ResourceManager.GetString("arcade13desc2", resourceCulture);
            }
        }
        
        internal static string arcade14 {
            get {
                return ResourceManager.GetString("arcade14", resourceCulture);
            }
        }
        
        internal static string arcade14desc1 {
            get {
                return ResourceManager.GetString("arcade14desc1", resourceCulture);
            }
        }
        
        internal static string arcade14desc2 {
            get {
                return ResourceManager.GetString("arcade14desc2", resourceCulture);
            }
        }
        
        internal static string arcade15 {
            get {
                return ResourceManager.GetString("arcade15", resourceCulture);
            }
        }
        
        internal static string arcade15desc1 {
            get {
                return ResourceManager.GetString("arcade15desc1", resourceCulture);
            }
        }
        
        internal static string arcade15desc2 {
            get {
                return ResourceManager.GetString("arcade15desc2", resourceCulture);
            }
        }
        
        internal static string arcade16 {
            get {
                return ResourceManager.GetString("arcade16", resourceCulture);
            }
        }
        
        internal static string arcade16desc1 {
            get {
                return ResourceManager.GetString("arcade16desc1", resourceCulture);
            }
        }
        
        internal static string arcade16desc2 {
            get {
                return ResourceManager.GetString("arcade16desc2", resourceCulture);
            }
        }
        
        internal static string arcade17 {
            get {
                return ResourceManager.GetString("arcade17", resourceCulture);
            }
        }
        
        internal static string arcade17desc1 {
            get {
                return ResourceManager.GetString("arcade17desc1", resourceCulture);
            }
        }
        
        internal static string arcade17desc2 {
            get {
                return ResourceManager.GetString("arcade17desc2", resourceCulture);
            }
        }
        
        internal static string arcade18 {
            get {
                return ResourceManager.GetString("arcade18", resourceCulture);
            }
        }
        
        internal static string arcade18desc1 {
            get {
                return ResourceManager.GetString("arcade18desc1", resourceCulture);
            }
        }
        
        internal static string arcade18desc2 {
            get {
                return ResourceManager.GetString("arcade18desc2", resourceCulture);
            }
        }
        
        internal static string arcade19 {
            get {
                return ResourceManager.GetString("arcade19", resourceCulture);
            }
        }
        
        internal static string arcade19desc1 {
            get {
                return ResourceManager.GetString("arcade19desc1", resourceCulture);
            }
        }
        
        internal static string arcade19desc2 {
            get {
                return ResourceManager.GetString("arcade19desc2", resourceCulture);
            }
        }
        
        internal static string arcade1desc1 {
            get {
                return ResourceManager.GetString("arcade1desc1", resourceCulture);
            }
        }
        
        internal static string arcade1desc2 {
            get {
                return ResourceManager.GetString("arcade1desc2", resourceCulture);
            }
        }
        
        internal static string arcade2 {
            get {
                return ResourceManager.GetString("arcade2", resourceCulture);
            }
        }
        
        internal static string arcade20 {
            get {
                return ResourceManager.GetString("arcade20", resourceCulture);
            }
        }
        
        internal static string arcade20desc1 {
            get {
                return ResourceManager.GetString("arcade20desc1", resourceCulture);
            }
        }
        
        internal static string arcade20desc2 {
            get {
                return ResourceManager.GetString("arcade20desc2", resourceCulture);
            }
        }
        
        internal static string arcade21 {
            get {
                return ResourceManager.GetString("arcade21", resourceCulture);
            }
        }
        
        internal static string arcade21desc1 {
            get {
                return ResourceManager.GetString("arcade21desc1", resourceCulture);
            }
        }
        
        internal static string arcade21desc2 {
            get {
                return ResourceManager.GetString("arcade21desc2", resourceCulture);
            }
        }
        
        internal static string arcade22 {
            get {
                return ResourceManager.GetString("arcade22", resourceCulture);
            }
        }
        
        internal static string arcade22desc1 {
            get {
                return ResourceManager.GetString("arcade22desc1", resourceCulture);
            }
        }
        
        internal static string arcade22desc2 {
            get {
                return ResourceManager.GetString("arcade22desc2", resourceCulture);
            }
        }
        
        internal static string arcade23 {
            get {
                return ResourceManager.GetString("arcade23", resourceCulture);
            }
        }
        
        internal static string arcade23desc1 {
            get {
                return ResourceManager.GetString("arcade23desc1", resourceCulture);
            }
        }
        
        internal static string arcade23desc2 {
            get {
                return ResourceManager.GetString("arcade23desc2", resourceCulture);
            }
        }
        
        internal static string arcade24 {
            get {
                return ResourceManager.GetString("arcade24", resourceCulture);
            }
        }
        
        internal static string arcade24desc1 {
            get {
                return ResourceManager.GetString("arcade24desc1", resourceCulture);
            }
        }
        
        internal static string arcade24desc2 {
            get {
                return ResourceManager.GetString("arcade24desc2", resourceCulture);
            }
        }
        
        internal static string arcade25 {
            get {
                return ResourceManager.GetString("arcade25", resourceCulture);
            }
        }
        
        internal static string arcade25desc1 {
            get {
                return ResourceManager.GetString("arcade25desc1", resourceCulture);
            }
        }
        
        internal static string arcade25desc2 {
            get {
                return ResourceManager.GetString("arcade25desc2", resourceCulture);
            }
        }
        
        internal static string arcade26 {
            get {
                return ResourceManager.GetString("arcade26", resourceCulture);
            }
        }
        
        internal static string arcade26desc1 {
            get {
                return ResourceManager.GetString("arcade26desc1", resourceCulture);
            }
        }
        
        internal static string arcade26desc2 {
            get {
                return ResourceManager.GetString("arcade26desc2", resourceCulture);
            }
        }
        
        internal static string arcade27 {
            get {
                return ResourceManager.GetString("arcade27", resourceCulture);
            }
        }
        
        internal static string arcade27desc1 {
            get {
                return ResourceManager.GetString("arcade27desc1", resourceCulture);
            }
        }
        
        internal static string arcade27desc2 {
            get {
                return ResourceManager.GetString("arcade27desc2", resourceCulture);
            }
        }
        
        internal static string arcade28 {
            get {
                return ResourceManager.GetString("arcade28", resourceCulture);
            }
        }
        
        internal static string arcade28desc1 {
            get {
                return ResourceManager.GetString("arcade28desc1", resourceCulture);
            }
        }
        
        internal static string arcade28desc2 {
            get {
                return ResourceManager.GetString("arcade28desc2", resourceCulture);
            }
        }
        
        internal static string arcade29 {
            get {
                return ResourceManager.GetString("arcade29", resourceCulture);
            }
        }
        
        internal static string arcade29desc1 {
            get {
                return ResourceManager.GetString("arcade29desc1", resourceCulture);
            }
        }
        
        internal static string arcade29desc2 {
            get {
                return ResourceManager.GetString("arcade29desc2", resourceCulture);
            }
        }
        
        internal static string arcade2desc1 {
            get {
                return ResourceManager.GetString("arcade2desc1", resourceCulture);
            }
        }
        
        internal static string arcade2desc2 {
            get {
                return ResourceManager.GetString("arcade2desc2", resourceCulture);
            }
        }
        
        internal static string arcade3 {
            get {
                return ResourceManager.GetString("arcade3", resourceCulture);
            }
        }
        
        internal static string arcade30 {
            get {
                return ResourceManager.GetString("arcade30", resourceCulture);
            }
        }
        
        internal static string arcade30desc1 {
            get {
                return ResourceManager.GetString("arcade30desc1", resourceCulture);
            }
        }
        
        internal static string arcade30desc2 {
            get {
                return ResourceManager.GetString("arcade30desc2", resourceCulture);
            }
        }
        
        internal static string arcade31 {
            get {
                return ResourceManager.GetString("arcade31", resourceCulture);
            }
        }
        
        internal static string arcade31desc1 {
            get {
                return ResourceManager.GetString("arcade31desc1", resourceCulture);
            }
        }
        
        internal static string arcade31desc2 {
            get {
                return ResourceManager.GetString("arcade31desc2", resourceCulture);
            }
        }
        
        internal static string arcade32 {
            get {
                return ResourceManager.GetString("arcade32", resourceCulture);
            }
        }
        
        internal static string arcade32desc1 {
            get {
                return ResourceManager.GetString("arcade32desc1", resourceCulture);
            }
        }
        
        internal static string arcade32desc2 {
            get {
                return ResourceManager.GetString("arcade32desc2", resourceCulture);
            }
        }
        
        internal static string arcade33 {
            get {
                return ResourceManager.GetString("arcade33", resourceCulture);
            }
        }
        
        internal static string arcade33desc1 {
            get {
                return ResourceManager.GetString("arcade33desc1", resourceCulture);
            }
        }
        
        internal static string arcade33desc2 {
            get {
                return ResourceManager.GetString("arcade33desc2", resourceCulture);
            }
        }
        
        internal static string arcade34 {
            get {
                return ResourceManager.GetString("arcade34", resourceCulture);
            }
        }
        
        internal static string arcade34desc1 {
            get {
                return ResourceManager.GetString("arcade34desc1", resourceCulture);
            }
        }
        
        internal static string arcade34desc2 {
            get {
                return ResourceManager.GetString("arcade34desc2", resourceCulture);
            }
        }
        
        internal static string arcade35 {
            get {
                return ResourceManager.GetString("arcade35", resourceCulture);
            }
        }
        
        internal static string arcade35desc1 {
            get {
                return ResourceManager.GetString("arcade35desc1", resourceCulture);
            }
        }
        
        internal static string arcade35desc2 {
            get {
                return ResourceManager.GetString("arcade35desc2", resourceCulture);
            }
        }
        
        internal static string arcade36 {
            get {
                return ResourceManager.GetString("arcade36", resourceCulture);
            }
        }
        
        internal static string arcade36desc1 {
            get {
                return ResourceManager.GetString("arcade36desc1", resourceCulture);
            }
        }
        
        internal static string arcade36desc2 {
            get {
                return ResourceManager.GetString("arcade36desc2", resourceCulture);
            }
        }
        
        internal static string arcade37 {
            get {
                return ResourceManager.GetString("arcade37", resourceCulture);
            }
        }
        
        internal static string arcade37desc1 {
            get {
                return ResourceManager.GetString("arcade37desc1", resourceCulture);
            }
        }
        
        internal static string arcade37desc2 {
            get {
                return ResourceManager.GetString("arcade37desc2", resourceCulture);
            }
        }
        
        internal static string arcade38 {
            get {
                return ResourceManager.GetString("arcade38", resourceCulture);
            }
        }
        
        internal static string arcade38desc1 {
            get {
                return ResourceManager.GetString("arcade38desc1", resourceCulture);
            }
        }
        
        internal static string arcade38desc2 {
            get {
                return ResourceManager.GetString("arcade38desc2", resourceCulture);
            }
        }
        
        internal static string arcade39 {
            get {
                return ResourceManager.GetString("arcade39", resourceCulture);
            }
        }
        
        internal static string arcade39desc1 {
            get {
                return ResourceManager.GetString("arcade39desc1", resourceCulture);
            }
        }
        
        internal static string arcade39desc2 {
            get {
                return ResourceManager.GetString("arcade39desc2", resourceCulture);
            }
        }
        
        internal static string arcade3desc1 {
            get {
                return ResourceManager.GetString("arcade3desc1", resourceCulture);
            }
        }
        
        internal static string arcade3desc2 {
            get {
                return ResourceManager.GetString("arcade3desc2", resourceCulture);
            }
        }
        
        internal static string arcade4 {
            get {
                return ResourceManager.GetString("arcade4", resourceCulture);
            }
        }
        
        internal static string arcade40 {
            get {
                return ResourceManager.GetString("arcade40", resourceCulture);
            }
        }
        
        internal static string arcade40desc1 {
            get {
                return ResourceManager.GetString("arcade40desc1", resourceCulture);
            }
        }
        
        internal static string arcade40desc2 {
            get {
                return ResourceManager.GetString("arcade40desc2", resourceCulture);
            }
        }
        
        internal static string arcade41 {
            get {
                return ResourceManager.GetString("arcade41", resourceCulture);
            }
        }
        
        internal static string arcade41desc1 {
            get {
                return ResourceManager.GetString("arcade41desc1", resourceCulture);
            }
        }
        
        internal static string arcade41desc2 {
            get {
                return ResourceManager.GetString("arcade41desc2", resourceCulture);
            }
        }
        
        internal static string arcade42 {
            get {
                return ResourceManager.GetString("arcade42", resourceCulture);
            }
        }
        
        internal static string arcade42desc1 {
            get {
                return ResourceManager.GetString("arcade42desc1", resourceCulture);
            }
        }
        
        internal static string arcade42desc2 {
            get {
                return ResourceManager.GetString("arcade42desc2", resourceCulture);
            }
        }
        
        internal static string arcade43 {
            get {
                return ResourceManager.GetString("arcade43", resourceCulture);
            }
        }
        
        internal static string arcade43desc1 {
            get {
                return ResourceManager.GetString("arcade43desc1", resourceCulture);
            }
        }
        
        internal static string arcade43desc2 {
            get {
                return ResourceManager.GetString("arcade43desc2", resourceCulture);
            }
        }
        
        internal static string arcade44 {
            get {
                return ResourceManager.GetString("arcade44", resourceCulture);
            }
        }
        
        internal static string arcade44desc1 {
            get {
                return ResourceManager.GetString("arcade44desc1", resourceCulture);
            }
        }
        
        internal static string arcade44desc2 {
            get {
                return ResourceManager.GetString("arcade44desc2", resourceCulture);
            }
        }
        
        internal static string arcade45 {
            get {
                return ResourceManager.GetString("arcade45", resourceCulture);
            }
        }
        
        internal static string arcade45desc1 {
            get {
                return ResourceManager.GetString("arcade45desc1", resourceCulture);
            }
        }
        
        internal static string arcade45desc2 {
            get {
                return ResourceManager.GetString("arcade45desc2", resourceCulture);
            }
        }
        
        internal static string arcade46 {
            get {
                return ResourceManager.GetString("arcade46", resourceCulture);
            }
        }
        
        internal static string arcade46desc1 {
            get {
                return ResourceManager.GetString("arcade46desc1", resourceCulture);
            }
        }
        
        internal static string arcade46desc2 {
            get {
                return ResourceManager.GetString("arcade46desc2", resourceCulture);
            }
        }
        
        internal static string arcade47 {
            get {
                return ResourceManager.GetString("arcade47", resourceCulture);
            }
        }
        
        internal static string arcade47desc1 {
            get {
                return ResourceManager.GetString("arcade47desc1", resourceCulture);
            }
        }
        
        internal static string arcade47desc2 {
            get {
                return ResourceManager.GetString("arcade47desc2", resourceCulture);
            }
        }
        
        internal static string arcade48 {
            get {
                return ResourceManager.GetString("arcade48", resourceCulture);
            }
        }
        
        internal static string arcade48desc1 {
            get {
                return ResourceManager.GetString("arcade48desc1", resourceCulture);
            }
        }
        
        internal static string arcade48desc2 {
            get {
                return ResourceManager.GetString("arcade48desc2", resourceCulture);
            }
        }
        
        internal static string arcade49 {
            get {
                return ResourceManager.GetString("arcade49", resourceCulture);
            }
        }
        
        internal static string arcade49desc1 {
            get {
                return ResourceManager.GetString("arcade49desc1", resourceCulture);
            }
        }
        
        internal static string arcade49desc2 {
            get {
                return ResourceManager.GetString("arcade49desc2", resourceCulture);
            }
        }
        
        internal static string arcade4desc1 {
            get {
                return ResourceManager.GetString("arcade4desc1", resourceCulture);
            }
        }
        
        internal static string arcade4desc2 {
            get {
                return ResourceManager.GetString("arcade4desc2", resourceCulture);
            }
        }
        
        internal static string arcade5 {
            get {
                return ResourceManager.GetString("arcade5", resourceCulture);
            }
        }
        
        internal static string arcade50 {
            get {
                return ResourceManager.GetString("arcade50", resourceCulture);
            }
        }
        
        internal static string arcade50desc1 {
            get {
                return ResourceManager.GetString("arcade50desc1", resourceCulture);
            }
        }
        
        internal static string arcade50desc2 {
            get {
                return ResourceManager.GetString("arcade50desc2", resourceCulture);
            }
        }
        
        internal static string arcade5desc1 {
            get {
                return ResourceManager.GetString("arcade5desc1", resourceCulture);
            }
        }
        
        internal static string arcade5desc2 {
            get {
                return ResourceManager.GetString("arcade5desc2", resourceCulture);
            }
        }
        
        internal static string arcade6 {
            get {
                return ResourceManager.GetString("arcade6", resourceCulture);
            }
        }
        
        internal static string arcade6desc1 {
            get {
                return ResourceManager.GetString("arcade6desc1", resourceCulture);
            }
        }
        
        internal static string arcade6desc2 {
            get {
                return ResourceManager.GetString("arcade6desc2", resourceCulture);
            }
        }
        
        internal static string arcade7 {
            get {
                return ResourceManager.GetString("arcade7", resourceCulture);
            }
        }
        
        internal static string arcade7desc1 {
            get {
                return ResourceManager.GetString("arcade7desc1", resourceCulture);
            }
        }
        
        internal static string arcade7desc2 {
            get {
                return ResourceManager.GetString("arcade7desc2", resourceCulture);
            }
        }
        
        internal static string arcade8 {
            get {
                return ResourceManager.GetString("arcade8", resourceCulture);
            }
        }
        
        internal static string arcade8desc1 {
            get {
                return ResourceManager.GetString("arcade8desc1", resourceCulture);
            }
        }
        
        internal static string arcade8desc2 {
            get {
                return ResourceManager.GetString("arcade8desc2", resourceCulture);
            }
        }
        
        internal static string arcade9 {
            get {
                return ResourceManager.GetString("arcade9", resourceCulture);
            }
        }
        
        internal static string arcade9desc1 {
            get {
                return ResourceManager.GetString("arcade9desc1", resourceCulture);
            }
        }
        
        internal static string arcade9desc2 {
            get {
                return ResourceManager.GetString("arcade9desc2", resourceCulture);
            }
        }
        
        internal static string arcadeCoop {
            get {
                return ResourceManager.GetString("arcadeCoop", resourceCulture);
            }
        }
        
        internal static string arcadeMode {
            get {
                return ResourceManager.GetString("arcadeMode", resourceCulture);
            }
        }
        
        internal static string arcadeSolo {
            get {
                return ResourceManager.GetString("arcadeSolo", resourceCulture);
            }
        }
        
        internal static string attack {
            get {
                return ResourceManager.GetString("attack", resourceCulture);
            }
        }
        
        internal static string attackTut1 {
            get {
                return ResourceManager.GetString("attackTut1", resourceCulture);
            }
        }
        
        internal static string attackTut2 {
            get {
                return ResourceManager.GetString("attackTut2", resourceCulture);
            }
        }
        
        internal static string attackTut3 {
            get {
                return ResourceManager.GetString("attackTut3", resourceCulture);
            }
        }
        
        internal static string attackTut4 {
            get {
                return ResourceManager.GetString("attackTut4", resourceCulture);
            }
        }
        
        internal static string autosave1 {
            get {
                return ResourceManager.GetString("autosave1", resourceCulture);
            }
        }
        
        internal static string autosave2 {
            get {
                return ResourceManager.GetString("autosave2", resourceCulture);
            }
        }
        
        internal static string autosave3 {
            get {
                return ResourceManager.GetString("autosave3", resourceCulture);
            }
        }
        
        internal static string availableGames {
            get {
                return ResourceManager.GetString("availableGames", resourceCulture);
            }
        }
        
        internal static string back {
            get {
                return ResourceManager.GetString("back", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text1_0_0 {
            get {
                return ResourceManager.GetString("banker_banker_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text2_1_0 {
            get {
                return ResourceManager.GetString("banker_banker_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text2_1_1 {
            get {
                return ResourceManager.GetString("banker_banker_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text3_2_0 {
            get {
                return ResourceManager.GetString("banker_banker_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text4_3_0 {
            get {
                return ResourceManager.GetString("banker_banker_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text4_3_1 {
            get {
                return ResourceManager.GetString("banker_banker_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text5_4_0 {
            get {
                return ResourceManager.GetString("banker_banker_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text6_5_0 {
            get {
                return ResourceManager.GetString("banker_banker_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text7_6_0 {
            get {
                return ResourceManager.GetString("banker_banker_0_text7_6_0", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text7_6_1 {
            get {
                return ResourceManager.GetString("banker_banker_0_text7_6_1", resourceCulture);
            }
        }
        
        internal static string banker_banker_0_text8_7_0 {
            get {
                return ResourceManager.GetString("banker_banker_0_text8_7_0", resourceCulture);
            }
        }
        
        internal static string bankerdead_dead_0_text1_0_0 {
            get {
                return ResourceManager.GetString("bankerdead_dead_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string bankerdead_dead_0_text2_1_0 {
            get {
                return ResourceManager.GetString("bankerdead_dead_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string bankerdead_dead_0_text3_2_0 {
            get {
                return ResourceManager.GetString("bankerdead_dead_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string bankerdead_dead_0_text4_3_0 {
            get {
                return ResourceManager.GetString("bankerdead_dead_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string bankerdead_dead_0_text5_4_0 {
            get {
                return ResourceManager.GetString("bankerdead_dead_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text1_0_0 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text1_0_1 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text1_0_1", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text2_1_0 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text2_1_1 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text3_2_0 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text4_3_0 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text5_4_0 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text6_5_0 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text6_5_1 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text6_5_1", resourceCulture);
            }
        }
        
        internal static string bankerkill_banker_0_text7_6_0 {
            get {
                return ResourceManager.GetString("bankerkill_banker_0_text7_6_0", resourceCulture);
            }
        }
        
        internal static string baptised_baptised_0_text1_0_0 {
            get {
                return ResourceManager.GetString("baptised_baptised_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string baptised_baptised_0_text2_1_0 {
            get {
                return ResourceManager.GetString("baptised_baptised_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string baptised_baptised_0_text3_2_0 {
            get {
                return ResourceManager.GetString("baptised_baptised_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string baptised_baptised_0_text4_3_0 {
            get {
                return ResourceManager.GetString("baptised_baptised_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string batBead {
            get {
                return ResourceManager.GetString("batBead", resourceCulture);
            }
        }
        
        internal static string batBeadDesc1 {
            get {
                return ResourceManager.GetString("batBeadDesc1", resourceCulture);
            }
        }
        
        internal static string batBeadDesc2 {
            get {
                return ResourceManager.GetString("batBeadDesc2", resourceCulture);
            }
        }
        
        internal static string bellBead {
            get {
                return ResourceManager.GetString("bellBead", resourceCulture);
            }
        }
        
        internal static string bellBeadDesc1 {
            get {
                return ResourceManager.GetString("bellBeadDesc1", resourceCulture);
            }
        }
        
        internal static string bgm {
            get {
                return ResourceManager.GetString("bgm", resourceCulture);
            }
        }
        
        internal static string bgm0 {
            get {
                return ResourceManager.GetString("bgm0", resourceCulture);
            }
        }
        
        internal static string bgm10 {
            get {
                return ResourceManager.GetString("bgm10", resourceCulture);
            }
        }
        
        internal static string bgm100 {
            get {
                return ResourceManager.GetString("bgm100", resourceCulture);
            }
        }
        
        internal static string bgm20 {
            get {
                return ResourceManager.GetString("bgm20", resourceCulture);
            }
        }
        
        internal static string bgm30 {
            get {
                return ResourceManager.GetString("bgm30", resourceCulture);
            }
        }
        
        internal static string bgm40 {
            get {
                return ResourceManager.GetString("bgm40", resourceCulture);
            }
        }
        
        internal static string bgm50 {
            get {
                return ResourceManager.GetString("bgm50", resourceCulture);
            }
        }
        
        internal static string bgm60 {
            get {
                return ResourceManager.GetString("bgm60", resourceCulture);
            }
        }
        
        internal static string bgm70 {
            get {
                return ResourceManager.GetString("bgm70", resourceCulture);
            }
        }
        
        internal static string bgm80 {
            get {
                return ResourceManager.GetString("bgm80", resourceCulture);
            }
        }
        
        internal static string bgm90 {
            get {
                return ResourceManager.GetString("bgm90", resourceCulture);
            }
        }
        
        internal static string blitz {
            get {
                return ResourceManager.GetString("blitz", resourceCulture);
            }
        }
        
        internal static string blitz_desc1 {
            get {
                return ResourceManager.GetString("blitz_desc1", resourceCulture);
            }
        }
        
        internal static string blitz_desc1a {
            get {
                return ResourceManager.GetString("blitz_desc1a", resourceCulture);
            }
        }
        
        internal static string blitz_desc2 {
            get {
                return ResourceManager.GetString("blitz_desc2", resourceCulture);
            }
        }
        
        internal static string blitz_desc2a {
            get {
                return ResourceManager.GetString("blitz_desc2a", resourceCulture);
            }
        }
        
        internal static string blitz_desc3 {
            get {
                return ResourceManager.GetString("blitz_desc3", resourceCulture);
            }
        }
        
        internal static string blitz_desc4 {
            get {
                return ResourceManager.GetString("blitz_desc4", resourceCulture);
            }
        }
        
        internal static string bloodoff {
            get {
                return ResourceManager.GetString("bloodoff", resourceCulture);
            }
        }
        
        internal static string bloodon {
            get {
                return ResourceManager.GetString("bloodon", resourceCulture);
            }
        }
        
        internal static string boardroomKeycard {
            get {
                return ResourceManager.GetString("boardroomKeycard", resourceCulture);
            }
        }
        
        internal static string boneBead {
            get {
                return ResourceManager.GetString("boneBead", resourceCulture);
            }
        }
        
        internal static string boneBeadDesc1 {
            get {
                return ResourceManager.GetString("boneBeadDesc1", resourceCulture);
            }
        }
        
        internal static string boneBeadDesc2 {
            get {
                return ResourceManager.GetString("boneBeadDesc2", resourceCulture);
            }
        }
        
        internal static string brainBead {
            get {
                return ResourceManager.GetString("brainBead", resourceCulture);
            }
        }
        
        internal static string brainBeadDesc1 {
            get {
                return ResourceManager.GetString("brainBeadDesc1", resourceCulture);
            }
        }
        
        internal static string brainBeadDesc2 {
            get {
                return ResourceManager.GetString("brainBeadDesc2", resourceCulture);
            }
        }
        
        internal static string bulletTime {
            get {
                return ResourceManager.GetString("bulletTime", resourceCulture);
            }
        }
        
        internal static string bulletTime_desc1 {
            get {
                return ResourceManager.GetString("bulletTime_desc1", resourceCulture);
            }
        }
        
        internal static string bulletTime_desc2 {
            get {
                return ResourceManager.GetString("bulletTime_desc2", resourceCulture);
            }
        }
        
        internal static string bulletTime_desc3 {
            get {
                return ResourceManager.GetString("bulletTime_desc3", resourceCulture);
            }
        }
        
        internal static string buy {
            get {
                return ResourceManager.GetString("buy", resourceCulture);
            }
        }
        
        internal static string buy_msg_0 {
            get {
                return ResourceManager.GetString("buy_msg_0", resourceCulture);
            }
        }
        
        internal static string buy_msg_1 {
            get {
                return ResourceManager.GetString("buy_msg_1", resourceCulture);
            }
        }
        
        internal static string buy_msg_10 {
            get {
                return ResourceManager.GetString("buy_msg_10", resourceCulture);
            }
        }
        
        internal static string buy_msg_11 {
            get {
                return ResourceManager.GetString("buy_msg_11", resourceCulture);
            }
        }
        
        internal static string buy_msg_12 {
            get {
                return ResourceManager.GetString("buy_msg_12", resourceCulture);
            }
        }
        
        internal static string buy_msg_13 {
            get {
                return ResourceManager.GetString("buy_msg_13", resourceCulture);
            }
        }
        
        internal static string buy_msg_14 {
            get {
                return ResourceManager.GetString("buy_msg_14", resourceCulture);
            }
        }
        
        internal static string buy_msg_15 {
            get {
                return ResourceManager.GetString("buy_msg_15", resourceCulture);
            }
        }
        
        internal static string buy_msg_2 {
            get {
                return ResourceManager.GetString("buy_msg_2", resourceCulture);
            }
        }
        
        internal static string buy_msg_3 {
            get {
                return ResourceManager.GetString("buy_msg_3", resourceCulture);
            }
        }
        
        internal static string buy_msg_4 {
            get {
                return ResourceManager.GetString("buy_msg_4", resourceCulture);
            }
        }
        
        internal static string buy_msg_5 {
            get {
                return ResourceManager.GetString("buy_msg_5", resourceCulture);
            }
        }
        
        internal static string buy_msg_6 {
            get {
                return ResourceManager.GetString("buy_msg_6", resourceCulture);
            }
        }
        
        internal static string buy_msg_7 {
            get {
                return ResourceManager.GetString("buy_msg_7", resourceCulture);
            }
        }
        
        internal static string buy_msg_8 {
            get {
                return ResourceManager.GetString("buy_msg_8", resourceCulture);
            }
        }
        
        internal static string buy_msg_9 {
            get {
                return ResourceManager.GetString("buy_msg_9", resourceCulture);
            }
        }
        
        internal static string c_awesome {
            get {
                return ResourceManager.GetString("c_awesome", resourceCulture);
            }
        }
        
        internal static string c_combo {
            get {
                return ResourceManager.GetString("c_combo", resourceCulture);
            }
        }
        
        internal static string c_epic {
            get {
                return ResourceManager.GetString("c_epic", resourceCulture);
            }
        }
        
        internal static string c_hardcore {
            get {
                return ResourceManager.GetString("c_hardcore", resourceCulture);
            }
        }
        
        internal static string c_heavy {
            get {
                return ResourceManager.GetString("c_heavy", resourceCulture);
            }
        }
        
        internal static string c_insane {
            get {
                return ResourceManager.GetString("c_insane", resourceCulture);
            }
        }
        
        internal static string c_intense {
            get {
                return ResourceManager.GetString("c_intense", resourceCulture);
            }
        }
        
        internal static string c_manic {
            get {
                return ResourceManager.GetString("c_manic", resourceCulture);
            }
        }
        
        internal static string c_monstrous {
            get {
                return ResourceManager.GetString("c_monstrous", resourceCulture);
            }
        }
        
        internal static string c_psychotic {
            get {
                return ResourceManager.GetString("c_psychotic", resourceCulture);
            }
        }
        
        internal static string c_sick {
            get {
                return ResourceManager.GetString("c_sick", resourceCulture);
            }
        }
        
        internal static string c_twisted {
            get {
                return ResourceManager.GetString("c_twisted", resourceCulture);
            }
        }
        
        internal static string c_ultimate {
            get {
                return ResourceManager.GetString("c_ultimate", resourceCulture);
            }
        }
        
        internal static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }
        
        internal static string cantHost {
            get {
                return ResourceManager.GetString("cantHost", resourceCulture);
            }
        }
        
        internal static string cantReadLeaderboards {
            get {
                return ResourceManager.GetString("cantReadLeaderboards", resourceCulture);
            }
        }
        
        internal static string cantUnlock {
            get {
                return ResourceManager.GetString("cantUnlock", resourceCulture);
            }
        }
        
        internal static string catBead {
            get {
                return ResourceManager.GetString("catBead", resourceCulture);
            }
        }
        
        internal static string catBeadDesc1 {
            get {
                return ResourceManager.GetString("catBeadDesc1", resourceCulture);
            }
        }
        
        internal static string chainsawTut1 {
            get {
                return ResourceManager.GetString("chainsawTut1", resourceCulture);
            }
        }
        
        internal static string chainsawTut2 {
            get {
                return ResourceManager.GetString("chainsawTut2", resourceCulture);
            }
        }
        
        internal static string chainsawTut3 {
            get {
                return ResourceManager.GetString("chainsawTut3", resourceCulture);
            }
        }
        
        internal static string chainsawTut4 {
            get {
                return ResourceManager.GetString("chainsawTut4", resourceCulture);
            }
        }
        
        internal static string chainsawTut5 {
            get {
                return ResourceManager.GetString("chainsawTut5", resourceCulture);
            }
        }
        
        internal static string chainsawTut6 {
            get {
                return ResourceManager.GetString("chainsawTut6", resourceCulture);
            }
        }
        
        internal static string checkXboxLiveTry1 {
            get {
                return ResourceManager.GetString("checkXboxLiveTry1", resourceCulture);
            }
        }
        
        internal static string checkXboxLiveTry2 {
            get {
                return ResourceManager.GetString("checkXboxLiveTry2", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_1_text1_0_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_1_text2_1_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_1_text2_1_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_1_text2_1_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_1_text3_2_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_1_text3_2_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_1_text3_2_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_1_text4_3_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_1_text4_3_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_1_text4_3_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text1_0_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text1_0_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text2_1_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text2_1_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text2_1_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text2_1_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text3_2_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text3_2_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text4_3_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text4_3_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text4_3_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text4_3_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text5_4_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text5_4_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text5_4_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text5_4_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text6_6_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text6_6_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_3_text6_6_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_3_text6_6_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_5_text1_0_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_5_text1_0_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_5_text1_0_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_5_text1_0_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_5_text2_1_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_5_text2_1_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_5_text2_1_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_5_text2_1_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_5_text3_2_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_5_text3_2_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_chef_5_text4_3_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_chef_5_text4_3_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_0_text1_0_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_0_text2_1_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_0_text2_1_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_0_text3_2_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_0_text3_2_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_0_text4_3_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_0_text4_3_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_2_text1_0_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_2_text1_0_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_2_text2_1_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_2_text2_1_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_2_text2_1_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_2_text2_1_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_2_text3_2_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_2_text3_2_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_2_text4_3_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_2_text4_3_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_2_text4_3_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_2_text4_3_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_4_text1_0_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_4_text1_0_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_4_text2_1_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_4_text2_1_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_4_text2_1_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_4_text2_1_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_4_text3_2_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_4_text3_2_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_4_text4_3_0 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_4_text4_3_0", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_4_text4_3_1 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_4_text4_3_1", resourceCulture);
            }
        }
        
        internal static string chef_welnovo_welnovo_4_text4_3_2 {
            get {
                return ResourceManager.GetString("chef_welnovo_welnovo_4_text4_3_2", resourceCulture);
            }
        }
        
        internal static string claws {
            get {
                return ResourceManager.GetString("claws", resourceCulture);
            }
        }
        
        internal static string claws_airBarrage {
            get {
                return ResourceManager.GetString("claws_airBarrage", resourceCulture);
            }
        }
        
        internal static string claws_bloodhawk {
            get {
                return ResourceManager.GetString("claws_bloodhawk", resourceCulture);
            }
        }
        
        internal static string claws_clawBarrage {
            get {
                return ResourceManager.GetString("claws_clawBarrage", resourceCulture);
            }
        }
        
        internal static string claws_corkscrew {
            get {
                return ResourceManager.GetString("claws_corkscrew", resourceCulture);
            }
        }
        
        internal static string claws_creatureKick {
            get {
                return ResourceManager.GetString("claws_creatureKick", resourceCulture);
            }
        }
        
        internal static string claws_feralSplit {
            get {
                return ResourceManager.GetString("claws_feralSplit", resourceCulture);
            }
        }
        
        internal static string claws_rager {
            get {
                return ResourceManager.GetString("claws_rager", resourceCulture);
            }
        }
        
        internal static string cleavers_aerator {
            get {
                return ResourceManager.GetString("cleavers_aerator", resourceCulture);
            }
        }
        
        internal static string cleavers_aerialEight {
            get {
                return ResourceManager.GetString("cleavers_aerialEight", resourceCulture);
            }
        }
        
        internal static string cleavers_birdOfPrey {
            get {
                return ResourceManager.GetString("cleavers_birdOfPrey", resourceCulture);
            }
        }
        
        internal static string cleavers_cleaverBlast {
            get {
                return ResourceManager.GetString("cleavers_cleaverBlast", resourceCulture);
            }
        }
        
        internal static string cleavers_cleaverDrop {
            get {
                return ResourceManager.GetString("cleavers_cleaverDrop", resourceCulture);
            }
        }
        
        internal static string cleavers_cleaverHackNSlash {
            get {
                return ResourceManager.GetString("cleavers_cleaverHackNSlash", resourceCulture);
            }
        }
        
        internal static string cleavers_cleaverKill {
            get {
                return ResourceManager.GetString("cleavers_cleaverKill", resourceCulture);
            }
        }
        
        internal static string cleavers_crossedEight {
            get {
                return ResourceManager.GetString("cleavers_crossedEight", resourceCulture);
            }
        }
        
        internal static string cleavers_crossSlash {
            get {
                return ResourceManager.GetString("cleavers_crossSlash", resourceCulture);
            }
        }
        
        internal static string cleavers_dishiuken {
            get {
                return ResourceManager.GetString("cleavers_dishiuken", resourceCulture);
            }
        }
        
        internal static string cleavers_dishkick {
            get {
                return ResourceManager.GetString("cleavers_dishkick", resourceCulture);
            }
        }
        
        internal static string cleavers_dishKickCombo {
            get {
                return ResourceManager.GetString("cleavers_dishKickCombo", resourceCulture);
            }
        }
        
        internal static string cleavers_finisher {
            get {
                return ResourceManager.GetString("cleavers_finisher", resourceCulture);
            }
        }
        
        internal static string cleavers_kitchenSploder {
            get {
                return ResourceManager.GetString("cleavers_kitchenSploder", resourceCulture);
            }
        }
        
        internal static string cleavers_ochodishiuken {
            get {
                return ResourceManager.GetString("cleavers_ochodishiuken", resourceCulture);
            }
        }
        
        internal static string cleavers_ochoSlam {
            get {
                return ResourceManager.GetString("cleavers_ochoSlam", resourceCulture);
            }
        }
        
        internal static string cleavers_perfectChop {
            get {
                return ResourceManager.GetString("cleavers_perfectChop", resourceCulture);
            }
        }
        
        internal static string cleavers_rollingBlades {
            get {
                return ResourceManager.GetString("cleavers_rollingBlades", resourceCulture);
            }
        }
        
        internal static string cleavers_rollingLaunch {
            get {
                return ResourceManager.GetString("cleavers_rollingLaunch", resourceCulture);
            }
        }
        
        internal static string cleavers_trickyDishKick {
            get {
                return ResourceManager.GetString("cleavers_trickyDishKick", resourceCulture);
            }
        }
        
        internal static string close {
            get {
                return ResourceManager.GetString("close", resourceCulture);
            }
        }
        
        internal static string cloud_arcBlade {
            get {
                return ResourceManager.GetString("cloud_arcBlade", resourceCulture);
            }
        }
        
        internal static string cloud_bloodGeyser {
            get {
                return ResourceManager.GetString("cloud_bloodGeyser", resourceCulture);
            }
        }
        
        internal static string cloud_bloodHurricane {
            get {
                return ResourceManager.GetString("cloud_bloodHurricane", resourceCulture);
            }
        }
        
        internal static string cloud_chaosFlood {
            get {
                return ResourceManager.GetString("cloud_chaosFlood", resourceCulture);
            }
        }
        
        internal static string cloud_doomingStorm {
            get {
                return ResourceManager.GetString("cloud_doomingStorm", resourceCulture);
            }
        }
        
        internal static string cloud_finalCut {
            get {
                return ResourceManager.GetString("cloud_finalCut", resourceCulture);
            }
        }
        
        internal static string cloud_heavyCut {
            get {
                return ResourceManager.GetString("cloud_heavyCut", resourceCulture);
            }
        }
        
        internal static string cloud_hurricane {
            get {
                return ResourceManager.GetString("cloud_hurricane", resourceCulture);
            }
        }
        
        internal static string cloud_lightningSpear {
            get {
                return ResourceManager.GetString("cloud_lightningSpear", resourceCulture);
            }
        }
        
        internal static string cloud_metalSky {
            get {
                return ResourceManager.GetString("cloud_metalSky", resourceCulture);
            }
        }
        
        internal static string cloud_righteousShockwave {
            get {
                return ResourceManager.GetString("cloud_righteousShockwave", resourceCulture);
            }
        }
        
        internal static string cloud_risingTyphoon {
            get {
                return ResourceManager.GetString("cloud_risingTyphoon", resourceCulture);
            }
        }
        
        internal static string cloud_skyBlade {
            get {
                return ResourceManager.GetString("cloud_skyBlade", resourceCulture);
            }
        }
        
        internal static string cloud_thunderCrash {
            get {
                return ResourceManager.GetString("cloud_thunderCrash", resourceCulture);
            }
        }
        
        internal static string cloud_thunderSpear {
            get {
                return ResourceManager.GetString("cloud_thunderSpear", resourceCulture);
            }
        }
        
        internal static string cloud_visceraStorm {
            get {
                return ResourceManager.GetString("cloud_visceraStorm", resourceCulture);
            }
        }
        
        internal static string cloudBead {
            get {
                return ResourceManager.GetString("cloudBead", resourceCulture);
            }
        }
        
        internal static string cloudBeadDesc1 {
            get {
                return ResourceManager.GetString("cloudBeadDesc1", resourceCulture);
            }
        }
        
        internal static string cloudBeadDesc2 {
            get {
                return ResourceManager.GetString("cloudBeadDesc2", resourceCulture);
            }
        }
        
        internal static string cloudSword {
            get {
                return ResourceManager.GetString("cloudSword", resourceCulture);
            }
        }
        
        internal static string cloudSwordUpgradeDesc1 {
            get {
                return ResourceManager.GetString("cloudSwordUpgradeDesc1", resourceCulture);
            }
        }
        
        internal static string cloudTut1 {
            get {
                return ResourceManager.GetString("cloudTut1", resourceCulture);
            }
        }
        
        internal static string cloudTut10 {
            get {
                return ResourceManager.GetString("cloudTut10", resourceCulture);
            }
        }
        
        internal static string cloudTut2 {
            get {
                return ResourceManager.GetString("cloudTut2", resourceCulture);
            }
        }
        
        internal static string cloudTut3 {
            get {
                return ResourceManager.GetString("cloudTut3", resourceCulture);
            }
        }
        
        internal static string cloudTut4 {
            get {
                return ResourceManager.GetString("cloudTut4", resourceCulture);
            }
        }
        
        internal static string cloudTut5 {
            get {
                return ResourceManager.GetString("cloudTut5", resourceCulture);
            }
        }
        
        internal static string cloudTut6 {
            get {
                return ResourceManager.GetString("cloudTut6", resourceCulture);
            }
        }
        
        internal static string cloudTut7 {
            get {
                return ResourceManager.GetString("cloudTut7", resourceCulture);
            }
        }
        
        internal static string cloudTut8 {
            get {
                return ResourceManager.GetString("cloudTut8", resourceCulture);
            }
        }
        
        internal static string cloudTut9 {
            get {
                return ResourceManager.GetString("cloudTut9", resourceCulture);
            }
        }
        
        internal static string cloudyTut1 {
            get {
                return ResourceManager.GetString("cloudyTut1", resourceCulture);
            }
        }
        
        internal static string cloudyTut2 {
            get {
                return ResourceManager.GetString("cloudyTut2", resourceCulture);
            }
        }
        
        internal static string cloudyTut3 {
            get {
                return ResourceManager.GetString("cloudyTut3", resourceCulture);
            }
        }
        
        internal static string cloudyTut4 {
            get {
                return ResourceManager.GetString("cloudyTut4", resourceCulture);
            }
        }
        
        internal static string cloudyTut5 {
            get {
                return ResourceManager.GetString("cloudyTut5", resourceCulture);
            }
        }
        
        internal static string colorKeys {
            get {
                return ResourceManager.GetString("colorKeys", resourceCulture);
            }
        }
        
        internal static string colorKeys_desc1 {
            get {
                return ResourceManager.GetString("colorKeys_desc1", resourceCulture);
            }
        }
        
        internal static string colorKeys_desc2 {
            get {
                return ResourceManager.GetString("colorKeys_desc2", resourceCulture);
            }
        }
        
        internal static string colorKeys_desc3 {
            get {
                return ResourceManager.GetString("colorKeys_desc3", resourceCulture);
            }
        }
        
        internal static string commsKey {
            get {
                return ResourceManager.GetString("commsKey", resourceCulture);
            }
        }
        
        internal static string connecting {
            get {
                return ResourceManager.GetString("connecting", resourceCulture);
            }
        }
        
        internal static string continues {
            get {
                return ResourceManager.GetString("continues", resourceCulture);
            }
        }
        
        internal static string continueWithoutSaving {
            get {
                return ResourceManager.GetString("continueWithoutSaving", resourceCulture);
            }
        }
        
        internal static string contrastBead {
            get {
                return ResourceManager.GetString("contrastBead", resourceCulture);
            }
        }
        
        internal static string contrastBeadDesc1 {
            get {
                return ResourceManager.GetString("contrastBeadDesc1", resourceCulture);
            }
        }
        
        internal static string contrastBeadDesc2 {
            get {
                return ResourceManager.GetString("contrastBeadDesc2", resourceCulture);
            }
        }
        
        internal static string controls {
            get {
                return ResourceManager.GetString("controls", resourceCulture);
            }
        }
        
        internal static string conviction {
            get {
                return ResourceManager.GetString("conviction", resourceCulture);
            }
        }
        
        internal static string conviction_bloodAngel {
            get {
                return ResourceManager.GetString("conviction_bloodAngel", resourceCulture);
            }
        }
        
        internal static string conviction_gallowsSlash {
            get {
                return ResourceManager.GetString("conviction_gallowsSlash", resourceCulture);
            }
        }
        
        internal static string conviction_impalerSlash {
            get {
                return ResourceManager.GetString("conviction_impalerSlash", resourceCulture);
            }
        }
        
        internal static string conviction_machineBlast {
            get {
                return ResourceManager.GetString("conviction_machineBlast", resourceCulture);
            }
        }
        
        internal static string conviction_machineScatter {
            get {
                return ResourceManager.GetString("conviction_machineScatter", resourceCulture);
            }
        }
        
        internal static string conviction_metalBarrage {
            get {
                return ResourceManager.GetString("conviction_metalBarrage", resourceCulture);
            }
        }
        
        internal static string conviction_murderBarrage {
            get {
                return ResourceManager.GetString("conviction_murderBarrage", resourceCulture);
            }
        }
        
        internal static string conviction_murderGrab {
            get {
                return ResourceManager.GetString("conviction_murderGrab", resourceCulture);
            }
        }
        
        internal static string conviction_severSlash {
            get {
                return ResourceManager.GetString("conviction_severSlash", resourceCulture);
            }
        }
        
        internal static string conviction_sickLaunch {
            get {
                return ResourceManager.GetString("conviction_sickLaunch", resourceCulture);
            }
        }
        
        internal static string conviction_skewerDrop {
            get {
                return ResourceManager.GetString("conviction_skewerDrop", resourceCulture);
            }
        }
        
        internal static string conviction_skewerSlash {
            get {
                return ResourceManager.GetString("conviction_skewerSlash", resourceCulture);
            }
        }
        
        internal static string conviction_vultureBarrage {
            get {
                return ResourceManager.GetString("conviction_vultureBarrage", resourceCulture);
            }
        }
        
        internal static string conviction_vultureGrab {
            get {
                return ResourceManager.GetString("conviction_vultureGrab", resourceCulture);
            }
        }
        
        internal static string conviction_vultureSmash {
            get {
                return ResourceManager.GetString("conviction_vultureSmash", resourceCulture);
            }
        }
        
        internal static string convictionUpgradeDesc1 {
            get {
                return ResourceManager.GetString("convictionUpgradeDesc1", resourceCulture);
            }
        }
        
        internal static string coop_mask_dish_1_text1_0_0 {
            get {
                return ResourceManager.GetString("coop_mask_dish_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string coop_mask_dish_1_text1_0_1 {
            get {
                return ResourceManager.GetString("coop_mask_dish_1_text1_0_1", resourceCulture);
            }
        }
        
        internal static string coop_mask_dish_1_text2_1_0 {
            get {
                return ResourceManager.GetString("coop_mask_dish_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string coop_mask_dish_1_text2_1_1 {
            get {
                return ResourceManager.GetString("coop_mask_dish_1_text2_1_1", resourceCulture);
            }
        }
        
        internal static string coop_mask_dish_1_text3_2_0 {
            get {
                return ResourceManager.GetString("coop_mask_dish_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string coop_mask_dish_1_text4_3_0 {
            get {
                return ResourceManager.GetString("coop_mask_dish_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string coop_mask_dish_1_text4_3_1 {
            get {
                return ResourceManager.GetString("coop_mask_dish_1_text4_3_1", resourceCulture);
            }
        }
        
        internal static string coop_mask_dish_1_text5_4_0 {
            get {
                return ResourceManager.GetString("coop_mask_dish_1_text5_4_0", resourceCulture);
            }
        }
        
        internal static string coop_mask_dish_1_text5_4_1 {
            get {
                return ResourceManager.GetString("coop_mask_dish_1_text5_4_1", resourceCulture);
            }
        }
        
        internal static string coop_mask_mask_0_text1_0_0 {
            get {
                return ResourceManager.GetString("coop_mask_mask_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string coop_mask_mask_0_text2_1_0 {
            get {
                return ResourceManager.GetString("coop_mask_mask_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string coop_mask_mask_0_text3_2_0 {
            get {
                return ResourceManager.GetString("coop_mask_mask_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string coop_mask_mask_0_text4_3_0 {
            get {
                return ResourceManager.GetString("coop_mask_mask_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string coop_puppets_puppet_0_text1_0_0 {
            get {
                return ResourceManager.GetString("coop_puppets_puppet_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string coop_puppets_puppet_0_text2_1_0 {
            get {
                return ResourceManager.GetString("coop_puppets_puppet_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string coop_puppets_puppet_0_text3_2_0 {
            get {
                return ResourceManager.GetString("coop_puppets_puppet_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string coop_puppets_puppet_0_text4_3_0 {
            get {
                return ResourceManager.GetString("coop_puppets_puppet_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string coop_start_dish_1_text1_0_0 {
            get {
                return ResourceManager.GetString("coop_start_dish_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string coop_start_dish_1_text2_1_0 {
            get {
                return ResourceManager.GetString("coop_start_dish_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string coop_start_dish_1_text2_1_1 {
            get {
                return ResourceManager.GetString("coop_start_dish_1_text2_1_1", resourceCulture);
            }
        }
        
        internal static string coop_start_dish_1_text3_2_0 {
            get {
                return ResourceManager.GetString("coop_start_dish_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string coop_start_dish_1_text4_3_0 {
            get {
                return ResourceManager.GetString("coop_start_dish_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string coop_start_dish_1_text5_4_0 {
            get {
                return ResourceManager.GetString("coop_start_dish_1_text5_4_0", resourceCulture);
            }
        }
        
        internal static string coop_start_dish_1_text5_4_1 {
            get {
                return ResourceManager.GetString("coop_start_dish_1_text5_4_1", resourceCulture);
            }
        }
        
        internal static string coop_start_dish_1_text6_5_0 {
            get {
                return ResourceManager.GetString("coop_start_dish_1_text6_5_0", resourceCulture);
            }
        }
        
        internal static string coop_start_dish_1_text7_6_0 {
            get {
                return ResourceManager.GetString("coop_start_dish_1_text7_6_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_0_text1_0_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_0_text2_1_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_0_text2_1_1 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_0_text3_2_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_0_text3_2_1 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_0_text4_3_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_0_text5_4_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_0_text6_5_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_2_text1_0_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_2_text1_0_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_2_text2_1_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_2_text2_1_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_2_text3_2_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_2_text3_2_0", resourceCulture);
            }
        }
        
        internal static string coop_start_welnovo_2_text4_3_0 {
            get {
                return ResourceManager.GetString("coop_start_welnovo_2_text4_3_0", resourceCulture);
            }
        }
        
        internal static string coopStory {
            get {
                return ResourceManager.GetString("coopStory", resourceCulture);
            }
        }
        
        internal static string coopyTut1 {
            get {
                return ResourceManager.GetString("coopyTut1", resourceCulture);
            }
        }
        
        internal static string coopyTut2 {
            get {
                return ResourceManager.GetString("coopyTut2", resourceCulture);
            }
        }
        
        internal static string coopyTut3 {
            get {
                return ResourceManager.GetString("coopyTut3", resourceCulture);
            }
        }
        
        internal static string coopyTut4 {
            get {
                return ResourceManager.GetString("coopyTut4", resourceCulture);
            }
        }
        
        internal static string coopyTut5 {
            get {
                return ResourceManager.GetString("coopyTut5", resourceCulture);
            }
        }
        
        internal static string coopyTut6 {
            get {
                return ResourceManager.GetString("coopyTut6", resourceCulture);
            }
        }
        
        internal static string coopyTut7 {
            get {
                return ResourceManager.GetString("coopyTut7", resourceCulture);
            }
        }
        
        internal static string coopyTut8 {
            get {
                return ResourceManager.GetString("coopyTut8", resourceCulture);
            }
        }
        
        internal static string couldNotDisposeNetworkSession {
            get {
                return ResourceManager.GetString("couldNotDisposeNetworkSession", resourceCulture);
            }
        }
        
        internal static string couldNotJoinSession {
            get {
                return ResourceManager.GetString("couldNotJoinSession", resourceCulture);
            }
        }
        
        internal static string crackingSkulls {
            get {
                return ResourceManager.GetString("crackingSkulls", resourceCulture);
            }
        }
        
        internal static string crackingSkulls_desc1 {
            get {
                return ResourceManager.GetString("crackingSkulls_desc1", resourceCulture);
            }
        }
        
        internal static string crackingSkulls_desc2 {
            get {
                return ResourceManager.GetString("crackingSkulls_desc2", resourceCulture);
            }
        }
        
        internal static string crackingSkulls_desc3 {
            get {
                return ResourceManager.GetString("crackingSkulls_desc3", resourceCulture);
            }
        }
        
        internal static string crackingSkulls_desc4 {
            get {
                return ResourceManager.GetString("crackingSkulls_desc4", resourceCulture);
            }
        }
        
        internal static string createPrivateMatch {
            get {
                return ResourceManager.GetString("createPrivateMatch", resourceCulture);
            }
        }
        
        internal static string createPublicMatch {
            get {
                return ResourceManager.GetString("createPublicMatch", resourceCulture);
            }
        }
        
        internal static string credits {
            get {
                return ResourceManager.GetString("credits", resourceCulture);
            }
        }
        
        internal static string credits_art {
            get {
                return ResourceManager.GetString("credits_art", resourceCulture);
            }
        }
        
        internal static string credits_by {
            get {
                return ResourceManager.GetString("credits_by", resourceCulture);
            }
        }
        
        internal static string credits_contribs {
            get {
                return ResourceManager.GetString("credits_contribs", resourceCulture);
            }
        }
        
        internal static string credits_leadDishwasher {
            get {
                return ResourceManager.GetString("credits_leadDishwasher", resourceCulture);
            }
        }
        
        internal static string credits_mkting {
            get {
                return ResourceManager.GetString("credits_mkting", resourceCulture);
            }
        }
        
        internal static string credits_named {
            get {
                return ResourceManager.GetString("credits_named", resourceCulture);
            }
        }
        
        internal static string credits_neuromancer {
            get {
                return ResourceManager.GetString("credits_neuromancer", resourceCulture);
            }
        }
        
        internal static string credits_ska {
            get {
                return ResourceManager.GetString("credits_ska", resourceCulture);
            }
        }
        
        internal static string credits_special {
            get {
                return ResourceManager.GetString("credits_special", resourceCulture);
            }
        }
        
        internal static string credits_thanks {
            get {
                return ResourceManager.GetString("credits_thanks", resourceCulture);
            }
        }
        
        internal static string credits_voiceWelnovo {
            get {
                return ResourceManager.GetString("credits_voiceWelnovo", resourceCulture);
            }
        }
        
        internal static string creditsTitle1 {
            get {
                return ResourceManager.GetString("creditsTitle1", resourceCulture);
            }
        }
        
        internal static string creditsTitle2 {
            get {
                return ResourceManager.GetString("creditsTitle2", resourceCulture);
            }
        }
        
        internal static string crossBead {
            get {
                return ResourceManager.GetString("crossBead", resourceCulture);
            }
        }
        
        internal static string crossBeadDesc1 {
            get {
                return ResourceManager.GetString("crossBeadDesc1", resourceCulture);
            }
        }
        
        internal static string crossBeadDesc2 {
            get {
                return ResourceManager.GetString("crossBeadDesc2", resourceCulture);
            }
        }
        
        internal static string crownBead {
            get {
                return ResourceManager.GetString("crownBead", resourceCulture);
            }
        }
        
        internal static string crownBeadDesc1 {
            get {
                return ResourceManager.GetString("crownBeadDesc1", resourceCulture);
            }
        }
        
        internal static string crownBeadDesc2 {
            get {
                return ResourceManager.GetString("crownBeadDesc2", resourceCulture);
            }
        }
        
        internal static string customMatch {
            get {
                return ResourceManager.GetString("customMatch", resourceCulture);
            }
        }
        
        internal static string debug {
            get {
                return ResourceManager.GetString("debug", resourceCulture);
            }
        }
        
        internal static string dekkentozter {
            get {
                return ResourceManager.GetString("dekkentozter", resourceCulture);
            }
        }
        
        internal static string dekkentozterUpgradeDesc1 {
            get {
                return ResourceManager.GetString("dekkentozterUpgradeDesc1", resourceCulture);
            }
        }
        
        internal static string demon_dead_asylum_0_text1_0_0 {
            get {
                return ResourceManager.GetString("demon_dead_asylum_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string demon_dead_asylum_0_text2_1_0 {
            get {
                return ResourceManager.GetString("demon_dead_asylum_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string demon_dead_asylum_0_text3_2_0 {
            get {
                return ResourceManager.GetString("demon_dead_asylum_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string demon_dead_asylum_0_text4_3_0 {
            get {
                return ResourceManager.GetString("demon_dead_asylum_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string devouringBloodMagic {
            get {
                return ResourceManager.GetString("devouringBloodMagic", resourceCulture);
            }
        }
        
        internal static string devouringBloodMagicTut1 {
            get {
                return ResourceManager.GetString("devouringBloodMagicTut1", resourceCulture);
            }
        }
        
        internal static string devouringBloodMagicTut2 {
            get {
                return ResourceManager.GetString("devouringBloodMagicTut2", resourceCulture);
            }
        }
        
        internal static string devouringBloodMagicTut3 {
            get {
                return ResourceManager.GetString("devouringBloodMagicTut3", resourceCulture);
            }
        }
        
        internal static string devouringBloodMagicTut4 {
            get {
                return ResourceManager.GetString("devouringBloodMagicTut4", resourceCulture);
            }
        }
        
        internal static string devouringBloodMagicTut5 {
            get {
                return ResourceManager.GetString("devouringBloodMagicTut5", resourceCulture);
            }
        }
        
        internal static string devouringBloodMagicTut6 {
            get {
                return ResourceManager.GetString("devouringBloodMagicTut6", resourceCulture);
            }
        }
        
        internal static string devouringBloodMagicTut7 {
            get {
                return ResourceManager.GetString("devouringBloodMagicTut7", resourceCulture);
            }
        }
        
        internal static string devouringBloodMagicTut8 {
            get {
                return ResourceManager.GetString("devouringBloodMagicTut8", resourceCulture);
            }
        }
        
        internal static string devouringDishMagic {
            get {
                return ResourceManager.GetString("devouringDishMagic", resourceCulture);
            }
        }
        
        internal static string devouringDishMagicTut1 {
            get {
                return ResourceManager.GetString("devouringDishMagicTut1", resourceCulture);
            }
        }
        
        internal static string devouringDishMagicTut2 {
            get {
                return ResourceManager.GetString("devouringDishMagicTut2", resourceCulture);
            }
        }
        
        internal static string devouringDishMagicTut3 {
            get {
                return ResourceManager.GetString("devouringDishMagicTut3", resourceCulture);
            }
        }
        
        internal static string devouringDishMagicTut4 {
            get {
                return ResourceManager.GetString("devouringDishMagicTut4", resourceCulture);
            }
        }
        
        internal static string devouringDishMagicTut5 {
            get {
                return ResourceManager.GetString("devouringDishMagicTut5", resourceCulture);
            }
        }
        
        internal static string devouringDishMagicTut6 {
            get {
                return ResourceManager.GetString("devouringDishMagicTut6", resourceCulture);
            }
        }
        
        internal static string devouringDishMagicTut7 {
            get {
                return ResourceManager.GetString("devouringDishMagicTut7", resourceCulture);
            }
        }
        
        internal static string devouringDishMagicTut8 {
            get {
                return ResourceManager.GetString("devouringDishMagicTut8", resourceCulture);
            }
        }
        
        internal static string difficultyUnlocked {
            get {
                return ResourceManager.GetString("difficultyUnlocked", resourceCulture);
            }
        }
        
        internal static string disconnectedFromGame {
            get {
                return ResourceManager.GetString("disconnectedFromGame", resourceCulture);
            }
        }
        
        internal static string disconnectedFromXboxLive {
            get {
                return ResourceManager.GetString("disconnectedFromXboxLive", resourceCulture);
            }
        }
        
        internal static string dish_aqua_dish_0_text_0_0 {
            get {
                return ResourceManager.GetString("dish_aqua_dish_0_text_0_0", resourceCulture);
            }
        }
        
        internal static string dish_aqua_dish_0_text_0_1 {
            get {
                return ResourceManager.GetString("dish_aqua_dish_0_text_0_1", resourceCulture);
            }
        }
        
        internal static string dish_aqua_dish_0_text_1_0 {
            get {
                return ResourceManager.GetString("dish_aqua_dish_0_text_1_0", resourceCulture);
            }
        }
        
        internal static string dish_aqua_dish_0_text_1_1 {
            get {
                return ResourceManager.GetString("dish_aqua_dish_0_text_1_1", resourceCulture);
            }
        }
        
        internal static string dish_aqua_dish_0_text_2_0 {
            get {
                return ResourceManager.GetString("dish_aqua_dish_0_text_2_0", resourceCulture);
            }
        }
        
        internal static string dish_aqua_dish_0_text_3_0 {
            get {
                return ResourceManager.GetString("dish_aqua_dish_0_text_3_0", resourceCulture);
            }
        }
        
        internal static string dish_aqua_dish_0_text_3_1 {
            get {
                return ResourceManager.GetString("dish_aqua_dish_0_text_3_1", resourceCulture);
            }
        }
        
        internal static string dish_aqua_dish_0_text_4_0 {
            get {
                return ResourceManager.GetString("dish_aqua_dish_0_text_4_0", resourceCulture);
            }
        }
        
        internal static string dish_aqua_dish_0_text_5_0 {
            get {
                return ResourceManager.GetString("dish_aqua_dish_0_text_5_0", resourceCulture);
            }
        }
        
        internal static string dish_cache_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_cache_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_cache_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_cache_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_cache_dish_0_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_cache_dish_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_cache_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_cache_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_cache_dish_0_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_cache_dish_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_cache_dish_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_cache_dish_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_cache_dish_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_cache_dish_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_cache_dish_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_cache_dish_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_cafe_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_cafe_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_cafe_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_cafe_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_cafe_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_cafe_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_cafe_dish_0_text5_3_0 {
            get {
                return ResourceManager.GetString("dish_cafe_dish_0_text5_3_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_1_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_1_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_1_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_1_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_1_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_1_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_1_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_1_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_1_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_1_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_3_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_3_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_3_text1_0_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_3_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_3_text1_0_2 {
            get {
                return ResourceManager.GetString("dish_chef_chef_3_text1_0_2", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_3_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_3_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_3_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_3_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_3_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_3_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_3_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_3_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_3_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_3_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text1_0_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_chef_5_text5_4_1 {
            get {
                return ResourceManager.GetString("dish_chef_chef_5_text5_4_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_0_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_chef_dish_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_0_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_chef_dish_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_chef_dish_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_2_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_2_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_2_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_2_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_2_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_chef_dish_2_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_2_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_2_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_2_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_chef_dish_2_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_4_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_4_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_4_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_4_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_4_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_chef_dish_4_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_6_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_6_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_6_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_6_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_chef_dish_6_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_chef_dish_6_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_crypt_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_crypt_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_crypt_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_crypt_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_crypt_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_crypt_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_crypt_dish_0_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_crypt_dish_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_crypt_dish_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_crypt_dish_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_crypt_dish_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_crypt_dish_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_crypt_dish_0_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_crypt_dish_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_crypt_dish_0_text6_5_1 {
            get {
                return ResourceManager.GetString("dish_crypt_dish_0_text6_5_1", resourceCulture);
            }
        }
        
        internal static string dish_dark_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_dark_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_dark_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_dark_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_dark_dish_0_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_dark_dish_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_dark_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_dark_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_dark_dish_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_dark_dish_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_dark_dish_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_dark_dish_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_engie_engie_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_engie_engie_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_engie_engie_0_text1_0_1 {
            get {
                return ResourceManager.GetString("dish_engie_engie_0_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dish_engie_engie_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_engie_engie_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_engie_engie_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_engie_engie_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_engie_engie_0_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_engie_engie_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_engie_engie_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_engie_engie_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_engie_engie_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_engie_engie_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_engie_engie_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_engie_engie_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_engie_engie_0_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_engie_engie_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_general_dish_0_text_0_0 {
            get {
                return ResourceManager.GetString("dish_general_dish_0_text_0_0", resourceCulture);
            }
        }
        
        internal static string dish_general_dish_0_text_0_1 {
            get {
                return ResourceManager.GetString("dish_general_dish_0_text_0_1", resourceCulture);
            }
        }
        
        internal static string dish_general_dish_0_text_1_0 {
            get {
                return ResourceManager.GetString("dish_general_dish_0_text_1_0", resourceCulture);
            }
        }
        
        internal static string dish_general_dish_0_text_2_0 {
            get {
                return ResourceManager.GetString("dish_general_dish_0_text_2_0", resourceCulture);
            }
        }
        
        internal static string dish_general_dish_0_text_3_0 {
            get {
                return ResourceManager.GetString("dish_general_dish_0_text_3_0", resourceCulture);
            }
        }
        
        internal static string dish_general_dish_0_text_4_0 {
            get {
                return ResourceManager.GetString("dish_general_dish_0_text_4_0", resourceCulture);
            }
        }
        
        internal static string dish_gross_gross_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_gross_gross_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_gross_gross_0_text1_0_1 {
            get {
                return ResourceManager.GetString("dish_gross_gross_0_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dish_gross_gross_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_gross_gross_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_gross_gross_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_gross_gross_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_gross_gross_0_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_gross_gross_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_gross_gross_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_gross_gross_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_gross_gross_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_gross_gross_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_gross_gross_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_gross_gross_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_gross_gross_0_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_gross_gross_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_hockey_hockey_0_text_0_0 {
            get {
                return ResourceManager.GetString("dish_hockey_hockey_0_text_0_0", resourceCulture);
            }
        }
        
        internal static string dish_hockey_hockey_0_text_0_1 {
            get {
                return ResourceManager.GetString("dish_hockey_hockey_0_text_0_1", resourceCulture);
            }
        }
        
        internal static string dish_hockey_hockey_0_text_1_0 {
            get {
                return ResourceManager.GetString("dish_hockey_hockey_0_text_1_0", resourceCulture);
            }
        }
        
        internal static string dish_hockey_hockey_0_text_1_1 {
            get {
                return ResourceManager.GetString("dish_hockey_hockey_0_text_1_1", resourceCulture);
            }
        }
        
        internal static string dish_hockey_hockey_0_text_2_0 {
            get {
                return ResourceManager.GetString("dish_hockey_hockey_0_text_2_0", resourceCulture);
            }
        }
        
        internal static string dish_hockey_hockey_0_text_3_0 {
            get {
                return ResourceManager.GetString("dish_hockey_hockey_0_text_3_0", resourceCulture);
            }
        }
        
        internal static string dish_hockey_hockey_0_text_3_1 {
            get {
                return ResourceManager.GetString("dish_hockey_hockey_0_text_3_1", resourceCulture);
            }
        }
        
        internal static string dish_hockey_hockey_0_text_4_0 {
            get {
                return ResourceManager.GetString("dish_hockey_hockey_0_text_4_0", resourceCulture);
            }
        }
        
        internal static string dish_hockey_hockey_0_text_5_0 {
            get {
                return ResourceManager.GetString("dish_hockey_hockey_0_text_5_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_done_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_judge_done_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_done_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_judge_done_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_done_0_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_judge_done_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_judge_done_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_judge_done_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_done_0_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_judge_done_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_judge_done_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_judge_done_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_done_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_judge_done_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_judge_done_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_judge_done_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_done_0_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_judge_done_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_judge_1_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_judge_judge_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_judge_1_text1_0_1 {
            get {
                return ResourceManager.GetString("dish_judge_judge_1_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dish_judge_judge_1_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_judge_judge_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_judge_1_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_judge_judge_1_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_judge_judge_1_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_judge_judge_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_judge_1_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_judge_judge_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_judge_1_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_judge_judge_1_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_judge_1_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_judge_judge_1_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_judge_judge_1_text7_6_0 {
            get {
                return ResourceManager.GetString("dish_judge_judge_1_text7_6_0", resourceCulture);
            }
        }
        
        internal static string dish_lobby_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_lobby_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_lobby_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_lobby_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_lobby_dish_0_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_lobby_dish_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_lobby_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_lobby_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_lobby_dish_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_lobby_dish_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_lobby_dish_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_lobby_dish_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_lobby_dish_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_lobby_dish_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_lobby_dish_0_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_lobby_dish_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_mask_dish_1_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_mask_dish_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_mask_dish_1_text1_0_1 {
            get {
                return ResourceManager.GetString("dish_mask_dish_1_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dish_mask_dish_1_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_mask_dish_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_mask_dish_1_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_mask_dish_1_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_mask_dish_1_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_mask_dish_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_mask_dish_1_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_mask_dish_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_mask_dish_1_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_mask_dish_1_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_mask_dish_1_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_mask_dish_1_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_mask_mask_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_mask_mask_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_mask_mask_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_mask_mask_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_mask_mask_0_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_mask_mask_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_mask_mask_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_mask_mask_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_mask_mask_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_mask_mask_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_puppets_puppet_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_puppets_puppet_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_puppets_puppet_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_puppets_puppet_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_puppets_puppet_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_puppets_puppet_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_puppets_puppet_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_puppets_puppet_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text1_0_1 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_rgb_dish_0_text7_6_0 {
            get {
                return ResourceManager.GetString("dish_rgb_dish_0_text7_6_0", resourceCulture);
            }
        }
        
        internal static string dish_slava_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_slava_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_slava_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_slava_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_slava_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_slava_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_slava_dish_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_slava_dish_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_slava_dish_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_slava_dish_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_slava_dish_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_slava_dish_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_slava_dish_0_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_slava_dish_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_start_dish_1_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_start_dish_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_start_dish_1_text1_0_1 {
            get {
                return ResourceManager.GetString("dish_start_dish_1_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dish_start_dish_1_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_start_dish_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_start_dish_1_text2_1_1 {
            get {
                return ResourceManager.GetString("dish_start_dish_1_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dish_start_dish_1_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_start_dish_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_start_dish_1_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_start_dish_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_start_dish_1_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_start_dish_1_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_start_dish_1_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_start_dish_1_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_start_dish_1_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_start_dish_1_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_start_moon_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_start_moon_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_start_moon_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_start_moon_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_start_moon_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_start_moon_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_start_moon_0_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_start_moon_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_start_moon_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_start_moon_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_start_moon_0_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_start_moon_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_start_moon_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_start_moon_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_start_moon_0_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_start_moon_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_start_moon_0_text6_5_1 {
            get {
                return ResourceManager.GetString("dish_start_moon_0_text6_5_1", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_dish_1_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_dish_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_dish_1_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_dish_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_dish_1_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_dish_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_dish_1_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_dish_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_dish_1_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_dish_1_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_dish_1_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_dish_1_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_dish_1_text7_6_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_dish_1_text7_6_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_0_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_0_text6_5_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_2_text1_0_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_2_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_2_text2_1_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_2_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_2_text3_2_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_2_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_2_text3_2_1 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_2_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_2_text4_3_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_2_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_2_text4_3_1 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_2_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_2_text5_4_0 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_2_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dish_welnovo_welnovo_2_text5_4_1 {
            get {
                return ResourceManager.GetString("dish_welnovo_welnovo_2_text5_4_1", resourceCulture);
            }
        }
        
        internal static string dishChallenge {
            get {
                return ResourceManager.GetString("dishChallenge", resourceCulture);
            }
        }
        
        internal static string dishChallengeDesc {
            get {
                return ResourceManager.GetString("dishChallengeDesc", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_1_text1_0_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_1_text2_1_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_1_text3_2_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_3_text1_0_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_3_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_3_text1_0_1 {
            get {
                return ResourceManager.GetString("dishisdead_chef_3_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_3_text2_1_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_3_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_3_text2_1_1 {
            get {
                return ResourceManager.GetString("dishisdead_chef_3_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_3_text3_2_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_3_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_3_text3_2_1 {
            get {
                return ResourceManager.GetString("dishisdead_chef_3_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_3_text4_3_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_3_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_3_text5_4_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_3_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text1_0_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text2_1_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text2_1_1 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text3_2_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text4_3_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text4_3_1 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text4_3_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text5_4_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text6_5_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text6_5_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text6_5_1 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text6_5_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text7_6_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text7_6_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text7_6_1 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text7_6_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_chef_5_text8_7_0 {
            get {
                return ResourceManager.GetString("dishisdead_chef_5_text8_7_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_0_talk1_4_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_0_talk1_4_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_0_text1_0_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_0_text2_1_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_0_text3_2_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_0_text4_3_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_2_text1_0_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_2_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_2_text2_1_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_2_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_2_text2_1_1 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_2_text2_1_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_2_text3_2_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_2_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_2_text3_2_1 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_2_text3_2_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_2_text4_3_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_2_text4_3_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_2_text5_4_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_2_text5_4_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_2_text5_4_1 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_2_text5_4_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_4_text1_0_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_4_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_4_text1_0_1 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_4_text1_0_1", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_4_text2_1_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_4_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_4_text3_2_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_4_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_6_text1_0_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_6_text1_0_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_6_text2_1_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_6_text2_1_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_6_text3_2_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_6_text3_2_0", resourceCulture);
            }
        }
        
        internal static string dishisdead_welnovo_6_text4_3_0 {
            get {
                return ResourceManager.GetString("dishisdead_welnovo_6_text4_3_0", resourceCulture);
            }
        }
        
        internal static string e_damage {
            get {
                return ResourceManager.GetString("e_damage", resourceCulture);
            }
        }
        
        internal static string e_kills {
            get {
                return ResourceManager.GetString("e_kills", resourceCulture);
            }
        }
        
        internal static string e_levelComplete {
            get {
                return ResourceManager.GetString("e_levelComplete", resourceCulture);
            }
        }
        
        internal static string e_maxCombo {
            get {
                return ResourceManager.GetString("e_maxCombo", resourceCulture);
            }
        }
        
        internal static string e_score {
            get {
                return ResourceManager.GetString("e_score", resourceCulture);
            }
        }
        
        internal static string e_time {
            get {
                return ResourceManager.GetString("e_time", resourceCulture);
            }
        }
        
        internal static string easy {
            get {
                return ResourceManager.GetString("easy", resourceCulture);
            }
        }
        
        internal static string eb_1_Attack {
            get {
                return ResourceManager.GetString("eb_1_Attack", resourceCulture);
            }
        }
        
        internal static string eb_1_Continue {
            get {
                return ResourceManager.GetString("eb_1_Continue", resourceCulture);
            }
        }
        
        internal static string eb_1_Grab {
            get {
                return ResourceManager.GetString("eb_1_Grab", resourceCulture);
            }
        }
        
        internal static string eb_2_Attack {
            get {
                return ResourceManager.GetString("eb_2_Attack", resourceCulture);
            }
        }
        
        internal static string eb_2_Dodge {
            get {
                return ResourceManager.GetString("eb_2_Dodge", resourceCulture);
            }
        }
        
        internal static string eb_3_UseDishMagic {
            get {
                return ResourceManager.GetString("eb_3_UseDishMagic", resourceCulture);
            }
        }
        
        internal static string eb_attacked1 {
            get {
                return ResourceManager.GetString("eb_attacked1", resourceCulture);
            }
        }
        
        internal static string eb_attacked2 {
            get {
                return ResourceManager.GetString("eb_attacked2", resourceCulture);
            }
        }
        
        internal static string eb_attacked3 {
            get {
                return ResourceManager.GetString("eb_attacked3", resourceCulture);
            }
        }
        
        internal static string eb_baddodged1 {
            get {
                return ResourceManager.GetString("eb_baddodged1", resourceCulture);
            }
        }
        
        internal static string eb_baddodged2 {
            get {
                return ResourceManager.GetString("eb_baddodged2", resourceCulture);
            }
        }
        
        internal static string eb_dodged1 {
            get {
                return ResourceManager.GetString("eb_dodged1", resourceCulture);
            }
        }
        
        internal static string eb_dodged2 {
            get {
                return ResourceManager.GetString("eb_dodged2", resourceCulture);
            }
        }
        
        internal static string eb_dodged3 {
            get {
                return ResourceManager.GetString("eb_dodged3", resourceCulture);
            }
        }
        
        internal static string eb_goodattack1 {
            get {
                return ResourceManager.GetString("eb_goodattack1", resourceCulture);
            }
        }
        
        internal static string eb_goodattack2 {
            get {
                return ResourceManager.GetString("eb_goodattack2", resourceCulture);
            }
        }
        
        internal static string eb_grabbed1 {
            get {
                return ResourceManager.GetString("eb_grabbed1", resourceCulture);
            }
        }
        
        internal static string intro_cell_1_died4_3_0 {
            get {
                return ResourceManager.GetString("intro_cell_1_died4_3_0", resourceCulture);
            }
        }
        
        internal static string intro_cell_1_died4_3_1 {
            get {
                return ResourceManager.GetString("intro_cell_1_died4_3_1", resourceCulture);
            }
        }
        
        internal static string intro_prison2_2_prison1_0_0 {
            get {
                return ResourceManager.GetString("intro_prison2_2_prison1_0_0", resourceCulture);
            }
        }
        
        internal static string intro_prison2_2_prison1_0_1 {
            get {
                return ResourceManager.GetString("intro_prison2_2_prison1_0_1", resourceCulture);
            }
        }
        
        internal static string intro_prison2_2_prison2_1_0 {
            get {
                return ResourceManager.GetString("intro_prison2_2_prison2_1_0", resourceCulture);
            }
        }
        
        internal static string intro_prison2_2_prison3_2_0 {
            get {
                return ResourceManager.GetString("intro_prison2_2_prison3_2_0", resourceCulture);
            }
        }
        
        internal static string intro_prison2_2_prison4_3_0 {
            get {
                return ResourceManager.GetString("intro_prison2_2_prison4_3_0", resourceCulture);
            }
        }
        
        internal static string intro_prison2_2_prison5_4_0 {
            get {
                return ResourceManager.GetString("intro_prison2_2_prison5_4_0", resourceCulture);
            }
        }
        
        internal static string intro_prison2_2_prison6_5_0 {
            get {
                return ResourceManager.GetString("intro_prison2_2_prison6_5_0", resourceCulture);
            }
        }
        
        internal static string intro_prison3_3_hi1_0_0 {
            get {
                return ResourceManager.GetString("intro_prison3_3_hi1_0_0", resourceCulture);
            }
        }
        
        internal static string intro_prison3_3_hi2_1_0 {
            get {
                return ResourceManager.GetString("intro_prison3_3_hi2_1_0", resourceCulture);
            }
        }
        
        internal static string intro_prison3_3_switch_2_0 {
            get {
                return ResourceManager.GetString("intro_prison3_3_switch_2_0", resourceCulture);
            }
        }
        
        internal static string intro_ship_0_welnovo1_0_0 {
            get {
                return ResourceManager.GetString("intro_ship_0_welnovo1_0_0", resourceCulture);
            }
        }
        
        internal static string intro_ship_0_welnovo2_1_0 {
            get {
                return ResourceManager.GetString("intro_ship_0_welnovo2_1_0", resourceCulture);
            }
        }
        
        internal static string intro_ship_0_welnovo3_2_0 {
            get {
                return ResourceManager.GetString("intro_ship_0_welnovo3_2_0", resourceCulture);
            }
        }
        
        internal static string intro_ship_0_welnovo4_3_0 {
            get {
                return ResourceManager.GetString("intro_ship_0_welnovo4_3_0", resourceCulture);
            }
        }
        
        internal static string intro_ship_0_welnovo5_4_0 {
            get {
                return ResourceManager.GetString("intro_ship_0_welnovo5_4_0", resourceCulture);
            }
        }
        
        internal static string intro_ship_0_welnovo6_5_0 {
            get {
                return ResourceManager.GetString("intro_ship_0_welnovo6_5_0", resourceCulture);
            }
        }
        
        internal static string inv_nobeads {
            get {
                return ResourceManager.GetString("inv_nobeads", resourceCulture);
            }
        }
        
        internal static string inv_nofood {
            get {
                return ResourceManager.GetString("inv_nofood", resourceCulture);
            }
        }
        
        internal static string inv_nokeys {
            get {
                return ResourceManager.GetString("inv_nokeys", resourceCulture);
            }
        }
        
        internal static string inv_noweapons {
            get {
                return ResourceManager.GetString("inv_noweapons", resourceCulture);
            }
        }
        
        internal static string inventory {
            get {
                return ResourceManager.GetString("inventory", resourceCulture);
            }
        }
        
        internal static string inviteFriends {
            get {
                return ResourceManager.GetString("inviteFriends", resourceCulture);
            }
        }
        
        internal static string isabella1 {
            get {
                return ResourceManager.GetString("isabella1", resourceCulture);
            }
        }
        
        internal static string isabella2 {
            get {
                return ResourceManager.GetString("isabella2", resourceCulture);
            }
        }
        
        internal static string isabella3 {
            get {
                return ResourceManager.GetString("isabella3", resourceCulture);
            }
        }
        
        internal static string joinFail {
            get {
                return ResourceManager.GetString("joinFail", resourceCulture);
            }
        }
        
        internal static string judge_judge_0_text1_0_0 {
            get {
                return ResourceManager.GetString("judge_judge_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string judge_judge_0_text2_1_0 {
            get {
                return ResourceManager.GetString("judge_judge_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string judge_judge_0_text3_2_0 {
            get {
                return ResourceManager.GetString("judge_judge_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string judge_judge_0_text3_2_1 {
            get {
                return ResourceManager.GetString("judge_judge_0_text3_2_1", resourceCulture);
            }
        }
        
        internal static string judge_judge_0_text4_3_0 {
            get {
                return ResourceManager.GetString("judge_judge_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string judge_judge_0_text4_3_1 {
            get {
                return ResourceManager.GetString("judge_judge_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string judge_judge_0_text5_4_0 {
            get {
                return ResourceManager.GetString("judge_judge_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string judge_judge_0_text6_5_0 {
            get {
                return ResourceManager.GetString("judge_judge_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string judgekill_judge_0_text1_0_0 {
            get {
                return ResourceManager.GetString("judgekill_judge_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string judgekill_judge_0_text1_0_1 {
            get {
                return ResourceManager.GetString("judgekill_judge_0_text1_0_1", resourceCulture);
            }
        }
        
        internal static string judgekill_judge_0_text2_1_0 {
            get {
                return ResourceManager.GetString("judgekill_judge_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string judgekill_judge_0_text2_1_1 {
            get {
                return ResourceManager.GetString("judgekill_judge_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string judgekill_judge_0_text3_2_0 {
            get {
                return ResourceManager.GetString("judgekill_judge_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string judgekill_judge_0_text4_3_0 {
            get {
                return ResourceManager.GetString("judgekill_judge_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string judgekill_judge_0_text5_4_0 {
            get {
                return ResourceManager.GetString("judgekill_judge_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string judgekill_judge_0_text6_5_0 {
            get {
                return ResourceManager.GetString("judgekill_judge_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string judgekill_judge_0_text7_6_0 {
            get {
                return ResourceManager.GetString("judgekill_judge_0_text7_6_0", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text1_0_0 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text2_1_0 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text3_2_0 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text4_3_0 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text4_3_1 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text4_3_1", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text5_4_0 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text5_4_1 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text5_4_1", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text6_5_0 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text6_5_1 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text6_5_1", resourceCulture);
            }
        }
        
        internal static string judgerise_engie_0_text7_6_0 {
            get {
                return ResourceManager.GetString("judgerise_engie_0_text7_6_0", resourceCulture);
            }
        }
        
        internal static string jumpAccept {
            get {
                return ResourceManager.GetString("jumpAccept", resourceCulture);
            }
        }
        
        internal static string justiceSummit {
            get {
                return ResourceManager.GetString("justiceSummit", resourceCulture);
            }
        }
        
        internal static string kama_danceOfFangs {
            get {
                return ResourceManager.GetString("kama_danceOfFangs", resourceCulture);
            }
        }
        
        internal static string kama_flyingBoaStrangle {
            get {
                return ResourceManager.GetString("kama_flyingBoaStrangle", resourceCulture);
            }
        }
        
        internal static string kama_flyingCobraSlam {
            get {
                return ResourceManager.GetString("kama_flyingCobraSlam", resourceCulture);
            }
        }
        
        internal static string kama_flyingViperBarrage {
            get {
                return ResourceManager.GetString("kama_flyingViperBarrage", resourceCulture);
            }
        }
        
        internal static string kama_homicideTrap {
            get {
                return ResourceManager.GetString("kama_homicideTrap", resourceCulture);
            }
        }
        
        internal static string kama_ironFlurry {
            get {
                return ResourceManager.GetString("kama_ironFlurry", resourceCulture);
            }
        }
        
        internal static string kama_mulcherClaw {
            get {
                return ResourceManager.GetString("kama_mulcherClaw", resourceCulture);
            }
        }
        
        internal static string kama_ourobouros {
            get {
                return ResourceManager.GetString("kama_ourobouros", resourceCulture);
            }
        }
        
        internal static string kama_serpentKick {
            get {
                return ResourceManager.GetString("kama_serpentKick", resourceCulture);
            }
        }
        
        internal static string kama_serpentsFang {
            get {
                return ResourceManager.GetString("kama_serpentsFang", resourceCulture);
            }
        }
        
        internal static string kama_serpentSlash {
            get {
                return ResourceManager.GetString("kama_serpentSlash", resourceCulture);
            }
        }
        
        internal static string kama_serpentStrangle {
            get {
                return ResourceManager.GetString("kama_serpentStrangle", resourceCulture);
            }
        }
        
        internal static string kama_suicideTrap {
            get {
                return ResourceManager.GetString("kama_suicideTrap", resourceCulture);
            }
        }
        
        internal static string kama_venomFlurry {
            get {
                return ResourceManager.GetString("kama_venomFlurry", resourceCulture);
            }
        }
        
        internal static string kama_viperChop {
            get {
                return ResourceManager.GetString("kama_viperChop", resourceCulture);
            }
        }
        
        internal static string kamakazi {
            get {
                return ResourceManager.GetString("kamakazi", resourceCulture);
            }
        }
        
        internal static string kamakaziUpgradeDesc1 {
            get {
                return ResourceManager.GetString("kamakaziUpgradeDesc1", resourceCulture);
            }
        }
        
        internal static string kamaTut1 {
            get {
                return ResourceManager.GetString("kamaTut1", resourceCulture);
            }
        }
        
        internal static string kamaTut10 {
            get {
                return ResourceManager.GetString("kamaTut10", resourceCulture);
            }
        }
        
        internal static string kamaTut11 {
            get {
                return ResourceManager.GetString("kamaTut11", resourceCulture);
            }
        }
        
        internal static string kamaTut12 {
            get {
                return ResourceManager.GetString("kamaTut12", resourceCulture);
            }
        }
        
        internal static string kamaTut2 {
            get {
                return ResourceManager.GetString("kamaTut2", resourceCulture);
            }
        }
        
        internal static string kamaTut3 {
            get {
                return ResourceManager.GetString("kamaTut3", resourceCulture);
            }
        }
        
        internal static string kamaTut4 {
            get {
                return ResourceManager.GetString("kamaTut4", resourceCulture);
            }
        }
        
        internal static string kamaTut5 {
            get {
                return ResourceManager.GetString("kamaTut5", resourceCulture);
            }
        }
        
        internal static string kamaTut6 {
            get {
                return ResourceManager.GetString("kamaTut6", resourceCulture);
            }
        }
        
        internal static string kamaTut7 {
            get {
                return ResourceManager.GetString("kamaTut7", resourceCulture);
            }
        }
        
        internal static string kamaTut8 {
            get {
                return ResourceManager.GetString("kamaTut8", resourceCulture);
            }
        }
        
        internal static string kamaTut9 {
            get {
                return ResourceManager.GetString("kamaTut9", resourceCulture);
            }
        }
        
        internal static string kills {
            get {
                return ResourceManager.GetString("kills", resourceCulture);
            }
        }
        
        internal static string kittenVitamins {
            get {
                return ResourceManager.GetString("kittenVitamins", resourceCulture);
            }
        }
        
        internal static string kittenVitaminsDesc1 {
            get {
                return ResourceManager.GetString("kittenVitaminsDesc1", resourceCulture);
            }
        }
        
        internal static string kittenVitaminsDesc2 {
            get {
                return ResourceManager.GetString("kittenVitaminsDesc2", resourceCulture);
            }
        }
        
        internal static string landcruiserStadium {
            get {
                return ResourceManager.GetString("landcruiserStadium", resourceCulture);
            }
        }
        
        internal static string launch {
            get {
                return ResourceManager.GetString("launch", resourceCulture);
            }
        }
        
        internal static string leaderboards {
            get {
                return ResourceManager.GetString("leaderboards", resourceCulture);
            }
        }
        
        internal static string lobbyFullOrUnavailable {
            get {
                return ResourceManager.GetString("lobbyFullOrUnavailable", resourceCulture);
            }
        }
        
        internal static string local {
            get {
                return ResourceManager.GetString("local", resourceCulture);
            }
        }
        
        internal static string lunarWastes {
            get {
                return ResourceManager.GetString("lunarWastes", resourceCulture);
            }
        }
        
        internal static string machineArmGun {
            get {
                return ResourceManager.GetString("machineArmGun", resourceCulture);
            }
        }
        
        internal static string machineArmSaw {
            get {
                return ResourceManager.GetString("machineArmSaw", resourceCulture);
            }
        }
        
        internal static string magic {
            get {
                return ResourceManager.GetString("magic", resourceCulture);
            }
        }
        
        internal static string magicUpgradeDesc1 {
            get {
                return ResourceManager.GetString("magicUpgradeDesc1", resourceCulture);
            }
        }
        
        internal static string mainMenu {
            get {
                return ResourceManager.GetString("mainMenu", resourceCulture);
            }
        }
        
        internal static string marinaKey {
            get {
                return ResourceManager.GetString("marinaKey", resourceCulture);
            }
        }
        
        internal static string mask_mask_0_text1_0_0 {
            get {
                return ResourceManager.GetString("mask_mask_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string mask_mask_0_text1_0_1 {
            get {
                return ResourceManager.GetString("mask_mask_0_text1_0_1", resourceCulture);
            }
        }
        
        internal static string mask_mask_0_text2_1_0 {
            get {
                return ResourceManager.GetString("mask_mask_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string mask_mask_0_text2_1_1 {
            get {
                return ResourceManager.GetString("mask_mask_0_text2_1_1", resourceCulture);
            }
        }
        
        internal static string mask_mask_0_text3_2_0 {
            get {
                return ResourceManager.GetString("mask_mask_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string mask_mask_0_text4_3_0 {
            get {
                return ResourceManager.GetString("mask_mask_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string mask_welnovo_1_text1_0_0 {
            get {
                return ResourceManager.GetString("mask_welnovo_1_text1_0_0", resourceCulture);
            }
        }
        
        internal static string mask_welnovo_1_text1_0_1 {
            get {
                return ResourceManager.GetString("mask_welnovo_1_text1_0_1", resourceCulture);
            }
        }
        
        internal static string mask_welnovo_1_text2_1_0 {
            get {
                return ResourceManager.GetString("mask_welnovo_1_text2_1_0", resourceCulture);
            }
        }
        
        internal static string mask_welnovo_1_text3_2_0 {
            get {
                return ResourceManager.GetString("mask_welnovo_1_text3_2_0", resourceCulture);
            }
        }
        
        internal static string mask_welnovo_1_text3_2_1 {
            get {
                return ResourceManager.GetString("mask_welnovo_1_text3_2_1", resourceCulture);
            }
        }
        
        internal static string mask_welnovo_1_text4_3_0 {
            get {
                return ResourceManager.GetString("mask_welnovo_1_text4_3_0", resourceCulture);
            }
        }
        
        internal static string mask_welnovo_1_text5_4_0 {
            get {
                return ResourceManager.GetString("mask_welnovo_1_text5_4_0", resourceCulture);
            }
        }
        
        internal static string mathBead {
            get {
                return ResourceManager.GetString("mathBead", resourceCulture);
            }
        }
        
        internal static string mathBeadDesc1 {
            get {
                return ResourceManager.GetString("mathBeadDesc1", resourceCulture);
            }
        }
        
        internal static string mathBeadDesc2 {
            get {
                return ResourceManager.GetString("mathBeadDesc2", resourceCulture);
            }
        }
        
        internal static string meatCleavers {
            get {
                return ResourceManager.GetString("meatCleavers", resourceCulture);
            }
        }
        
        internal static string meatCleaversUpgradeDesc1 {
            get {
                return ResourceManager.GetString("meatCleaversUpgradeDesc1", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text1_0_0 {
            get {
                return ResourceManager.GetString("memory_memory_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text2_1_0 {
            get {
                return ResourceManager.GetString("memory_memory_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text3_2_0 {
            get {
                return ResourceManager.GetString("memory_memory_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text4_3_0 {
            get {
                return ResourceManager.GetString("memory_memory_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text5_4_0 {
            get {
                return ResourceManager.GetString("memory_memory_0_text5_4_0", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text5_4_1 {
            get {
                return ResourceManager.GetString("memory_memory_0_text5_4_1", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text6_5_0 {
            get {
                return ResourceManager.GetString("memory_memory_0_text6_5_0", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text7_6_0 {
            get {
                return ResourceManager.GetString("memory_memory_0_text7_6_0", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text8_7_0 {
            get {
                return ResourceManager.GetString("memory_memory_0_text8_7_0", resourceCulture);
            }
        }
        
        internal static string memory_memory_0_text9_8_0 {
            get {
                return ResourceManager.GetString("memory_memory_0_text9_8_0", resourceCulture);
            }
        }
        
        internal static string mirrorBead {
            get {
                return ResourceManager.GetString("mirrorBead", resourceCulture);
            }
        }
        
        internal static string mirrorBeadDesc1 {
            get {
                return ResourceManager.GetString("mirrorBeadDesc1", resourceCulture);
            }
        }
        
        internal static string mirrorBeadDesc2 {
            get {
                return ResourceManager.GetString("mirrorBeadDesc2", resourceCulture);
            }
        }
        
        internal static string mode {
            get {
                return ResourceManager.GetString("mode", resourceCulture);
            }
        }
        
        internal static string moneyBead {
            get {
                return ResourceManager.GetString("moneyBead", resourceCulture);
            }
        }
        
        internal static string moneyBeadDesc1 {
            get {
                return ResourceManager.GetString("moneyBeadDesc1", resourceCulture);
            }
        }
        
        internal static string moneyBeadDesc2 {
            get {
                return ResourceManager.GetString("moneyBeadDesc2", resourceCulture);
            }
        }
        
        internal static string moonBread {
            get {
                return ResourceManager.GetString("moonBread", resourceCulture);
            }
        }
        
        internal static string moonBreadDesc1 {
            get {
                return ResourceManager.GetString("moonBreadDesc1", resourceCulture);
            }
        }
        
        internal static string moonFish {
            get {
                return ResourceManager.GetString("moonFish", resourceCulture);
            }
        }
        
        internal static string moonFishDesc1 {
            get {
                return ResourceManager.GetString("moonFishDesc1", resourceCulture);
            }
        }
        
        internal static string move {
            get {
                return ResourceManager.GetString("move", resourceCulture);
            }
        }
        
        internal static string movesList {
            get {
                return ResourceManager.GetString("movesList", resourceCulture);
            }
        }
        
        internal static string movesListHoldYRelease {
            get {
                return ResourceManager.GetString("movesListHoldYRelease", resourceCulture);
            }
        }
        
        internal static string movesListOr {
            get {
                return ResourceManager.GetString("movesListOr", resourceCulture);
            }
        }
        
        internal static string movesListTapY {
            get {
                return ResourceManager.GetString("movesListTapY", resourceCulture);
            }
        }
        
        internal static string movesListTapYOnLanding {
            get {
                return ResourceManager.GetString("movesListTapYOnLanding", resourceCulture);
            }
        }
        
        internal static string moveTut1 {
            get {
                return ResourceManager.GetString("moveTut1", resourceCulture);
            }
        }
        
        internal static string moveTut2 {
            get {
                return ResourceManager.GetString("moveTut2", resourceCulture);
            }
        }
        
        internal static string multiplayer {
            get {
                return ResourceManager.GetString("multiplayer", resourceCulture);
            }
        }
        
        internal static string MustBeSignedInToSubmit1 {
            get {
                return ResourceManager.GetString("MustBeSignedInToSubmit1", resourceCulture);
            }
        }
        
        internal static string MustBeSignedInToSubmit2 {
            get {
                return ResourceManager.GetString("MustBeSignedInToSubmit2", resourceCulture);
            }
        }
        
        internal static string MustBeSignedInToSubmit3 {
            get {
                return ResourceManager.GetString("MustBeSignedInToSubmit3", resourceCulture);
            }
        }
        
        internal static string needToBeSignedInXBL1 {
            get {
                return ResourceManager.GetString("needToBeSignedInXBL1", resourceCulture);
            }
        }
        
        internal static string needToBeSignedInXBL2 {
            get {
                return ResourceManager.GetString("needToBeSignedInXBL2", resourceCulture);
            }
        }
        
        internal static string needToBeSignedInXBL3 {
            get {
                return ResourceManager.GetString("needToBeSignedInXBL3", resourceCulture);
            }
        }
        
        internal static string nextWeapon {
            get {
                return ResourceManager.GetString("nextWeapon", resourceCulture);
            }
        }
        
        internal static string ninja {
            get {
                return ResourceManager.GetString("ninja", resourceCulture);
            }
        }
        
        internal static string noFriends {
            get {
                return ResourceManager.GetString("noFriends", resourceCulture);
            }
        }
        
        internal static string noMovesAvailable {
            get {
                return ResourceManager.GetString("noMovesAvailable", resourceCulture);
            }
        }
        
        internal static string noRankings {
            get {
                return ResourceManager.GetString("noRankings", resourceCulture);
            }
        }
        
        internal static string normal {
            get {
                return ResourceManager.GetString("normal", resourceCulture);
            }
        }
        
        internal static string notConnectToXboxLive {
            get {
                return ResourceManager.GetString("notConnectToXboxLive", resourceCulture);
            }
        }
        
        internal static string notRanked {
            get {
                return ResourceManager.GetString("notRanked", resourceCulture);
            }
        }
        
        internal static string ok {
            get {
                return ResourceManager.GetString("ok", resourceCulture);
            }
        }
        
        internal static string omNomNom {
            get {
                return ResourceManager.GetString("omNomNom", resourceCulture);
            }
        }
        
        internal static string omNomNom_desc1 {
            get {
                return ResourceManager.GetString("omNomNom_desc1", resourceCulture);
            }
        }
        
        internal static string omNomNom_desc2 {
            get {
                return ResourceManager.GetString("omNomNom_desc2", resourceCulture);
            }
        }
        
        internal static string omNomNom_desc3 {
            get {
                return ResourceManager.GetString("omNomNom_desc3", resourceCulture);
            }
        }
        
        internal static string omodoCrash {
            get {
                return ResourceManager.GetString("omodoCrash", resourceCulture);
            }
        }
        
        internal static string omodoKey {
            get {
                return ResourceManager.GetString("omodoKey", resourceCulture);
            }
        }
        
        internal static string omodosExecution {
            get {
                return ResourceManager.GetString("omodosExecution", resourceCulture);
            }
        }
        
        internal static string original {
            get {
                return ResourceManager.GetString("original", resourceCulture);
            }
        }
        
        internal static string pageDown {
            get {
                return ResourceManager.GetString("pageDown", resourceCulture);
            }
        }
        
        internal static string pageUp {
            get {
                return ResourceManager.GetString("pageUp", resourceCulture);
            }
        }
        
        internal static string painkiller {
            get {
                return ResourceManager.GetString("painkiller", resourceCulture);
            }
        }
        
        internal static string painKillerTut1 {
            get {
                return ResourceManager.GetString("painKillerTut1", resourceCulture);
            }
        }
        
        internal static string painKillerTut2 {
            get {
                return ResourceManager.GetString("painKillerTut2", resourceCulture);
            }
        }
        
        internal static string painKillerTut3 {
            get {
                return ResourceManager.GetString("painKillerTut3", resourceCulture);
            }
        }
        
        internal static string painkillerUpgradeDesc1 {
            get {
                return ResourceManager.GetString("painkillerUpgradeDesc1", resourceCulture);
            }
        }
        
        internal static string pause {
            get {
                return ResourceManager.GetString("pause", resourceCulture);
            }
        }
        
        internal static string paused {
            get {
                return ResourceManager.GetString("paused", resourceCulture);
            }
        }
        
        internal static string pigBead {
            get {
                return ResourceManager.GetString("pigBead", resourceCulture);
            }
        }
        
        internal static string pigBeadDesc1 {
            get {
                return ResourceManager.GetString("pigBeadDesc1", resourceCulture);
            }
        }
        
        internal static string plateBead {
            get {
                return ResourceManager.GetString("plateBead", resourceCulture);
            }
        }
        
        internal static string plateBeadDesc1 {
            get {
                return ResourceManager.GetString("plateBeadDesc1", resourceCulture);
            }
        }
        
        internal static string plateBeadDesc2 {
            get {
                return ResourceManager.GetString("plateBeadDesc2", resourceCulture);
            }
        }
        
        internal static string pleaseConnect1 {
            get {
                return ResourceManager.GetString("pleaseConnect1", resourceCulture);
            }
        }
        
        internal static string pleaseConnect2 {
            get {
                return ResourceManager.GetString("pleaseConnect2", resourceCulture);
            }
        }
        
        internal static string pleaseConnect3 {
            get {
                return ResourceManager.GetString("pleaseConnect3", resourceCulture);
            }
        }
        
        internal static string powerPlayer {
            get {
                return ResourceManager.GetString("powerPlayer", resourceCulture);
            }
        }
        
        internal static string powerPlayer_desc1 {
            get {
                return ResourceManager.GetString("powerPlayer_desc1", resourceCulture);
            }
        }
        
        internal static string powerPlayer_desc2 {
            get {
                return ResourceManager.GetString("powerPlayer_desc2", resourceCulture);
            }
        }
        
        internal static string powerPlayer_desc3 {
            get {
                return ResourceManager.GetString("powerPlayer_desc3", resourceCulture);
            }
        }
        
        internal static string powerPlayer_desc4 {
            get {
                return ResourceManager.GetString("powerPlayer_desc4", resourceCulture);
            }
        }
        
        internal static string practiceRoom {
            get {
                return ResourceManager.GetString("practiceRoom", resourceCulture);
            }
        }
        
        internal static string pressStart {
            get {
                return ResourceManager.GetString("pressStart", resourceCulture);
            }
        }
        
        internal static string prettyPrincess {
            get {
                return ResourceManager.GetString("prettyPrincess", resourceCulture);
            }
        }
        
        internal static string previousWeapon {
            get {
                return ResourceManager.GetString("previousWeapon", resourceCulture);
            }
        }
        
        internal static string prisonend_welnovo2_2_welnovo1_0_0 {
            get {
                return ResourceManager.GetString("prisonend_welnovo2_2_welnovo1_0_0", resourceCulture);
            }
        }
        
        internal static string prisonend_welnovo2_2_welnovo2_1_0 {
            get {
                return ResourceManager.GetString("prisonend_welnovo2_2_welnovo2_1_0", resourceCulture);
            }
        }
        
        internal static string prisonend_welnovo_0_talk1_0_0 {
            get {
                return ResourceManager.GetString("prisonend_welnovo_0_talk1_0_0", resourceCulture);
            }
        }
        
        internal static string prisonend_welnovo_0_talk2_1_0 {
            get {
                return ResourceManager.GetString("prisonend_welnovo_0_talk2_1_0", resourceCulture);
            }
        }
        
        internal static string prisonend_welnovo_0_talk3_2_0 {
            get {
                return ResourceManager.GetString("prisonend_welnovo_0_talk3_2_0", resourceCulture);
            }
        }
        
        internal static string prisonend_welnovo_0_talk3_2_1 {
            get {
                return ResourceManager.GetString("prisonend_welnovo_0_talk3_2_1", resourceCulture);
            }
        }
        
        internal static string prisonend_welnovo_0_talk4_3_0 {
            get {
                return ResourceManager.GetString("prisonend_welnovo_0_talk4_3_0", resourceCulture);
            }
        }
        
        internal static string qqq {
            get {
                return ResourceManager.GetString("qqq", resourceCulture);
            }
        }
        
        internal static string quickFindFailed {
            get {
                return ResourceManager.GetString("quickFindFailed", resourceCulture);
            }
        }
        
        internal static string quickMatch {
            get {
                return ResourceManager.GetString("quickMatch", resourceCulture);
            }
        }
    }
}
