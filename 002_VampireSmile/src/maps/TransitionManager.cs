/*
 * Moves a character from the current map to a neighbouring map or to a warp target, running a
 * fade-out timer, then the map swap, then a fade-in timer. Update runs every frame. While outFrame
 * counts down, it only advances the timer. When outFrame reaches zero, it loads dest, places the
 * owning character, clears the non-player slots and, in co-op, brings the partner along. Once both
 * timers are done, CheckTrans looks for a character leaving through a map edge. A host sends each
 * transition it starts over the network, clients apply it through DoNetTrans, and DoTrans starts a
 * warp directly.
 */
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo.maps.environ;
using director;
using IxdaRo.audio;
using IxdaRo.world;
using IxdaRo.chars;

namespace IxdaRo.maps
{
 public class TransitionManager
 {
  /// <summary>
  /// Fade-out progress. Setting it to 1 starts a transition, and the map swap happens on the frame
  /// Update counts it down to zero or below.
  /// </summary>
  public float outFrame;
  /// <summary>
  /// Fade-in progress, set to 1 right after the swap. While it is above zero, no new transition is
  /// checked.
  /// </summary>
  public float inFrame;
  public float levelInFrame;
  /// <summary>
  /// Counted down five times faster than levelInFrame.
  /// </summary>
  public float pauseResumeFrame;
  /// <summary>
  /// Map to load when outFrame runs out. An empty string means no transition is pending, and
  /// CheckTrans uses that to decide whether one started.
  /// </summary>
  public string dest;
  /// <summary>
  /// Source block, computed in CheckTrans as pixel position / 64 per tile / 10 tiles. For example,
  /// X = 1300 gives tile 20, which gives block 2.
  /// </summary>
  public int srcX;
  public int srcY;
  /// <summary>
  /// Step toward the neighbour (-1, 0 or +1), reset to zero at each CheckTrans. Passed with srcX
  /// and srcY to GetTransitionOffset.
  /// </summary>
  public int dirX;
  public int dirY;
  /// <summary>
  /// Together with enterFace and enterState, a snapshot of the owner's location, facing and state
  /// taken just after arriving on the new map.
  /// </summary>
  public Microsoft.Xna.Framework.Vector2 enterVec;
  public int enterFace;
  public CharUpdate.State enterState;
  /// <summary>
  /// Index into Game1.character of the character that started the transition. In co-op, the partner
  /// is 1 - transitionOwner.
  /// </summary>
  public int transitionOwner;
  public string enterMap;
  public string enterWorld;
  public Microsoft.Xna.Framework.Vector2 warpVec;
  public TransitionManager.TransitionDirection direction;

  public bool mapsSynced;

  /// <summary>
  /// DoNetTrans casts a received int back to this enum, so the member order fixes the numbers sent
  /// over the network.
  /// </summary>
  public enum TransitionDirection {
   Left,
   Right,
   Up,
   Down,
   Warp
  }

  public TransitionManager()
  {
   dest = "";
  }

  /// <summary>
  /// Starts a warp to map dest, landing at loc. It keeps whatever transitionOwner is already set.
  /// </summary>
  public void DoTrans(string dest, Vector2 loc)
  {
   warpVec = loc;
   this.dest = dest;
   direction = TransitionDirection.Warp;
   outFrame = 1;
  }

  /// <summary>
  /// If ID is grabbing someone, moves ID onto the character whose grabbedByChar is ID, so the pair
  /// leave from one spot. If several match, the last one in the array wins.
  /// </summary>
  void ReadyCharForTransition(int ID)
  {
   if (Game1.character[ID].charUpdate.charGrab.grabbing) {
    for (int a = 0; a < Game1.character.Length; a++) {
     if (Game1.character[a].exists) {
      if (Game1.character[a].charUpdate.charGrab.grabbedByChar == ID) {
       Game1.character[ID].charUpdate.loc = Game1.character[a].charUpdate.loc;
      }
     }
    }
   }
  }

