/*
 * Holds one inventory item's display text and numbers, all set up by Init. The four constructors
 * differ only in how many of value, pickValue and max they take, passing zero for any they omit,
 * so every item gets the same fields filled whichever constructor is used.
 */
using Microsoft.Xna.Framework;
using System.Text;
using IxdaRo.player.inventory;

namespace IxdaRo.player {
    public class InvItem {

        public StringBuilder name;
        public StringBuilder desc;
        public StringBuilder desc2;
        public StringBuilder usedStr;
        public StringBuilder gotStr;
        public Inv.InvTabSection section;

        public string friendlyName;
        public int idx;
        public int value;
        public int pickValue;
        public int max;

        public InvItem(string name, string desc, string desc2, int idx, string friendlyName, int value, int pickValue, int max, Inv.InvTabSection section) {
            this.Init(name, desc, desc2, idx, friendlyName, value, pickValue, max, section);
        }

        public InvItem(string name, string desc, string desc2, int idx, string friendlyName, int value, int pickValue, Inv.InvTabSection section) {
            this.Init(name, desc, desc2, idx, friendlyName, value, pickValue, 0, section);
        }

        public InvItem(string name, string desc, string desc2, int idx, string friendlyName, int value, Inv.InvTabSection section) {
            this.Init(name, desc, desc2, idx, friendlyName, value, 0, 0, section);
        }

        public InvItem(string name, string desc, string desc2, int idx, string friendlyName, Inv.InvTabSection section) {
            this.Init(name, desc, desc2, idx, friendlyName, 0, 0, 0, section);
        }

        public void Init(string name, string desc, string desc2, int idx, string friendlyName,
            int value, int pickValue, int max, Inv.InvTabSection section) {
            this.name = new StringBuilder(name);
            this.desc = new StringBuilder(desc);
            // desc2 is only wrapped when it is not empty, so an item given an empty second
            // description keeps desc2 null, and readers must check for that.
            if (desc2 != "") {
                this.desc2 = new StringBuilder(desc2);
            }
            // Built from the name parameter, so name "Key" gives WelnovoText.used followed by "
            // Key"; neither message updates if this.name is later edited.
            usedStr = new StringBuilder(WelnovoText.used + " " + name);
            gotStr = new StringBuilder(WelnovoText.got + " " + name);
            this.section = section;
            this.friendlyName = friendlyName;
            this.idx = idx;
            this.value = value;
            this.pickValue = pickValue;
            this.max = max;
        }
    }
}
