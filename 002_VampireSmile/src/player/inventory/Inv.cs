/*
 * Keeps one player's inventory as four item tabs (food, loadout, beads, keys), runs the in-game
 * inventory overlay, and syncs that state to saves and network peers. Update reads the player's
 * character keys only once the overlay is fully faded in. It moves a list cursor, starts animated
 * tab switches, and either consumes food or enters a slot mode that assigns the selected item to a
 * loadout weapon slot or a bead slot. Draw renders the same state and relies on the fade, cursor
 * and transition values that Update advances each frame. Write/Read persist only food and beads;
 * NetWrite/NetRead send just the open tab plus its slot contents, in a fixed byte order both sides
 * must share.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

using director;
using IxdaRo.audio;
using IxdaRo.chars;
using IxdaRo.hud;
using IxdaRo.netplay;


namespace IxdaRo.player.inventory {
  /// <summary>
  /// Besides owning the tabs, it reads and writes state held elsewhere: Game1.character[ID],
  /// Game1.beadMgr.beads[ID] and Game1.gamePlayerMgr.gamePlayer[ID]. ID must therefore be a valid
  /// player index for all of them.
  /// </summary>
  public class Inv {
    /// <summary>
    /// Keyed by the int value of InvTabSection. The constructor adds four keys (0 to 3), and every
    /// lookup in this class assumes they exist.
    /// </summary>
    public Dictionary<int, InvTab> tab;

    /// <summary>
    /// Progression and Upgrade have no tab in the dictionary. The tab cycling in Update only walks
    /// values 0 to 3, so it never lands on them.
    /// </summary>
    public enum InvTabSection{
	Food=0,
	LoadOut=1,
        Beads=2,
        Keys=3,
        Progression=4,
	Upgrade=5
    };
    
    /// <summary>
    /// Selects which tab Update navigates and Draw shows. During a transition it changes only at
    /// the midpoint, not when the key is pressed.
    /// </summary>
    public InvTabSection currentTab;

    /// <summary>
    /// Overwritten at the start of every Draw, so setting it from outside has no lasting effect.
    /// </summary>
    public Vector2 loc;
    /// <summary>
    /// Animation clock in seconds. It wraps at 12.56 and drives the spinning slot graphics and the
    /// border beads.
    /// </summary>
    public float frame;

    /// <summary>
    /// Requested open state; alpha is the visible fade that follows it. Setting active=false starts
    /// a fade-out rather than hiding the overlay at once.
    /// </summary>
    public bool active;
    public float alpha;
    public int ID;
    /// <summary>
    /// Previous-frame key states, used so each direction acts once per press and not every frame it
    /// is held. They are updated only while the overlay is open and opaque.
    /// </summary>
    bool pKeyUp;
    bool pKeyDown;
    bool pKeyLeft;
    bool pKeyRight;

    /// <summary>
    /// Runs from 1 down to 0 during a tab switch. Crossing 0.5 swaps currentTab, and Draw uses the
    /// value to slide and fade the content.
    /// </summary>
    float tabTransFrame;
    /// <summary>
    /// +1 for a right press, -1 for a left press. It sets both the next tab and the slide
    /// direction.
    /// </summary>
    int tabTransDir;

    /// <summary>
    /// Number of visible list rows; Update's scroll logic and Draw's row loop must agree on it.
    /// </summary>
    int lines=5;

    /// <summary>
    /// When true, left/right pick one of four slots (hCursor) instead of switching tabs, and Jump
    /// assigns the highlighted list item to that slot.
    /// </summary>
    bool slotMode=false;

    /// <summary>
    /// Kept as a field so Draw passes the same "/" instance every frame for the count/max display.
    /// </summary>
    StringBuilder slashString = new StringBuilder("/");
    public Inv(int ID) {
	tab = new Dictionary<int, InvTab>();
        // Each tab receives the text Draw shows when it has no items.
        tab.Add((int)InvTabSection.Food,new InvTab(WelnovoText.inv_nofood));
        tab.Add((int)InvTabSection.Keys,new InvTab(WelnovoText.inv_nokeys));
        tab.Add((int)InvTabSection.Beads,new InvTab(WelnovoText.inv_nobeads));
        tab.Add((int)InvTabSection.LoadOut,new InvTab(WelnovoText.inv_noweapons));
	this.ID=ID;
    }

    /// <summary>
    /// Only food and beads are persisted, in this order. Read must consume them in the same order.
    /// </summary>
    public void Write(BinaryWriter writer) {
        tab[(int)InvTabSection.Food].Write(writer);
        tab[(int)InvTabSection.Beads].Write(writer);
    }

    /// <summary>
    /// Keys and loadout items are not stored, so after loading they are cleared rather than left
    /// from the previous session.
    /// </summary>
    public void Read(BinaryReader reader) {
        tab[(int)InvTabSection.Food].Read(reader);
        tab[(int)InvTabSection.Beads].Read(reader);
        tab[(int)InvTabSection.Keys].Reset();
        tab[(int)InvTabSection.LoadOut].Reset();
    }

    public void Reset() {
        tab[(int)InvTabSection.Food].Reset();
        tab[(int)InvTabSection.Keys].Reset();
        tab[(int)InvTabSection.Beads].Reset();
        tab[(int)InvTabSection.LoadOut].Reset();
    }

    /// <summary>
    /// Looks in food first and returns that stack's count for the first match. A bead counts as 1
    /// if owned. Anything else, including keys and loadout items, returns 0.
    /// </summary>
    public int GetItemCount(InvCatalog.InvItemName name) {
        for (int i=0;i< tab[(int)InvTabSection.Food].totalItems; i++) {
            if (tab[(int)InvTabSection.Food].items[i].name==name) {

                return tab[(int)InvTabSection.Food].items[i].count;
            }
        }

        for (int i = 0; i < tab[(int)InvTabSection.Beads].totalItems; i++) {
            if (tab[(int)InvTabSection.Beads].items[i].name == name) {

                return 1;
            }
        }
        
        return 0;
    }

    /// <summary>
    /// Beads are unique: a second copy of the same bead is ignored.
    /// </summary>
    public void AddBead(InvCatalog.InvItemName name) {
        if (tab[(int)InvTabSection.Beads].HasItem(name)) return;
        tab[(int)InvTabSection.Beads].AddItem(name, 1);
    }

    /// <summary>
    /// Bead pickups take a separate path. They set a global level flag named from the catalog's
    /// friendly name, add the bead at most once, then test for the full set. Other sections go
    /// straight to the tab's AddItem with the given count.
    /// </summary>
    public void AddItem(InvCatalog.InvItemName name, InvTabSection section, int count) {
        if (section == InvTabSection.Beads) {
            // Example: a bead whose friendlyName is "Bat" sets the flag "netbatbead"-style name
            // "netbat", i.e. "netbead" followed by the lowercased friendly name.
            Game1.levelMgr.SetGlobalFlag("netbead"+Game1.invCatalog.catalog[(int)name].friendlyName.ToLower());

            AddBead(name);

            AllBeadsCheck();

            return;
        }

        tab[(int)section].AddItem(name, count);
    }

    /// <summary>
    /// Runs after every bead pickup and returns at the first missing bead. The achievement unlocks
    /// only when all 30 listed beads are in the tab.
    /// </summary>
    private void AllBeadsCheck() {
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.AchievablesBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.BatBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.BellBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.BoneBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.BrainBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.CatBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.CloudBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.ContrastBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.CrossBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.CrownBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.EyeBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.FlowerBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.GoatBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.GunBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.HacksawBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.HeartBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.IceBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.MathBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.MirrorBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.MoneyBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.PigBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.PlateBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.RobotBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.RocketBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.ShieldBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.SkullBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.SpiderBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.SquidBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.ThreeDeeBead)) return;
        if (!tab[(int)InvTabSection.Beads].HasItem(InvCatalog.InvItemName.WineBead)) return;

        // Unlocks CollectAllBeads for this player's ID, not for player 0.
        Game1.achievementMgr.playerAchievements[ID].achievementList[(int)achievements.PlayerAchievements.AchievementName.CollectAllBeads].Unlock(false);
    }

    /// <summary>
    /// Delegates to the tab and returns its result; Update calls this only after an item's effect
    /// was actually applied.
    /// </summary>
    public bool UseItem(InvCatalog.InvItemName name, InvTabSection section) {
        return tab[(int)section].UseItem(name);
    }

  /// <summary>
  /// Fades the overlay, handles input, advances the tab transition, and fades per-item highlights.
  /// The last two steps run whenever the overlay is at all visible, even while it is closing.
  /// </summary>
  public void Update() {
    if (active) {
	// Fades in at 16 per second, reaching full opacity in about a sixteenth of a second.
	if (alpha<1f)
	    alpha+=FMan.frameTime*16f;

	if (alpha>=1f)
	    alpha=1f;

	// Input is ignored until the fade-in completes, so a press that opens the overlay cannot also
	// act on it mid-fade.
	if (alpha>=1f) {

	    // Refreshes the character's key state here, passing its ai, so the current frame's input
	    // is read before it is used.
	    Game1.character[ID].charKeys.Update(Game1.character[ID].ai, Game1.character, Game1.character[ID]);

	    CharKeys cKeys = Game1.character[ID].charKeys;
		
	    // D-pad and stick directions are merged, so either one navigates.
	    bool keyUp = cKeys.keyUp || cKeys.keyDUp;
	    bool keyDown = cKeys.keyDown || cKeys.keyDDown;
	    bool keyLeft = cKeys.keyLeft || cKeys.keyDLeft;
	    bool keyRight = cKeys.keyRight || cKeys.keyDRight;

	    if (slotMode) {
		if (keyLeft&&!pKeyLeft) {
		    Sound.PlaySnd(Sound.Category.FX,"swing");
			// Adding 3 mod 4 steps back one slot with wraparound. Example: hCursor 0 becomes 3,
			// and 2 becomes 1.
			tab[(int)currentTab].hCursor=(tab[(int)currentTab].hCursor+3)%4;

		}

		if (keyRight&&!pKeyRight) {
		    Sound.PlaySnd(Sound.Category.FX,"throw");
			tab[(int)currentTab].hCursor=(tab[(int)currentTab].hCursor+1)%4;
		}

		// Grab leaves slot mode without assigning anything.
		if (cKeys.keyGrab) {
		    slotMode=false;
		}

		if (cKeys.keyJump) {

		    if (currentTab==InvTabSection.LoadOut) {

					// hCursor encodes set*2+weapon. Example: hCursor 3 means set 1, weapon 1, and
					// Draw highlights the same slot from the same formula.
					Game1.gamePlayerMgr.gamePlayer[ID].SetLoadout(tab[(int)currentTab].hCursor/2,tab[(int)currentTab].hCursor%2,tab[(int)currentTab].items[tab[(int)currentTab].cursor].name,ID);

			Sound.PlaySnd(Sound.Category.FX,"block");

			// If the edited slot is the weapon the character currently holds, SwitchCheck is
			// forced so the equipped weapon reflects the change immediately.
			if (Game1.character[ID].loadOut==tab[(int)currentTab].hCursor/2&&Game1.character[ID].weapIdx==tab[(int)currentTab].hCursor%2)
			    Game1.character[ID].charKeys.SwitchCheck(Game1.character[ID].GetMeta(),ID,Game1.character[ID],true);
		    } else if (currentTab==InvTabSection.Beads) {

			// Writes the selected bead into bead slot hCursor (0 to 3). The map theme is
			// recomputed because it depends on the equipped beads.
			Game1.beadMgr.beads[ID].bead[tab[(int)currentTab].hCursor]=tab[(int)currentTab].items[tab[(int)currentTab].cursor].name;

			Game1.beadMgr.UpdateMapTheme();

			Sound.PlaySnd(Sound.Category.FX,"block");
			Sound.PlaySnd(Sound.Category.FX,"pickup");
		    }
		    // Both assignment paths leave slot mode, returning control to the list.
		    slotMode=false;
		}
	    } else {

		// The totalItems>0 guard keeps the cursor at its value on an empty tab and avoids the
		// modulo by zero below.
		if (keyUp&&!pKeyUp&&tab[(int)currentTab].totalItems>0) {
		    Sound.PlaySnd(Sound.Category.FX,"swing");
		    tab[(int)currentTab].cursor--;

		    // Moving up from the first item wraps to the last one.
		    if (tab[(int)currentTab].cursor<0) {
			tab[(int)currentTab].cursor=tab[(int)currentTab].totalItems-1;
		    }
		}

		if (keyDown&&!pKeyDown&&tab[(int)currentTab].totalItems>0) {
		    Sound.PlaySnd(Sound.Category.FX,"throw");
		    // Moving down wraps from the last item back to 0 through the modulo.
		    tab[(int)currentTab].cursor=(tab[(int)currentTab].cursor+1)%tab[(int)currentTab].totalItems;
		}

		if (keyLeft&&!pKeyLeft) {
		    Sound.PlaySnd(Sound.Category.FX,"swing");
		    // Left/right only start the transition; currentTab changes later, when tabTransFrame
		    // crosses 0.5 below.
		    tabTransDir=-1;
		    tabTransFrame=1f;
		}

		if (keyRight&&!pKeyRight) {
		    Sound.PlaySnd(Sound.Category.FX,"throw");
		    tabTransDir=1;
		    tabTransFrame=1f;
		}

		// Scroll moves by at most one row per frame toward the cursor, so a big jump takes several
		// frames. Example: wrapping from 0 to 11 with lines=5 raises scroll one step per frame
		// from 0 to 7.
		if (tab[(int)currentTab].cursor<tab[(int)currentTab].scroll) {
		    tab[(int)currentTab].scroll--;
		}

		if (tab[(int)currentTab].cursor>=tab[(int)currentTab].scroll+lines) {
		    tab[(int)currentTab].scroll++;
		}

		// Grab closes the overlay; alpha then fades out in the else branch.
		if (cKeys.keyGrab) {

		  active=false;
		}
		
		if (cKeys.keyJump) {
		    bool useItem_=false;

		    // Loadout and bead tabs use Jump to enter slot mode. For a bead that is already
		    // equipped, Jump instead clears it from every bead slot holding it.
		    if (currentTab==InvTabSection.LoadOut || currentTab==InvTabSection.Beads) {
			slotMode=true;
			if (currentTab==InvTabSection.Beads&&Game1.beadMgr.beads[ID].HasBead(tab[(int)currentTab].items[tab[(int)currentTab].cursor].name)) {
			    slotMode=false;
			    for (int i=0; i<Game1.beadMgr.beads[ID].bead.Length; i++) {
				if (Game1.beadMgr.beads[ID].bead[i]==tab[(int)currentTab].items[tab[(int)currentTab].cursor].name) {
				    
				    Game1.beadMgr.beads[ID].bead[i]=InvCatalog.InvItemName.None;
				    Game1.beadMgr.UpdateMapTheme();
				    
				    Sound.PlaySnd(Sound.Category.FX,"thud");
				    Sound.PlaySnd(Sound.Category.FX,"pickup");
				}
			    }
			}
		    } else {
			// Food and other non-slot tabs: the item's effect is applied here. PigBead raises the
			// healing amounts by half.
			float multi=1f;
			if (Game1.beadMgr.beads[ID].HasBead(InvCatalog.InvItemName.PigBead))
			    multi=1.5f;
					switch (tab[(int)currentTab].items[tab[(int)currentTab].cursor].name) {
					    // MoonBread heals 50, or 75 with PigBead, clamped to max HP. It is only
					    // used while HP is below max, so none is wasted at full health.
					    case InvCatalog.InvItemName.MoonBread:
						if (tab[(int)currentTab].items[tab[(int)currentTab].cursor].count>0&&Game1.character[ID].charUpdate.hp<Game1.character[ID].charUpdate.mhp) {
						    useItem_=true;
						    Game1.character[ID].charUpdate.hp+=50*multi;
						    if (Game1.character[ID].charUpdate.hp>Game1.character[ID].charUpdate.mhp)
							Game1.character[ID].charUpdate.hp=Game1.character[ID].charUpdate.mhp;
						}
						break;
					    // MoonFish heals 200, or 300 with PigBead, with the same clamp and the
					    // same below-max requirement.
					    case InvCatalog.InvItemName.MoonFish:
						if (tab[(int)currentTab].items[tab[(int)currentTab].cursor].count>0&&Game1.character[ID].charUpdate.hp<Game1.character[ID].charUpdate.mhp) {
						    useItem_=true;
						    Game1.character[ID].charUpdate.hp+=200*multi;
						    if (Game1.character[ID].charUpdate.hp>Game1.character[ID].charUpdate.mhp)
							Game1.character[ID].charUpdate.hp=Game1.character[ID].charUpdate.mhp;
						}
						break;
					    // SquidChips adds 1 MP, unaffected by PigBead, and only while MP is under
					    // its maximum.
					    case InvCatalog.InvItemName.SquidChips:
						if (tab[(int)currentTab].items[tab[(int)currentTab].cursor].count>0&&Game1.character[ID].charUpdate.mp<Game1.character[ID].charUpdate.mmp) {
						    useItem_=true;
						    Game1.character[ID].charUpdate.mp+=1;
						}
						break;
					    // KittenVitamins raises healthRegen to 10. It is not used when regen is
					    // already 10 or more, so it never lowers a higher value.
					    case InvCatalog.InvItemName.KittenVitamins:
						if (tab[(int)currentTab].items[tab[(int)currentTab].cursor].count>0&&Game1.character[ID].charUpdate.healthRegen<10f){
						    Game1.character[ID].charUpdate.healthRegen=10f;
						    useItem_=true;
						}
						break;
					}

			// An item is consumed only if its case applied an effect. Items with no case here are
			// never used from this tab.
			if (useItem_) {
			    Sound.PlaySnd(Sound.Category.FX,"pickup");
			    UseItem(tab[(int)currentTab].items[tab[(int)currentTab].cursor].name,currentTab);
			}
		    }
		}
	    }
	
	    // Stored after all handling, so the next frame can detect fresh presses.
	    pKeyDown=keyDown;
	    pKeyUp=keyUp;
	    pKeyLeft=keyLeft;
	    pKeyRight=keyRight;



	}
    } else {
	// Fades out at the same 16 per second rate used for fading in.
	alpha-=FMan.frameTime*16f;
	if (alpha<0f)
	    alpha=0f;
    }

    if (alpha>0f) {
	frame+=FMan.frameTime;
	// frame wraps to stay small; all animation uses it through sin/cos or as a rotation.
	if (frame>12.56f)
	    frame-=12.56f;

	if (tabTransFrame>0f) {
	    float prev=tabTransFrame;
	    // The transition lasts 1/11 of a second, with the tab swap at its midpoint.
	    tabTransFrame-=FMan.frameTime*11f;

	    if (tabTransFrame<0.5f&&prev>=0.5f) {
		// Wraps among tab values 0 to 3. Example: Keys (3) going right becomes Food (0); Food
		// going left becomes (0+3)%4 = Keys.
		int tabCount=4;
		if (tabTransDir>0)
		    currentTab=(InvTabSection)(((int)currentTab+1)%tabCount);
		else
		    currentTab=(InvTabSection)(((int)currentTab+(tabCount-1))%tabCount);
	    }
	}

	// The cursor item fades toward 1 at 5 per second and the others toward 0. Draw uses this
	// per-item alpha for the red tint, the slide-right offset and the description.
	for (int i=0; i<tab[(int)currentTab].totalItems; i++) {
	    if (i==tab[(int)currentTab].cursor && !slotMode) {
		if (tab[(int)currentTab].items[i].alpha<1f) {
		    tab[(int)currentTab].items[i].alpha+=FMan.frameTime*5f;
		    if (tab[(int)currentTab].items[i].alpha>1f) {
			tab[(int)currentTab].items[i].alpha=1f;
		    }
		}
	    } else {
		if (tab[(int)currentTab].items[i].alpha>0f) {
		    tab[(int)currentTab].items[i].alpha-=FMan.frameTime*5f;
		    if (tab[(int)currentTab].items[i].alpha<0f) {
			tab[(int)currentTab].items[i].alpha=0f;
		    }
		}

		// In slot mode the selected item stays at least half lit, so it remains visible while the
		// slots are being chosen.
		if (slotMode && i==tab[(int)currentTab].cursor)
		    if (tab[(int)currentTab].items[i].alpha<0.5f) {
			tab[(int)currentTab].items[i].alpha=0.5f;
		    }		
	    }	    
	}
    }
    }

    /// <summary>
    /// Draws the panel's dark backing and a ring of animated beads along dRect's edges.
    /// </summary>
    public static void DrawRect(SpriteBatch sprite, Rectangle dRect, float alpha, float frame) {
	Rectangle rect=dRect;
	// The backing extends 15 pixels past dRect on every side.
	rect.X-=15;
	rect.Y-=15;
	rect.Width+=30;
	rect.Height+=30;

	Rectangle srcRect=new Rectangle(640,388,256,54);
	sprite.Draw(Game1.spritesTex,rect,srcRect, new Color(0f,0f,0f,0.5f*alpha));
	// A second copy, rotated by 1.57 radians with width and height swapped, layers the same source
	// over the rectangle turned a quarter turn.
	sprite.Draw(Game1.spritesTex,new Rectangle(rect.X+rect.Width,rect.Y,rect.Height, rect.Width),srcRect, new Color(0f,0f,0f,0.5f*alpha),1.57f,new Vector2(),SpriteEffects.None,1f);

	int bobIdx=0;
	// One bead every 15 pixels. The bottom and right edges count from the opposite end, so bobIdx
	// advances in order around the perimeter. Example: a 542-wide rect gets 37 beads per
	// horizontal edge.
	for (int i=dRect.Left; i<dRect.Right; i+=15) {
	    bobIdx++;
	    DrawBob(sprite,new Vector2(i,dRect.Y),bobIdx,frame);
	    DrawBob(sprite,new Vector2((dRect.Right-(i-dRect.Left)),dRect.Bottom),bobIdx,frame);
	}
	bobIdx=0;
	for (int i=dRect.Top; i<dRect.Bottom; i+=15) {
	    bobIdx++;
	    DrawBob(sprite,new Vector2(dRect.X,i),bobIdx,frame);
	    DrawBob(sprite,new Vector2(dRect.Right,(dRect.Bottom-(i-dRect.Top))),bobIdx,frame);
	}
    }

    /// <summary>
    /// Each bead wobbles on a 2-pixel circle and spins. Its phase comes from idx, and idx parity
    /// sets the spin direction (factor +0.5 for odd, -0.5 for even).
    /// </summary>
    public static void DrawBob(SpriteBatch sprite, Vector2 loc, int idx, float frame) {
	Rectangle srcRect;
	srcRect=new Rectangle();
	if (idx%3==0) {
	    srcRect=new Rectangle(640+((idx/2)%6)*32, 608, 32, 32);
	} else {
	    srcRect=new Rectangle(896+((idx/2)%4)*32,864,32,32);
	    if (idx%4==1)
		srcRect.Y-=32;
	}

	Color col=Color.White;
	col=new Color(0.01f,0f,0f,0.5f);

	srcRect.X=896+Rand.GetRandomInt(0,4)*32;
	srcRect.Y=896;

	// The sprite cell cycles through four 64-pixel cells by idx%4.
	srcRect=new Rectangle(384+(idx%4)*64,320,64,64);

	// Drawn at 0.8 scale around the cell's center (32,32).
	sprite.Draw(Game1.spritesTex, loc+new Vector2((float)Math.Cos(frame*3+idx),(float)Math.Sin(frame*3+idx))*2f, srcRect, col,frame*((idx%2-0.5f))+idx, new Vector2(32,32), 0.8f, SpriteEffects.None, 1f);
    }

  /// <summary>
  /// Panel size scales with alpha, so the box grows in as the overlay fades in and shrinks as it
  /// fades out.
  /// </summary>
  public void Draw(SpriteBatch sprite, int threedee) {
      float barW = 271f * alpha;

      float barH = 211 * alpha;

      // Player 1's panel mirrors player 0's. Its X becomes screen width minus 380.
      loc = new Vector2(380, ScrollManager.screenSize.Y * 0.58f);
      if (ID == 1)
          loc.X += ScrollManager.screenSize.X - loc.X * 2;

      // threedee 0 shifts the panel one pixel right and 1 one pixel left; any other value leaves
      // it in place.
      switch (threedee) {
          case 0:

              loc.X++;

              break;
          case 1:

              loc.X--;

              break;
      }

      // The box leans up to 5 pixels toward tabTransDir and returns to place over the transition.
      if (tabTransFrame > 0f) {
          if (tabTransFrame < 0.5f) {
              loc.X -= tabTransFrame * tabTransDir * -1f * 10f;
          } else {
              loc.X -= (1f - tabTransFrame)  * tabTransDir * -1f * 10f;
          }
      }

      DrawRect(sprite, new Rectangle((int)(loc.X - barW), (int)(loc.Y - barH), (int)(barW * 2), (int)(barH * 2)), alpha, frame);
      // Contents are drawn only once the fade-in is complete; until then only the growing frame
      // shows.
      if (alpha >= 1f) {

          sprite.Draw(Game1.spritesTex, new Vector2(loc.X - barW - 5, loc.Y),new Rectangle(0, 768, 64, 64), new Color(1f, 1f, 1f, alpha),0f, new Vector2(32f, 32f), 0.6f,SpriteEffects.None, 1f);
          sprite.Draw(Game1.spritesTex, new Vector2(loc.X + barW + 5, loc.Y), new Rectangle(64, 768, 64, 64), new Color(1f, 1f, 1f, alpha), 0f, new Vector2(32f, 32f), 0.6f,SpriteEffects.None, 1f);

          float alpha0 = 1f;

          // Contents slide up to 50 pixels and fade to zero at the midpoint, when the tab swaps.
          // The new tab then slides in from the opposite side as alpha0 returns to 1. This offset
          // is added on top of the box lean above.
          if (tabTransFrame > 0f) {
              if (tabTransFrame < 0.5f) {
                  loc.X -= tabTransFrame * tabTransDir * -1f * 100f;
                  alpha0 *= (0.5f - tabTransFrame) * 2f;
              } else {
                  loc.X += (1f - tabTransFrame) * tabTransDir * -1f * 100f;
                  alpha0 *= (tabTransFrame - 0.5f) * 2f;
              }
          }

          Vector2 iconLoc = loc + new Vector2(-250, 170);

          sprite.Draw(Game1.spritesTex, iconLoc,  new Rectangle(640, 576, 32, 32), new Color(1f, 1f, 1f, alpha0));

          // Shows this player's gold next to the icon at iconLoc.
          Text.DrawScore((int)iconLoc.X + 28, (int)iconLoc.Y, (long)Game1.gamePlayerMgr.gamePlayer[ID].gold, new Color(1f, 1f, 1f, alpha0), sprite, true, 0f, 0.8f);

          for (int i = 0; i < 2; i++) {
              sprite.Draw(Game1.spritesTex, loc + new Vector2(0f, 157) + new Vector2(80 - i * 160, 0),
                  new Rectangle(128, 32 * i, 128, 32), new Color(1f, 1f, 1f, 0.4f),
                  0f, new Vector2(64f, 16f), new Vector2(2f, 0.5f), SpriteEffects.None, 1f);
          }

          // Everything below is drawn relative to this raised origin.
          loc.Y -= 20;
          int ly = 0;

          int SPACING = 15;

          int itemListLimit = tab[(int)currentTab].totalItems;

          float addY = SPACING;
          // An empty tab shows only its empty text and returns early, so no slots or rows are
          // drawn for it.
          if (itemListLimit == 0) {
              Text.DrawCText(sprite, loc + new Vector2(0f, -10f), tab[(int)currentTab].emptyString, new Color(1f, 1f, 1f, alpha0), 0.7f,1);
              return;
          }

          InvTabSection cTab = currentTab;

          // Food and bead tabs get two extra divider rows above the list.
          switch (cTab) {
              case InvTabSection.Food:
              case InvTabSection.Beads:
                  for (int i = 0; i < 2; i++) {
                      for (int phase = 0; phase < 2; phase++) {
                          sprite.Draw(Game1.spritesTex, loc + new Vector2(0f, phase == 0 ? -42 : 8) + new Vector2(80 - i * 160, 0),
                              new Rectangle(128, 32 * i, 128, 32), new Color(1f, 1f, 1f, 0.3f),
                              0f, new Vector2(64f, 16f), new Vector2(2f, 0.5f), SpriteEffects.None, 1f);
                      }
                  }
                  break;
          }

          if (cTab == InvTabSection.LoadOut) {
              for (int set = 0; set < 2; set++) {
                  for (int i = 0; i < 2; i++) {
                      // The four loadout slots are laid out as two sets of two. Set 0 steps down
                      // and set 1 steps up, and set*2+i matches the hCursor encoding used in
                      // Update.
                      Vector2 offset = new Vector2(-barW + 80 + set * 280 + i * 100, -barH + 40 + 100 + set * 15 + i * (set == 0 ? 15 : -15));
                      Color col0 = Color.White;
                      switch (set) {
                          case 0:
                              col0 = new Color(1f, 0.4f, 0.4f, alpha * 0.5f);
                              // Set 0 is tinted red and set 1 blue. The slot picked in slot mode
                              // is drawn brighter and fully opaque.
                              if (slotMode && tab[(int)currentTab].hCursor == set * 2 + i)
                                  col0 = new Color(1f, 0.8f, 0.9f, alpha);
                              break;
                          case 1:
                              col0 = new Color(0.4f, 0.4f, 1f, alpha * 0.5f);
                              if (slotMode && tab[(int)currentTab].hCursor == set * 2 + i)
                                  col0 = new Color(0.8f, 0.9f, 1f, alpha);
                              break;
                      }
                      sprite.Draw(Game1.spritesTex, loc + offset, new Rectangle(832, 192, 64, 64), col0, frame + set + i, new Vector2(32, 32), 2.5f, SpriteEffects.None, 1f);
                      // Halving the byte alpha makes the counter-rotating, mirrored, larger second
                      // layer fainter.
                      col0.A /= 2;
                      sprite.Draw(Game1.spritesTex, loc + offset, new Rectangle(832, 192, 64, 64), col0, -frame + set + i, new Vector2(32, 32), 3.0f, SpriteEffects.FlipHorizontally, 1f);

                      // An enum value of 0 marks an empty weapon slot, and no icon is drawn for
                      // it.
                      if ((int)Game1.gamePlayerMgr.gamePlayer[ID].loadOut[set].weapon[i] != 0) {
                          int yn = (int)Game1.gamePlayerMgr.gamePlayer[ID].loadOut[set].weapon[i];
                          sprite.Draw(Game1.itemsTex, loc + offset, Game1.invCatalog.GetInvitemRect(
                              (InvCatalog.InvItemName)yn), Color.White, 0f, new Vector2(64, 64) * 2f, 0.5f, SpriteEffects.None, 1f);
                      }
                  }
              }
          } else if (cTab == InvTabSection.Beads) {
              for (int i = 0; i < 4; i++) {
                  Vector2 offset = new Vector2(-barW + 80 + i * 120, -barH + 140 - 30);

                  // The middle two bead slots sit 40 pixels higher than the outer two.
                  if (i == 1 || i == 2)
                      offset.Y -= 40;
                  Color col0 = new Color(0.5f, 0.5f, 0.5f, 1);

                  if (slotMode && tab[(int)currentTab].hCursor == i)
                      col0 = Color.White;

                  sprite.Draw(Game1.spritesTex, loc + offset, new Rectangle(832, 192, 64, 64), col0, frame + i, new Vector2(32, 32), 2.5f, SpriteEffects.None, 1f);
                  col0.A /= 2;
                  sprite.Draw(Game1.spritesTex, loc + offset, new Rectangle(832, 192, 64, 64), col0, -frame + i, new Vector2(32, 32), 3.0f, SpriteEffects.FlipHorizontally, 1f);

                  // A zero bead value marks an empty slot, matching the None value that
                  // unequipping writes in Update.
                  if ((int)Game1.beadMgr.beads[ID].bead[i] != 0) {
                      int curselNum = (int)Game1.beadMgr.beads[ID].bead[i];
                      sprite.Draw(Game1.itemsTex, loc + offset, Game1.invCatalog.GetInvitemRect(
                          (InvCatalog.InvItemName)curselNum), Color.White, 0f, new Vector2(64, 64) * 2f, 0.3f, SpriteEffects.None, 1f);
                  }
              }
          }

          // Draws exactly lines rows starting at scroll; rows past totalItems are skipped but
          // still counted by ly.
          for (int i2 = tab[(int)currentTab].scroll; i2 < tab[(int)currentTab].scroll + lines; i2++) {
              if (i2 < tab[(int)currentTab].totalItems) {
                  float alphaF = alpha0;

                  // Beads that are already equipped are shown at half opacity.
                  if (cTab == InvTabSection.Beads && Game1.beadMgr.beads[ID].HasBead(tab[(int)currentTab].items[i2].name))
                      alphaF /= 2f;

                  // As an item's alpha rises, its text slides 10 pixels right and turns red,
                  // because green and blue drop by that alpha.
                  Text.DrawCText(sprite, loc + new Vector2(-barW + 50 + tab[(int)currentTab].items[i2].alpha * 10f, addY + ly * 30), Game1.invCatalog.catalog[(int)tab[(int)currentTab].items[i2].name].name,
                      new Color(1, 1 - tab[(int)currentTab].items[i2].alpha, 1 - tab[(int)currentTab].items[i2].alpha, 1f * alphaF),0.75f,0);

                  sprite.Draw(Game1.itemsTex, loc + new Vector2(-barW + 20 + tab[(int)currentTab].items[i2].alpha * 10f, addY + ly * 30),
                      Game1.invCatalog.GetInvitemRect(tab[(int)currentTab].items[i2].name), new Color(1f, 1f, 1f, 1f * alphaF),
                      0f, new Vector2(), 0.125f, SpriteEffects.None, 1f);

                  // Any item with alpha above 0 draws its description, so during a cursor move the
                  // outgoing and incoming texts cross-fade.
                  if (tab[(int)currentTab].items[i2].alpha > 0) {
                      // Loadout and bead tabs use that upper area for their slots, so only other
                      // tabs show the large item icon.
                      if (cTab != InvTabSection.LoadOut && cTab != InvTabSection.Beads) {
                          sprite.Draw(Game1.itemsTex, loc + new Vector2(0f, -130), Game1.invCatalog.GetInvitemRect(
                              tab[(int)currentTab].items[i2].name), new Color(1f, 1f, 1f, tab[(int)currentTab].items[i2].alpha * alpha0), 0f,
                              new Vector2(64, 64) * 2f, 1.6f * (0.5f + 0.5f * tab[(int)currentTab].items[i2].alpha) / 2, SpriteEffects.None, 1f);
                      }

                      // With no second description line, one line sits at -30; otherwise two lines
                      // go at -40 and -20.
                      if (Game1.invCatalog.catalog[(int)tab[(int)currentTab].items[i2].name].desc2==null)
                          Text.DrawCText(sprite, loc + new Vector2(0f, -30), Game1.invCatalog.catalog[(int)tab[(int)currentTab].items[i2].name].desc,
                              new Color(1f, 1f, 1f, tab[(int)currentTab].items[i2].alpha * alpha0), 0.75f,1, false, 490);
                      else {
                          Text.DrawCText(sprite, loc + new Vector2(0f, -40), Game1.invCatalog.catalog[(int)tab[(int)currentTab].items[i2].name].desc,
                              new Color(1f, 1f, 1f, tab[(int)currentTab].items[i2].alpha * alpha0), 0.75f,1, false, 490);
                          Text.DrawCText(sprite, loc + new Vector2(0f, -20), Game1.invCatalog.catalog[(int)tab[(int)currentTab].items[i2].name].desc2,
                              new Color(1f, 1f, 1f, tab[(int)currentTab].items[i2].alpha * alpha0), 0.75f,1, false, 490);
                      }
                  }

                  // A count is shown for stacks above one or for items with a catalog maximum. The
                  // maximum is shown as "count / max".
                  if (tab[(int)currentTab].items[i2].count > 1 || Game1.invCatalog.catalog[(int)tab[(int)currentTab].items[i2].name].max > 0) {

                      Text.DrawScore((int)(loc.X + 140), (int)(loc.Y + addY + ly * 30), tab[(int)currentTab].items[i2].count, 
                          new Color(1, 1 - tab[(int)currentTab].items[i2].alpha, 1 - tab[(int)currentTab].items[i2].alpha, 1f * alpha0), sprite, true,0f,0.75f);
                      if (Game1.invCatalog.catalog[(int)tab[(int)currentTab].items[i2].name].max > 0) {
                          Text.DrawCText(sprite, loc + new Vector2(164, (int)addY + ly * 30), slashString,
                              new Color(1, 1 - tab[(int)currentTab].items[i2].alpha, 1 - tab[(int)currentTab].items[i2].alpha, 1f * alpha0),0.75f,1);
                          Text.DrawScore((int)(loc.X + 180), (int)(loc.Y + addY + ly * 30), Game1.invCatalog.catalog[(int)tab[(int)currentTab].items[i2].name].max, 
                              new Color(1, 1 - tab[(int)currentTab].items[i2].alpha, 1 - tab[(int)currentTab].items[i2].alpha, 1f * alpha0), sprite, true,0f,0.75f);
                      }
                  }
              }
              ly++;
          }
      }
  }

    /// <summary>
    /// Copies each tab's item list by name and count from src. Both objects come from the
    /// constructor and hold the same four keys, so every key from src exists here.
    /// </summary>
    internal void Copy(Inv src) {
        foreach (KeyValuePair<int, InvTab> pair in src.tab) {
            tab[pair.Key].totalItems = src.tab[pair.Key].totalItems;
            for (int j = 0; j < pair.Value.totalItems; ++j) {
                tab[pair.Key].items[j].name = src.tab[pair.Key].items[j].name;
                tab[pair.Key].items[j].count = src.tab[pair.Key].items[j].count;
            }
        }
    }

    /// <summary>
    /// Sends only the open tab: tab index, cursor and item count, then name/count pairs. The four
    /// equipped beads or four loadout weapons follow only for those tabs. NetRead must read in
    /// exactly this order.
    /// </summary>
    internal void NetWrite(PacketWriter writer) {
        InvTab invTab = tab[(int)currentTab];

        NetPacker.WriteByte(writer, (int)currentTab);
        NetPacker.WriteByte(writer, invTab.cursor);
        NetPacker.WriteByte(writer, invTab.totalItems);

        for (int i = 0; i < invTab.totalItems; i++) {
            NetPacker.WriteByte(writer, (int)invTab.items[i].name);
            NetPacker.WriteByte(writer, invTab.items[i].count);
        }

        switch (currentTab) {
            case InvTabSection.Beads:
                for (int i = 0; i < 4; ++i) {
                    NetPacker.WriteByte(writer, (int)Game1.beadMgr.beads[ID].bead[i]);
                }
                break;
            case InvTabSection.LoadOut:
                for (int i = 0; i < 2; ++i) {
                    for (int j = 0; j < 2; ++j) {
                        NetPacker.WriteByte(writer, (int)Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[j]);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Reads in NetWrite's order. An unknown tab index ends reading at once without changing
    /// currentTab.
    /// </summary>
    internal void NetRead(PacketReader reader) {
        int tabIdx = NetPacker.ReadByte(reader);
        if (!tab.ContainsKey(tabIdx)) return;
        currentTab = (InvTabSection)tabIdx;
        InvTab invTab = tab[tabIdx];

        int cursor = NetPacker.ReadByte(reader);
        int total = NetPacker.ReadByte(reader);
        // The stored count is capped at the tab's capacity, and a cursor outside the stored range
        // becomes 0.
        invTab.totalItems = Math.Min(total, invTab.items.Length);
        invTab.cursor = (cursor < invTab.totalItems) ? cursor : 0;

        // All sent pairs are read, even beyond capacity, so the reader stays aligned with the bead
        // or loadout bytes that follow. Extra pairs are discarded.
        for (int i = 0; i < total; i++) {
            InvCatalog.InvItemName itemName = (InvCatalog.InvItemName)NetPacker.ReadByte(reader);
            int itemCount = NetPacker.ReadByte(reader);
            if (i < invTab.totalItems) {
                invTab.items[i].name = itemName;
                invTab.items[i].count = itemCount;
            }
        }

        // Only the tab that was sent carries slot data, so these reads must match the switch in
        // NetWrite.
        switch (currentTab) {
            case InvTabSection.Beads:
                for (int i = 0; i < 4; ++i) {
                    Game1.beadMgr.beads[ID].bead[i] = (InvCatalog.InvItemName)NetPacker.ReadByte(reader);
                }
                break;
            case InvTabSection.LoadOut:
                for (int i = 0; i < 2; ++i) {
                    for (int j = 0; j < 2; ++j) {
                        Game1.gamePlayerMgr.gamePlayer[ID].loadOut[i].weapon[j] = (InvCatalog.InvItemName)NetPacker.ReadByte(reader);
                    }
                }
                break;
        }
    }
}
}