  public void Update(GameMap gameMap, NeighborManager nMgr)
  {
   var m = gameMap.CurMap();

   if (levelInFrame > 0) {
    levelInFrame -= FMan.frameTime;
   }

   if (pauseResumeFrame > 0) {
    pauseResumeFrame -= FMan.frameTime * 5;
   }

   // Read before the map swap, so it reflects the theme of the map being left.
   var tankWarp = false;
   if (gameMap.theme.theme == Themes.ThemeType.TankBrite && direction == TransitionDirection.Warp) {
    tankWarp = true;
   }

   // Descent maps and tank or lift warps fade out at 0.5 × frameTime instead of 4 × frameTime,
   // taking eight times as many frames.
   if (outFrame > 0) {
    if (gameMap.theme.theme == Themes.ThemeType.Descent) {
     outFrame -= FMan.frameTime * 0.5f;
    } else if ((gameMap.theme.theme == Themes.ThemeType.TankBrite || gameMap.theme.theme == Themes.ThemeType.Tank || gameMap.theme.theme == Themes.ThemeType.Lift) && direction == TransitionDirection.Warp) {
     outFrame -= FMan.frameTime * 0.5f;
    } else {
     outFrame -= FMan.frameTime * 4;
    }
    if (outFrame <= 0) {
     Vector2 exitOffset = new Vector2();
     // Collision is sampled on the old map, before SetMap, so the slope adjustment below uses the
     // tile the owner left from.
     Map.Collision col = m.GetCol(Game1.character[transitionOwner].charUpdate.loc + new Vector2(0, +0));
     if (direction != TransitionDirection.Warp) {

      // Only edge transitions get an offset between neighbouring maps. For warps, exitOffset stays
      // zero.
      exitOffset = Game1.neighborMgr.GetTransitionOffset(srcX, srcY, dirX, dirY, WorldManager.GetWorld());
     }
     gameMap.SetMap(dest);
     dest = "";

     // Called before the offset is added, so a grabbing owner starts from the grabbed character's
     // position.
     ReadyCharForTransition(transitionOwner);

     Game1.character[transitionOwner].charUpdate.loc += exitOffset;
     Game1.character[transitionOwner].charPhysics.Update(Game1.character[transitionOwner], Game1.character[transitionOwner].charUpdate.netLoc, Game1.character[transitionOwner].charUpdate.face, Game1.character[transitionOwner].charAnim.GetCurFrame(), -1);
     Game1.character[transitionOwner].charPhysics.ResetRope();

     if (direction != TransitionDirection.Warp) {
      // Scrolls by the same offset so the camera keeps its place relative to the character.
      ScrollManager.scroll += exitOffset;
     }
     // Pushes the owner one 64-pixel tile past the edge. Leaving from a Rise or Fall tile also
     // shifts Y by 32, with opposite signs for left and right.
     switch (direction) {
      case TransitionDirection.Left:
       Game1.character[transitionOwner].charUpdate.loc.X -= 64;
       if (col == Map.Collision.Rise) {
        Game1.character[transitionOwner].charUpdate.loc.Y += 32;
       }
       if (col == Map.Collision.Fall) {
        Game1.character[transitionOwner].charUpdate.loc.Y -= 32;
       }
       break;
      case TransitionDirection.Right:
       Game1.character[transitionOwner].charUpdate.loc.X += 64;
       if (col == Map.Collision.Rise) {
        Game1.character[transitionOwner].charUpdate.loc.Y -= 32;
       }
       if (col == Map.Collision.Fall) {
        Game1.character[transitionOwner].charUpdate.loc.Y += 32;
       }
       break;
      case TransitionDirection.Up:
       Game1.character[transitionOwner].charUpdate.loc.Y -= 64;
       // Unless wall-running, arms an air juggle aimed 100 pixels above the arrival point.
       if (Game1.character[transitionOwner].charAnim.animName != Game1.character[transitionOwner].GetMeta().wall_run_anim) {
        Game1.character[transitionOwner].charUpdate.airJuggleFrame = 1;
        Game1.character[transitionOwner].charUpdate.airJuggleVec = Game1.character[transitionOwner].charUpdate.loc + new Vector2(0, -100);
       }
       break;
      case TransitionDirection.Down:
       Game1.character[transitionOwner].charUpdate.loc.Y += 64;
       break;
      case TransitionDirection.Warp:
       Game1.character[transitionOwner].charUpdate.loc = warpVec;
       Game1.character[transitionOwner].FloorMe(warpVec);
       // The camera is placed 40 pixels above the character.
       ScrollManager.scroll = Game1.character[transitionOwner].charUpdate.loc - new Vector2(0, 40);
       break;
     }
     inFrame = 1;

     Game1.character[transitionOwner].charUpdate.FixNetLoc();

     // Every slot from index 4 upward is cleared on each map change. The first four slots are
     // kept.
     for (int a = 4; a < Game1.character.Length; a++) {
      Game1.character[a].exists = false;
     }

     enterVec = Game1.character[transitionOwner].charUpdate.loc;
     enterFace = Game1.character[transitionOwner].charUpdate.face;
     enterState = Game1.character[transitionOwner].charUpdate.state;
     Game1.spawnMgr.SpawnFamiliar(transitionOwner);
     
     Game1.levelMgr.SetMapEnterVals(transitionOwner, Game1.character[transitionOwner].charUpdate.hp, Game1.character[transitionOwner].charUpdate.mp);
     
     // In co-op, p2 is the other of slots 0 and 1. It is placed on the owner, made airborne with
     // the owner's trajectory, and given the same physics, rope and floor handling.
     if (Game1.levelMgr.currentTrack == levels.LevelManager.COOP_CAMPAIGN) {
      int p2 = 1 - transitionOwner;

      Game1.levelMgr.SetMapEnterVals(p2, Game1.character[p2].charUpdate.hp, Game1.character[p2].charUpdate.mp);
      Game1.character[p2].charUpdate.loc = Game1.character[transitionOwner].charUpdate.loc;
      Game1.character[p2].charAnim.SetAnim(Game1.character[p2].GetMeta().fly_anim, Game1.character[p2].charUpdate);
      Game1.character[p2].charUpdate.state = CharUpdate.State.Airborne;
      Game1.character[p2].charUpdate.traj = Game1.character[transitionOwner].charUpdate.traj;
      if (direction == TransitionDirection.Up) {
       if (Game1.character[p2].charAnim.animName != Game1.character[p2].GetMeta().wall_run_anim) {
        Game1.character[p2].charUpdate.airJuggleFrame = 1;
        Game1.character[p2].charUpdate.airJuggleVec = Game1.character[p2].charUpdate.loc + new Vector2(0, -100);
       }
      }
      Game1.character[p2].charPhysics.Update(Game1.character[p2], Game1.character[p2].charUpdate.netLoc, Game1.character[p2].charUpdate.face, Game1.character[p2].charAnim.GetCurFrame(), -1);
      Game1.character[p2].charPhysics.ResetRope();
      if (direction == TransitionDirection.Warp) {
       Game1.character[p2].FloorMe(warpVec);
      }
      Game1.character[p2].charUpdate.FixNetLoc();
      Game1.spawnMgr.SpawnFamiliar(p2);
     }

     Game1.hud.PickupDeathReset();

     Game1.spriteMan.Reset();
     // Set only when the warp started on a TankBrite map.
     if (tankWarp) {
      gameMap.tankStopFrame = 1;
     }
    }
   } else {
    if (inFrame > 0) {
     var oldFrame = inFrame;
     // Warps and Descent maps fade in at 0.5 × frameTime. Networked games (host or client) use 1 ×
     // frameTime. Offline edge transitions use 4 × frameTime.
     if (gameMap.theme.theme == Themes.ThemeType.Descent || direction == TransitionDirection.Warp) {
      inFrame = inFrame - FMan.frameTime * 0.5f;
     } else if (Game1.netSession.IsHost() || Game1.netSession.IsClient()) {
      inFrame = inFrame - FMan.frameTime;
     } else {
      inFrame = inFrame - FMan.frameTime * 4;
     }
     if ((gameMap.theme.theme == Themes.ThemeType.Tank || gameMap.theme.theme == Themes.ThemeType.TankBrite) && direction == TransitionDirection.Warp) {
      // Plays the treads sound once, on the frame inFrame crosses 0.6.
      if (oldFrame > 0.6f && inFrame <= 0.6f) {
       Sound.PlaySnd(Sound.Category.FX, "treads");
      }
     }
    } else {
     // Only these campaign tracks detect transitions. In co-op, player 1 is checked only if player
     // 0 did not just start one, so outFrame is still zero.
     switch (Game1.levelMgr.currentTrack) {
      case levels.LevelManager.WELNOVO_CAMPAIGN:
      case levels.LevelManager.DISH_CAMPAIGN:
       CheckTrans(0, nMgr, m);
       break;
      case levels.LevelManager.COOP_CAMPAIGN:
       {
        CheckTrans(0, nMgr, m);
        if (outFrame <= 0) {
         CheckTrans(1, nMgr, m);
        }
        break;
       }
     }
    }
   }
  }

