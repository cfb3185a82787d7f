/*
 * Runs the game's short-lived visual effects from fixed, preallocated pools: ordinary and
 * refracting sprites, wall blood, flying gibs, screen-space camera splats and network sprite
 * records. Effect builders such as MakeSquirt, MakeJunk and MakeExplosion only queue requests
 * through AddSprite. ProcessAddSprites, run at the start of each UpdateSprites, turns those
 * requests into live sprites. In a networked session it also decides which side keeps each sprite
 * and which are copied into netSprite for WriteNetSprites. Update advances every pool and the hit
 * manager once per frame, freeing any slot whose frame count reaches zero. Draw, DrawSubtract,
 * DrawAlpha and DrawThresh each pick live sprites by one combination of the alpha, thresh and
 * subtractive flags, so each live sprite fits exactly one of those passes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.chars;
using IxdaRo.sprites.wallblood;
using IxdaRo.sprites.gibs;
using IxdaRo.sprites.goreInstance;
using IxdaRo.maps;
using IxdaRo.hud;
using IxdaRo.director;
using IxdaRo.sprites.hit;
using IxdaRo.sprites.camsplat;
using Microsoft.Xna.Framework.Net;
using System.Threading;

namespace IxdaRo.sprites
{
  public class SpriteManager
  {
      /// <summary>
      /// Size of the main sprite pool; a spawn request that finds every slot live is dropped.
      /// </summary>
      public const int MAX_SRITES = 2048;
      /// <summary>
      /// Size of the refracting sprite pool and also of the gib pool; AddCamsplat also uses it as
      /// the number of camSplat slots it searches.
      /// </summary>
      public const int MAX_REFRACT_SPRITES = 32;

      public const bool THREADED = false;

      // Sprite types (indices of the sprite catalog) that callers name
      public enum Index
      {
          Spark = 0,
          Fire = 10
      }

    /// <summary>
    /// Main pool. A slot is reused in place once its exists flag drops, and its type field indexes
    /// catalog.spriteDef for both update and draw.
    /// </summary>
    Sprite[] sprite;
    HitManager hitManager;
    public WallBlood[] wallBlood;
    /// <summary>
    /// Separate 32-slot pool filled only by AddRefractSprite and drawn only by DrawRefract, so its
    /// sprites never pass through the request queue or the network.
    /// </summary>
    Sprite[] refractSprite;
    /// <summary>
    /// Pending spawn requests, where an entry with idx -1 is free. AddSprite fills the first free
    /// entry, so more than 256 requests between two updates lose the extras.
    /// </summary>
    AddSpriteStruct[] addSprite = new AddSpriteStruct[256];

    public GoreInstanceMgr goreInstanceMgr;

    public struct AddSpriteStruct
    {
        public int idx;
        public Vector2 loc;
        public Vector2 traj;
        public float size;
        public int flags;
        public int owner;
        public bool netInduced;
    }


    /// <summary>
    /// Screen-space splats, split between DrawCamsplats and DrawAlphaCamsplats by their refract
    /// flag.
    /// </summary>
    CamSplat[] camSplat;
    /// <summary>
    /// Counts down by frameTime in UpdateSprites and is set to a random 0 to 0.1 by AddCamsplat.
    /// </summary>
    float camSplatRecharge;

    public SpriteCatalog catalog;
    public Gib[] gib;
    /// <summary>
    /// Rebuilt during each UpdateSprites pass. While that pass runs it holds the number of live
    /// sprites seen so far, and afterwards the full count.
    /// </summary>
    public int totalSprites;
    /// <summary>
    /// Set true at the start of each UpdateSprites and cleared by the first type-4 request in
    /// ProcessAddSprites, so at most one queued type-4 request spawns per update.
    /// </summary>
    public bool canBloodArc;
    /// <summary>
    /// 64 records of sprites to send over the network, filled by AddNetSprite and written by
    /// WriteNetSprites.
    /// </summary>
    NetSprite[] netSprite;

    public Thread spriteThread;
    /// <summary>
    /// Set by Update to FMan.realTime. ThreadedUpdate only runs a pass when it is above zero, and
    /// then sleeps that many seconds converted to milliseconds.
    /// </summary>
    public float spriteThreadFrame;
    public SpriteRand spriteRand;

    /// <summary>
    /// Every slot in every pool is allocated here once, so spawning later only re-initialises
    /// existing objects.
    /// </summary>
    public SpriteManager()
    {
        goreInstanceMgr = new GoreInstanceMgr();
        sprite = new Sprite[MAX_SRITES];
        refractSprite = new Sprite[MAX_REFRACT_SPRITES];
        netSprite = new NetSprite[64];
        for(int h=0;h<netSprite.Length;h++)
            netSprite[h] = new NetSprite();

        // Marks every queue entry free; the struct default of 0 would otherwise read as a pending
        // type-0 request.
        for (int h = 0; h < addSprite.Length; h++)
            addSprite[h].idx = -1;

        spriteRand = new SpriteRand();
      wallBlood = new WallBlood[256];
      gib = new Gib[MAX_REFRACT_SPRITES];
      hitManager = new HitManager();
      catalog = new SpriteCatalog();

        camSplat = new CamSplat[64];
        for (int k = 0; k < camSplat.Length; k++)
            camSplat[k] = new CamSplat();
        
      for (int j = 0; j < wallBlood.Length; j++) {
          wallBlood[j] = new WallBlood();
          wallBlood[j].exists = false;
      }

      for (int j = 0; j < sprite.Length; j++) {
          sprite[j] = new Sprite();
          sprite[j].exists = false;
      }

      for (int j = 0; j < refractSprite.Length; j++) {
          refractSprite[j] = new Sprite();
          refractSprite[j].exists = false;
      }

      for (int j = 0; j < gib.Length; j++) {
          // Each gib receives its own slot index at construction.
          gib[j] = new Gib(j);

      }


    }

    /// <summary>
    /// Both overloads pass straight through to the hit manager.
    /// </summary>
    public void KickBurst(Vector2 loc, int owner, int victim) {
        hitManager.KickBurst(loc, owner, victim);
    }

    public void KickBurst(Vector2 loc, int owner, int victim, float val) {
        hitManager.KickBurst(loc, owner, victim, val);
    }

     

    /// <summary>
    /// Shortens a sprite's remaining life when the pool is busy. Each of the thresholds 200, 250,
    /// 300 and 350 that totalSprites exceeds subtracts another frameTime from frame. With 320
    /// sprites counted, three thresholds pass and frame drops by 3 × frameTime on this call; with
    /// 180 it is unchanged.
    /// </summary>
    public void TrimSprite(Sprite s) {
        if (totalSprites > 200)
            s.frame -= FMan.frameTime;
        
        if (totalSprites > 250)
            s.frame -= FMan.frameTime;

        if (totalSprites > 300)
            s.frame -= FMan.frameTime;
        
        if (totalSprites > 350)
            s.frame -= FMan.frameTime;
    }


    /// <summary>
    /// Tests line of sight between two points, both first moved by -30 in Y, by sampling
    /// map.TestCol at evenly spaced points strictly between them. The count is length/20 + 2, so
    /// for points 100 apart vis is 7 and k runs 1 to 6 at fractions 1/7 to 6/7; the end points are
    /// never tested. Any colliding sample returns false.
    /// </summary>
    public bool CheckVis(Vector2 i, Vector2 j, Map map) {
        j -= new Vector2(0, 30);
        i -= new Vector2(0, 30);

        Vector2 diff = j - i;

        int vis = ((int)(diff.Length() / 20f)) + 2;

        for (int k = 1; k < vis; k++) {
            float m = k / (float)vis;
            Vector2 test = i + diff * m;

            if (map.TestCol(test))
                return false;
        }

        return true;
    }
    
  
    /// <summary>
    /// Finds the layer-2 segment whose rectangle strictly contains loc, searching from the last
    /// index down so the highest index wins, and classifies it by its segment definition's flags.
    /// Returns 2 for the listed flag values, 1 for any other value and 1 when no segment contains
    /// the point; null segment slots are skipped.
    /// </summary>
    int CheckDrip(Vector2 loc, Map map) {
        for (int k = map.layer[2].segment.Length - 1; k >= 0; k--) {
            if (map.layer[2].segment[k] != null) {
                Rectangle r = map.layer[2].segment[k].rect;

                if (loc.X > r.X && loc.Y > r.Y && loc.X < r.Right && loc.Y < r.Bottom) {
                    int flags = Game1.segDefMgr.segDef[map.layer[2].segment[k].idx].flags;
                    switch (flags) {
                            case 1:
                            case 9:
                            case 10:
                            case 11:
                        case 13:
                        case 16:
                        case 17:
                            return 2;

                        case 22:
                        case 56:
                        case 57:
                        case 58:
                        case 59:
                        case 60:
                            return 2;

                        // Besides returning 2, these three flag values make the map show a
                        // portrait splash, passing the flag value along.
                        case 64:    //Brain/Ear/Eye;
                        case 65:
                        case 66:
                            Game1.gameMap.SplashPortrait(Game1.segDefMgr.segDef[map.layer[2].segment[k].idx].flags);
                            return 2;
                    }

                    return 1;
                }
            }
        }

        return 1;               //Nothing
    }

    

    /// <summary>
    /// Background loop that repeats the sprite and character-threadable update until
    /// Game1.mustExit, holding a lock on the sprite array for each pass. Exceptions are caught and
    /// their stack trace printed so the loop keeps going. The pause follows spriteThreadFrame, so
    /// 0.016 sleeps 16 ms, while zero waits in 10 ms steps without updating.
    /// </summary>
    void ThreadedUpdate() {

        while (!Game1.mustExit) {
            if (spriteThreadFrame > 0) {
                try {
                    lock (sprite) {
                        UpdateSprites(Game1.character, Game1.gameMap.CurMap());
                        UpdateCharacterThreadables();
                    }
                }
                catch (Exception e) {
                    IxdaRo.hud.Printf.WriteLine(e.StackTrace);
                }

                Thread.Sleep( (int)(spriteThreadFrame * 1000));
            }
            else
                Thread.Sleep(10);
        }
    }



    /// <summary>
    /// For every existing character, under a lock on that character, advances its threadable
    /// animation state, recomputes shadows when charUpdate.thermop is zero or below, and refreshes
    /// its rectangles.
    /// </summary>
    void UpdateCharacterThreadables() {
        for (int k = 0; k < Game1.character.Length; k++) {
            if (Game1.character[k].exists) {
                lock (Game1.character[k]) {
                    Game1.character[k].charAnim.UpdateThreadables(Game1.character[k]);

                    if (Game1.character[k].charUpdate.thermop <= 0)
                        Game1.character[k].CalculateShadows();

                    Game1.character[k].UpdateRects();
                }
            }
        }
    }



    /// <summary>
    /// One frame step. Sprites, gibs, camsplats and wall blood update first, then the hit manager,
    /// which sees the sprite array after this frame's spawns and removals; finally the real frame
    /// time is stored for ThreadedUpdate.
    /// </summary>
    public void Update(Character[] c, Map map) {
        UpdateSprites(c, map);

        hitManager.Update(this, sprite, c, map);
        spriteThreadFrame = FMan.realTime;
    }

    
    void UpdateSprites(Character[] c, Map map) {
        canBloodArc = true;

        // Pending requests are spawned before anything else, including the end-level check below,
        // so the queue empties even on frames that skip the rest.
        ProcessAddSprites();

        // While the level is ending or arcade-in is showing, nothing else in the pools advances.
        if (Game1.hud.IsEndLevel() || Game1.hud.IsArcadeIn())
            return;
      
      // Each frame one wall blood splat is offered at a random point within ±600 by ±400 of the
      // current scroll position; AddWallblood may still refuse it.
      if (Game1.gameMap.wallBlood)
          AddWallblood(Rand.GetRandomVec2(-600,600,-400,400) + global::director.ScrollManager.scroll);

      totalSprites = 0;

      for(int k=0;k<sprite.Length;k++)
          if (sprite[k].exists) {
              totalSprites++;
              
              // The sprite's catalog definition performs its whole update, and the slot is freed
              // right after if that left frame at or below zero.
              catalog.spriteDef[sprite[k].type].Update(sprite[k], this);

              if (sprite[k].frame <= 0) {
                  sprite[k].exists = false;
              }
          }

      for (int k = 0; k < refractSprite.Length; k++)
          if (refractSprite[k].exists) {
              catalog.spriteDef[refractSprite[k].type].Update(refractSprite[k], this);

              if (refractSprite[k].frame <= 0) {
                  refractSprite[k].exists = false;
              }
          }

        IxdaRo.debug.DebugManager.totalSprites = totalSprites;
        if (camSplatRecharge > 0)
            camSplatRecharge -= FMan.frameTime;

        for (int k = 0; k < camSplat.Length; k++)
            camSplat[k].Update();

      // Gibs update under a lock on the gib array, the same lock DrawGibs takes. Only gibs with
      // frame above 1 count towards numGibs.
      int numGibs = 0;
      lock (gib) {
          for (int k = 0; k < gib.Length; k++)
              if (gib[k].exists) {
                  gib[k].Update(this);

                  if (gib[k].frame > 1)
                      numGibs++;
              }
      }


      // When more than half the gib slots (over 16 of 32) hold gibs with frame above 1, one random
      // slot per update has its frame cut to 1. The pick may land on a slot that fails the check
      // and change nothing.
      if (numGibs > gib.Length / 2) {
          int l = Rand.GetRandomInt(0, gib.Length);

          if (gib[l].exists && gib[l].frame > 1)
              gib[l].frame = 1;
      }

      int totalWallBlood = 0;
      for (int k = 0; k < wallBlood.Length; k++)
          if (wallBlood[k].exists)
              totalWallBlood++;

      // True when any character at index 4 or above exists; lower indices are not examined.
      bool playerExists = false;
      for (int p = 4; p < Game1.character.Length; p++)
          if (Game1.character[p].exists) { 
              playerExists = true;
          break;
      }

      for (int k = 0; k < wallBlood.Length; k++)
          if (wallBlood[k].exists) {
              // dripTest 0 means untested. The first visit sets 1, then 2 when CheckDrip reports 2
              // for the splat's location, then 3 when the point 50 units further along Y also
              // gives 2. Each splat is tested once.
              if (wallBlood[k].dripTest == 0){
                  wallBlood[k].dripTest = 1;

                  if (CheckDrip(wallBlood[k].loc, map) == 2) {
                      wallBlood[k].dripTest = 2;

                      if (CheckDrip(wallBlood[k].loc + new Vector2(0, 50), map) == 2) {
                          wallBlood[k].dripTest = 3;
                      }
                  }

              }

              // Wall blood updates are throttled by frame: a slot with frame from 1 to 3 inclusive
              // is skipped unless allowed. With such a character present and fewer than 128
              // splats, odd slots always update and even slots only outside that range. At 128 or
              // more every slot updates, and with no such character every slot is throttled.
              if (playerExists) { 
                if (totalWallBlood < wallBlood.Length / 2) {
                    if (k % 2 == 0) {
                        if (wallBlood[k].frame < 1f || wallBlood[k].frame > 3)
                            wallBlood[k].Update();
                    }
                    else
                        wallBlood[k].Update();

                }
                else
                    wallBlood[k].Update();
              }

              else
                if (wallBlood[k].frame < 1f || wallBlood[k].frame > 3)
                    wallBlood[k].Update();
          }

    }


    /// <summary>
    /// Sets the map's goresploded value to 0.995 and queues 80 sprites around location: 10 of type
    /// 7 at size 11, 20 of type 31, 20 of type 8 and 30 of type 9. Each starts 4% of its velocity
    /// away from location, so velocity (1000, -500) gives offset (40, -20). Flags are 1 or 0 by
    /// CoinToss.
    /// </summary>
    public void GoreSplode(Vector2 location, int ID) {
        Game1.gameMap.goresploded = 0.995f;

        for (int k = 0; k < 10; k++) {
            Vector2 j = Rand.GetRandomVec2(-1100, 1100, -1100, 1100);
            AddSprite(7, location + j * 0.04f, j, 11f, (Rand.CoinToss(0.95f)) ? 1 : 0, ID);
        }

        for (int k = 0; k < 20; k++) {
            Vector2 j = Rand.GetRandomVec2(-1100, 1100, -1100, 1100);
            AddSprite(31, location + j * 0.04f, j, Rand.GetRandomFloat(1f, 3f), (Rand.CoinToss(0.85f)) ? 1 : 0, ID);
        }

        for (int k = 0; k < 20; k++) {
            Vector2 j = Rand.GetRandomVec2(-1500, 1500, -1500, 1500);
            AddSprite(8, location + j * 0.04f, j, Rand.GetRandomFloat(1f, 3f), (Rand.CoinToss(0.85f)) ? 1 : 0, ID);
        }

        for (int k = 0; k < 30; k++) {
            Vector2 j = Rand.GetRandomVec2(-1800, 1800, -1800, 1800);
            AddSprite(9, location + j * 0.04f, j, Rand.GetRandomFloat(0.1f, 2f), (Rand.CoinToss(0.55f)) ? 1 : 0, ID);
        }
    }


    /// <summary>
    /// Draws every live wall blood splat, then the map's own blood layer when the map has one. Once
    /// goresploded reaches 1 or more, two red quads are drawn centered at the map's midpoint (xSize
    /// × 32, ySize × 32), e.g. (1280, 640) for a 40 × 20 map, scaled by the first canned depth.
    /// </summary>
    public void DrawWallBlood(SpriteBatch spriteBatch, Texture2D spritesTex) {
      for (int k = 0; k < wallBlood.Length; k++)
          if (wallBlood[k].exists)
              wallBlood[k].Draw(spriteBatch, spritesTex);

        if (Game1.gameMap.CurMap().isBlood)
            Game1.gameMap.CurMap().DrawMapBlood(spriteBatch, Game1.mapsTex);

        if (Game1.gameMap.goresploded >= 1) {
            spriteBatch.Draw(Game1.spritesTex, global::director.ScrollManager.GetScreenLoc(new Vector2(Game1.gameMap.CurMap().xSize * 
               64f * 0.5f, Game1.gameMap.CurMap().ySize * 64f * 0.5f), 1f),
               new Rectangle(768, 256, 128, 128), new Color(1f, 0f, 0f, 1f), 1f, new Vector2(64, 64), 16f * global::director.ScrollManager.cannedDepth[0], SpriteEffects.None, 1f);
            spriteBatch.Draw(Game1.spritesTex, global::director.ScrollManager.GetScreenLoc(new Vector2(Game1.gameMap.CurMap().xSize * 64f * 0.5f,
                Game1.gameMap.CurMap().ySize * 64f * 0.5f), 1f),
               new Rectangle(0, 0, 128, 64), new Color(1f, 0f, 0f, 1f), 0, new Vector2(64, 32), new Vector2(12, 32) * global::director.ScrollManager.cannedDepth[0], SpriteEffects.None, 1f);
        }

    }

    /// <summary>
    /// Draws only camsplats with refract true; DrawAlphaCamsplats draws the rest, so each camsplat
    /// appears in one of the two. While goresploded is in [1, 2), both also draw a red splat that
    /// slides down from screen center and fades. At 1.5 it sits 140 pixels below center with scale
    /// (20, 24), at alpha 1.0 here and 0.5 in the alpha pass.
    /// </summary>
    public void DrawCamsplats(SpriteBatch spriteBatch, int threedee) {
        for (int k = 0; k < camSplat.Length; k++)
            if (camSplat[k].exists && camSplat[k].refract == true)
                camSplat[k].Draw(spriteBatch, threedee);


        if (Game1.gameMap.goresploded >= 1 && Game1.gameMap.goresploded < 2) {
            spriteBatch.Draw(Game1.spritesTex, global::director.ScrollManager.screenSize / 2 + new Vector2(0, (Game1.gameMap.goresploded - 1f) * 280),
               new Rectangle(768, 256, 128, 128), new Color(1f, 0f, 0f, (2f - Game1.gameMap.goresploded) * 2), 0, new Vector2(64, 64),
                new Vector2(5f, 5f + (Game1.gameMap.goresploded - 1f) * 2) * 4f, SpriteEffects.None, 1f);

        }
    }

    /// <summary>
    /// Same as DrawCamsplats but for the non-refracting splats, with a darker red overlay at half
    /// the alpha.
    /// </summary>
    public void DrawAlphaCamsplats(SpriteBatch spriteBatch, int threedee) {

        for (int k = 0; k < camSplat.Length; k++)
            if (camSplat[k].exists && camSplat[k].refract == false)
                camSplat[k].Draw(spriteBatch, threedee);


        if (Game1.gameMap.goresploded >= 1 && Game1.gameMap.goresploded < 2) {
            spriteBatch.Draw(Game1.spritesTex, global::director.ScrollManager.screenSize / 2 + new Vector2(0, (Game1.gameMap.goresploded - 1f) * 280),
               new Rectangle(768, 256, 128, 128), new Color(0.8f, 0f, 0f, (2f - Game1.gameMap.goresploded) * 1f), 0, new Vector2(64, 64),
               new Vector2(5f, 5f + (Game1.gameMap.goresploded - 1f) * 2) * 4f, SpriteEffects.None, 1f);
        }

    }
    
    
    /// <summary>
    /// Opaque pass: live sprites with none of alpha, thresh or subtractive set.
    /// </summary>
    public void Draw(SpriteBatch spriteBatch, Texture2D spritesTex) {
      for (int k = 0; k < sprite.Length; k++) {
          if (sprite[k].exists && !sprite[k].alpha && !sprite[k].thresh && !sprite[k].subtractive)
              catalog.spriteDef[sprite[k].type].Draw(sprite[k], spriteBatch, spritesTex);
      }
    }

    /// <summary>
    /// Subtractive pass: subtractive sprites that are neither alpha nor thresh; alpha sprites go to
    /// DrawAlpha even when subtractive.
    /// </summary>
    public void DrawSubtract(SpriteBatch spriteBatch, Texture2D spritesTex) {
        for (int k = 0; k < sprite.Length; k++) {
            if (sprite[k].exists && !sprite[k].alpha && !sprite[k].thresh && sprite[k].subtractive)
                catalog.spriteDef[sprite[k].type].Draw(sprite[k], spriteBatch, spritesTex);
        }
    }

    /// <summary>
    /// Called with grounded false or true to split gibs between draw layers; it holds the gib array
    /// lock, as UpdateSprites does.
    /// </summary>
    public void DrawGibs(SpriteBatch spriteBatch, Texture2D spritesTex, bool grounded) {
        lock (gib) {
            for (int k = 0; k < gib.Length; k++) {
                if (gib[k].exists && gib[k].grounded == grounded)
                    gib[k].Draw(spriteBatch, spritesTex);
            }
        }
    }

    public void DrawGibTrails(SpriteBatch spriteBatch, Texture2D spritesTex) {
        for (int k = 0; k < gib.Length; k++) {
            if (gib[k].exists)
                gib[k].DrawTrail(spriteBatch, spritesTex);
        }
    }


    public void AddWallblood(Vector2 loc) {
        AddWallblood(loc, false);
    }
    /// <summary>
    /// Refuses a new splat closer than √800, about 28.3 units, to any live splat, then initialises
    /// the first free slot. With all 256 slots live the splat is dropped. splatNow starts the new
    /// splat at frame 9.8 instead of its Init value.
    /// </summary>
    public void AddWallblood(Vector2 loc, bool splatNow) {
      for (int k = 0; k < wallBlood.Length; k++) {
          if (wallBlood[k].exists) {
              Vector2 diff = loc - wallBlood[k].loc;
              if (diff.LengthSquared() < 800)
                  return;
          }
      }

      for (int k = 0; k < wallBlood.Length; k++) {
          if (!wallBlood[k].exists) {
              wallBlood[k].Init(loc);
              
              if (splatNow)
                  wallBlood[k].frame = 9.8f;
              
              return;
          }
      }
    }

    /// <summary>
    /// Queues 8 type-31 and 8 type-8 sprites, alternating flags 0 and 1 by loop index, and adds two
    /// small gibs of gib type 4 located 30 units along Y from loc. Their in-view blood camsplats
    /// come from AddGib.
    /// </summary>
    public void MakeMiniBloodSplode(Vector2 loc, int owner) {
        for (int k = 0; k < 8; k++) {
            Vector2 traj = Rand.GetRandomVec2(-600, 600, -600, 600);
            AddSprite(31, loc + traj * 0.01f, traj, Rand.GetRandomFloat(1f, 3f), k%2, owner);

            traj = Rand.GetRandomVec2(-600, 600, -600, 600);
            AddSprite(8, loc + traj * 0.04f, traj, Rand.GetRandomFloat(0.5f, 1f), k % 2, owner);
        }

        for (int k = 0; k < 2; k++) {
            AddGib(loc + new Vector2(0, 30), Rand.GetRandomVec2(-700, 700, -700, 400),
                       0, 0, 0, 0, 0,
                       0, null, null, 0.35f, Game1.gameMap.CurMap(), 4, 0, owner, -1 );
        }
    }

    /// <summary>
    /// Alpha pass: alpha sprites that are not thresh, whatever their subtractive flag.
    /// </summary>
    public void DrawAlpha(SpriteBatch spriteBatch, Texture2D spritesTex) {
      for (int k = 0; k < sprite.Length; k++) {
          if (sprite[k].exists && sprite[k].alpha && !sprite[k].thresh)
              catalog.spriteDef[sprite[k].type].Draw(sprite[k], spriteBatch, spritesTex);
      }
    }

    /// <summary>
    /// Threshold pass. Draws every thresh sprite and, except for types 13 and 16, registers its
    /// screen position with the value 20 in the threshold renderer. Gib trails follow, then the
    /// blood-type giblet sprays of characters that are not grabbing, under a lock on the character
    /// array.
    /// </summary>
    public void DrawThresh(SpriteBatch spriteBatch, Texture2D spritesTex) {
        for (int k = 0; k < sprite.Length; k++) {
            if (sprite[k].exists && sprite[k].thresh) {
                catalog.spriteDef[sprite[k].type].Draw(sprite[k], spriteBatch, spritesTex);

                if (sprite[k].type != 13 && sprite[k].type != 16)
                    gameRender.GameRender.threshRender.AddPoint(global::director.ScrollManager.GetScreenLoc(sprite[k].loc, 1f), 20f);
            }
        }

        DrawGibTrails(spriteBatch, spritesTex);

        lock (Game1.character) {
            for (int k = 0; k < Game1.character.Length; k++)
                if (Game1.character[k].exists && Game1.character[k].charAnim.charTrigs.hasGibSpray) {
                    if (Game1.character[k].charAnim.charTrigs.sprayType == CharTrigs.SprayType.Blood ||
                       Game1.character[k].charAnim.charTrigs.sprayType == CharTrigs.SprayType.Giantblood ||
                       Game1.character[k].charAnim.charTrigs.sprayType == CharTrigs.SprayType.WeaponSpray) {
                        if (!Game1.character[k].charUpdate.charGrab.grabbing)
                            Game1.character[k].charAnim.DrawCharGiblets(spriteBatch, true);
                    }
                }
        }
    }

    /// <summary>
    /// Takes the first free slot among the first 32 and a random screen position. If that position
    /// falls within √50000, about 224 pixels, of screen center, the call returns without adding
    /// anything rather than trying again.
    /// </summary>
    public void AddCamsplat(CamSplat.CamSplatType type) {
        for (int k = 0; k < MAX_REFRACT_SPRITES; k++) {
            if (!camSplat[k].exists) {
                Vector2 randLoc = Rand.GetRandomVec2(0, global::director.ScrollManager.screenSize.X, 0, global::director.ScrollManager.screenSize.Y);
                if ((randLoc - global::director.ScrollManager.screenSize / 2).LengthSquared() < 50000)
                    return;

                camSplat[k].Init(randLoc, type);
                camSplatRecharge = Rand.GetRandomFloat(0f, 0.1f);
                return;
            }
        }
    }

    /// <summary>
    /// Spawns a gib in the first free slot and returns its index, or -1 when all 32 are live.
    /// Before that it requests camsplats: three dust when sparks is SPARKS_FULL, otherwise three
    /// blood for gib types other than 5 and 6 whose X lies between the world X of the screen's left
    /// and right edges. The camsplats are requested even when no gib slot is free.
    /// </summary>
    public int AddGib(Vector2 loc, Vector2 traj, int face, int headTex, int torsoTex, int legsTex, int weaponTex, int charDef, string flyAnim, string landAnim, float size, Map map, int gibType, int sparks, int owner, int hitOwner = -1) {
        if (sparks == CharMeta.SPARKS_FULL) {
            for (int k = 0; k < 3; k++)
                Game1.spriteMan.AddCamsplat(CamSplat.CamSplatType.Dust);
        }
        else if(gibType != 5 && gibType != 6)
            if (loc.X > global::director.ScrollManager.GetRealLoc(new Vector2(0, 0), 1f).X && loc.X < global::director.ScrollManager.GetRealLoc(global::director.ScrollManager.screenSize, 1f).X) {
                for (int k = 0; k < 3; k++)
                    Game1.spriteMan.AddCamsplat(CamSplat.CamSplatType.Blood);
            }
        for (int k = 0; k < gib.Length; k++) {
            if (!gib[k].exists) {
                // The lock is on the single gib object, not on the gib array that UpdateSprites
                // and DrawGibs lock.
                lock (gib[k]) {
                    gib[k].Init(loc, traj, face, headTex, torsoTex, legsTex, weaponTex, charDef, flyAnim, landAnim, size, map, gibType, sparks, owner, hitOwner);
                }
                return k;
            }
        }

        return -1;
    }

    /// <summary>
    /// The first free record wins; with all 64 in use the request is dropped.
    /// </summary>
    public void AddNetSprite(int idx, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
        for (int k = 0; k < netSprite.Length; k++)
            if (!netSprite[k].exists) {
                netSprite[k].Init(idx, loc, traj, size, flags, owner);
                return;
            }
    }

    /// <summary>
    /// While the net game is in panic, every pending record is discarded and nothing is written;
    /// otherwise each live record writes itself to the packet.
    /// </summary>
    public void WriteNetSprites(PacketWriter writer) {
        if (Game1.netSession.netGame.IsPanic()) {
            for (int k = 0; k < netSprite.Length; k++)
                netSprite[k].exists = false;

            return;
        }

        for (int k = 0; k < netSprite.Length; k++)
            if (netSprite[k].exists)
                netSprite[k].Write(writer);
    }
    /// <summary>
    /// Overload with an owner; the request counts as local, not network-induced.
    /// </summary>
    public void AddSprite(int idx, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
        AddSprite(idx, loc, traj, size, flags, owner, false);
    }

    /// <summary>
    /// Short form with owner 0, and size 1 and flags 0 unless given.
    /// </summary>
    public void AddSprite(int idx, Vector2 loc, Vector2 traj, float size = 1, int flags = 0) {
        AddSprite(idx, loc, traj, size, flags, 0, false);
    }

    /// <summary>
    /// Only queues the request; the sprite appears at the next UpdateSprites. Requests are refused
    /// while the level is ending or arcade-in is showing, and silently dropped when all 256 queue
    /// entries are taken.
    /// </summary>
    public void AddSprite(int idx, Vector2 loc, Vector2 traj, float size, int flags, int owner, bool netInduced) {
        if (Game1.hud.IsEndLevel() || Game1.hud.IsArcadeIn())
            return;
      
      for(int k=0;k<addSprite.Length;k++)
          if (addSprite[k].idx == -1) {
              addSprite[k].idx = idx;
              addSprite[k].loc = loc;
              addSprite[k].traj = traj;
              addSprite[k].size = size;
              addSprite[k].flags = flags;
              addSprite[k].owner = owner;
              addSprite[k].netInduced = netInduced;
              return;
          }

    }

    /// <summary>
    /// Drains the queue in slot order. Each entry is copied out and freed before spawning, so it is
    /// released even when the sprite pool is full and the request is lost.
    /// </summary>
    void ProcessAddSprites() { 
      for (int k = 0; k < addSprite.Length; k++) {
          if (addSprite[k].idx > -1) {
              int idx = addSprite[k].idx;
              Vector2 loc = addSprite[k].loc;
              Vector2 traj = addSprite[k].traj;
              float size = addSprite[k].size;
              int flags = addSprite[k].flags;
              int owner = addSprite[k].owner;
              bool netInduced = addSprite[k].netInduced;


              addSprite[k].idx = -1;
              bool go = true;

              // Only the first type-4 request after canBloodArc was set spawns; later type-4
              // requests in the same update are dropped. The flag is cleared even if no pool slot
              // turns out to be free.
              if (idx == 4) {
                  if (!canBloodArc)
                      go = false;

                  canBloodArc = false;
              }

              if (go) { 
                for (int j = 0; j < sprite.Length; j++) {
                    if (!sprite[j].exists) {
                        // Flags are reset to defaults before the definition's Init, which may
                        // change them. netIgnore is then cleared for any sprite the Init marks as
                        // a hitter.
                        sprite[j].thresh = false;
                        sprite[j].alpha = false;
                        sprite[j].hitter = false;
                        sprite[j].netIgnore = true;
                        sprite[j].subtractive = true;
                        catalog.spriteDef[idx].Init(sprite[j], loc, traj, size, flags, owner);
                        sprite[j].exists = true;
                        sprite[j].type = idx;

                        if (sprite[j].hitter)
                            sprite[j].netIgnore = false;

                        // Sprites still marked netIgnore, and sprites that came from the network,
                        // stay local and are not mirrored.
                        if (sprite[j].netIgnore || netInduced)
                            break;

                        // A host keeps and mirrors sprites whose owner is neither 1 nor 3 and
                        // removes those owned by 1 or 3; a client does the reverse. For example, a
                        // hitter sprite with owner 2 is kept on the host and queued in netSprite,
                        // but a client removes it at once. Outside a host or client session the
                        // sprite stays.
                        if (Game1.netSession.IsHost()) {
                            if (owner != 1 && owner != 3) { 
                                AddNetSprite(idx, loc, traj, size, flags, owner);
                            }
                            else
                                sprite[j].exists = false;
                        }
                        else if (Game1.netSession.IsClient()) {
                            if (owner == 1 || owner == 3) {
                                AddNetSprite(idx, loc, traj, size, flags, owner);
                            }
                            else
                            
                                sprite[j].exists = false;
                        }
                        
                        break;
                    }
                }
              }
          }
      }
    }

    /// <summary>
    /// Spawns immediately into the refract pool, without the queue, the blood-arc gate or any
    /// network handling. With all 32 slots live the request is dropped. Only thresh, alpha and
    /// hitter are reset before Init.
    /// </summary>
    public void AddRefractSprite(int idx, Vector2 loc, Vector2 traj, float size, int flags, int owner) {
        for (int j = 0; j < refractSprite.Length; j++) {
            if (!refractSprite[j].exists) {
                refractSprite[j].thresh = false;
                refractSprite[j].alpha = false;
                refractSprite[j].hitter = false;
                catalog.spriteDef[idx].Init(refractSprite[j], loc, traj, size, flags, owner);
                refractSprite[j].exists = true;
                refractSprite[j].type = idx;
                return;
            }
        }
    }

    /// <summary>
    /// The only effect outside this method is killManager.doBits(mag); traj is a value copy, so
    /// normalising it does not reach the caller.
    /// </summary>
    public void MakeHitSplash(Vector2 loc, Vector2 traj, float mag) {
        traj.Normalize();
        traj *= 8f;
        Game1.killManager.doBits(mag);
    }

    /// <summary>
    /// Returns a vector of length 32 along rotation for face 1 and the opposite vector for any
    /// other face. Rotation 0 gives (32, 0) for face 1 and (-32, 0) for face 0.
    /// </summary>
    public Vector2 GetTrajFromFaceRot(int face, float rotation) {
        if (face == 1)
            return new Vector2((float)Math.Cos((double)rotation) * 32, (float)Math.Sin((double)rotation) * 32);
        else return new Vector2((float)Math.Cos((double)rotation) * -32, (float)Math.Sin((double)rotation) * -32);
    }

    public void MakeSplatter(Vector2 location, float rotation, int reps, int sparks, int owner) {
        MakeSplatter(location, rotation, reps, sparks, false, owner);
    }

    /// <summary>
    /// Makes one squirt and reps junk bursts, each within ±18 units of location with its own random
    /// face. Direction is the 32-unit face vector scaled by 0 to 0.25, so at most 8 units, plus ±1
    /// jitter. hammerStuff adds a type-46 sprite per rep with size 0 and owner 1, whatever owner is
    /// passed in.
    /// </summary>
    public void MakeSplatter(Vector2 location, float rotation, int reps, int sparks, bool hammerStuff, int owner) {
        MakeSquirt(location + Rand.GetRandomVec2(-18, 18, -18, 18), GetTrajFromFaceRot(Rand.GetRandomInt(0, 2), rotation) * Rand.GetRandomFloat(0f, 0.25f) + Rand.GetRandomVec2(-1, 1, -1, 1), sparks, owner);

        for (int k = 0; k < reps; k++) {
            MakeJunk(location + Rand.GetRandomVec2(-18, 18, -18, 18), GetTrajFromFaceRot(Rand.GetRandomInt(0, 2), rotation) * Rand.GetRandomFloat(0f, 0.25f) + Rand.GetRandomVec2(-1, 1, -1, 1), sparks, owner);
            if (hammerStuff)
                AddSprite(46, location + Rand.GetRandomVec2(-12, 12, -12, 12),
                 GetTrajFromFaceRot(Rand.GetRandomInt(0, 2), rotation) * Rand.GetRandomFloat(0f, 30) + Rand.GetRandomVec2(-1, 1, -1, 1), 0f,
                 0, 1);
         }
    }

    /// <summary>
    /// Overload chain: spark is 0 and reps 3 unless given.
    /// </summary>
    public void MakeSquirt(Vector2 location, Vector2 traj, int owner) {
        MakeSquirt(location, traj, 0, owner);
    }

    public void MakeSquirt(Vector2 location, Vector2 traj, int spark, int owner) {
        MakeSquirt(location, traj, spark, 3, owner);
    }

    /// <summary>
    /// SPARKS_NULL produces nothing. Otherwise each rep queues five spark-type sprites for
    /// SPARKS_FULL, or for any other value five blood-type sprites plus a possible type 7. The
    /// small traj is scaled by 10 to 200 before ±100 jitter, so a traj of length 8 gives speeds up
    /// to 1600.
    /// </summary>
    public void MakeSquirt(Vector2 location, Vector2 traj, int spark, int reps, int owner) {
        if (spark == CharMeta.SPARKS_NULL)
            return;

        for (int k = 0; k < reps; k++) {
            if (spark == CharMeta.SPARKS_FULL) {
                AddSprite((int)Index.Spark, location, traj * Rand.GetRandomFloat(50, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.5f, 1), (int)Sprite.Color.Blue, owner);
                AddSprite((int)Index.Spark, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 0.8f), (int)Sprite.Color.Blue, owner);
                AddSprite((int)Index.Spark, location, traj * Rand.GetRandomFloat(10, 100) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 0.4f), (int)Sprite.Color.Blue, owner);
                AddSprite(18, location, traj * Rand.GetRandomFloat(10, 50) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.3f, 0.8f), 1, owner);
                AddSprite((int)Index.Spark, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 1.2f), (int)Sprite.Color.White, owner);
            }
            else {
                AddSprite(9, location, traj * Rand.GetRandomFloat(50, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.5f, 1), (Rand.CoinToss(0.25f)) ? 1 : 0, owner);
                AddSprite(8, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 0.8f), (Rand.CoinToss(0.25f)) ? 1 : 0, owner);
                AddSprite(5, location, traj * Rand.GetRandomFloat(10, 100) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 0.4f), 1, owner);
                AddSprite(6, location, traj * Rand.GetRandomFloat(10, 50) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.3f, 0.8f), 0, owner);
                AddSprite(8, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 1.2f), 0, owner);

                if (Rand.CoinToss(0.7f))
                    AddSprite(7, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.5f, 3f), 1, owner);
            }
        }

        // SPARKS_CYBLOOD adds up to three blue sparks on top of the rep loop, each with a 40%
        // chance. They are placed 16 to 32 units ahead along traj rescaled to length 8.
        if (spark == CharMeta.SPARKS_CYBLOOD) {
            Vector2 test = traj;
            test.Normalize();
            test *= 8;

            for (int k = 0; k < 3; k++) {

                if (Rand.GetRandomFloat(0, 1) < 0.4f)
                    AddSprite((int)Index.Spark, location + test * Rand.GetRandomFloat(2, 4), test * Rand.GetRandomFloat(20, 150) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.3f, 0.8f), (int)Sprite.Color.Blue, owner);
            }
        }
    }

    public void MakeJunk(Vector2 location, Vector2 traj, int spark, int owner) {
        MakeJunk(location, traj, spark, 1.0f, owner);
    }

    /// <summary>
    /// A single burst in the style of one MakeSquirt rep, with lower odds for the extra blood
    /// pieces and two type-31 sprites always added. size scales types 9, 8, 7 and 31 only; types 5
    /// and 6 keep their fixed ranges.
    /// </summary>
    public void MakeJunk(Vector2 location, Vector2 traj, int spark, float size, int owner) {
        if (spark == CharMeta.SPARKS_FULL) {
            AddSprite((int)Index.Spark, location, traj * Rand.GetRandomFloat(50, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.5f, 1), (int)Sprite.Color.Blue, owner);
            AddSprite((int)Index.Spark, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 0.8f), (int)Sprite.Color.Blue, owner);
            AddSprite((int)Index.Spark, location, traj * Rand.GetRandomFloat(10, 100) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 0.4f), (int)Sprite.Color.Blue, owner);
            AddSprite(18, location, traj * Rand.GetRandomFloat(10, 50) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.3f, 0.8f), 1, owner);
            AddSprite((int)Index.Spark, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 1.2f), (int)Sprite.Color.White, owner);
        }
        else {
            AddSprite(9, location, traj * Rand.GetRandomFloat(50, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.5f, 1) * size, 0, owner);

            if (Rand.CoinToss(0.1f))
                AddSprite(8, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 0.8f) * size, (Rand.CoinToss(0.25f)) ? 1 : 0, owner);

            if (Rand.CoinToss(0.1f))
                AddSprite(5, location, traj * Rand.GetRandomFloat(10, 100) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 0.4f), 1, owner);

            if (Rand.CoinToss(0.1f))
                AddSprite(6, location, traj * Rand.GetRandomFloat(10, 50) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.3f, 0.8f), 0, owner);

            if (Rand.CoinToss(0.4f))
                AddSprite(8, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.2f, 1.2f) * size, 0, owner);

            if (Rand.CoinToss(0.15f))
                AddSprite(7, location, traj * Rand.GetRandomFloat(10, 200) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.5f, 3f) * size, 1, owner);


            AddSprite(31, location, traj * Rand.GetRandomFloat(50, 100) + Rand.GetRandomVec2(-50, 50, -50, 50), Rand.GetRandomFloat(0.5f, 1.2f) * size, 1, owner);
            AddSprite(31, location, traj * Rand.GetRandomFloat(50, 100) + Rand.GetRandomVec2(-50, 50, -50, 50), Rand.GetRandomFloat(0.5f, 1.5f) * size, 0, owner);
        }

        // As in MakeSquirt, cyber blood adds one possible blue spark at a 40% chance, here with
        // slower speeds of 20 to 50 along the 8-unit direction.
        if (spark == CharMeta.SPARKS_CYBLOOD) {
            Vector2 test = traj;
            test.Normalize();
            test *= 8;
            if (Rand.GetRandomFloat(0, 1) < 0.4f)
                AddSprite((int)Index.Spark, location + test * Rand.GetRandomFloat(2, 4), test * Rand.GetRandomFloat(20, 50) + Rand.GetRandomVec2(-100, 100, -100, 100), Rand.GetRandomFloat(0.3f, 0.8f), (int)Sprite.Color.Blue, owner);
        }
    }

    /// <summary>
    /// Queues 10 fire sprites strung along traj: the k-th sits at location + 0.15k·traj, moves at
    /// (12 − k)·traj and has size (1 − k/13)·0.45. k = 0 gives size 0.45 and speed 12·traj; k = 9
    /// sits 1.35·traj out, moves at 3·traj and has size about 0.138.
    /// </summary>
    public void MakeMuzzleFlash(Vector2 location, Vector2 traj, int owner) {
        for (int k = 0; k < 10; k++) {
            AddSprite((int)Index.Fire, location + traj * k * 0.15f, traj * (12 - k), (1f - (k / 13f)) * 0.45f, 0, owner);
        }
    }

    /// <summary>
    /// Second AddGib form, taking a landing animation index and no trajectory. It requests no
    /// camsplats, returns no slot index, and drops the gib when the pool is full.
    /// </summary>
    internal void AddGib(Vector2 loc, int face, int headTex, int torsoTex, int legsTex, int weaponTex, int charDef, string flyAnim, int landAnim, float size, Map map, int owner) {
        for (int k = 0; k < gib.Length; k++) {
            if (!gib[k].exists) {
                lock (gib[k]) {
                    gib[k].Init(loc, face, headTex, torsoTex, legsTex, weaponTex,
                        charDef, flyAnim, landAnim, size, map, owner);
                }

                return;
            }
        }
    }

    /// <summary>
    /// Clears sprites, wall blood, gibs and pending requests, then restores gore instances; refract
    /// sprites, camsplats and net sprite records keep their state.
    /// </summary>
    internal void Reset() {
        for (int k = 0; k < sprite.Length; k++)
            sprite[k].exists = false;

        for (int k = 0; k < wallBlood.Length; k++)
            wallBlood[k].exists = false;
        
        for (int k=0;k<gib.Length;k++)
            gib[k].exists = false;

        for (int k = 0; k < addSprite.Length; k++)
            addSprite[k].idx = -1;


        goreInstanceMgr.RestoreInstances();
    }

    /// <summary>
    /// Builds an explosion whose size follows mag. With mag 3: brightness 0.2, a screen burst of
    /// 0.45 only if loc is on screen, and 3 type-16 sprites from spriteRand. Then 6 + 12 = 18
    /// rounds of 3 type-99 sprites with power up to 800 times 1, 1.25 or 1.5, and 24 white sparks.
    /// Last come 5 dust camsplats, 8 type-5 gibs (only above mag 2), 3 type-100 sprites, quake 0.3
    /// and two sounds.
    /// </summary>
    internal void MakeExplosion(Vector2 loc, int owner, float mag, bool splash) {
        if (splash)
            AddSprite(20, loc, new Vector2(), 150, 0, owner);
        
        QuakeManager.SetBright(0.1f + mag / 30);
        Vector2 SL = global::director.ScrollManager.GetScreenLoc(loc, 1f);

        if (SL.X > 0 && SL.Y > 0 && SL.X < global::director.ScrollManager.screenSize.X && SL.Y < global::director.ScrollManager.screenSize.Y) { 
            QuakeManager.SetBurst( mag * 0.15f, SL);
        }


        for (int k = 0; k < 3; k++) {
            AddSprite(16, loc, spriteRand.GetRandomVec2(-500, 500, -400, 400) * (mag / 3f), spriteRand.GetRandomFloat(mag, mag * 2) * 0.7f, 0, owner);
        }

        // The first sprite of each round (j 0) gets (mag + 1)/10 added to its 0.125 to 0.25 size,
        // the other two only (mag + 1)/50, so bigger blasts mostly enlarge one sprite in three.
        for (int k = 0; k < 6 + (int) (mag * 4); k++) {
            for (int j = 0; j < 3; j++) {
                float angle = Rand.GetRandomFloat(0, 3.14f * 2);
                float power = Rand.GetRandomFloat(0, 1200 * ((1 + mag) / 6)) * (1 + j / 4f);
                AddSprite(99, loc, new Vector2((float) Math.Cos(angle) * power, (float) Math.Sin(angle) * power),
                   (j == 0) ? Rand.GetRandomFloat(0.125f, 0.25f) + (mag + 1) / 10 : Rand.GetRandomFloat(0.125f, 0.25f) + (mag + 1) / 50, 0, owner);
            }
        }

        for (int k = 0; k < 24; k++) {
            AddSprite((int)Index.Spark, loc, Rand.GetRandomVec2(-1000, 1000, -900, 900), Rand.GetRandomFloat(2, 5), (int)Sprite.Color.White, owner);
        }

        //Do the ground burst
        AddCamsplat(CamSplat.CamSplatType.Dust);

        if (mag > 2f) {
            for (int k = 0; k < 4; k++)
                AddCamsplat(CamSplat.CamSplatType.Dust);

            for (int k = 0; k < 8; k++) {
                // AddGib skips blood camsplats for gib type 5, so these gibs add no splats beyond
                // the dust above.
                AddGib(loc, Rand.GetRandomVec2(-500, 500, -1600, 100),
                    0, 0, 0,0,0,
                    1, null, null, 0,
                    Game1.gameMap.CurMap(), 5, 0, owner, -1 );
            }
        }

        for (int k = 0; k < 3; k++) {
            AddSprite(100, loc + Rand.GetRandomVec2(-10, 10, -10, 10) * mag, Rand.GetRandomVec2(-10, 10, -200, 0), Rand.GetRandomFloat(mag * 0.5f, mag), 0, owner);
        }

        QuakeManager.SetQuake(mag * 0.1f);

        audio.Sound.PlaySnd(audio.Sound.Category.FX, "bomb");
        audio.Sound.PlaySnd(audio.Sound.Category.FX, "bass");

    }

    
    /// <summary>
    /// Draws every live refract sprite with Game1.spritesTex; the parameter named sprite is the
    /// batch and hides the sprite field here.
    /// </summary>
    internal void DrawRefract( SpriteBatch sprite) {
        for (int k = 0; k < refractSprite.Length; k++)
            if (refractSprite[k].exists)
                catalog.spriteDef[refractSprite[k].type].Draw( refractSprite[k], sprite, Game1.spritesTex);
    }

    /// <summary>
    /// For a live gib, clears its hit owner, reverses its X velocity at 10% of its speed and sets Y
    /// velocity to a random value from -300 to 0. A free slot is left alone.
    /// </summary>
    internal void StopGib(int p) {
        if (gib[p].exists) {
            gib[p].hitOwner = -1;
            gib[p].traj.X *= -0.1f;
            gib[p].traj.Y = Rand.GetRandomFloat(-300, 0);
        }
    }

    /// <summary>
    /// Queues two type-102 sprites along straj with owner 0: one slower and larger, one three times
    /// faster at less than a third of the size. Then plays the plasma sound.
    /// </summary>
    internal void MakeLaserGlow(Vector2 location, Vector2 straj) {
        Game1.spriteMan.AddSprite(102, location, straj * 50f, 0.5f, 0, 0);
        Game1.spriteMan.AddSprite(102, location, straj * 150f, 0.15f, 0, 0);

        audio.Sound.PlaySnd(audio.Sound.Category.FX, "plasma");
    }

    /// <summary>
    /// The subtractive sprite pass plus the subtractive trail of every live gib.
    /// </summary>
    internal void DrawSub(SpriteBatch sprite, Texture2D spritesTex) {
        DrawSubtract(sprite, spritesTex);

        //unlike paint, this should not be optioned
        for (int k = 0; k < gib.Length; k++) {
            if (gib[k].exists)
                gib[k].DrawSubTrail(sprite, spritesTex);
        }
    }
}
}
