/*
 * Runs two shops, one per player slot, and fills a shop's stock from that player's character type,
 * upgrade levels and furthest progress. InitShop resets the shop at index i, which also indexes
 * Game1.character and the game player list. It then adds four consumables, the character-specific
 * weapon upgrades, a health upgrade and, past a progress gate, a skulls upgrade. Update and Draw
 * step every shop, and alpha decides visibility: IsActive and Draw treat any shop with alpha above
 * 0 as open, and Clear zeroes alpha and active on both shops.
 */
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.player;

namespace IxdaRo.shop
{
    public class ShopMgr
    {
        public ShopMgr()
        {
            // Shop i is built with its index, which matches the player index that InitShop uses.
            this.shop = new Shop[2];
            for (int i = 0; i < this.shop.Length; i++)
            {
                this.shop[i] = new Shop(i);
            }
        }

        /// <summary>
        /// Every shop is updated on each call, whether or not it is visible.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < this.shop.Length; i++)
            {
                this.shop[i].Update();
            }
        }

        public void Draw(SpriteBatch sprite, int threedee)
        {
            for (int i = 0; i < this.shop.Length; i++)
            {
                if (this.shop[i].alpha > 0f)
                {
                    this.shop[i].Draw(sprite, threedee);
                }
            }
            // Button prompts are drawn once, after all shops, as soon as any shop is nearly opaque
            // (alpha above 0.9). The return keeps a second copy from being drawn when both shops
            // qualify.
            for (int j = 0; j < this.shop.Length; j++)
            {
                if (this.shop[j].alpha > 0.9f)
                {
                    IxdaRo.hud.BottomRightMessage.DrawButton(sprite, IxdaRo.hud.BottomRightMessage.Button.A, IxdaRo.hud.BottomRightMessage.Msg.ShopBuy, 1, 1f);
                    IxdaRo.hud.BottomRightMessage.DrawButton(sprite, IxdaRo.hud.BottomRightMessage.Button.B, IxdaRo.hud.BottomRightMessage.Msg.ShopDone, 0, 1f);
                    return;
                }
            }
        }