  /// <summary>
  /// Starts a transition for character ID when it leaves through a map edge that has a neighbour.
  /// Clients return early and wait for DoNetTrans, as does a host before mapsSynced or during
  /// panic. Cutscenes and active warps also skip the check.
  /// </summary>
  void CheckTrans(int ID, NeighborManager nMgr, Map map)
  {
   if (Game1.netSession.IsClient()) {
    return;
   }
   if (Game1.netSession.IsHost() && Game1.netSession.netGame.IsPanic()) {
    return;
   }
   if (Game1.sceneMgr.playing) {
    return;
   }
   if (Game1.character[ID].charUpdate.warpFrame > 0) {
    return;
   }

   Vector2 loc = Game1.character[ID].charUpdate.loc;
   Vector2 traj = Game1.character[ID].charUpdate.traj;

   if (Game1.netSession.IsHost()) {
    if (!mapsSynced) {
     return;
    }
   }

   // A grabbing character is tested by the grabbed character's position and trajectory.
   if (Game1.character[ID].charUpdate.charGrab.grabbing) {
    for (int a = 0; a < Game1.character.Length; a++) {
     if (Game1.character[a].exists) {
      if (Game1.character[a].charUpdate.charGrab.grabbedByChar == ID) {
       loc = Game1.character[a].charUpdate.loc;
       traj = Game1.character[a].charUpdate.traj;
      }
     }
    }
   }
   dirX = 0;
   dirY = 0;
   // Sideways exits need the character to be moving outward, holding that direction's key and
   // playing the run animation. The left exit also needs the position to be within the first 64
   // pixels.
   if (loc.X < 64 && traj.X < 0 && Game1.character[ID].charKeys.keyLeft && nMgr.CheckIsNeighbor(loc, -1, 0) && Game1.character[ID].charAnim.animName == Game1.character[ID].GetMeta().run_anim) {
    if (CoopTransOk(ID)) {
     dest = nMgr.GetTransition(loc, -1, 0);
     direction = TransitionDirection.Left;
     dirX = -1;
    }
   }
   // The right edge is the last 64 pixels of the map width. With xSize 20, the width is 1280 and
   // the check triggers past 1216.
   if (loc.X > map.xSize * 64 - 64 && traj.X > 0 && Game1.character[ID].charKeys.keyRight && nMgr.CheckIsNeighbor(loc, +1, 0) && Game1.character[ID].charAnim.animName == Game1.character[ID].GetMeta().run_anim) {
    if (CoopTransOk(ID)) {
     dest = nMgr.GetTransition(loc, +1, 0);
     direction = TransitionDirection.Right;
     dirX = +1;
    }
   }
   // Vertical exits need no key or animation. They are checked after the sideways ones, so they
   // overwrite dest and direction, but dirX keeps its value.
   if (loc.Y < 64 && traj.Y < 0 && nMgr.CheckIsNeighbor(loc, 0, -1)) {
    dest = nMgr.GetTransition(loc, 0, -1);
    direction = TransitionDirection.Up;
    dirY = -1;
   }
   // The bottom threshold is 16 pixels above the map's end. loc.Y is clamped there so srcY is
   // computed from inside the map.
   if (loc.Y > map.ySize * 64 - 16 && traj.Y > 0 && nMgr.CheckIsNeighbor(loc, 0, +1)) {
    dest = nMgr.GetTransition(loc, 0, +1);
    direction = TransitionDirection.Down;
    dirY = +1;
    loc.Y = map.ySize * 64 - 16;
   }

   if (dest != "") {
    transitionOwner = ID;
    outFrame = 1;

    // Integer truncation at each step. Y = 700 gives tile 10, which gives block 1.
    srcX = (int)(loc.X / 64) / 10;
    srcY = (int)(loc.Y / 64) / 10;
    if (Game1.netSession.IsHost()) {
     Game1.netSession.netGame.SendTransition(Game1.netSession.session, Game1.character[ID].charUpdate.loc, dest, direction, dirX, dirY, transitionOwner, srcX, srcY);
    }
   }
  }

