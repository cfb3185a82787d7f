/*
 * Exposes localized text as read-only static properties. Each property fetches one string from the
 * class's ResourceManager for the culture held in resourceCulture, on every access, with no
 * caching in these getters. Each key literal repeats its property name exactly. Renaming a
 * property therefore leaves the lookup unchanged, but editing the literal changes it, and the
 * literal must match an entry in the resource data. Storage.ReadData reads other properties of
 * this same class to build its error message.
 */
namespace IxdaRo {
    internal partial class WelnovoText {
        
        /// <summary>
        /// The puppets group holds three keys, text2 to text4, with second indices 1 to 3. The
        /// second index is the text number minus one.
        /// </summary>
        internal static string welnovo_puppets_puppet_0_text2_1_0 {
            get {
                // The lookup passes resourceCulture, so changing that field changes the language
                // returned by the next read of any property here.
                return ResourceManager.GetString("welnovo_puppets_puppet_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_puppets_puppet_0_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_puppets_puppet_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_puppets_puppet_0_text4_3_0 {
            get {
                return ResourceManager.GetString("welnovo_puppets_puppet_0_text4_3_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The rgb_dish group runs from text1 to text5 with second indices 0 to 4. Only text5 has
        /// two keys, 4_0 and 4_1, which differ only in the last number.
        /// </summary>
        internal static string welnovo_rgb_dish_0_text1_0_0 {
            get {
                return ResourceManager.GetString("welnovo_rgb_dish_0_text1_0_0", resourceCulture);
            }
        }
        
        internal static string welnovo_rgb_dish_0_text2_1_0 {
            get {
                return ResourceManager.GetString("welnovo_rgb_dish_0_text2_1_0", resourceCulture);
            }
        }
        
        internal static string welnovo_rgb_dish_0_text3_2_0 {
            get {
                return ResourceManager.GetString("welnovo_rgb_dish_0_text3_2_0", resourceCulture);
            }
        }
        
        internal static string welnovo_rgb_dish_0_text4_3_0 {
            get {
                return ResourceManager.GetString("welnovo_rgb_dish_0_text4_3_0", resourceCulture);
            }
        }
        
        internal static string welnovo_rgb_dish_0_text5_4_0 {
            get {
                return ResourceManager.GetString("welnovo_rgb_dish_0_text5_4_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key differs from the one above only in its final digit. Both must exist as separate
        /// entries in the resource data.
        /// </summary>
        internal static string welnovo_rgb_dish_0_text5_4_1 {
            get {
                return ResourceManager.GetString("welnovo_rgb_dish_0_text5_4_1", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ixdarodow group uses keys text_1_0 to text_4_0. Unlike the welnovo keys, these have
        /// no number between "text" and the index.
        /// </summary>
        internal static string ixdarodow_ixdarodow_0_text_1_0 {
            get {
                return ResourceManager.GetString("ixdarodow_ixdarodow_0_text_1_0", resourceCulture);
            }
        }
        
        internal static string ixdarodow_ixdarodow_0_text_2_0 {
            get {
                return ResourceManager.GetString("ixdarodow_ixdarodow_0_text_2_0", resourceCulture);
            }
        }
        
        internal static string ixdarodow_ixdarodow_0_text_3_0 {
            get {
                return ResourceManager.GetString("ixdarodow_ixdarodow_0_text_3_0", resourceCulture);
            }
        }
        
        internal static string ixdarodow_ixdarodow_0_text_4_0 {
            get {
                return ResourceManager.GetString("ixdarodow_ixdarodow_0_text_4_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The zap keys start at box1_2_0, so each key's second index is its box number plus one.
        /// </summary>
        internal static string zap_zap_0_box1_2_0 {
            get {
                return ResourceManager.GetString("zap_zap_0_box1_2_0", resourceCulture);
            }
        }
        
        internal static string zap_zap_0_box2_3_0 {
            get {
                return ResourceManager.GetString("zap_zap_0_box2_3_0", resourceCulture);
            }
        }
        
        internal static string zap_zap_0_box3_4_0 {
            get {
                return ResourceManager.GetString("zap_zap_0_box3_4_0", resourceCulture);
            }
        }
        
        internal static string zap_zap_0_box4_5_0 {
            get {
                return ResourceManager.GetString("zap_zap_0_box4_5_0", resourceCulture);
            }
        }
        
        /// <summary>
        /// The pc_ keys that follow have no index suffix and are looked up by their plain names.
        /// </summary>
        internal static string pc_mousecontrols {
            get {
                return ResourceManager.GetString("pc_mousecontrols", resourceCulture);
            }
        }
        
        internal static string pc_leftmb {
            get {
                return ResourceManager.GetString("pc_leftmb", resourceCulture);
            }
        }
        
        internal static string pc_rightmb {
            get {
                return ResourceManager.GetString("pc_rightmb", resourceCulture);
            }
        }
        
        internal static string pc_middlemb {
            get {
                return ResourceManager.GetString("pc_middlemb", resourceCulture);
            }
        }
        
        internal static string pc_pauseconfirm {
            get {
                return ResourceManager.GetString("pc_pauseconfirm", resourceCulture);
            }
        }
        
        /// <summary>
        /// There are four move keys, one per direction, and each is read independently.
        /// </summary>
        internal static string pc_moveup {
            get {
                return ResourceManager.GetString("pc_moveup", resourceCulture);
            }
        }
        
        internal static string pc_movedown {
            get {
                return ResourceManager.GetString("pc_movedown", resourceCulture);
            }
        }
        
        internal static string pc_moveleft {
            get {
                return ResourceManager.GetString("pc_moveleft", resourceCulture);
            }
        }
        
        internal static string pc_moveright {
            get {
                return ResourceManager.GetString("pc_moveright", resourceCulture);
            }
        }
        
        internal static string pc_resettodefaults {
            get {
                return ResourceManager.GetString("pc_resettodefaults", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fullscreen, windowed and borderless windowed each have their own key.
        /// </summary>
        internal static string pc_fullscreen {
            get {
                return ResourceManager.GetString("pc_fullscreen", resourceCulture);
            }
        }
        
        internal static string pc_windowed {
            get {
                return ResourceManager.GetString("pc_windowed", resourceCulture);
            }
        }
        
        internal static string pc_borderlesswindowed {
            get {
                return ResourceManager.GetString("pc_borderlesswindowed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each state of the setting has its own key, so the on and off texts can be localized
        /// independently.
        /// </summary>
        internal static string pc_vsyncon {
            get {
                return ResourceManager.GetString("pc_vsyncon", resourceCulture);
            }
        }
        
        internal static string pc_vsyncoff {
            get {
                return ResourceManager.GetString("pc_vsyncoff", resourceCulture);
            }
        }
        
        /// <summary>
        /// The pause-on-lost-focus setting uses the same on/off pairing as vsync.
        /// </summary>
        internal static string pc_pauseonlostfocuson {
            get {
                return ResourceManager.GetString("pc_pauseonlostfocuson", resourceCulture);
            }
        }
        
        internal static string pc_pauseonlostfocusoff {
            get {
                return ResourceManager.GetString("pc_pauseonlostfocusoff", resourceCulture);
            }
        }
    }
}