        /// <summary>
        /// Any alpha above 0 counts, so a shop that is only partly drawn still makes this true.
        /// </summary>
        public bool IsActive()
        {
            for (int i = 0; i < this.shop.Length; i++)
            {
                if (this.shop[i].alpha > 0f)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stock is added in a fixed order: consumables, weapon upgrades, health, then skulls.
        /// Starting at alpha 0 keeps IsActive false for this shop until its alpha rises.
        /// </summary>
        public void InitShop(int i)
        {
            Shop shop = this.shop[i];
            shop.Reset();
            shop.alpha = 0f;
            shop.active = true;
            bool isDish = false;
            // The isDish meta flag picks which upgrade slots are offered and which progress
            // counter gates them, highestDishPhase or highestWelnovoPhase.
            if (Game1.character[i].GetMeta().isDish)
            {
                isDish = true;
            }
            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.MoonBread);
            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.MoonFish);
            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.SquidChips);
            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.KittenVitamins);
            // The per-player record holds upgrades by slot index, and each slot's lev value
            // selects the tier item offered.
            GamePlayer gamePlayer = Game1.gamePlayerMgr.gamePlayer[i];
            if (isDish)
            {
                // For every weapon slot, level 1 offers the first-tier item and level 2 the
                // second-tier item. Any other level offers nothing for that slot. Slot 9 has no
                // progress gate.
                switch (gamePlayer.upgrades[9].lev)
                {
                    case 1:
                        shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeShiftblade);
                        break;
                    case 2:
                        shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeShiftblade2);
                        break;
                }
                // Dish gates: slot 10 needs phase 1, slot 11 phase 2, slot 14 phase 3, slot 12
                // phase 5 and slot 13 phase 7. A player at highestDishPhase 3 with
                // upgrades[11].lev 2 is offered UpgradeViolenceHammer2, but nothing from slots 12
                // and 13.
                if (Game1.gamePlayerMgr.GamePlayer(i).highestDishPhase >= 1)
                {
                    switch (gamePlayer.upgrades[10].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeCleavers);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeCleavers2);
                            break;
                    }
                }
                if (Game1.gamePlayerMgr.GamePlayer(i).highestDishPhase >= 2)
                {
                    switch (gamePlayer.upgrades[11].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeViolenceHammer);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeViolenceHammer2);
                            break;
                    }
                }
                if (Game1.gamePlayerMgr.GamePlayer(i).highestDishPhase >= 5)
                {
                    switch (gamePlayer.upgrades[12].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeGuillotine);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeGuillotine2);
                            break;
                    }
                }
                if (Game1.gamePlayerMgr.GamePlayer(i).highestDishPhase >= 7)
                {
                    switch (gamePlayer.upgrades[13].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeDekkentozter);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeDekkentozter2);
                            break;
                    }
                }
                if (Game1.gamePlayerMgr.GamePlayer(i).highestDishPhase >= 3)
                {
                    switch (gamePlayer.upgrades[14].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeUzi);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeUzi2);
                            break;
                    }
                }
            }
            else
            {
                // Slot 2 has no gate for the other character. The remaining slots are gated on
                // highestWelnovoPhase: slot 8 at 6, slot 4 at 7, slot 6 at 8, slot 3 at 10 and
                // slot 5 at 12.
                switch (gamePlayer.upgrades[2].lev)
                {
                    case 1:
                        shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeConviction);
                        break;
                    case 2:
                        shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeConviction2);
                        break;
                }
                if (Game1.gamePlayerMgr.GamePlayer(i).highestWelnovoPhase >= 7)
                {
                    switch (gamePlayer.upgrades[4].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeCloudSword);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeCloudSword2);
                            break;
                    }
                }
                if (Game1.gamePlayerMgr.GamePlayer(i).highestWelnovoPhase >= 10)
                {
                    switch (gamePlayer.upgrades[3].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeKamakazi);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeKamakazi2);
                            break;
                    }
                }
                if (Game1.gamePlayerMgr.GamePlayer(i).highestWelnovoPhase >= 12)
                {
                    switch (gamePlayer.upgrades[5].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradePainkiller);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradePainkiller2);
                            break;
                    }
                }
                if (Game1.gamePlayerMgr.GamePlayer(i).highestWelnovoPhase >= 6)
                {
                    switch (gamePlayer.upgrades[8].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeChainsaw);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeChainsaw2);
                            break;
                    }
                }
                if (Game1.gamePlayerMgr.GamePlayer(i).highestWelnovoPhase >= 8)
                {
                    switch (gamePlayer.upgrades[6].lev)
                    {
                        case 1:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeGunArm);
                            break;
                        case 2:
                            shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeGunArm2);
                            break;
                    }
                }
            }
            // Health slot 0 is offered for every character, with four tiers. Level 3 offers
            // UpgradeHealth3, while level 0 or level 5 and above offers none.
            switch (gamePlayer.upgrades[0].lev)
            {
                case 1:
                    shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeHealth);
                    break;
                case 2:
                    shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeHealth2);
                    break;
                case 3:
                    shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeHealth3);
                    break;
                case 4:
                    shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeHealth4);
                    break;
            }
            // Skulls unlock at dish phase 4 or Welnovo phase 9. The return in each case just ends
            // the method, because this is the last offer.
            bool canBuySkulls = false;
            if (isDish)
            {
                if (Game1.gamePlayerMgr.GamePlayer(i).highestDishPhase >= 4)
                {
                    canBuySkulls = true;
                }
            }
            else if (Game1.gamePlayerMgr.GamePlayer(i).highestWelnovoPhase >= 9)
            {
                canBuySkulls = true;
            }
            if (canBuySkulls)
            {
                switch (gamePlayer.upgrades[1].lev)
                {
                    case 1:
                        shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeSkulls);
                        return;
                    case 2:
                        shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeSkulls2);
                        return;
                    case 3:
                        shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeSkulls3);
                        return;
                    case 4:
                        shop.AddItem(IxdaRo.player.InvCatalog.InvItemName.UpgradeSkulls4);
                        return;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Closes both shops at once. With alpha at 0, IsActive returns false and Draw skips them.
        /// </summary>
        internal void Clear()
        {
            for (int i = 0; i < this.shop.Length; i++)
            {
                this.shop[i].active = false;
                this.shop[i].alpha = 0f;
            }
        }

        public Shop[] shop;
    }
}