  /// <summary>
  /// Outside co-op, this always allows the transition. In co-op, both players must be closer than
  /// √5000 ≈ 70.7 pixels and hold the same left or right key.
  /// </summary>
  bool CoopTransOk(int ID)
  {
   if (Game1.levelMgr.currentTrack == levels.LevelManager.COOP_CAMPAIGN) {
    var p2 = 1 - ID;
    if ((Game1.character[ID].charUpdate.loc - Game1.character[p2].charUpdate.loc).LengthSquared() < 5000) {
     if (Game1.character[ID].charKeys.keyLeft && Game1.character[p2].charKeys.keyLeft) {
      return true;
     }
     if (Game1.character[ID].charKeys.keyRight && Game1.character[p2].charKeys.keyRight) {
      return true;
     }
    }
    return false;
   }

   return true;
  }

  /// <summary>
  /// Applies a transition received from the host. It rejects an out-of-range owner (or partner, in
  /// co-op) and a null dest, moves the owner to the sender's location, and starts the fade-out.
  /// </summary>
  internal void DoNetTrans(string dest, Microsoft.Xna.Framework.Vector2 loc, int direction, int dirX, int dirY, int transitionOwner, int srcX, int srcY)
  {
   if (transitionOwner < 0 || transitionOwner >= Game1.character.Length) {
    return;
   }
   if (Game1.levelMgr.currentTrack == levels.LevelManager.COOP_CAMPAIGN && (1 - transitionOwner < 0 || 1 - transitionOwner >= Game1.character.Length)) {
    return;
   }
   if (dest == null) {
    return;
   }
   this.transitionOwner = transitionOwner;
   this.direction = (TransitionDirection)direction;
   Game1.character[transitionOwner].charUpdate.loc = loc;
   this.dirX = dirX;
   this.dirY = dirY;
   this.srcX = srcX;
   this.srcY = srcY;
   this.dest = dest;
   outFrame = 1;
  }
 }
}
