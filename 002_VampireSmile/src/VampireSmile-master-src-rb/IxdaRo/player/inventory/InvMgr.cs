using Microsoft.Xna.Framework.Graphics;

using IxdaRo.audio;

namespace IxdaRo.player.inventory {
  /// <summary>
  /// The in-level inventories of the two local players (Game1.hud.invMgr).
  /// </summary>
  public class InvMgr {
    public Inv[] inv;

    public InvMgr() {
      inv = new Inv[2];
      for (int i = 0; i < inv.Length; i++) {
        inv[i] = new Inv(i);
      }
    }

    /// <summary>
    /// Opens player ID's inventory screen.
    /// </summary>
    public void Init(int ID) {
      if (ID < 0 || ID >= inv.Length) return;
      if (inv[ID].active) return;

      inv[ID].active = true;
      Sound.PlaySnd(Sound.Category.FX, "pickup");
    }

    /// <summary>
    /// Is any inventory screen open or still fading?
    /// </summary>
    public bool IsActive() {
      for (int i = 0; i < inv.Length; i++) {
        if (inv[i].active || inv[i].alpha > 0f) return true;
      }
      return false;
    }

    public void AddItem(int ID, InvCatalog.InvItemName name, int count) {
      inv[ID].AddItem(name, Game1.invCatalog.catalog[(int)name].section, count);
    }

    public bool UseItem(int ID, InvCatalog.InvItemName name) {
      return inv[ID].UseItem(name, Game1.invCatalog.catalog[(int)name].section);
    }

    public void Update() {
      for (int i = 0; i < inv.Length; i++) {
        inv[i].Update();
      }
    }

    public void Draw(SpriteBatch sprite, int threedee) {
      for (int i = 0; i < inv.Length; i++) {
        if (inv[i].alpha > 0f) {
          inv[i].Draw(sprite, threedee);
        }
      }
    }
  }
}
