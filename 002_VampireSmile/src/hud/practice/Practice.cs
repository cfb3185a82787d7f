using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.hud.practice
   {
   /// <summary>
   /// Practice is the string of key inputs displayed on the battle hud.
   /// </summary>
   public class Practice
      {
      /// <summary>
      /// Each input to be displayed.
      /// </summary>
      public PracticeNode[] node;

      /// <summary>
      /// Total amount of inputs in use.
      /// </summary>
      public int nodeCount;

      /// <summary>
      /// Seconds-style countdown of the current string, refilled to 1 on each key. Once it reaches
      /// 0, the next SetKey starts a new string.
      /// </summary>
      private float frame;

      /// <summary>
      /// Create a new practice hud.
      /// </summary>
      /// <returns>The new practice hud.</returns>
      public Practice()
         {
         node = new PracticeNode[32];

         for (int i = 0; i < node.Length; i++)
            {
            node[i] = new PracticeNode();
            }
         }

      /// <summary>
      /// Player changed moves with new key input.
      /// The new input icon is inserted before the last one in the string.
      /// </summary>
      /// <param name="key">The new key input.</param>
      /// <param name="ID">Character ID.</param>
      public void Mod(int key, int ID)
         {
         // Only character 0 feeds this hud, and only on the two practice tracks.
         if (ID > 0) return;
         if (Game1.levelMgr.currentTrack != levels.LevelManager.WELNOVO_PRACTICE && Game1.levelMgr.currentTrack != levels.LevelManager.DISH_PRACTICE) return;

         // Needs at least one icon to shift and a free slot after it. With 0 or 32 icons the call
         // does nothing.
         if (nodeCount > 0 && nodeCount < node.Length)
            {
            // The last icon moves one slot right and the new key takes its old slot, e.g. [1, 2]
            // with key 7 becomes [1, 7, 2].
            node[nodeCount].Set(node[nodeCount - 1].idx);
            node[nodeCount - 1].idx = key;

            nodeCount++;

            frame = 1;
            }
         }

      /// <summary>
      /// Player has typed a key.
      /// </summary>
      /// <param name="key">The key.</param>
      /// <param name="ID">Character ID.</param>
      public void SetKey(int key, int ID)
         {
         if (ID > 0) return;
         if (Game1.levelMgr.currentTrack != levels.LevelManager.WELNOVO_PRACTICE && Game1.levelMgr.currentTrack != levels.LevelManager.DISH_PRACTICE) return;

         // A full string of 32 wraps to empty instead of writing past the array.
         if (nodeCount >= node.Length) nodeCount = 0;
         if (frame <= 0)
            {
            nodeCount = 0;
            }

         // A 9 typed straight after a 9 is not added again.
         if (nodeCount > 0 && node[nodeCount - 1].idx == 9 && key == 9) return;

         node[nodeCount].Set(key);
         nodeCount++;

         frame = 1;
         }

      /// <summary>
      /// Update the practice hud.
      /// </summary>
      public void Update()
         {
         if (frame > 0)
            {
            frame -= FMan.frameTime;
            // Returning to the idle animation ends the string at once, so the next key starts
            // fresh.
            if (Game1.character[0].charAnim.animName == Game1.character[0].GetMeta().idle_anim)
               {
               frame = 0;
               }
            }
         }

      /// <summary>
      /// Draw the practice hud.
      /// </summary>
      /// <param name="sprite">The sprite system to draw with.</param>
      /// <param name="threedee">Anaglyph 3D value.</param>
      public void Draw(SpriteBatch sprite, int threedee)
         {
         Vector2 loc = new Vector2(120, 100);
         // 0 and 1 shift the two anaglyph passes 1 pixel right and left. Any other value draws
         // unshifted.
         switch (threedee)
            {
            case 0:
               loc.X += 1;
               break;
            case 1:
               loc.X -= 1;
               break;
            }

         for (int i = 0; i < nodeCount; i++)
            {
            // Each node's Draw returns its width, so icons are laid side by side from left to
            // right.
            loc.X += node[i].Draw(sprite, loc);
            }
         }
      }
   }
