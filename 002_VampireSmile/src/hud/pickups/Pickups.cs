/*
 * Runs the full-screen banner shown when an item is gained or used, when two items are gained in
 * co-op, or when a guitar solo is scored. A DoPickup or DoGuitar call sets what to show, plays a
 * sound and sets frame to 0. While hosting, the pickup calls forward the event to the peer, and a
 * client acts only on calls marked netInduced. Update advances frame until it passes 4, then ends
 * the banner, clears a short script wait and, for a guitar score, spawns gold sprites over guitar
 * or violin characters. Draw picks one of three views, which share the same 0-to-4 fade and pulse
 * timing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using System.Text;
using director;
using IxdaRo.audio;
using IxdaRo.player;

namespace IxdaRo.hud.pickups
{
    public class Pickups
    {
        /// <summary>
        /// Holds the item last added by a non-used pickup, so Die can take it back from both slots.
        /// None means nothing is pending.
        /// </summary>
        public InvCatalog.InvItemName pickupToRemoveIfDeath;

        public InvCatalog.InvItemName item;
        /// <summary>
        /// None selects the single-item view; any other value makes Draw use DoubleDraw.
        /// </summary>
        public InvCatalog.InvItemName coopItem;
        public bool guitar;
        bool used;

        StringBuilder[] guitarString;
        StringBuilder[] guitarPercString;
        /// <summary>
        /// Slot 0 is the first score and slot 1 the second. A value of -1 in slot 1 means there is
        /// only one score, which is what DoGuitar(float) sets.
        /// </summary>
        float[] guitarPercentage;

        /// <summary>
        /// Advanced by FMan.frameTime. A negative value means inactive, and an active banner runs
        /// from 0 to 4.
        /// </summary>
        public float frame = -1;


        public Pickups()
        {
            guitarPercentage = new float[] { -1, -1 };
            guitarString = new StringBuilder[]
            {
                new StringBuilder( WelnovoText.solo_rockFail ),
                new StringBuilder( WelnovoText.solo_skillDeficient ),
                new StringBuilder( WelnovoText.solo_heavyMental ),
                new StringBuilder( WelnovoText.solo_spuriousStrings ),
                new StringBuilder( WelnovoText.solo_poisonousPotential ),
                new StringBuilder( WelnovoText.solo_ninjaRiffer ),
                new StringBuilder( WelnovoText.solo_sonicSamurai ),
                new StringBuilder( WelnovoText.solo_perfect ),
            };

            // Percent labels are built once for 0 to 100 and indexed by (int)(score*100), so they
            // cover scores from 0 to 1.0.
            guitarPercString = new StringBuilder[101];

            for (int i = 0; i <= 100; i++)
            {
                guitarPercString[i] = new StringBuilder( i + "%");
            }
        }

        /// <summary>
        /// The score is scaled to a percentage and bucketed into the eight ratings. For example,
        /// 0.87 gives 87, which falls under 90, giving index 4. A NaN score fails every comparison
        /// and reaches the final return 0.
        /// </summary>
        int idxFromGuitarScore(float score)
        {
            float s = score * 100;
            if (s < 60)
            {
                return 0;
            }
            else if (s < 70) return 1;
            else if (s < 80) return 2;
            else if (s < 85) return 3;
            else if (s < 90) return 4;
            else if (s < 95) return 5;
            else if (s < 100) return 6;
            else if (s >= 100) return 7;

            return 0;
        }

        public void DoPickup(string name, bool used)
        {
            // The string is resolved to an item through the catalog, and the call counts as local
            // (not netInduced).
            DoPickup( Game1.invCatalog.GetNameFromName(name), used, false);
        }
        public void DoPickup(int name)
        {
            DoPickup((InvCatalog.InvItemName)name, false, false);
        }

        public void DoPickup(InvCatalog.InvItemName name, bool used, bool netInduced)
        {
            // The host sends the pickup before applying it. A client returns here unless the call
            // came from that network message, so it only shows what the host sent.
            if (Game1.netSession.IsHost())
            {
                Game1.netSession.netGame.SendPickup(Game1.netSession.session, (int)name, used);
            }
            if (Game1.netSession.IsClient() && !netInduced)
            {
                return;
            }

            item = name;
            coopItem = InvCatalog.InvItemName.None;
            this.used = used;
            frame = 0;
            // The used flag picks both the sound ("slam" or "bell") and, later, which catalog
            // string is shown.
            Sound.PlaySnd( Sound.Category.FX, used ?  "slam" : "bell");

            guitar = false;

            // Both inventory slots, 0 and 1, are updated. A used item is consumed from each. A
            // gained item is added to each unless it is in the Progression section, is PsychoPick
            // or Dummy, or has value 0. Only an added item becomes pickupToRemoveIfDeath.
            for (int i = 0; i < 2; i++)
            {
                if (used)
                {
                    Game1.hud.invMgr.UseItem(i, item);
                } else
                {
                    if (Game1.invCatalog.catalog[(int)item].section != player.inventory.Inv.InvTabSection.Progression
                        && item != InvCatalog.InvItemName.PsychoPick && (int)item != 0 && item != InvCatalog.InvItemName.Dummy)
                    {
                       
                        Game1.hud.invMgr.AddItem(i, item, 1);
                        pickupToRemoveIfDeath = item;
                    }
                }
            }
        }

        public void DoPickup(int name, int coopName, bool netInduced)
        {
            // The co-op variant follows the same host/client rule but leaves the inventories
            // untouched. Since used is forced false, it always plays "bell".
            if (Game1.netSession.IsHost())
            {
                Game1.netSession.netGame.SendCoopPickup(Game1.netSession.session, name, coopName);
            }
            if (Game1.netSession.IsClient() && !netInduced)
            {
                return;
            }

            item = (InvCatalog.InvItemName)name;
            coopItem = (InvCatalog.InvItemName)coopName;
            used = false;
            frame = 0;
            Sound.PlaySnd( Sound.Category.FX, used ? "slam" : "bell");
            guitar = false;
        }

        public void DoGuitar(float perc)
        {
            DoGuitar(perc, -1);
        }

        public void DoGuitar( float perc1, float perc2)
        {
            // Setting guitar makes Draw and Update take the score path; item keeps whatever value
            // it had.
            guitarPercentage[0] = perc1;
            guitarPercentage[1] = perc2;
            guitar = true;
            this.frame = 0;

            Sound.PlaySnd( Sound.Category.FX, "slam");
        }

        public void Die()
        {
            // remove the earned item from the inventory on player death.
            // eg if you die during the cutscene
            if (pickupToRemoveIfDeath != InvCatalog.InvItemName.None)
            {
                for (int i = 0; i < 2; i++)
                {
                    Game1.hud.invMgr.UseItem(i, pickupToRemoveIfDeath);
                }
                pickupToRemoveIfDeath = InvCatalog.InvItemName.None;
            }
        }

        public void ResetDeath()
        {
            //in applying a save, don't remove stuff when respawned.
            pickupToRemoveIfDeath = InvCatalog.InvItemName.None;
        }

        public void Update()
        {
            // An inactive banner does not advance.
            if (frame < 0) return;
            
            frame += FMan.frameTime;

            // Once past frame 4 the banner ends. A script wait in the range (0, 1] is zeroed here,
            // while longer waits are left alone.
            if (frame > 4)
            {
                if ( Game1.gameMap.CurMap().scriptMgr.wait > 0 && Game1.gameMap.CurMap().scriptMgr.wait <= 1)
                {
                    Game1.gameMap.CurMap().scriptMgr.wait = 0;
                }
                frame = -1;
                if (guitar)
                {
                    // In a network session both instrument groups get the first score. Locally,
                    // two scores give violins the first and guitars the second. A single score
                    // goes to guitars on the DISH_CAMPAIGN track and to violins otherwise.
                    if (Game1.netSession.IsHost() || Game1.netSession.IsClient())
                    {
                        MakeGuitarGoldFarm(true, guitarPercentage[0]);
                        MakeGuitarGoldFarm(false, guitarPercentage[0]);
                    }
                    else 
                    {
                        if (guitarPercentage[1] > -1)
                        {
                            MakeGuitarGoldFarm(true, guitarPercentage[0]);
                            MakeGuitarGoldFarm(false, guitarPercentage[1]);
                        }
                        else
                        {
                            if (Game1.levelMgr.currentTrack == levels.LevelManager.DISH_CAMPAIGN)
                                MakeGuitarGoldFarm(false, guitarPercentage[0]);
                            else MakeGuitarGoldFarm(true, guitarPercentage[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With bow true only violin characters get gold; with bow false only guitar characters.
        /// Characters that do not exist are skipped.
        /// </summary>
        private void MakeGuitarGoldFarm(bool bow, float size)
        {
            for (int i = 0; i < Game1.character.Length; i++)
            {
                if (Game1.character[i].exists)
                {
                    if (Game1.character[i].GetMeta().isGuitar)
                    {
                        if (!bow)
                            MakeGoldFarm(i, size);
                    }
                    if (Game1.character[i].GetMeta().isViolin)
                    {
                        if (bow)
                            MakeGoldFarm(i, size);
                    }
                }
            }
        }

        private void MakeGoldFarm(int i, float size)
        {
            // Sprite 68 is spawned 40 pixels above the character, with the score times 100 passed
            // in (0.87 gives 87).
            Game1.spriteMan.AddSprite(68, Game1.character[i].charUpdate.loc + new Vector2(0, -System.Convert.ToInt32(40)),
                new Vector2(0, 0), size * 100, 0, 0);
        }

        private bool TryAddPick(int idx)
        {
            if (guitarPercentage[idx] >= 0.6f)
            {
                Game1.gamePlayerMgr.gamePlayer[idx].picks++;
                return true;
            }
            return false;
        }

        public bool IsActive()
        {
            return (frame >= 0);
        }

        /// <summary>
        /// A guitar score takes priority over any item state.
        /// </summary>
        public void Draw(SpriteBatch sprite, int threedee)
        {
            if (guitar)
            {
                DrawGuitar(sprite, threedee);
                return;
            }
            if (coopItem == InvCatalog.InvItemName.None) SingleDraw(sprite, threedee);
            else DoubleDraw(sprite, threedee);
        }

        private void DrawGuitar(SpriteBatch sprite, int threedee)
        {
            Vector2 tileOffset = new Vector2();

            // Everything is nudged one pixel right for view 0 and one pixel left for view 1; any
            // other value leaves it unshifted.
            switch (threedee)
            {
                case 0:
                    tileOffset.X = 1;
                    break;
                case 1:
                    tileOffset.X = -1;
                    break;
            }

            // This check comes after the offset is set, so an inactive banner draws nothing.
            if (frame < 0) return;

            // Alpha rises from 0 to 1 over the first half unit, holds until 3.5, then falls back
            // to 0 at 4. For example, frame 3.75 gives 0.5.
            float alpha = 0;
            if (frame < 0.5f)
            {
                alpha = frame * 2;
            }
            else if (frame < 3.5f)
            {
                alpha = 1;
            }
            else
            {
                alpha = (4 - frame) * 2;
            }

            //draw dark overlay
            sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
                new Color(1, 1, 1, alpha * 0.5f));


            // pip effect grow shrink
            float middleshrink = 1;
            // The pulse starts at 6 (0.5*10+1), shrinks to 1 by frame 0.5 and holds there. From
            // 3.5 it falls from 1 toward 0. After the triple, that is 18 at the start and 3 while
            // holding.
            if (frame < 0.5f)
            {
                middleshrink = (0.5f - frame) * 10 + 1;
            }
            else if (frame < 3.5f)
            {
                middleshrink = 1;
            }
            else
            {
                middleshrink = (4 - frame) * 2;
            }
            middleshrink *= 3;

            int idx = idxFromGuitarScore(guitarPercentage[0]);

            // Five faint rows alternate left and right justification and drift outward as frame
            // grows. The item name is measured, and anything narrower than 1500 is scaled up to
            // fill: a width of 750 gives 2x text and rows 400 apart.
            for (int i = 0; i < 5; i++)
            {
                int count = Game1.invCatalog.catalog[(int)item].name.Length;
                float scale = Text.GetJStringSpace( Game1.invCatalog.catalog[(int)item].name, 8);
                float scaleOut = 1;
                if (scale < 1500) scaleOut = 1500 / scale;
                Text.DrawJText(sprite,
                    new Vector2(i % 2 == 0 ? -100 - frame * 20 : 1380 + frame * 20, i * (int)(200 * scaleOut) - 50) + tileOffset * 0.7f,
                    guitarString[idx],
                    new Color(1, 1, 1, alpha * 0.08f), 8*scaleOut, i % 2 == 0 ? Text.JUSTIFY_LEFT : Text.JUSTIFY_RIGHT);
            }

            // There are two scores, each drawn with its own percent and rating. The first player
            // is offset 300 left and the second 300 right and 100 lower.
            if (guitarPercentage[1] > -1)
            {
                //deathMatch
                for (int player = 0; player < 2; player++)
                {
                    // Two passes are drawn: pass 0 at half alpha, pass 1 at full alpha and 15
                    // pixels up and left. The colour of each depends on how sh compares with
                    // Text.JUSTIFY_LEFT.
                    for (int sh = 0; sh < 2; sh++)
                    {
                        float col = sh == Text.JUSTIFY_LEFT ? 0 : 1f;
                        Vector2 offsetVec = new Vector2(-300,0);
                        if (player == 1) offsetVec += new Vector2(600, 100);

                        Text.DrawJText(sprite,
                        new Vector2(ScrollManager.screenSize.X / 2, 200) - new Vector2(15, 15) * sh - new Vector2(0, middleshrink*20) + offsetVec + tileOffset,
                        guitarPercString[(int)(guitarPercentage[player]*100)],
                        new Color(col, col, col, alpha * (sh == 0 ? 0.5f : 1)), (8 + middleshrink * 2) / 2, Text.JUSTIFY_MIDDLE);

                        Text.DrawJText(sprite,
                        new Vector2(ScrollManager.screenSize.X / 2, 380) - new Vector2(15, 15) * sh + offsetVec + tileOffset,
                        guitarString[idxFromGuitarScore(guitarPercentage[player])],
                        new Color(col, col, col, alpha * (sh == 0 ? 0.5f : 1)), (1 + middleshrink * 1) / 2, Text.JUSTIFY_MIDDLE);
                    }
                }


            }
            else
            {
                // Pass 0 is black at half alpha and pass 1 white, 15 pixels up and left, so the
                // first reads as a drop shadow. The percent rises with the pulse while the rating
                // stays below it.
                for (int i = 0; i < 2; i++)
                {
                    float colVal = i == 0 ? 0 : 1f;

                    Text.DrawJText(sprite,
                        new Vector2(ScrollManager.screenSize.X / 2, 200) - new Vector2(15, 15) * i - new Vector2(0, middleshrink*20) + tileOffset,
                        guitarPercString[(int)(guitarPercentage[0]*100)],
                        new Color(colVal, colVal, colVal, alpha * (i == 0 ? 0.5f : 1)), (10 + middleshrink * 2) / 2, Text.JUSTIFY_MIDDLE);

                    Text.DrawJText(sprite,
                        new Vector2(ScrollManager.screenSize.X / 2, 420) - new Vector2(15, 15) * i + tileOffset,
                        guitarString[idx],
                        new Color(colVal, colVal, colVal, alpha * (i == 0 ? 0.5f : 1)), (3 + middleshrink * 2) / 2, Text.JUSTIFY_MIDDLE);
                }
            }
        }

        public void SingleDraw(SpriteBatch sprite, int threedee)
        {
            Vector2 tileOffset = new Vector2();

            switch (threedee)
            {
                case 0:
                    tileOffset.X = 1;
                    break;
                case 1:
                    tileOffset.X = -1;
                    break;
            }

            if (frame < 0) return;

            float alpha = 0;
            if (frame < 0.5f)
            {
                alpha = frame * 2;
            }
            else if (frame < 3.5f)
            {
                alpha = 1;
            }
            else
            {
                alpha = (4-frame) * 2;
            }

            //draw dark overlay
            sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
                new Color(1, 1, 1, alpha * 0.5f));

            // The item's value selects its icon rectangle.
            int idx = (int)item;
            // pip effect grow shrink
            float middleshrink = 1;
            if (frame < 0.5f)
            {
                middleshrink = (0.5f - frame) * 10 + 1;
            }
            else if (frame < 3.5f)
            {
                middleshrink = 1;
            }
            else
            {
                middleshrink = (4 - frame) * 2;
            }
            middleshrink *= 3;


            // These are the same drifting background rows as the guitar view, showing the item
            // name. Right-justified rows start 100 pixels past the screen edge.
            for (int i = 0; i < 5; i++)
            {
                int count =  Game1.invCatalog.catalog[(int)item].name.Length;


                float scale = Text.GetJStringSpace( Game1.invCatalog.catalog[(int)item].name, 8);
                float scaleOut = 1;
                if (scale < 1500) scaleOut = 1500 / scale;

                Text.DrawJText(sprite,
                    new Vector2(i % 2 == 0 ? -100 - frame * 20 : ScrollManager.screenSize.X + 100 + frame * 20, i * (int)(200*scaleOut) -50) + tileOffset * 0.7f,
                    Game1.invCatalog.catalog[(int)item].name,
                    new Color(1, 1, 1, alpha * 0.08f), 8*scaleOut, i % 2 == 0 ? Text.JUSTIFY_LEFT : Text.JUSTIFY_RIGHT);
            }

            // A faint icon tilted by -0.5 radians sits behind everything at scale (14 +
            // pulse*2)/4, which is 5 while holding.
            sprite.Draw(Game1.itemsTex,
                 ScrollManager.screenSize / 2 + tileOffset * 0.9f,
                 Game1.invCatalog.GetInvitemRect((InvCatalog.InvItemName)idx),
                 new Color(0, 0, 0, alpha * 0.2f), -0.5f, new Vector2(64 * 2.0f, 64 * 2.0f), (14 + middleshrink * 2) / 2 / 2, 0, 1.0f);


            // The dark copy offset 15 pixels down and right shadows the white icon drawn next.
            // Both use scale pulse/2: 9 at the start and 1.5 while holding.
            sprite.Draw(Game1.itemsTex,
                new Vector2(ScrollManager.screenSize.X / 2, ScrollManager.screenSize.Y / 2 - 60) + new Vector2(15, 15) + tileOffset,
                Game1.invCatalog.GetInvitemRect((InvCatalog.InvItemName)idx),
                new Color(0, 0, 0, alpha * 0.4f),
                0,
                new Vector2(64 * 2.0f, 64 * 2.0f),
                middleshrink / 2,
                0, 1.0f);

            sprite.Draw(Game1.itemsTex,
                new Vector2(ScrollManager.screenSize.X / 2, ScrollManager.screenSize.Y / 2 - 60) + tileOffset,
                Game1.invCatalog.GetInvitemRect((InvCatalog.InvItemName)idx),
                new Color(1, 1, 1, alpha),
                0,
                new Vector2(64 * 2.0f, 64 * 2.0f),
                middleshrink / 2,
                0, 1.0f);

            // The caption appears only in the brighter half of the fade. The shadow alpha is
            // alpha-0.5 and the text alpha is alpha*2-1, so at full alpha these are 0.5 and 1.
            if (alpha > 0.5f)
            {
                Text.DrawCText(sprite,
                    new Vector2(ScrollManager.screenSize.X / 2, ScrollManager.screenSize.Y - 220) + new Vector2(3, 3) + tileOffset,
                    used ? Game1.invCatalog.catalog[(int)item].usedStr : Game1.invCatalog.catalog[(int)item].gotStr,
                    new Color(0, 0, 0, alpha - 0.5f), 1.3f, Text.JUSTIFY_MIDDLE );

                Text.DrawCText(sprite,
                    new Vector2(ScrollManager.screenSize.X / 2, ScrollManager.screenSize.Y - 220) + tileOffset,
                    used ? Game1.invCatalog.catalog[(int)item].usedStr : Game1.invCatalog.catalog[(int)item].gotStr,
                    new Color(1, 1, 1, alpha*2 - 1), 1.3f, Text.JUSTIFY_MIDDLE);
            }
        }

        /// <summary>
        /// DoubleDraw shows two icons side by side at one third and two thirds of the screen width.
        /// A side whose item is Dummy is skipped in every pass.
        /// </summary>
        public void DoubleDraw(SpriteBatch sprite, int threedee)
        {
            Vector2 tileOffset = new Vector2();
            
            switch (threedee)
            {
                case 0:
                    tileOffset.X = 1;
                    break;
                case 1:
                    tileOffset.X = -1;
                    break;
            }

            if (frame < 0) return;

            float alpha = 0;
            if (frame < 0.5f)
            {
                alpha = frame * 2;
            }
            else if (frame < 3.5f)
            {
                alpha = 1;
            }
            else
            {
                alpha = (4 - frame) * 2;
            }

            //draw dark overlay
            sprite.Draw(Game1.nullTex, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y),
                new Color(1, 1, 1, alpha * 0.5f));

            int idx = (int)item;
            // pip effect grow shrink
            float middleshrink = 1;
            if (frame < 0.5f)
            {
                middleshrink = (0.5f - frame) * 10 + 1;
            }
            else if (frame < 3.5f)
            {
                middleshrink = 1;
            }
            else
            {
                middleshrink = (4 - frame) * 2;
            }
            middleshrink *= 3;


            for (int i = 0; i < 5; i++)
            {
                int count = Game1.invCatalog.catalog[(int)item].name.Length;


                float scale = Text.GetJStringSpace(Game1.invCatalog.catalog[(int)item].name, 8);
                float scaleOut = 1;
                if (scale < 1500) scaleOut = 1500 / scale;

                Text.DrawJText(sprite,
                    new Vector2(i % 2 == 0 ? -100 - frame * 20 : ScrollManager.screenSize.X + 100 + frame * 20, i * (int)(200 * scaleOut) - 50) + tileOffset * 0.7f,
                    Game1.invCatalog.catalog[(int)item].name,
                    new Color(1, 1, 1, alpha * 0.08f), 8*scaleOut, i % 2 == 0 ? Text.JUSTIFY_LEFT : Text.JUSTIFY_RIGHT);
            }


            for (int i = 0; i < 2; i++)
            {
                if (i == 0 && item == InvCatalog.InvItemName.Dummy) continue;
                if (i == 1 && coopItem == InvCatalog.InvItemName.Dummy) continue;
                // The tilted backing icons take their rectangle from the catalog entry's idx
                // field. Any exception here is caught, so the main icons and captions still draw.
                try
                {
                    idx = i == 0 ? Game1.invCatalog.catalog[(int)item].idx : Game1.invCatalog.catalog[(int)coopItem].idx;

                    sprite.Draw(Game1.itemsTex,
                         new Vector2(ScrollManager.screenSize.X * (i + 1) * 0.33f, ScrollManager.screenSize.Y / 2) + tileOffset * 0.9f,
                         Game1.invCatalog.GetInvitemRect((InvCatalog.InvItemName)idx),
                         new Color(0, 0, 0, alpha * 0.2f), -0.5f, new Vector2(64 * 2.0f, 64 * 2.0f), (14 + middleshrink * 2) / 2/2, 0, 1.0f);
                }
                catch { }
            }

            for (int i = 0; i < 2; i++)
            {
                if (i == 0 && item == InvCatalog.InvItemName.Dummy) continue;
                if (i == 1 && coopItem == InvCatalog.InvItemName.Dummy) continue;
                // The main icons take their rectangles straight from item and coopItem, not from
                // idx.
                idx = i == 0 ? Game1.invCatalog.catalog[(int)item].idx : Game1.invCatalog.catalog[(int)coopItem].idx;
                
                sprite.Draw(Game1.itemsTex,
                    new Vector2(ScrollManager.screenSize.X * (i + 1) * 0.33f, ScrollManager.screenSize.Y / 2 - 60) + new Vector2(15, 15) + tileOffset,
                    Game1.invCatalog.GetInvitemRect(i == 0 ? item : coopItem),
                    new Color(0, 0, 0, alpha * 0.4f),
                    0,
                    new Vector2(64 * 2.0f, 64 * 2.0f),
                    middleshrink / 2,
                    0, 1.0f);
                
                sprite.Draw(Game1.itemsTex,
                    new Vector2(ScrollManager.screenSize.X * (i + 1) * 0.33f, ScrollManager.screenSize.Y / 2 - 60)  + tileOffset,
                    Game1.invCatalog.GetInvitemRect(i == 0 ? item : coopItem),
                    new Color(1, 1, 1, alpha),
                    0,
                    new Vector2(64 * 2.0f, 64 * 2.0f),
                    middleshrink / 2,
                    0, 1.0f);
            }

            if (alpha > 0.5f)
            {
                // The two captions stack 50 pixels apart with the same fade rule as the single
                // view, and both use the shared used flag.
                for (int i = 0; i < 2; i++)
                {
                    if (i == 0 && item == InvCatalog.InvItemName.Dummy) continue;
                    if (i == 1 && coopItem == InvCatalog.InvItemName.Dummy) continue;
                    Text.DrawCText(sprite,
                        new Vector2(ScrollManager.screenSize.X / 2, ScrollManager.screenSize.Y - 220 + i * 50) + new Vector2(3, 3) + tileOffset,
                        used ? Game1.invCatalog.catalog[(int)(i == 0 ? item : coopItem)].usedStr : Game1.invCatalog.catalog[(int)(i == 0 ? item : coopItem)].gotStr,
                        new Color(0, 0, 0, alpha - 0.5f), 1.3f, Text.JUSTIFY_MIDDLE);

                    Text.DrawCText(sprite,
                        new Vector2(ScrollManager.screenSize.X / 2, ScrollManager.screenSize.Y - 220 + i * 50) + tileOffset,
                        used ? Game1.invCatalog.catalog[(int)(i == 0 ? item : coopItem)].usedStr : Game1.invCatalog.catalog[(int)(i == 0 ? item : coopItem)].gotStr,
                        new Color(1, 1, 1, alpha * 2 - 1), 1.3f, Text.JUSTIFY_MIDDLE);
                }
            }
        }
    }
}
