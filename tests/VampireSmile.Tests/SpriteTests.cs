/*
 * Drives sprite definitions by hand on a bare map, built without its constructor, with fresh
 * characters, HUD and NetSession and a seeded Rand. One test calls a pickup's Init and Update
 * directly and moves the player next to it. The other adds a gold farm through SpriteManager and
 * runs 60 frames, each time moving the player onto a coin, until the gold totals 6.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using IxdaRo;
using IxdaRo.arcade;
using IxdaRo.audio;
using IxdaRo.chars;
using IxdaRo.hud;
using IxdaRo.maps;
using IxdaRo.netplay;
using IxdaRo.player;
using IxdaRo.player.beads;
using IxdaRo.player.inventory;
using IxdaRo.sprites;
using Microsoft.Xna.Framework;
using Xunit;

namespace VampireSmile.Tests
{
    public class SpriteTests
    {
        [Fact]
        public void AMonstersPickupGoesIntoTheInventoryOfThePlayerWhoWalksIntoIt()
        {
            // A fixed seed gives the same random outcomes on every run.
            Rand.rand = new System.Random(1);
            Sound.silenceFrame = 1f;
            Game1.invCatalog = new InvCatalog();
            Game1.netSession = new NetSession();
            Game1.hud = new HUD();
            Game1.gameMap = new GameMap();
            Game1.gameMap.curMap = "open";
            Game1.gameMap.curMapPointer = (Map)RuntimeHelpers.GetUninitializedObject(typeof(Map)); // a map of no walls
            Game1.character = new Character[32];
            for (int k = 0; k < Game1.character.Length; k++)
                Game1.character[k] = new Character(k);
            Game1.character[0].exists = true;
            Game1.character[0].charUpdate.loc = new Vector2(500f, 400f);

            // As SpriteManager adds a sprite: Init by its type number, then Update each frame.
            SpriteManager spriteMan = new SpriteManager();
            SpriteCatalog catalog = spriteMan.catalog;
            Sprite item = new Sprite();
            // The sprite is added by hand: Init fills it from definition 47 at (900, 300) carrying
            // MoonBread, then exists and type are set as SpriteManager would set them.
            catalog.spriteDef[47].Init(item, new Vector2(900f, 300f), Vector2.Zero, 0f, (int)InvCatalog.InvItemName.MoonBread, -1);
            item.exists = true;
            item.type = 47;
            catalog.spriteDef[item.type].Update(item, spriteMan);
            // The player at (500, 400) is 400 pixels away, so nothing is taken: frame stays above
            // zero and the food tab is empty.
            Assert.True(item.frame > 0f);
            Assert.Equal(0, Game1.hud.invMgr.inv[0].tab[(int)Inv.InvTabSection.Food].totalItems);

            // At (910, 380) the player is 10 and 80 pixels from the item, close enough for it to
            // be taken into player 0's food tab.
            Game1.character[0].charUpdate.loc = new Vector2(910f, 380f);
            catalog.spriteDef[item.type].Update(item, spriteMan);
            InvTab food = Game1.hud.invMgr.inv[0].tab[(int)Inv.InvTabSection.Food];
            Assert.True(item.frame <= 0f);
            Assert.Equal((1, InvCatalog.InvItemName.MoonBread, 1), (food.totalItems, food.items[0].name, food.items[0].count));
        }

        [Fact]
        public void AKillsGoldFarmThrowsCoinsThatGiveGoldToThePlayerWhoTakesThem()
        {
            Rand.rand = new System.Random(1);
            Sound.silenceFrame = 1f;
            Game1.netSession = new NetSession();
            Game1.hud = new HUD();
            Game1.beadMgr = new BeadMgr();
            Game1.arcade = new Arcade();
            Game1.gamePlayerMgr = new GamePlayerManager();
            Game1.gameMap = new GameMap();
            Game1.gameMap.curMap = "open";
            Game1.gameMap.curMapPointer = (Map)RuntimeHelpers.GetUninitializedObject(typeof(Map)); // a map of no walls
            Game1.character = new Character[32];
            for (int k = 0; k < Game1.character.Length; k++)
                Game1.character[k] = new Character(k);
            Game1.character[0].exists = true;
            FieldInfo frameTime = typeof(Game1).Assembly.GetType("IxdaRo.FMan").GetField("frameTime");
            // One frame is 1/30 s, so the 60 frames below are two seconds of play.
            frameTime.SetValue(null, 1f / 30f);

            // As Character rewards a kill: 68 of size 3 at the monster; SpriteManager runs the farm and its coins,
            // and the player walks onto each coin in turn.
            SpriteManager spriteMan = new SpriteManager();
            // The private sprite array is read by reflection to find the coins the farm has
            // thrown.
            Sprite[] sprites = (Sprite[])typeof(SpriteManager).GetField("sprite", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spriteMan);
            spriteMan.AddSprite(68, new Vector2(500f, 360f), Vector2.Zero, 3f, 0, 0);
            for (int frame = 0; frame < 60; frame++)
            {
                spriteMan.Update(Game1.character, Game1.gameMap.CurMap());
                // The first coin that exists with b at or below zero becomes the target; the
                // player is put 20 pixels below it so the next update can give its gold.
                Sprite coin = System.Array.Find(sprites, p => p.exists && p.type == 67 && p.b <= 0f);
                if (coin != null)
                    Game1.character[0].charUpdate.loc = coin.loc + new Vector2(0f, 20f);
            }
            // The six coins taken over the 60 frames must add up to 6 gold.
            Assert.Equal(6f, Game1.gamePlayerMgr.gamePlayer[0].gold);
            // frameTime is static, so it is set back to 0 so that later tests don't advance time.
            frameTime.SetValue(null, 0f);
        }
    }
}
