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
      // IDs outside 0..1 are ignored rather than throwing.
      if (ID < 0 || ID >= inv.Length) return;
      // Opening an already open screen does nothing, so the LoadOut tab is not rebuilt and the
      // sound does not replay.
      if (inv[ID].active) return;

      SetLoadOutTab(ID);
      inv[ID].active = true;
      Sound.PlaySnd(Sound.Category.FX, "pickup");
    }

    /// <summary>
    /// The weapons player ID may put in a loadout slot (Inv's LoadOut tab, which a save leaves empty):
    /// those in his loadouts, then those of his kind that he has reached, at the phases the shop
    /// offers their upgrades (ShopMgr.InitShop).
    /// </summary>
    void SetLoadOutTab(int ID) {
      InvTab weapons = inv[ID].tab[(int)Inv.InvTabSection.LoadOut];
      GamePlayer gamePlayer = Game1.gamePlayerMgr.gamePlayer[ID];
      // Cleared first so that reopening the screen rebuilds the list instead of adding to it.
      weapons.Reset();
      for (int set = 0; set < gamePlayer.loadOut.Length; set++) {
        for (int slot = 0; slot < gamePlayer.loadOut[set].weapon.Length; slot++) {
          // Weapons already in the loadouts come first and keep their set and slot order.
          AddWeapon(weapons, gamePlayer.loadOut[set].weapon[slot], true);
        }
      }
      if (Game1.character[ID].GetMeta().isDish) {
        int phase = Game1.gamePlayerMgr.GamePlayer(ID).highestDishPhase;
        AddWeapon(weapons, InvCatalog.InvItemName.ShiftBlade, true);
        AddWeapon(weapons, InvCatalog.InvItemName.MeatCleavers, phase >= 1);
        AddWeapon(weapons, InvCatalog.InvItemName.ViolenceHammer, phase >= 2);
        AddWeapon(weapons, InvCatalog.InvItemName.TheGuillotine, phase >= 5);
        AddWeapon(weapons, InvCatalog.InvItemName.Dekkentozter, phase >= 7);
      } else {
        int phase = Game1.gamePlayerMgr.GamePlayer(ID).highestWelnovoPhase;
        AddWeapon(weapons, InvCatalog.InvItemName.Conviction, true);
        AddWeapon(weapons, InvCatalog.InvItemName.CloudSword, phase >= 7);
        AddWeapon(weapons, InvCatalog.InvItemName.Kamakazi, phase >= 10);
        AddWeapon(weapons, InvCatalog.InvItemName.Painkiller, phase >= 12);
      }
    }

    static void AddWeapon(InvTab weapons, InvCatalog.InvItemName weapon, bool reached) {
      // Skips empty slots and duplicates, so a weapon that is both in a loadout and reached is
      // listed once.
      if (reached && weapon != InvCatalog.InvItemName.None && !weapons.HasItem(weapon)) {
        weapons.AddItem(weapon, 1);
      }
    }

    /// <summary>
    /// Is any inventory screen open or still fading?
    /// </summary>
    public bool IsActive() {
      for (int i = 0; i < inv.Length; i++) {
        // A closed screen still counts while its alpha fades to zero.
        if (inv[i].active || inv[i].alpha > 0f) return true;
      }
      return false;
    }

    public void AddItem(int ID, InvCatalog.InvItemName name, int count) {
      // The tab section comes from the item's catalog entry, so callers pass only the name.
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
        // Fully faded screens are not drawn.
        if (inv[i].alpha > 0f) {
          inv[i].Draw(sprite, threedee);
        }
      }
    }
  }
}
