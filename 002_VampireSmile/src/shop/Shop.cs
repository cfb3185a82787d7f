/*
 * A per-player shop menu. Update fades the panel in and out, reads that player's character keys to
 * move a cursor through the listed items and buy one, and also steers the player's character to
 * stand facing any shop-keeper character. Draw renders the scaled panel, the gold total and the
 * visible rows. A purchase checks the catalog's max count, the picks cost and the gold cost, then
 * deducts both costs and either adds the item to inventory or applies an upgrade. An applied
 * upgrade rebuilds the menu through the shop manager's InitShop, with the cursor and scroll kept
 * in place. ID indexes the player, character and inventory arrays, and also picks the screen side.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using IxdaRo;
using IxdaRo.chars;
using director;
using IxdaRo.director;
using IxdaRo.sprites;

namespace IxdaRo.shop
{
    public class Shop
    {
        /// <summary>
        /// Index into items of the highlighted row; Update wraps it at both ends of the list.
        /// </summary>
        public int cursor;
        /// <summary>
        /// Index of the first visible row; Update keeps the cursor inside the window of lines rows
        /// starting here.
        /// </summary>
        public int scroll;
        /// <summary>
        /// Fixed capacity of 30 entries; only the first totalItems entries are listed, bought or
        /// drawn.
        /// </summary>
        public IxdaRo.player.InvCatalog.InvItemName[] items;
        /// <summary>
        /// Per-row highlight amount from 0 to 1, moved toward 1 for the cursor row and toward 0 for
        /// the others; it tints, shifts and previews rows in Draw.
        /// </summary>
        float[] itemAlpha;
        public int totalItems;
        public Vector2 loc;
        /// <summary>
        /// Time accumulator passed to Inv.DrawRect, wrapped back by 12.56 whenever it passes that
        /// value.
        /// </summary>
        public float frame;
        /// <summary>
        /// When false, Update ignores input and fades alpha toward 0.
        /// </summary>
        public bool active;
        /// <summary>
        /// Panel fade from 0 to 1; it scales the panel size in Draw, and input and row contents are
        /// handled only at exactly 1.
        /// </summary>
        public float alpha;
        public int ID;
         /// <summary>
         /// Visible row count; Update sets it to 5 on every call, so the 7 here lasts only until
         /// the first Update.
         /// </summary>
         int lines = 7;

        public Shop( int ID)
        {
            items = new IxdaRo.player.InvCatalog.InvItemName[30];
            itemAlpha = new float[30];
            totalItems = 0;

            this.ID = ID;
        }

        /// <summary>
        /// Clears the count and scroll but keeps cursor and the old array contents; the count alone
        /// decides which entries are visible.
        /// </summary>
        public void Reset()
        {
            totalItems = 0;
            scroll = 0;
        }
        /// <summary>
        /// Appends at index totalItems, so order of calls is list order.
        /// </summary>
        public void AddItem(IxdaRo.player.InvCatalog.InvItemName name)
        {
            items[totalItems] = name;
            totalItems++;
        }

        /// <summary>
        /// Maps each upgrade item, in both of its tiers (four for Health and Skulls), to a
        /// GamePlayer.UpName and returns UpgradeLev's result; any other item returns false. On
        /// success, Health and Skulls also tell the character to apply the upgrade.
        /// </summary>
        bool DoUpgrade(IxdaRo.player.InvCatalog.InvItemName upgrade)
        {
            bool didUp = false;
            IxdaRo.player.GamePlayer player = Game1.gamePlayerMgr.gamePlayer[ID];
            switch (upgrade)
            {
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeShiftblade:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeShiftblade2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Shiftblade);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeCleavers:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeCleavers2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Cleavers);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeViolenceHammer:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeViolenceHammer2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Hammer);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeGuillotine:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeGuillotine2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Guillotine);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeDekkentozter:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeDekkentozter2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Dekkentozter);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeUzi:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeUzi2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Uzi);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeGunArm:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeGunArm2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Gunarm);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeChainsaw:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeChainsaw2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Chainsaw);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeConviction:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeConviction2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Murderblade);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeKamakazi:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeKamakazi2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Kamakazi);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeCloudSword:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeCloudSword2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Cloud);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradePainkiller:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradePainkiller2:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Painkiller);
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeHealth:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeHealth2:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeHealth3:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeHealth4:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Health);
                    if (didUp)
                    {
                        Game1.character[ID].SetUpgradeHealth(true);
                    }
                    break;
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeSkulls:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeSkulls2:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeSkulls3:
                case IxdaRo.player.InvCatalog.InvItemName.UpgradeSkulls4:
                    didUp = player.UpgradeLev(IxdaRo.player.GamePlayer.UpName.Magic);
                    if (didUp)
                    {
                        Game1.character[ID].SetUpgradeMagic(true);
                    }
                    break;
            }

            // Cursor and scroll are saved around InitShop and written back, and alpha is set to 1,
            // so the rebuilt menu stays visible at the same row.
            if (didUp)
            {
                IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "bell");

                int thisCursor = cursor;
                int thisScroll = scroll;
                Game1.hud.shopMgr.InitShop(ID);
                alpha = 1;
                cursor = thisCursor;
                scroll = thisScroll;
                // Clamps when the rebuilt list is shorter, e.g. cursor 6 with 5 items becomes 4.
                if (cursor >= totalItems)
                    cursor = totalItems - 1;
            }

            return didUp;
        }
        public void Update()
        {
            lines = 5;
            if (active)
            {
                // Fades in by 4 × frameTime per call, so a full fade from 0 needs frame times
                // totalling 0.25; the clamp below stops it at exactly 1.
                if (alpha < 1)
                {
                    alpha += FMan.frameTime * 4;
                }
                if (alpha >= 1)
                {
                    alpha = 1;
                }
                if (alpha >= 1)
                {
                    // Key state is refreshed here so the shop reads this frame's input for its own
                    // character.
                    Game1.character[ID].charKeys.Update(Game1.character[ID].ai, Game1.character, Game1.character[ID]);
                    chars.CharKeys keys = Game1.character[ID].charKeys;

                    // Either of each pair of up or down keys counts as one direction.
                    bool up = keys.keyUp || keys.keyDUp;
                    bool down = keys.keyDown || keys.keyDDown;
                    // Compares against the previous frame's state so a held key moves the cursor
                    // once; moving up from row 0 wraps to the last row.
                    if (up && !pKeyUp)
                    {
                        IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "swing");
                        cursor--;
                        if (cursor < 0)
                            cursor = totalItems - 1;
                    }
                    if (down && !pKeyDown)
                    {
                        IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "throw");
                        // Wraps forward with modulo: cursor 4 of 5 items becomes 0.
                        cursor = (cursor + 1) % totalItems;
                    }

                    // Scroll moves one row per frame, so after a wrap it catches up over several
                    // frames: with 8 items, 5 lines and scroll 0, a wrap to cursor 7 takes scroll
                    // to 1, 2, then 3.
                    if (cursor < scroll)
                        scroll--;

                    if (cursor >= scroll + lines)
                        scroll++;

                    if (keys.keyGrab)
                        active = false;

                    // A purchase is valid only if the catalog max (when above 0) is not yet
                    // reached in inventory and both picks and gold cover the price; a max of 0
                    // means no count limit.
                    if (keys.keyJump)
                    {
                        bool valid = true;
                        if (Game1.invCatalog.catalog[(int)items[cursor]].max > 0)
                        {
                            if (Game1.hud.invMgr.inv[ID].GetItemCount(items[cursor]) >= Game1.invCatalog.catalog[(int)items[cursor]].max)
                                valid = false;
                        }

                        if ((Game1.gamePlayerMgr.gamePlayer[ID].picks < Game1.invCatalog.catalog[(int)items[cursor]].pickValue) ||
                            (Game1.gamePlayerMgr.gamePlayer[ID].gold < Game1.invCatalog.catalog[(int)items[cursor]].value))
                        {
                            valid = false;
                        }

                        if (valid)
                        {
                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "slash1");
                            // Both costs are deducted before the item is granted.
                            Game1.gamePlayerMgr.gamePlayer[ID].picks -= Game1.invCatalog.catalog[(int)items[cursor]].pickValue;
                            Game1.gamePlayerMgr.gamePlayer[ID].gold -= Game1.invCatalog.catalog[(int)items[cursor]].value;
                            // Food and Beads add one unit to inventory, Upgrade goes through
                            // DoUpgrade, and LoadOut grants nothing beyond the deduction.
                            switch (Game1.invCatalog.catalog[(int)items[cursor]].section)
                            {
                                case IxdaRo.player.inventory.Inv.InvTabSection.Food:
                                case IxdaRo.player.inventory.Inv.InvTabSection.Beads:
                                    Game1.hud.invMgr.AddItem(ID, items[cursor], 1);
                                    break;
                                case IxdaRo.player.inventory.Inv.InvTabSection.Upgrade:
                                    DoUpgrade(items[cursor]);
                                    break;
                                case IxdaRo.player.inventory.Inv.InvTabSection.LoadOut:
                                    break;
                            }

                            // Plays the "shop" animation on the first existing shop-flagged
                            // character only; the break stops the search there.
                            for (int i = 0; i < Game1.character.Length; i++)
                            {
                                if (!Game1.character[i].exists || !Game1.character[i].GetMeta().isShop)
                                    continue;

                                Game1.character[i].charAnim.SetAnim("shop", Game1.character[i].charUpdate, true);
                                break;
                            }
                        }
                        else
                        {
                            IxdaRo.audio.Sound.PlaySnd(IxdaRo.audio.Sound.Category.FX, "thud");
                        }
                    }

                    // Previous-key state is stored only while input is handled, i.e. at full
                    // alpha.
                    pKeyDown = down;
                    pKeyUp = up;
                }
            }
            else
            {
                // Fades out at the same rate as fading in, clamped at 0.
                alpha -= FMan.frameTime * 4;
                if (alpha < 0)
                    alpha = 0;
            }

            // Animation, positioning and row fades run while any part of the panel is visible,
            // including during fade-out.
            if (alpha > 0)
            {
                frame += FMan.frameTime;
                if (frame > 12.56f)
                {
                    frame -= 12.56f;
                }
                // For each existing shop-keeper, sets the player's horizontal velocity to 10 × the
                // X distance to a point 75 units toward the keeper's facing side, and faces the
                // player opposite to the keeper. Example: keeper at X 500 with face 1 gives target
                // 575, so a player at 600 gets traj.X -250. With several keepers, the last one
                // checked wins.
                for (int i = 0; i < Game1.character.Length; i++)
                {
                    if (!Game1.character[i].exists || !Game1.character[i].GetMeta().isShop)
                        continue;

                    Vector2 locToPlayer = Game1.character[i].charUpdate.loc;
                    locToPlayer += new Vector2((Game1.character[i].charUpdate.face - 0.5f) * 150, 0);
                    Game1.character[ID].charUpdate.traj.X = ((locToPlayer - Game1.character[ID].charUpdate.loc).X) * 10;
                    Game1.character[ID].charUpdate.face = 1 - Game1.character[i].charUpdate.face;
                }

                // Row highlights move by 5 × frameTime and are clamped to 0..1; only the first
                // totalItems entries are updated.
                for (int i = 0; i < totalItems; i++)
                {
                    if (i == cursor)
                    {
                        if (itemAlpha[i] < 1)
                        {
                            itemAlpha[i] += FMan.frameTime * 5;
                            if (itemAlpha[i] > 1)
                                itemAlpha[i] = 1;
                        }
                    }
                    else
                    {
                        if (itemAlpha[i] > 0)
                        {
                            itemAlpha[i] -= FMan.frameTime * 5;
                            if (itemAlpha[i] < 0)
                                itemAlpha[i] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Up and down states from the last handled frame, used for edge detection in Update.
        /// </summary>
        bool pKeyUp;
        bool pKeyDown;

        /// <summary>
        /// threedee 0 shifts the panel 1 pixel right and 1 shifts it 1 pixel left; any other value
        /// leaves it unshifted.
        /// </summary>
        public void Draw(SpriteBatch sprite, int threedee)
        {
            // Half extents scale with alpha, so the panel grows from its centre as it fades in.
            float hw = 271 * alpha;
            float hh = 211 * alpha;


            // Player 1's centre is mirrored about X 640: 380 + (640 - 380) × 2 = 900.
            loc = new Vector2(380, 420);

            if (ID == 1)
                loc.X += (640 - loc.X) * 2;

            switch (threedee)
            {
                case 0:
                    loc.X+=1;
                break;
                case 1:
                    loc.X-=1;
                break;
            }

            IxdaRo.player.inventory.Inv.DrawRect(sprite, new Rectangle((int)(loc.X-hw), (int)(loc.Y-hh), (int)(hw*2), (int)(hh*2)), alpha, frame);

            // Contents are drawn only at full alpha, so during a fade only the panel rectangle
            // appears.
            if (alpha >= 1)
            {
                // Gold icon and total sit at the panel's lower left.
                Vector2 gPos = loc + new Vector2(-250, 170);
                sprite.Draw(Game1.spritesTex, gPos,
                    new Rectangle(640, 576, 32, 32), new Color(1f, 1f, 1f, 1f), 0, default(Vector2), 1.0f, SpriteEffects.None, 1.0f);
                Text.DrawScore((int)(gPos.X + 30), (int)gPos.Y, (long)Game1.gamePlayerMgr.gamePlayer[ID].gold, new Color(1f, 1f, 1f, 1f), sprite, true, 0, 0.8f);

                // Two half-transparent strips from a 128×32 source (rows 0 and 1) are drawn 160
                // pixels apart below the list, stretched to double width and half height.
                for (int i = 0; i < 2; i++)
                {
                    sprite.Draw(Game1.spritesTex, loc +new Vector2(0, 157) + new Vector2(80-i*160, 0),
                        new Rectangle(32 * 4, 32 * i, 32 * 4, 32), new Color(1, 1, 1, 0.4f), 0, new Vector2(32 * 2, 32 / 2), new Vector2(2, 0.5f), SpriteEffects.None, 1.0f);
                }

                // Screen row counter; each row is 30 pixels below the previous one, starting 10
                // pixels above the centre.
                int faka = 0;
                // Walks the visible window; slots past totalItems are skipped, but the row counter
                // still advances.
                for (int i = scroll; i < scroll + lines; i++)
                {
                    if (i < totalItems)
                    {
                        // Row text and icon shift right by up to 10 pixels and tint from white
                        // toward red as the row's highlight rises.
                        Text.DrawCText(sprite, loc + new Vector2(-hw + 50 + itemAlpha[i] * 10, -10 + faka * 30), Game1.invCatalog.catalog[(int)items[i]].name, new Color(1, 1 - itemAlpha[i], 1 - itemAlpha[i], 1), 0.75f, 0);
                        sprite.Draw(Game1.itemsTex,
                            loc + new Vector2(-hw + 20 + itemAlpha[i] * 10, -10 + faka * 30),
                            Game1.invCatalog.GetInvitemRect(items[i]),
                            new Color(1f, 1f, 1f, 1f), 0, new Vector2(), 0.125f, SpriteEffects.None, 1);

                        // Upgrade rows also show owned count / catalog max, taken from this
                        // player's inventory.
                        if (Game1.invCatalog.catalog[(int)items[i]].section == IxdaRo.player.inventory.Inv.InvTabSection.Upgrade)
                        {
                            int count = Game1.hud.invMgr.inv[ID].GetItemCount(items[i]);
                            Text.DrawScore((int)(loc.X + 50), (int)(loc.Y - 10 + faka * 30), count, new Color(1, 1 - itemAlpha[i], 1 - itemAlpha[i], 1), sprite, true, 0, 0.75f);
                            Text.DrawCText(sprite, loc + new Vector2(74, -10 + faka * 30), new StringBuilder("/"), new Color(1, 1 - itemAlpha[i], 1 - itemAlpha[i], 1), 0.75f, 1);
                            Text.DrawScore((int)(loc.X + 90), (int)(loc.Y - 10 + faka * 30), Game1.invCatalog.catalog[(int)items[i]].max, new Color(1, 1 - itemAlpha[i], 1 - itemAlpha[i], 1), sprite, true, 0, 0.75f);
                        }

                        // The large preview and description draw for every row whose highlight is
                        // above 0, so during a cursor move the old and new rows cross-fade over
                        // each other.
                        if (itemAlpha[i] > 0)
                        {
                            sprite.Draw(Game1.itemsTex,
                                loc + new Vector2(0, -160),
                                Game1.invCatalog.GetInvitemRect(items[i]),
                                new Color(1, 1, 1, itemAlpha[i]), 0, new Vector2(64, 64) * 2, 1.6f * (0.5f + 0.5f * itemAlpha[i]) / 2, SpriteEffects.None, 1);

                            // With no second description line, the first sits at -55; otherwise
                            // the two lines sit at -65 and -45.
                            if (Game1.invCatalog.catalog[(int)items[i]].desc2 == null)
                            {
                                Text.DrawCText(sprite,
                                           loc + new Vector2(0, -55),
                                           Game1.invCatalog.catalog[(int)items[i]].desc,
                                           new Color(1, 1, 1, itemAlpha[i]),
                                           0.75f, 1, false, 490);
                            }
                            else
                            {
                                Text.DrawCText(sprite,
                                          loc + new Vector2(0, -65),
                                          Game1.invCatalog.catalog[(int)items[i]].desc,
                                          new Color(1, 1, 1, itemAlpha[i]),
                                          0.75f, 1, false, 490);

                                Text.DrawCText(sprite,
                                          loc + new Vector2(0, -45),
                                          Game1.invCatalog.catalog[(int)items[i]].desc2,
                                          new Color(1, 1, 1, itemAlpha[i]),
                                          0.75f, 1, false, 490);


                            }
                        }


                        // Uses the same 32-pixel sprite strip as the gold icon, taking column i %
                        // 4 for each row.
                        sprite.Draw(Game1.spritesTex,
                                loc + new Vector2(150, -10 + faka * 30),
                                new Rectangle(640 + 32 * (i % 4), 576, 32, 32),
                                new Color(1f, 1f, 1f, 1f));

                        Text.DrawScore((int)(loc.X+180), (int)(loc.Y - 10+faka*30),
                            Game1.invCatalog.catalog[(int)items[i]].value, new Color(1, 1 - itemAlpha[i], 1 - itemAlpha[i], 1), sprite, true, 0, 0.75f);

                        // The pick cost and its PsychoPick icon appear only for items that need
                        // picks.
                        if (Game1.invCatalog.catalog[(int)items[i]].pickValue > 0)
                        {
                            sprite.Draw(Game1.itemsTex,
                                loc + new Vector2(80, -10 + faka * 30),
                                Game1.invCatalog.GetInvitemRect(IxdaRo.player.InvCatalog.InvItemName.PsychoPick),
                                new Color(1f, 1f, 1f, 1f), 0, new Vector2(), 0.125f, SpriteEffects.None, 1);

                            Text.DrawScore((int)(loc.X + 120), (int)(loc.Y - 10 + faka * 30),
                                Game1.invCatalog.catalog[(int)items[i]].pickValue, new Color(1, 1 - itemAlpha[i], 1 - itemAlpha[i], 1), sprite, true, 0, 0.75f);
                        }
                    }
                    faka++;
                }
            }
        }
    }
}
