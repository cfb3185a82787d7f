/*
 * Builds a dictionary entry for each InvItemName value except Dummy. Each entry is an InvItem with
 * a display name, two description lines, an icon index, a sprite name, an inventory tab and, for
 * some items, price, upgrade level and stock. The constructor fills the dictionary once, keyed by
 * the enum value cast to int, so every lookup converts an enum value to int first. GetInvitemRect
 * turns an entry's icon index into a 256-pixel cell of an eight-column sheet. GetNameFromName maps
 * a display name back to its enum value by scanning the entries. Several entries share an icon
 * index, so distinct items can draw the same cell.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using IxdaRo.player.inventory;

namespace IxdaRo.player {
    /// <summary>
    /// Holds no state beyond the dictionary, and each instance builds its own copy of every entry.
    /// </summary>
    public class InvCatalog {
        /// <summary>
        /// Keys are (int)InvItemName values, not the enum itself. Reading a key that was never
        /// added, such as (int)Dummy, throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, InvItem> catalog;

        /// <summary>
        /// Each member's int value is its position in this list, and that value is its dictionary
        /// key. Every member therefore has a distinct key, and the Add calls in the constructor
        /// never meet a duplicate. Icon index and tab come from constructor arguments, not from
        /// this order.
        /// </summary>
        public enum InvItemName {
            None, Conviction, Kamakazi, CloudSword, Painkiller, ShiftBlade,
            MeatCleavers, ViolenceHammer, TheGuillotine, Dekkentozter,
            SquidChips, KittenVitamins, MoonBread, MoonFish, ContinueHeart,
            PsychoPick, OmodoKey, BoardKey, GunArm,
            SkullBead, CrossBead, HeartBead, FlowerBead, MathBead, RobotBead,
            CrownBead, PigBead, CatBead, EyeBead, PlateBead, WineBead, BoneBead,
            SquidBead, RocketBead, GoatBead, BellBead, BrainBead, BatBead,
            SpiderBead, MirrorBead, CloudBead, MoneyBead, GunBead, HacksawBead,
            ShieldBead, ContrastBead, IceBead, ThreeDeeBead,
            Vaultkey, Towerkey, Roofkey, Commskey, PuckKey, AquaKey, SummitKey,
            UpgradeConviction, UpgradeKamakazi, UpgradeCloudSword,
            UpgradePainkiller, UpgradeShiftblade, UpgradeCleavers,
            UpgradeViolenceHammer, UpgradeGuillotine, UpgradeDekkentozter,
            UpgradeChainsaw, UpgradeGunArm, UpgradeUzi,
            UpgradeConviction2, UpgradeKamakazi2, UpgradeCloudSword2,
            UpgradePainkiller2, UpgradeShiftblade2, UpgradeCleavers2,
            UpgradeViolenceHammer2, UpgradeGuillotine2, UpgradeDekkentozter2,
            UpgradeChainsaw2, UpgradeGunArm2, UpgradeUzi2,
            UpgradeHealth, UpgradeSkulls, UpgradeHealth2, UpgradeSkulls2,
            UpgradeHealth3, UpgradeSkulls3, UpgradeHealth4, UpgradeSkulls4,
            ElectricBloodMagic, SteelBloodMagic, HolyBloodMagic, DevouringBloodMagic,
            ElectricDishMagic, SteelDishMagic, HolyDishMagic, DevouringDishMagic,
            Uzi, Shotty, ShottyArm, Claws,
            /// <summary>
            /// Dummy is the one member the constructor never adds, so any catalog lookup with it
            /// throws.
            /// </summary>
            Dummy, AchievablesBead
        }

        /// <summary>
        /// Walks every key, casts it back to the enum, and compares the entry's friendlyName with
        /// name using ordinal string equality. The first match in the dictionary's enumeration
        /// order is returned, so if two entries share a display name, only the first can be found.
        /// When nothing matches, it returns MoonFish. The literal "continue heart" returns
        /// ContinueHeart.
        /// </summary>
        public InvItemName GetNameFromName(string name) {
            foreach (int key in catalog.Keys) {
                InvItemName invName = (InvItemName)key;
                // The cast back to int gives the same key as in the loop, so this reads the entry
                // being visited.
                if (catalog[(int)invName].friendlyName == name) {
                    return invName;
                }
            }
            return InvItemName.MoonFish;
        }

        public Rectangle GetInvitemRect(InvItemName item) {
            // idx % 8 gives the column and idx / 8 (integer division) the row, each times 256. For
            // idx 11 that is column 3, row 1, giving (768, 256, 256, 256); idx 79 gives (1792,
            // 2304, 256, 256).
            return new Rectangle(catalog[(int)item].idx % 8 * 256, catalog[(int)item].idx / 8 * 256, 256, 256);
        }

        /// <summary>
        /// Entries are added in groups by tab rather than in enum order, which has no effect on a
        /// keyed dictionary. Each Add uses a distinct key.
        /// </summary>
        public InvCatalog() {
            catalog = new Dictionary<int, InvItem>();
            //x, x, x, idx, sprite, price, upgrade level, stock, inv tab

            //=====================================================================
            //items
            catalog.Add((int)InvItemName.None, new InvItem("none", "", "", 0, "none", Inv.InvTabSection.Food));
            // Conviction and ShiftBlade share icon index 0 with None, so GetInvitemRect returns
            // the top-left cell (0, 0, 256, 256) for all three.
            catalog.Add((int)InvItemName.Conviction, new InvItem(WelnovoText.conviction, "", "", 0, "murderblade", Inv.InvTabSection.Progression));
            // Progression entries use the six-argument form: display name, two empty description
            // lines, icon index, sprite name and tab, with no price, upgrade level or stock.
            catalog.Add((int)InvItemName.Kamakazi, new InvItem(WelnovoText.kamakazi, "", "", 3, "kama", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.CloudSword, new InvItem(WelnovoText.cloudSword, "", "", 6, "cloud", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.Painkiller, new InvItem(WelnovoText.painkiller, "", "", 7, "painkiller", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.ShiftBlade, new InvItem(WelnovoText.shiftBlade, "", "", 0, "shiftblade", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.MeatCleavers, new InvItem(WelnovoText.meatCleavers, "", "", 2, "cleavers", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.ViolenceHammer, new InvItem(WelnovoText.violenceHammer, "", "", 1, "hammer", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.TheGuillotine, new InvItem(WelnovoText.theGuillotine, "", "", 4, "scissor", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.Dekkentozter, new InvItem(WelnovoText.dekkentozter, "", "", 5, "toaster", Inv.InvTabSection.Progression));
            // Index 16 falls in column 0, row 2, giving the cell (0, 512). The display name comes
            // from the gunArmUpgrade text.
            catalog.Add((int)InvItemName.GunArm, new InvItem(WelnovoText.gunArmUpgrade, "", "", 16, "gunarm", Inv.InvTabSection.Progression));
            // Index 74 gives the cell (512, 2304). The smg text named here is also the base of
            // both UpgradeUzi names further down.
            catalog.Add((int)InvItemName.Uzi, new InvItem(WelnovoText.smg, "", "", 74, "uzi", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.Shotty, new InvItem(WelnovoText.shotgun, "", "", 75, "shotty", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.ShottyArm, new InvItem(WelnovoText.shottyUpgrade, "", "", 76, "shottyarm", Inv.InvTabSection.Progression));
            // The sprite name "fists" differs from the member name Claws; entries are looked up by
            // enum key, so only the sprite loader uses this string.
            catalog.Add((int)InvItemName.Claws, new InvItem(WelnovoText.claws, "", "", 77, "fists", Inv.InvTabSection.Progression));
            //food
            catalog.Add((int)InvItemName.SquidChips, new InvItem(WelnovoText.squidChips, WelnovoText.squidChipsDesc1, WelnovoText.squidChipsDesc2, 8, "chips", 100, 0, 5, Inv.InvTabSection.Food));
            // Food entries use the nine-argument form. By the field order in the comment above,
            // KittenVitamins costs 100, starts at upgrade level 0 and has stock 3.
            catalog.Add((int)InvItemName.KittenVitamins, new InvItem(WelnovoText.kittenVitamins, WelnovoText.kittenVitaminsDesc1, WelnovoText.kittenVitaminsDesc2, 9, "vitamins", 100, 0, 3, Inv.InvTabSection.Food));
            // MoonBread and MoonFish pass an empty second description, so only one description
            // line carries text.
            catalog.Add((int)InvItemName.MoonBread, new InvItem(WelnovoText.moonBread, WelnovoText.moonBreadDesc1, "", 10, "bread", 50, 0, 5, Inv.InvTabSection.Food));
            // Besides its own name, MoonFish is what GetNameFromName returns when no display name
            // matches.
            catalog.Add((int)InvItemName.MoonFish, new InvItem(WelnovoText.moonFish, WelnovoText.moonFishDesc1, "", 11, "fish", 200, 0, 3, Inv.InvTabSection.Food));
            // The display name is a literal rather than WelnovoText, so GetNameFromName finds this
            // entry only by that exact text. Price 500, upgrade level 0, stock 3.
            catalog.Add((int)InvItemName.ContinueHeart, new InvItem("continue heart", "", "", 12, "continue", 500, 0, 3, Inv.InvTabSection.Food));
            // Uses the seven-argument form, with price 800 and no upgrade level or stock. Its two
            // description lines are literals that continue one sentence across both lines.
            catalog.Add((int)InvItemName.PsychoPick, new InvItem("psycho pick", "psycho picks are magic-imbued picks used to", "upgrade your health, skulls and weapons.", 13, "pick", 800, Inv.InvTabSection.Food));
            //keys
            catalog.Add((int)InvItemName.OmodoKey, new InvItem(WelnovoText.omodoKey, "", "", 14, "omodokey", Inv.InvTabSection.Keys));
            // Index 15 is column 7, row 1, giving the cell (1792, 256). The remaining keys jump to
            // indices 48-54.
            catalog.Add((int)InvItemName.BoardKey, new InvItem(WelnovoText.boardroomKeycard, "", "", 15, "boardkey", Inv.InvTabSection.Keys));
            // Index 48 starts row 6, so the vault key's cell is (0, 1536); the summit key at 54
            // lands at (1536, 1536).
            catalog.Add((int)InvItemName.Vaultkey, new InvItem(WelnovoText.vaultKey, "", "", 48, "vaultkey", Inv.InvTabSection.Keys));
            catalog.Add((int)InvItemName.Towerkey, new InvItem(WelnovoText.towerKey, "", "", 49, "towerkey", Inv.InvTabSection.Keys));
            catalog.Add((int)InvItemName.Roofkey, new InvItem(WelnovoText.roofKey, "", "", 50, "roofkey", Inv.InvTabSection.Keys));
            catalog.Add((int)InvItemName.Commskey, new InvItem(WelnovoText.commsKey, "", "", 51, "commskey", Inv.InvTabSection.Keys));
            catalog.Add((int)InvItemName.PuckKey, new InvItem(WelnovoText.stadiumKey, "", "", 52, "puckkey", Inv.InvTabSection.Keys));
            catalog.Add((int)InvItemName.AquaKey, new InvItem(WelnovoText.marinaKey, "", "", 53, "aquakey", Inv.InvTabSection.Keys));
            catalog.Add((int)InvItemName.SummitKey, new InvItem(WelnovoText.summitKey, "", "", 54, "summitkey", Inv.InvTabSection.Keys));
            //beads
            catalog.Add((int)InvItemName.SkullBead, new InvItem(WelnovoText.skullBead, WelnovoText.skullBeadDesc1, WelnovoText.skullBeadDesc2, 17, "skullbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.CrossBead, new InvItem(WelnovoText.crossBead, WelnovoText.crossBeadDesc1, WelnovoText.crossBeadDesc2, 18, "crossbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.HeartBead, new InvItem(WelnovoText.heartBead, WelnovoText.heartBeadDesc1, WelnovoText.heartBeadDesc2, 19, "heartbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.FlowerBead, new InvItem(WelnovoText.flowerBead, WelnovoText.flowerBeadDesc1, WelnovoText.flowerBeadDesc2, 20, "flowerbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.MathBead, new InvItem(WelnovoText.mathBead, WelnovoText.mathBeadDesc1, WelnovoText.mathBeadDesc2, 21, "mathbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.RobotBead, new InvItem(WelnovoText.robotBead, WelnovoText.robotBeadDesc1, WelnovoText.robotBeadDesc2, 22, "robotbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.CrownBead, new InvItem(WelnovoText.crownBead, WelnovoText.crownBeadDesc1, WelnovoText.crownBeadDesc2, 23, "crownbead", Inv.InvTabSection.Beads));
            // PigBead, CatBead, EyeBead, BellBead and several later beads pass an empty second
            // description line.
            catalog.Add((int)InvItemName.PigBead, new InvItem(WelnovoText.pigBead, WelnovoText.pigBeadDesc1, "", 24, "pigbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.CatBead, new InvItem(WelnovoText.catBead, WelnovoText.catBeadDesc1, "", 25, "catbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.EyeBead, new InvItem(WelnovoText.eyeBead, WelnovoText.eyeBeadDesc1, "", 26, "eyebead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.PlateBead, new InvItem(WelnovoText.plateBead, WelnovoText.plateBeadDesc1, WelnovoText.plateBeadDesc2, 27, "platebead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.WineBead, new InvItem(WelnovoText.wineBead, WelnovoText.wineBeadDesc1, WelnovoText.wineBeadDesc2, 28, "winebead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.BoneBead, new InvItem(WelnovoText.boneBead, WelnovoText.boneBeadDesc1, WelnovoText.boneBeadDesc2, 29, "bonebead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.SquidBead, new InvItem(WelnovoText.squidBead, WelnovoText.squidBeadDesc1, WelnovoText.squidBeadDesc2, 30, "squidbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.RocketBead, new InvItem(WelnovoText.rocketBead, WelnovoText.rocketBeadDesc1, WelnovoText.rocketBeadDesc2, 31, "rocketbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.GoatBead, new InvItem(WelnovoText.goatBead, WelnovoText.goatBeadDesc1, WelnovoText.goatBeadDesc2, 32, "goatbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.BellBead, new InvItem(WelnovoText.bellBead, WelnovoText.bellBeadDesc1, "", 33, "bellbead", Inv.InvTabSection.Beads));
            // BrainBead takes index 35 and BatBead 34, so icon order need not follow enum or
            // insertion order.
            catalog.Add((int)InvItemName.BrainBead, new InvItem(WelnovoText.brainBead, WelnovoText.brainBeadDesc1, WelnovoText.brainBeadDesc2, 35, "brainbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.BatBead, new InvItem(WelnovoText.batBead, WelnovoText.batBeadDesc1, WelnovoText.batBeadDesc2, 34, "batbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.SpiderBead, new InvItem(WelnovoText.spiderBead, WelnovoText.spiderBeadDesc1, WelnovoText.spiderBeadDesc2, 36, "spiderbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.MirrorBead, new InvItem(WelnovoText.mirrorBead, WelnovoText.mirrorBeadDesc1, WelnovoText.mirrorBeadDesc2, 37, "mirrorbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.CloudBead, new InvItem(WelnovoText.cloudBead, WelnovoText.cloudBeadDesc1, WelnovoText.cloudBeadDesc2, 38, "cloudbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.MoneyBead, new InvItem(WelnovoText.moneyBead, WelnovoText.moneyBeadDesc1, WelnovoText.moneyBeadDesc2, 39, "moneybead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.GunBead, new InvItem(WelnovoText.gunBead, WelnovoText.gunBeadDesc1, "", 40, "gunbead", Inv.InvTabSection.Beads));
            // The name and description come from the hacksaw texts, not a ...Bead text, unlike the
            // other beads.
            catalog.Add((int)InvItemName.HacksawBead, new InvItem(WelnovoText.hacksaw, WelnovoText.hacksawDesc1, "", 41, "hacksawbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.ShieldBead, new InvItem(WelnovoText.shieldBead, WelnovoText.shieldBeadDesc1, "", 42, "shieldbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.ContrastBead, new InvItem(WelnovoText.contrastBead, WelnovoText.contrastBeadDesc1, WelnovoText.contrastBeadDesc2, 43, "contrastbead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.IceBead, new InvItem(WelnovoText.iceBead, WelnovoText.iceBeadDesc1, "", 44, "icebead", Inv.InvTabSection.Beads));
            catalog.Add((int)InvItemName.ThreeDeeBead, new InvItem(WelnovoText.threedeeBead, WelnovoText.threedeeBeadDesc1, "", 45, "threedeebead", Inv.InvTabSection.Beads));
            // Index 47, column 7 of row 5, gives (1792, 1280). AchievablesBead is the last enum
            // member but is added here with the other beads.
            catalog.Add((int)InvItemName.AchievablesBead, new InvItem(WelnovoText.achievablesBead, WelnovoText.achievablesBeadDesc1, "", 47, "achievablesbead", Inv.InvTabSection.Beads));
            //commerce
            catalog.Add((int)InvItemName.UpgradeConviction, new InvItem(WelnovoText.conviction + "+", WelnovoText.convictionUpgradeDesc1, "", 56, "upgrademurderblade", 200, 0, Inv.InvTabSection.Upgrade));
            // Upgrade entries use the eight-argument form: price 200 and upgrade level 0 by the
            // noted field order, no stock, and the base weapon name with "+" appended.
            catalog.Add((int)InvItemName.UpgradeKamakazi, new InvItem(WelnovoText.kamakazi + "+", WelnovoText.kamakaziUpgradeDesc1, "", 59, "upgradekamakazi", 200, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeCloudSword, new InvItem(WelnovoText.cloudSword + "+", WelnovoText.cloudSwordUpgradeDesc1, "", 62, "upgradecloudsword", 200, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradePainkiller, new InvItem(WelnovoText.painkiller + "+", WelnovoText.painkillerUpgradeDesc1, "", 63, "upgradepainkiller", 200, 0, Inv.InvTabSection.Upgrade));
            // This entry reuses index 56 and the sprite name "upgrademurderblade" from
            // UpgradeConviction, so the two upgrades draw the same icon.
            catalog.Add((int)InvItemName.UpgradeShiftblade, new InvItem(WelnovoText.shiftBlade + "+", WelnovoText.shiftBladeUpgradeDesc1, "", 56, "upgrademurderblade", 200, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeCleavers, new InvItem(WelnovoText.meatCleavers + "+", WelnovoText.meatCleaversUpgradeDesc1, "", 58, "upgradecleavers", 200, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeViolenceHammer, new InvItem(WelnovoText.violenceHammer + "+", WelnovoText.violenceHammerUpgradeDesc1, "", 57, "upgradeviolencehammer", 200, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeGuillotine, new InvItem(WelnovoText.theGuillotine + "+", WelnovoText.guillotineUpgradeDesc1, "", 60, "upgradeguillotine", 200, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeDekkentozter, new InvItem(WelnovoText.dekkentozter + "+", WelnovoText.dekkentozterUpgradeDesc1, "", 61, "upgradedekkentozter", 200, 0, Inv.InvTabSection.Upgrade));
            // Index 55 gives the cell (1792, 1536). UpgradeUzi comes before the Chainsaw and
            // GunArm upgrades here, though it follows them in the enum.
            catalog.Add((int)InvItemName.UpgradeUzi, new InvItem(WelnovoText.smg + "+", WelnovoText.smgUpgradeDesc1, "", 55, "upgradesmg", 200, 0, Inv.InvTabSection.Upgrade));
            // Builds its name from the machineArmGun text, not the gunArmUpgrade text that the
            // GunArm entry uses.
            catalog.Add((int)InvItemName.UpgradeGunArm, new InvItem(WelnovoText.machineArmGun + "+", WelnovoText.gunArmUpgradeDesc1, "", 79, "upgradegunarm", 200, 0, Inv.InvTabSection.Upgrade));
            // The enum has no plain Chainsaw item. This upgrade's name comes from machineArmSaw,
            // and index 78 gives the cell (1536, 2304).
            catalog.Add((int)InvItemName.UpgradeChainsaw, new InvItem(WelnovoText.machineArmSaw + "+", WelnovoText.sawArmUpgradeDesc1, "", 78, "upgradechainsaw", 200, 0, Inv.InvTabSection.Upgrade));

            // Each second-tier weapon upgrade reuses its first tier's index, sprite name and
            // description. It differs only by the "++" suffix and a price of 500 instead of 200.
            catalog.Add((int)InvItemName.UpgradeConviction2, new InvItem(WelnovoText.conviction + "++", WelnovoText.convictionUpgradeDesc1, "", 56, "upgrademurderblade", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeKamakazi2, new InvItem(WelnovoText.kamakazi + "++", WelnovoText.kamakaziUpgradeDesc1, "", 59, "upgradekamakazi", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeCloudSword2, new InvItem(WelnovoText.cloudSword + "++", WelnovoText.cloudSwordUpgradeDesc1, "", 62, "upgradecloudsword", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradePainkiller2, new InvItem(WelnovoText.painkiller + "++", WelnovoText.painkillerUpgradeDesc1, "", 63, "upgradepainkiller", 500, 0, Inv.InvTabSection.Upgrade));
            // Like its first tier, this entry shares index 56 and the "upgrademurderblade" sprite
            // with the Conviction upgrades.
            catalog.Add((int)InvItemName.UpgradeShiftblade2, new InvItem(WelnovoText.shiftBlade + "++", WelnovoText.shiftBladeUpgradeDesc1, "", 56, "upgrademurderblade", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeCleavers2, new InvItem(WelnovoText.meatCleavers + "++", WelnovoText.meatCleaversUpgradeDesc1, "", 58, "upgradecleavers", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeViolenceHammer2, new InvItem(WelnovoText.violenceHammer + "++", WelnovoText.violenceHammerUpgradeDesc1, "", 57, "upgradeviolencehammer", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeGuillotine2, new InvItem(WelnovoText.theGuillotine + "++", WelnovoText.guillotineUpgradeDesc1, "", 60, "upgradeguillotine", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeDekkentozter2, new InvItem(WelnovoText.dekkentozter + "++", WelnovoText.dekkentozterUpgradeDesc1, "", 61, "upgradedekkentozter", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeUzi2, new InvItem(WelnovoText.smg + "++", WelnovoText.smgUpgradeDesc1, "", 55, "upgradesmg", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeGunArm2, new InvItem(WelnovoText.machineArmGun + "++", WelnovoText.gunArmUpgradeDesc1, "", 79, "upgradegunarm", 500, 0, Inv.InvTabSection.Upgrade));
            // Index 78 again, so both chainsaw tiers and their sprite name match.
            catalog.Add((int)InvItemName.UpgradeChainsaw2, new InvItem(WelnovoText.machineArmSaw + "++", WelnovoText.sawArmUpgradeDesc1, "", 78, "upgradechainsaw", 500, 0, Inv.InvTabSection.Upgrade));

            // Health and magic upgrades each come in four tiers priced 50, 250, 500 and 1000, with
            // "+" to "++++" suffixes. Every tier shares index 64 (health) or 65 (magic) but has
            // its own sprite name.
            catalog.Add((int)InvItemName.UpgradeHealth, new InvItem(WelnovoText.health + "+", WelnovoText.healthUpgradeDesc1, "", 64, "upgradehealth", 50, 0, Inv.InvTabSection.Upgrade));
            // The Skulls members take their display name from the magic text. Index 65 gives the
            // cell (256, 2048), next to health's (0, 2048).
            catalog.Add((int)InvItemName.UpgradeSkulls, new InvItem(WelnovoText.magic + "+", WelnovoText.magicUpgradeDesc1, "", 65, "upgrademagic", 50, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeHealth2, new InvItem(WelnovoText.health + "++", WelnovoText.healthUpgradeDesc1, "", 64, "upgradehealth2", 250, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeSkulls2, new InvItem(WelnovoText.magic + "++", WelnovoText.magicUpgradeDesc1, "", 65, "upgrademagic2", 250, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeHealth3, new InvItem(WelnovoText.health + "+++", WelnovoText.healthUpgradeDesc1, "", 64, "upgradehealth3", 500, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeSkulls3, new InvItem(WelnovoText.magic + "+++", WelnovoText.magicUpgradeDesc1, "", 65, "upgrademagic3", 500, 0, Inv.InvTabSection.Upgrade));
            // The fourth tier is the most expensive of all the upgrade entries, at 1000.
            catalog.Add((int)InvItemName.UpgradeHealth4, new InvItem(WelnovoText.health + "++++", WelnovoText.healthUpgradeDesc1, "", 64, "upgradehealth4", 1000, 0, Inv.InvTabSection.Upgrade));
            catalog.Add((int)InvItemName.UpgradeSkulls4, new InvItem(WelnovoText.magic + "++++", WelnovoText.magicUpgradeDesc1, "", 65, "upgrademagic4", 1000, 0, Inv.InvTabSection.Upgrade));

            // The eight magic entries go in the Progression tab with indices 66-73 and no price.
            // Index 66 gives (512, 2048) and index 73 gives (256, 2304).
            catalog.Add((int)InvItemName.ElectricBloodMagic, new InvItem(WelnovoText.electricBloodMagic, "", "", 66, "electricbloodmagic", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.SteelBloodMagic, new InvItem(WelnovoText.steelBloodMagic, "", "", 67, "steelbloodmagic", Inv.InvTabSection.Progression));
            // The Holy members take their display names from the spirit texts.
            catalog.Add((int)InvItemName.HolyBloodMagic, new InvItem(WelnovoText.spiritBloodMagic, "", "", 68, "holybloodmagic", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.DevouringBloodMagic, new InvItem(WelnovoText.devouringBloodMagic, "", "", 69, "devouringbloodmagic", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.ElectricDishMagic, new InvItem(WelnovoText.electricDishMagic, "", "", 70, "electricdishmagic", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.SteelDishMagic, new InvItem(WelnovoText.steelDishMagic, "", "", 71, "steeldishmagic", Inv.InvTabSection.Progression));
            catalog.Add((int)InvItemName.HolyDishMagic, new InvItem(WelnovoText.spiritDishMagic, "", "", 72, "holydishmagic", Inv.InvTabSection.Progression));
            // This is the last Add, so the dictionary is complete when the constructor returns.
            catalog.Add((int)InvItemName.DevouringDishMagic, new InvItem(WelnovoText.devouringDishMagic, "", "", 73, "devouringdishmagic", Inv.InvTabSection.Progression));
        }
    }
}
