/*
 * Lets the player rebind mouse buttons to game actions. Init lists one entry per action, labelled
 * with its current binding, plus reset and back entries. Clicking an action puts the menu into
 * binding mode. Update then watches for a button that goes from released to pressed, binds it
 * through melvelinPort, relabels the changed rows and sets justBound, which blocks Click and
 * Cancel until the next Update clears it. Row positions are cast straight to InputAction, so the
 * action rows must stay at the top in the enum's order.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using IxdaRo.audio;

namespace IxdaRo.menu.levels
{
    public class MouseControls : MenuLevel
    {
        const string JUMPACCEPT = "Jump/Accept";
        const string GRABCANCEL = "Grab/Cancel";
        const string ATTACK = "Attack";
        const string STRONGSAW = "Strong/Saw";
        const string SWITCHWEAPONS = "Switch Weapons";
        const string SWITCHLOADOUTS = "Switch Loadouts";
        const string GUN = "Gun";
        const string MAGIC = "Magic";
        const string INVENTORY = "Inventory";
        const string PAUSECONFIRM = "Pause/Confirm";
        const string RESET = "Reset to Defaults";

        const string BACK = "_back";

        /// <summary>
        /// Holds -1 when idle; otherwise it is the row being rebound, cast directly to an
        /// InputAction.
        /// </summary>
        int bindingActive;
        /// <summary>
        /// Mouse state from the previous poll, used to detect a fresh press rather than a button
        /// that is being held.
        /// </summary>
        MouseState prevMState;

        /// <summary>
        /// Set on the update that makes a binding, so Click and Cancel ignore input until the
        /// following Update clears it.
        /// </summary>
        bool justBound;

        public MouseControls()
        {
            heading = new System.Text.StringBuilder(WelnovoText.controls);
            bindingActive = -1;
            justBound = false;
            Init();
        }

        public void Init()
        {
            List<MenuItem> items = new List<MenuItem>();

            items.Add(new MenuItem(JUMPACCEPT, WelnovoText.jumpAccept + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.JumpAccept)));
            items.Add(new MenuItem(GRABCANCEL, WelnovoText.grabCancel + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.GrabCancel)));
            items.Add(new MenuItem(ATTACK, WelnovoText.attack + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.Attack)));
            items.Add(new MenuItem(STRONGSAW, WelnovoText.strongSaw + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.StrongSaw)));
            items.Add(new MenuItem(SWITCHWEAPONS, WelnovoText.switchWeapons + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.SwitchWeapons)));
            items.Add(new MenuItem(SWITCHLOADOUTS, WelnovoText.switchLoadouts + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.SwitchLoadouts)));
            items.Add(new MenuItem(GUN, WelnovoText.gun + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.Gun)));
            items.Add(new MenuItem(MAGIC, WelnovoText.magic + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.Magic)));
            items.Add(new MenuItem(INVENTORY, WelnovoText.inventory + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.Inventory)));
            items.Add(new MenuItem(PAUSECONFIRM, WelnovoText.pc_pauseconfirm + ": " +
                melvelinPort.GetMouseString(melvelinPort.InputAction.PauseConfirm)));
            items.Add(new MenuItem(RESET, WelnovoText.pc_resettodefaults));

            items.Add(new MenuItem(BACK, WelnovoText.back));
            
            item = items.ToArray();

            sceneLoc = SceneLoc.Guys;
            mapScrollGoal = new Vector2(343 + 322, 43 + 929);

            orig = new Vector2(800, 200);
            glowGoal = new Vector2(0.25f, 0.25f);

            scrolling = true;
        }

        public override void DrawHeading(SpriteBatch sprite)
        {
            Text.DrawJText(sprite, new Vector2(0, 50) + (1f - alpha) * new Vector2(1f, -20f),
                heading, new Color(1f, 1f, 1f, alpha * 0.25f), 5f,
                0);
            Text.DrawJText(sprite, new Vector2(1000, 600) + (1f - alpha) * new Vector2(1f, 20f),
                heading, new Color(0f, 0f, 0f, alpha * 0.85f), 5f,
                2);

            base.DrawHeading(sprite);
        }

        public override void Update()
        {
            // Clearing both flags one Update after binding gives the menu one pass with input
            // blocked before navigation resumes.
            if (justBound)
            {
                justBound = false;
                moveLocked = false;
            }

            if (bindingActive >= 0)
            {
                MouseState mstate = Mouse.GetState();
                int? button = null;

                // Buttons are checked in a fixed order, so if two go down in the same poll, the
                // earlier one wins. For example, left and right pressed together bind button 0.
                if (mstate.LeftButton == ButtonState.Pressed &&
                    prevMState.LeftButton == ButtonState.Released)
                    button = 0;
                else if (mstate.RightButton == ButtonState.Pressed &&
                    prevMState.RightButton == ButtonState.Released)
                    button = 1;
                else if (mstate.MiddleButton == ButtonState.Pressed &&
                    prevMState.MiddleButton == ButtonState.Released)
                    button = 2;
                else if (mstate.XButton1 == ButtonState.Pressed &&
                    prevMState.XButton1 == ButtonState.Released)
                    button = 3;
                else if (mstate.XButton2 == ButtonState.Pressed &&
                    prevMState.XButton2 == ButtonState.Released)
                    button = 4;

                if (button != null)
                {
                    // A non-negative result is treated as the row of another action whose binding
                    // changed, and that row is relabelled too.
                    int conflictBind =
                        melvelinPort.BindMouse((melvelinPort.InputAction)bindingActive, button.Value);

                    // For the row just rebound, str holds the label prefix that Click cut off
                    // before the colon. The new label is that prefix plus the new binding.
                    string itemNameStr = item[bindingActive].str;
                    item[bindingActive] = new MenuItem(itemNameStr,
                        itemNameStr + ": " +
                        melvelinPort.GetMouseString((melvelinPort.InputAction)bindingActive));

                    // Refresh the conflicting entry
                    if (conflictBind >= 0)
                    {
                        itemNameStr = item[conflictBind].str;
                        item[conflictBind] = new MenuItem(itemNameStr,
                            itemNameStr + ": " +
                            melvelinPort.GetMouseString((melvelinPort.InputAction)conflictBind));
                    }

                    Sound.PlaySnd(Sound.Category.FX, "sword1");

                    bindingActive = -1;
                    justBound = true;
                }
                else
                {
                    // The snapshot advances only while nothing new is pressed. If the button that
                    // clicked the row is still held, Click's snapshot shows it as pressed, so it
                    // counts only after being released and pressed again.
                    prevMState = mstate;
                }
            }

            base.Update();
        }

        public override void Click()
        {
            // Selection is ignored while waiting for a button, and on the update a binding was
            // just made.
            if (moveLocked || justBound)
                return;

            switch (item[selected].str)
            {
                case RESET:
                    // Reset restores mouse bindings when the owner uses the keyboard, and gamepad
                    // bindings otherwise. Init then rebuilds every label.
                    if (melvelinPort.OwnerIsKeyboard())
                        melvelinPort.ResetMouseControls();
                    else
                        melvelinPort.ResetGamePadControls();

                    Init();
                    break;
                case BACK:
                    active = false;
                    // Demo modes return to the pause menu without writing storage. Otherwise the
                    // help and options menu reopens and the owner's storage entry is written.
                    if (GameState.paxDemoMode || GameState.longDemoMode)
                    {
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
                    }
                    else
                    {
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
                        Game1.storageMgr.storage[Game1.menuMgr.GetOwner()].Write(1);
                    }
                    break;
                default:
                    // Enters binding mode for this row. Taking the mouse state now stops the
                    // button that made this click from binding itself at once.
                    bindingActive = selected;
                    prevMState = Mouse.GetState();

                    // Keeps the label up to its first colon, so a label such as Attack followed by
                    // its binding becomes Attack: ???. The row's key also changes to that prefix.
                    string str = item[selected].text[0].ToString();
                    str = str.Substring(0, str.IndexOf(":"));
                    item[selected] = new MenuItem(str, str + ": ???");

                    // Keeps the cursor on this row until Update completes the binding.
                    moveLocked = true;
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            // Cancel does nothing while binding, or on the update right after a binding.
            if (moveLocked || justBound)
                return;

            active = false;
            if (GameState.paxDemoMode || GameState.longDemoMode)
            {
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
            }
            else
            {
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
                Game1.storageMgr.storage[Game1.menuMgr.GetOwner()].Write(1);
            }

            base.Cancel();
        }
    }
}
