/*
 * Builds the menu list for the device that owns the menu: one binding item per action, then reset
 * and back. Clicking a binding item starts listening: bindingActive holds the action, the item
 * shows "???" and moveLocked holds the cursor still. Each Update then compares the keyboard or pad
 * with the state saved on an earlier frame and takes the first newly pressed key or button.
 * BindKey or BindButton return the index of any action the binding was taken from, and both items
 * are rebuilt. justBound keeps the press that was just bound from also working as a click or
 * cancel.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using IxdaRo.audio;

namespace IxdaRo.menu.levels
{
    // Binds the game's actions to the keys of the keyboard or the buttons of the pad, whichever the menu's owner uses
    // (melvelinPort.BindKey / BindButton swap a conflicting action and save the bindings). MouseControls does the same for mouse buttons.
    public class Controls : MenuLevel
    {
        const string RESET = "Reset to Defaults";

        /// <summary>
        /// Item ids are compared in Click's switch; binding items use the action's enum name as
        /// their id, so these two must not match an action name.
        /// </summary>
        const string BACK = "_back";

        // Keyboard binds every action up to the four moves; a pad binds the ten that melvelinPort.GetButtonString draws as buttons.
        const int KEYBOARD_ACTIONS = 15;
        const int GAMEPAD_ACTIONS = 10;

        /// <summary>
        /// Only these pad buttons can be bound, so the d-pad and stick directions are never taken.
        /// When several are newly pressed on the same frame, the one listed first wins.
        /// </summary>
        static readonly Buttons[] bindableButtons = {
            Buttons.A,
            Buttons.B,
            Buttons.X,
            Buttons.Y,
            Buttons.LeftShoulder,
            Buttons.RightShoulder,
            Buttons.LeftTrigger,
            Buttons.RightTrigger,
            Buttons.Back,
            Buttons.Start,
            Buttons.LeftStick,
            Buttons.RightStick
        };

        /// <summary>
        /// -1 while not listening; otherwise the index of the item being bound, which is also the
        /// action's number.
        /// </summary>
        int bindingActive;
        /// <summary>
        /// The device the current list was built for; Update compares it with the menu owner's
        /// device every frame.
        /// </summary>
        bool keyboard;
        /// <summary>
        /// Input snapshots taken when listening starts, and renewed each frame on which nothing new
        /// was pressed.
        /// </summary>
        KeyboardState prevKState;
        GamePadState prevGState;

        /// <summary>
        /// Set on the frame a binding is made; cleared at the start of the next Update.
        /// </summary>
        bool justBound;

        public Controls()
        {
            heading = new System.Text.StringBuilder(WelnovoText.controls);
            bindingActive = -1;
            justBound = false;
            Init();
        }

        static string GetActionName(melvelinPort.InputAction action)
        {
            switch (action)
            {
                case melvelinPort.InputAction.JumpAccept: return WelnovoText.jumpAccept;
                case melvelinPort.InputAction.GrabCancel: return WelnovoText.grabCancel;
                case melvelinPort.InputAction.Attack: return WelnovoText.attack;
                case melvelinPort.InputAction.StrongSaw: return WelnovoText.strongSaw;
                case melvelinPort.InputAction.SwitchWeapons: return WelnovoText.switchWeapons;
                case melvelinPort.InputAction.SwitchLoadouts: return WelnovoText.switchLoadouts;
                case melvelinPort.InputAction.Gun: return WelnovoText.gun;
                case melvelinPort.InputAction.Magic: return WelnovoText.magic;
                case melvelinPort.InputAction.Inventory: return WelnovoText.inventory;
                case melvelinPort.InputAction.PauseConfirm: return WelnovoText.pc_pauseconfirm;
                case melvelinPort.InputAction.WarpRoll: return WelnovoText.warpRoll;
                case melvelinPort.InputAction.Move_UP: return WelnovoText.pc_moveup;
                case melvelinPort.InputAction.Move_DOWN: return WelnovoText.pc_movedown;
                case melvelinPort.InputAction.Move_LEFT: return WelnovoText.pc_moveleft;
                case melvelinPort.InputAction.Move_RIGHT: return WelnovoText.pc_moveright;
            }
            // Actions not named above show their enum name.
            return action.ToString();
        }

        // "Attack: [X]": Text draws the bracketed action as the key or pad button bound to it now.
        static MenuItem GetBindingItem(int action)
        {
            melvelinPort.InputAction inputAction = (melvelinPort.InputAction)action;
            // The id is the enum name, so Click's switch sends these items to its default branch.
            return new MenuItem(inputAction.ToString(),
                new string[] { GetActionName(inputAction) + ": " + melvelinPort.GetButtonString(inputAction) },
                MenuItem.ItemFlag.KeyMapping);
        }

        public void Init()
        {
            keyboard = melvelinPort.OwnerIsKeyboard();
            bindingActive = -1;
            // Init can run while a binding is in progress (device change, reset), and it clears
            // bindingActive, so the cursor lock must be released with it.
            moveLocked = false;

            List<MenuItem> items = new List<MenuItem>();

            int actions = keyboard ? KEYBOARD_ACTIONS : GAMEPAD_ACTIONS;
            // Item i binds action i; Bound, RefreshItem and Click all rely on this, which is why
            // reset and back are added after the bindings.
            for (int i = 0; i < actions; i++)
            {
                items.Add(GetBindingItem(i));
            }
            items.Add(new MenuItem(RESET, WelnovoText.pc_resettodefaults));

            items.Add(new MenuItem(BACK, WelnovoText.back));

            item = items.ToArray();
            // The selection is kept across a rebuild unless it falls off the end: keyboard gives
            // 15 + 2 = 17 items and a pad 10 + 2 = 12, so selected 15 becomes 0 after a switch to
            // the pad.
            if (selected >= item.Length)
            {
                selected = 0;
            }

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

        // Puts the new binding (and the action it was taken from) into the list.
        void Bound(int conflictBind)
        {
            // This must run before bindingActive is reset below, because it still names the action
            // just bound.
            RefreshItem(bindingActive);
            // The other action is rebuilt only when its index is a binding item of this list; any
            // other value is skipped.
            if (conflictBind >= 0 && conflictBind < item.Length &&
                item[conflictBind].itemflag == MenuItem.ItemFlag.KeyMapping)
            {
                RefreshItem(conflictBind);
            }

            // Bound leaves moveLocked set; it is released, together with justBound, on the next
            // Update.
            Sound.PlaySnd(Sound.Category.FX, "sword1");

            bindingActive = -1;
            justBound = true;
        }

        void RefreshItem(int idx)
        {
            // The rebuilt item keeps the fade value of the one it replaces.
            float itemAlpha = item[idx].alpha;
            item[idx] = GetBindingItem(idx);
            item[idx].alpha = itemAlpha;
        }

        public override void Update()
        {
            // Key names instead of mouse buttons while the list is on screen.
            melvelinPort.InControlsMenu = active;

            // If the owner switches between keyboard and pad while the list is open, the list is
            // rebuilt, which also drops any binding in progress.
            if (active && keyboard != melvelinPort.OwnerIsKeyboard())
            {
                Init();
            }

            if (justBound)
            {
                justBound = false;
                moveLocked = false;
            }

            if (bindingActive >= 0)
            {
                if (keyboard)
                {
                    KeyboardState kstate = Keyboard.GetState();
                    Keys? key = null;

                    // A key counts only if it was up in the saved state, so a key held since the
                    // click, such as the one that opened listening, is taken only after it is
                    // released and pressed again.
                    foreach (Keys k in kstate.GetPressedKeys())
                    {
                        if (prevKState.IsKeyUp(k))
                        {
                            key = k;
                            break;
                        }
                    }

                    if (key != null)
                    {
                        Bound(melvelinPort.BindKey((melvelinPort.InputAction)bindingActive, key.Value));
                    }
                    else
                    {
                        // Renewing the snapshot only when nothing new was found records releases,
                        // so a key held at the click can later be bound.
                        prevKState = kstate;
                    }
                }
                else
                {
                    // The pad read is the menu owner's, cast from its index.
                    GamePadState gstate = GamePad.GetState((PlayerIndex)melvelinPort.GetMenuOwner());
                    Buttons? button = null;

                    for (int i = 0; i < bindableButtons.Length; i++)
                    {
                        if (gstate.IsButtonDown(bindableButtons[i]) && prevGState.IsButtonUp(bindableButtons[i]))
                        {
                            button = bindableButtons[i];
                            break;
                        }
                    }

                    if (button != null)
                    {
                        Bound(melvelinPort.BindButton((melvelinPort.InputAction)bindingActive, button.Value));
                    }
                    else
                    {
                        prevGState = gstate;
                    }
                }
            }

            base.Update();
        }

        void Back()
        {
            active = false;
            // In the demo modes this list is opened from the pause menus, so back returns there
            // and the bindings are not written to storage.
            if (GameState.paxDemoMode || GameState.longDemoMode)
            {
                // The demo's pause menus lead here directly.
                if (Game1.menuMgr.remotePause)
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.RemotePauseMenu].active = true;
                else
                    Game1.menuMgr.levels[(int)MenuManager.LevelTitle.PauseMenu].active = true;
            }
            else
            {
                Game1.menuMgr.levels[(int)MenuManager.LevelTitle.HelpAndOptions].active = true;
                // Leaving to the options menu writes the menu owner's storage.
                Game1.storageMgr.storage[Game1.menuMgr.GetOwner()].Write(1);
            }
        }

        public override void Click()
        {
            // Clicks are ignored while listening and on the frame a binding is made, so the accept
            // key can itself be bound.
            if (moveLocked || justBound)
                return;

            switch (item[selected].str)
            {
                case RESET:
                    if (keyboard)
                        melvelinPort.ResetKeyboardControls();
                    else
                        melvelinPort.ResetGamePadControls();

                    // Rebuilding the items shows the default bindings just restored.
                    Init();
                    break;
                case BACK:
                    Back();
                    break;
                default:
                    if (item[selected].itemflag == MenuItem.ItemFlag.KeyMapping)
                    {
                        bindingActive = selected;
                        // Snapshots of the current input, so keys or buttons already down,
                        // including the one that made this click, are not taken as the new
                        // binding.
                        prevKState = Keyboard.GetState();
                        prevGState = GamePad.GetState((PlayerIndex)melvelinPort.GetMenuOwner());

                        float itemAlpha = item[selected].alpha;
                        // The item is replaced and not edited, keeping its id and flag, so the
                        // "???" text shows until Bound rebuilds it.
                        item[selected] = new MenuItem(item[selected].str,
                            new string[] { GetActionName((melvelinPort.InputAction)selected) + ": ???" },
                            MenuItem.ItemFlag.KeyMapping);
                        item[selected].alpha = itemAlpha;

                        // The cursor stays put until the binding is made or the list is rebuilt.
                        moveLocked = true;
                    }
                    break;
            }

            base.Click();
        }

        public override void Cancel()
        {
            // A cancel key pressed while listening is taken as the new binding, and justBound
            // keeps it from also leaving the menu.
            if (moveLocked || justBound)
                return;

            Back();

            base.Cancel();
        }
    }
}
