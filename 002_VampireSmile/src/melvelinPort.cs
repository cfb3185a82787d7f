/*
 * Connects the game to the XNA framework and SDL2 for video settings, per-player input, on-screen
 * button prompts, settings files and crash reporting. InitVideo must run first. It stores the game
 * and device manager, builds a display-mode list per adapter, loads config.ini and controls.ini,
 * and registers an SDL event watch that records mouse presses. UpdateInput then runs once per
 * frame: it shifts current states into previous ones, gives the keyboard to one player slot and
 * computes mouse edges, and the query and drawing methods read those shared static states. Menus
 * register clickable rectangles through SetMouseMenuItem each frame; the next UpdateInput tests
 * them against the cursor and then clears them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SDL2;
using IxdaRo;
using IxdaRo.gameRender;

public static class melvelinPort
{
    /// <summary>
    /// Folder name that GetConfigDir and GetSaveDir append to the per-platform base folder.
    /// </summary>
    private const string GameName = "VampireSmile";

    /// <summary>
    /// When true, GetButtonIcon and DrawButtonAttrib show gameplay bindings even while
    /// MenuMouseMode holds, instead of the menu key set.
    /// </summary>
    public static bool ForceNoMenuString = false;

    /// <summary>
    /// When true, DrawButtonAttrib labels a mouse-bound action with its keyboard key text rather
    /// than drawing the mouse icon.
    /// </summary>
    public static bool InControlsMenu;

    // Input APIs, yay...

    private static GamePadState[] gamepads = new GamePadState[4];
    /// <summary>
    /// Each UpdateInput copies gamepads into this before polling, so comparing the two gives the
    /// press edges used by GetInputClicked and GetInputDPad.
    /// </summary>
    private static GamePadState[] prevGamepads = new GamePadState[4];
    /// <summary>
    /// Marks the slot driven by keyboard and mouse. Starting from all false, UpdateInput keeps at
    /// most one entry true: the lowest slot whose pad is not connected.
    /// </summary>
    private static bool[] isKeyboard = new bool[4];
    private static KeyboardState keyboard = new KeyboardState();
    private static KeyboardState prevKeyboard = new KeyboardState();
    /// <summary>
    /// Mouse state saved at the end of the last active UpdateInput, so after that call it holds the
    /// newest position, which drawing and aiming read.
    /// </summary>
    private static MouseState prevMouse = new MouseState();

    /// <summary>
    /// Per-button edge state rebuilt each frame: 0 released, 2 pressed this frame, 1 held since an
    /// earlier frame. GetInputClicked treats only 2 as a click, while GetInputDigital accepts any
    /// non-zero value.
    /// </summary>
    private static int[] mouse = new int[5]; // LMB, RMB, MMB, MB4, MB5

    /// <summary>
    /// Clickable menu region: a main rectangle plus optional left and right arrow rectangles for
    /// sliders.
    /// </summary>
    private struct MouseMenuItem
    {
        public Rectangle rect;
        public bool enabled;

        // Slider hellzone
        public Rectangle left, right;

        /// <summary>
        /// Zeroes every field, which leaves the item disabled with empty rectangles.
        /// </summary>
        public MouseMenuItem(int smdMono = 0)
        {
            this.rect = Rectangle.Empty;
            this.enabled = false;
            this.left = Rectangle.Empty;
            this.right = Rectangle.Empty;
        }

        /// <summary>
        /// Enables the item for the current frame and drops any arrow rectangles, so a caller that
        /// needs arrows must assign left and right after this call.
        /// </summary>
        public void Set(Rectangle rect)
        {
            this.rect = rect;
            this.enabled = true;

            // These should always be disabled
            left = Rectangle.Empty;
            right = Rectangle.Empty;
        }
    }

    /// <summary>
    /// Indexed by the menu's own item number. An entry stays enabled only from its SetMouseMenuItem
    /// call until the next UpdateMouseMenu, which disables every entry.
    /// </summary>
    private static MouseMenuItem[] mouseItems = new MouseMenuItem[256]; // Should be plenty
    /// <summary>
    /// Index of the hovered mouseItems entry, or -1; PressStartClick reuses it to report the
    /// keyboard slot number.
    /// </summary>
    public static int MouseHoverItem = -1;
    public static bool MouseHoverLeft = false;
    public static bool MouseHoverRight = false;

    /// <summary>
    /// Set for one frame on a fresh left press over an item's main, left or right rectangle
    /// respectively.
    /// </summary>
    public static bool MouseClickItem = false;
    public static bool MouseClickLeft = false;
    public static bool MouseClickRight = false;

    /// <summary>
    /// Raw scroll wheel change since the last frame, set only while the mouse drives a menu.
    /// </summary>
    public static int MouseScrollDelta = 0;

    /// <summary>
    /// Player whose prompts are being drawn; GetButtonIcon, DrawButtonAttrib and RenderingKeyboard
    /// clamp negative values to slot 0.
    /// </summary>
    public static int RenderingPlayer = 0;

    private enum GamePadType
    {
        Xbox360,
        DualShock4
    }

    /// <summary>
    /// Chosen when a slot's pad first reports connected; it selects which sprite row
    /// DrawButtonAttrib uses for pad icons.
    /// </summary>
    private static GamePadType[] gamepadTypes = new GamePadType[4];

    /// <summary>
    /// Presses seen by MouseWatch, indexed by SDL button number minus one (left, middle, right, X1,
    /// X2). UpdateInput ORs them into the polled state and then clears them, so a press released
    /// before polling still counts for one frame.
    /// </summary>
    private static ButtonState[] clickEvents = new ButtonState[5];
    // Needed for in-window mouse events
    private static SDL.SDL_EventFilter watcher = MouseWatch;

    /// <summary>
    /// Values double as indices: 0 to 10 into gpBindings and mBindings, 0 to 14 into kbBindings, 0
    /// to 9 into actionString. Reordering members therefore changes every binding table and the
    /// meaning of the saved files. Move stands for the four Move_ keys or the left stick.
    /// </summary>
    public enum InputAction
    {
        JumpAccept,
        GrabCancel,
        Attack,
        StrongSaw,
        SwitchWeapons,
        SwitchLoadouts,
        Gun,
        Magic,
        Inventory,
        PauseConfirm,
        WarpRoll,
        Move_UP,
        Move_DOWN,
        Move_LEFT,
        Move_RIGHT,
        Move
    }

    /// <summary>
    /// Inline glyph tokens that GetButtonString returns for actions 0 to 9, in InputAction order.
    /// </summary>
    private static readonly string[] actionString = {
        "[A]",
        "[B]",
        "[X]",
        "[Y]",
        "[r]",
        "[l]",
        "[R]",
        "[L]",
        "[f]",
        "[g]"
    };

    /// <summary>
    /// Maps a gamepad button to a cell number in the button-icon grid of the sprite sheet.
    /// DrawButtonAttrib turns cell n into column n % 16 and row n / 16 of 64-pixel tiles.
    /// </summary>
    private static readonly Dictionary<int, int> buttonAttribs = new Dictionary<int, int>()
    {
        { (int) Buttons.A,      5 }, // A
        { (int) Buttons.B,      6 }, // B
        { (int) Buttons.X,      2 }, // X
        { (int) Buttons.Y,      3 }, // Y
        { (int) Buttons.LeftTrigger,     11 }, // LT
        { (int) Buttons.RightTrigger,    12 }, // RT
        { (int) Buttons.LeftShoulder,  9 }, // LB
        { (int) Buttons.RightShoulder,  10 }, // RB
        { (int) Buttons.Back,   14 }, // Select
        { (int) Buttons.Start,  15 }, // Start
        { (int) Buttons.LeftStick,     7 }, // LS
        { (int) Buttons.RightStick,   8 }  // RS
    };

    /// <summary>
    /// Gamepad button for each of actions 0 to 10; BindButton and LoadControlConfig replace entries
    /// in place.
    /// </summary>
    private static Buttons[] gpBindings =
    {
        Buttons.A,
        Buttons.B,
        Buttons.X,
        Buttons.Y,
        Buttons.RightShoulder,
        Buttons.LeftShoulder,
        Buttons.RightTrigger,
        Buttons.LeftTrigger,
        Buttons.Back,
        Buttons.Start,
        Buttons.RightStick // Until we can spoof dual analogs with different thumbsticks, this'll do
    };

    /// <summary>
    /// Maps prompt characters found in text to actions; B, X and Y are accepted in either case.
    /// DrawButtonAttrib draws characters missing from this table as fixed icons, or throws for
    /// unknown ones.
    /// </summary>
    private static Dictionary<char, InputAction> gpChar = new Dictionary<char, InputAction>()
    {
        { 'A', InputAction.JumpAccept },
        { 'B', InputAction.GrabCancel },
        { 'b', InputAction.GrabCancel },
        { 'X', InputAction.Attack },
        { 'x', InputAction.Attack },
        { 'Y', InputAction.StrongSaw },
        { 'y', InputAction.StrongSaw },
        { 'r', InputAction.SwitchWeapons },
        { 'l', InputAction.SwitchLoadouts },
        { 'R', InputAction.Gun },
        { 'L', InputAction.Magic },
        { 'f', InputAction.Inventory },
        { 'g', InputAction.PauseConfirm },
        { 's', InputAction.WarpRoll },
        { 'S', InputAction.Move }
    };

    /// <summary>
    /// Gameplay keys for actions 0 to 14, including the four move directions. Each default passes
    /// through Keyboard.GetKeyFromScancodeEXT, which treats the listed key as a scancode, so the
    /// defaults follow key position rather than the printed letter.
    /// </summary>
    private static Keys[] kbBindings =
    {
        Keyboard.GetKeyFromScancodeEXT(Keys.Space),
        Keyboard.GetKeyFromScancodeEXT(Keys.E),
        Keyboard.GetKeyFromScancodeEXT(Keys.U),
        Keyboard.GetKeyFromScancodeEXT(Keys.O),
        Keyboard.GetKeyFromScancodeEXT(Keys.Q),
        Keyboard.GetKeyFromScancodeEXT(Keys.Tab),
        Keyboard.GetKeyFromScancodeEXT(Keys.LeftControl),
        Keyboard.GetKeyFromScancodeEXT(Keys.F),
        Keyboard.GetKeyFromScancodeEXT(Keys.Escape),
        Keyboard.GetKeyFromScancodeEXT(Keys.Enter),
        Keyboard.GetKeyFromScancodeEXT(Keys.LeftShift),
        Keyboard.GetKeyFromScancodeEXT(Keys.W),
        Keyboard.GetKeyFromScancodeEXT(Keys.S),
        Keyboard.GetKeyFromScancodeEXT(Keys.A),
        Keyboard.GetKeyFromScancodeEXT(Keys.D)
    };

    /// <summary>
    /// Keys used while MenuMouseMode holds, indexed like kbBindings. Gun, Magic and WarpRoll hold
    /// SDL_SCANCODE_UNKNOWN cast to Keys instead of a real key, so those actions have no menu key
    /// of their own.
    /// </summary>
    private static Keys[] kbMenuBindings =
    {
        Keyboard.GetKeyFromScancodeEXT(Keys.Space),
        Keyboard.GetKeyFromScancodeEXT(Keys.Escape),
        Keyboard.GetKeyFromScancodeEXT(Keys.Q),
        Keyboard.GetKeyFromScancodeEXT(Keys.E),
        Keyboard.GetKeyFromScancodeEXT(Keys.Z),
        Keyboard.GetKeyFromScancodeEXT(Keys.C),
        (Keys) SDL.SDL_Scancode.SDL_SCANCODE_UNKNOWN,
        (Keys) SDL.SDL_Scancode.SDL_SCANCODE_UNKNOWN,
        Keyboard.GetKeyFromScancodeEXT(Keys.Back),
        Keyboard.GetKeyFromScancodeEXT(Keys.Enter),
        (Keys) SDL.SDL_Scancode.SDL_SCANCODE_UNKNOWN,
        Keyboard.GetKeyFromScancodeEXT(Keys.W),
        Keyboard.GetKeyFromScancodeEXT(Keys.S),
        Keyboard.GetKeyFromScancodeEXT(Keys.A),
        Keyboard.GetKeyFromScancodeEXT(Keys.D)
    };

    /// <summary>
    /// Mouse button for each of actions 0 to 10, as an index into the mouse array (0 left, 1 right,
    /// 2 middle, 3 and 4 extra buttons), or -1 for none. The defaults give Attack the left button
    /// and StrongSaw the right.
    /// </summary>
    private static int[] mBindings =
    {
        -1,
        -1,
        0, // LMB
        1, // RMB
        -1,
        -1,
        -1,
        -1,
        -1,
        -1,
        -1
    };

    /// <summary>
    /// Runs a separate minimal game that writes the exception text to crash.txt in SaveDir and
    /// shows it on screen until that window closes; the using block then disposes it.
    /// </summary>
    public static void Crash(Exception e)
    {
        using (CrashGame game = new CrashGame(e.ToString()))
        {
            game.Run();
        }
    }

    /// <summary>
    /// Stand-alone Game with its own window that only draws one block of text; Crash constructs and
    /// runs it.
    /// </summary>
    private class CrashGame : Microsoft.Xna.Framework.Game
    {
        private SpriteFont font;
        private SpriteBatch batch;

        private string text;

        /// <summary>
        /// Writes the log before creating the graphics device manager, so the file exists even if
        /// graphics setup fails later. text first holds the file path and is then replaced by the
        /// message shown on screen.
        /// </summary>
        public CrashGame(string fail)
        {
            text = System.IO.Path.Combine(melvelinPort.SaveDir, "crash.txt");
            System.IO.File.WriteAllText(text, fail);
            text = "The game done crashed! A log has been saved to...\n\n" + text + "\n\n" + fail;
            new GraphicsDeviceManager(this);
            Window.Title = "OH FOR THE LOVE-A PETE";
        }

        protected override void LoadContent()
        {
            this.batch = new SpriteBatch(this.GraphicsDevice);
            // Needs a SpriteFont at Content/Arial; loading throws if the content cannot be found.
            this.font = this.Content.Load<SpriteFont>("Content/Arial");
        }

        protected override void UnloadContent()
        {
            this.batch.Dispose();
            this.font = null;
        }

        protected override void Draw(GameTime gameTime)
        {
            // Draws the whole text from the top-left corner with no wrapping.
            GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.Black);

            this.batch.Begin();
            this.batch.DrawString(
                this.font,
                this.text,
                Microsoft.Xna.Framework.Vector2.Zero,
                Microsoft.Xna.Framework.Color.White
            );
            this.batch.End();

            base.Draw(gameTime);
        }
    }

    /// <summary>
    /// Set by InitVideo and used by ApplyVideo; both stay null until InitVideo runs.
    /// </summary>
    private static Game1 GameInstance;
    private static GraphicsDeviceManager GDM;

    /// <summary>
    /// Points to ApplyVideo once InitVideo has run. Its arguments are monitor index, display-mode
    /// index, window mode and vsync flag, where vsync 0 means on.
    /// </summary>
    public static Action<int, int, int, int> ApplyVideoMode;

    /// <summary>
    /// One list per graphics adapter, in adapter order; each list holds the adapter's Color-format
    /// modes in reverse enumeration order.
    /// </summary>
    public static List<List<DisplayMode>> DisplayModes;
    public static string[] Monitors;
    public static int CurrentMonitor;
    /// <summary>
    /// 0 is fullscreen and 2 is a borderless window; ApplyVideo treats any other value as a plain
    /// window.
    /// </summary>
    public static int CurrentWindowMode;
    public static int CurrentDisplayMode;
    /// <summary>
    /// VSync, Vibration, PauseOnLostFocus and Blood store 0 for on and 1 for off, the reverse of
    /// the True or False written to config.ini.
    /// </summary>
    public static int CurrentVSync;
    public static int CurrentVibration;
    /// <summary>
    /// Volumes are integers read and written as they are; a missing config.ini sets both to 10.
    /// </summary>
    public static int CurrentMusicVolume;
    public static int CurrentSoundVolume;
    public static int PauseOnLostFocus;
    public static int CurrentBlood;

    /// <summary>
    /// Must run before any method that reads GameInstance, GDM or DisplayModes.
    /// </summary>
    public static void InitVideo(Game1 game, GraphicsDeviceManager graphics)
    {
        /* Get adapters first */
        GameInstance = game;
        GDM = graphics;

        int numAdapters = GraphicsAdapter.Adapters.Count;
        Monitors = new string[numAdapters];
        DisplayModes = new List<List<DisplayMode>>();

        for (int i = 0; i < numAdapters; i += 1)
        {
            GraphicsAdapter adapter = GraphicsAdapter.Adapters[i];
            // Adding the index keeps labels distinct when two adapters report the same
            // description.
            Monitors[i] = adapter.Description + " (" + i + ")";
            DisplayModes.Add(new List<DisplayMode>());
            foreach (DisplayMode mode in adapter.SupportedDisplayModes[SurfaceFormat.Color])
            {
                // Inserting at index 0 reverses the enumeration order. GenDisplayList and
                // ApplyVideo both use this reversed list, so their indices agree.
                DisplayModes[i].Insert(0, mode);
            }
        }

        int width, height;
        // Settings are loaded before the mode search. width and height come from config.ini, or
        // from the default adapter's desktop mode when those keys are missing.
        LoadVideoConfig(out width, out height);
        LoadControlConfig();

        // Find the display mode matching the configured size
        CurrentDisplayMode = 0;
        // A saved monitor index beyond the adapters present falls back to adapter 0, so the search
        // below indexes an existing list.
        if (CurrentMonitor >= DisplayModes.Count)
        {
            CurrentMonitor = 0;
        }
        // Picks the first mode whose size matches exactly; if none matches, CurrentDisplayMode
        // stays 0. Example: a configured 1280x720 against [1920x1080, 1600x900, 1280x720] gives 2.
        for (int i = 0; i < DisplayModes[CurrentMonitor].Count; i += 1)
        {
            DisplayMode dm = DisplayModes[CurrentMonitor][i];
            if (dm.Width == width && dm.Height == height)
            {
                CurrentDisplayMode = i;
                break;
            }
        }

        /* Initialize Graphics Details */
        graphics.PreparingDeviceSettings += PrepareDeviceSettings;
        // The back buffer takes the configured size even when no listed mode matched it.
        graphics.PreferredBackBufferWidth = width;
        graphics.PreferredBackBufferHeight = height;
        // Both flags follow the 0-means-on convention: CurrentVSync 0 enables vsync, and window
        // mode 0 is fullscreen.
        graphics.SynchronizeWithVerticalRetrace = (CurrentVSync == 0);
        graphics.IsFullScreen = (CurrentWindowMode == 0);
        ApplyVideoMode = ApplyVideo;
        // The watch calls MouseWatch for each SDL event as it is queued. watcher is a static
        // field, so the delegate handed to native code stays reachable.
        SDL.SDL_AddEventWatch(
            watcher,
            IntPtr.Zero
        );

        // Initialize ScrollManager with specified fullscreen resolution
        director.ScrollManager.Init(
            graphics.GraphicsDevice,
            new Vector2(
                graphics.PreferredBackBufferWidth,
                graphics.PreferredBackBufferHeight
            )
        );
    }

    /// <summary>
    /// Stores the new choices, rebuilds the device at the chosen mode, invalidates screen-sized
    /// resources and saves config.ini. monitor and mode must index DisplayModes; out-of-range
    /// values throw after the four Current fields are already set.
    /// </summary>
    private static void ApplyVideo(
       int monitor,
       int mode,
       int fullscreen,
       int vsync
   ) {
        CurrentMonitor = monitor;
        CurrentDisplayMode = mode;
        CurrentWindowMode = fullscreen;
        CurrentVSync = vsync;

        DisplayMode newDisplayMode = DisplayModes[monitor][mode];
        GDM.PreferredBackBufferWidth = newDisplayMode.Width;
        GDM.PreferredBackBufferHeight = newDisplayMode.Height;
        GDM.SynchronizeWithVerticalRetrace = (vsync == 0);
        GDM.IsFullScreen = (fullscreen == 0);
        // Borderless is set on the window after the device change. Mode 2 also leaves IsFullScreen
        // false, so it gives a borderless window at the chosen size.
        GDM.ApplyChanges();
        GameInstance.Window.IsBorderlessEXT = (fullscreen == 2);

        // ScrollManager and RenderTargets both need reinitialization
        director.ScrollManager.screenSize.X = newDisplayMode.Width;
        director.ScrollManager.screenSize.Y = newDisplayMode.Height;
        // Render targets are recreated at the new size, and each renderer's readyToDraw flag is
        // cleared, marking it not ready until its own code sets the flag again.
        Game1.CreateTargs();
        GameRender.filterRender.readyToDraw = false;
        GameRender.fadeRender.readyToDraw = false;
        GameRender.bloomRender.readyToDraw = false;
        GameRender.threshRender.readyToDraw = false;
        GameRender.mapCompositor.readyToDraw = false;
        // Saves the mode's size rather than its index; InitVideo finds the mode again by matching
        // that size.
        SaveVideoConfig(newDisplayMode.Width, newDisplayMode.Height);
    }

    /// <summary>
    /// Labels such as 1920x1080 in the same order as DisplayModes for CurrentMonitor, so a position
    /// in this list can go straight to ApplyVideoMode as the mode index.
    /// </summary>
    public static string[] GenDisplayList()
    {
        List<DisplayMode> modes = DisplayModes[CurrentMonitor];
        string[] list = new string[modes.Count];
        for (int i = 0; i < list.Length; i += 1)
        {
            list[i] = modes[i].Width + "x" + modes[i].Height;
        }
        return list;
    }

    /// <summary>
    /// Handler for PreparingDeviceSettings, which selects the adapter for CurrentMonitor whenever
    /// the device manager prepares settings.
    /// </summary>
    private static void PrepareDeviceSettings(
        object sender,
        PreparingDeviceSettingsEventArgs e
    )
    {
        try
        {
            e.GraphicsDeviceInformation.Adapter = GraphicsAdapter.Adapters[CurrentMonitor];
        }
        catch
        {
            // An out-of-range CurrentMonitor makes the indexer throw; this resets it to 0 and uses
            // the first adapter.
            CurrentMonitor = 0;
            e.GraphicsDeviceInformation.Adapter = GraphicsAdapter.Adapters[0];
        }
    }

    /// <summary>
    /// SDL calls this for every event as it is added to the queue, which can be before the game
    /// polls the mouse. Only button-down events are recorded, so a click pressed and released
    /// between two polls is still seen. SDL button numbers start at 1, hence the minus one.
    /// </summary>
    private static unsafe int MouseWatch(IntPtr data, IntPtr sdlEvent)
    {
        SDL.SDL_Event* evt = (SDL.SDL_Event*) sdlEvent;
        if (evt->type == SDL.SDL_EventType.SDL_MOUSEBUTTONDOWN)
        {
            clickEvents[evt->button.button - 1] = ButtonState.Pressed;
        }
        return 0;
    }

    /// <summary>
    /// Call once per frame before reading input. Gamepads are always polled; when active is false,
    /// keyboard and mouse state are zeroed, every mouse flag is reset, and the method returns
    /// early.
    /// </summary>
    public static void UpdateInput(bool active)
    {
        /* Pad Update for Mappings */
        for (int i = 0; i < gamepads.Length; i += 1)
        {
            // Shifting before polling gives each pad one frame of history.
            prevGamepads[i] = gamepads[i];
            gamepads[i] = GamePad.GetState((PlayerIndex) i);
            if (gamepads[i].IsConnected)
            {
                isKeyboard[i] = false;
                // The pad type is chosen only on the frame a pad goes from disconnected to
                // connected, by comparing its GUID string with two fixed values; any other GUID
                // counts as Xbox360.
                if (!prevGamepads[i].IsConnected)
                {
                    // Find the controller GUID for button redirection
                    string guid = GamePad.GetGUIDEXT((PlayerIndex) i);
                    if (guid.Equals("4c05c405") || guid.Equals("4c05cc09"))
                    {
                        gamepadTypes[i] = GamePadType.DualShock4;
                    }
                    else
                    {
                        gamepadTypes[i] = GamePadType.Xbox360;
                    }
                }
            }
            else if (!isKeyboard[i])
            {
                // If we previously had something else as an owner, nvm!
                bool alreadyOwned = false;
                // The keyboard goes to this disconnected slot only if no earlier slot has it, and
                // taking it clears every later slot. Example: pads in slots 0 and 2, none in 1 and
                // 3: slot 1 takes the keyboard and slot 3 is cleared. If slot 1's pad then
                // connects, slot 1 drops the keyboard and slot 3 takes it in the same pass.
                for (int j = 0; j < i; j += 1)
                {
                    if (isKeyboard[j])
                    {
                        alreadyOwned = true;
                        break;
                    }
                }
                if (!alreadyOwned)
                {
                    isKeyboard[i] = true;
                    // In this situation, everyone is taking over!!
                    for (int j = i + 1; j < 4; j += 1)
                    {
                        isKeyboard[j] = false;
                    }
                }
            }
        }

        /* Pad-specific stuff ends here! */
        prevKeyboard = keyboard;
        // prevKeyboard is cleared too, so a key still held when input resumes reads as a fresh
        // press on that first frame.
        if (!active)
        {
            keyboard = new KeyboardState();
            prevKeyboard = new KeyboardState();
            prevMouse = new MouseState();
            Array.Clear(clickEvents, 0, clickEvents.Length);
            Array.Clear(mouse, 0, mouse.Length);
            // Reset Mouse Control bullshit
            MouseHoverItem = -1;
            MouseHoverLeft = false;
            MouseHoverRight = false;
            MouseClickItem = false;
            MouseClickLeft = false;
            MouseClickRight = false;
            MouseScrollDelta = 0;
            return;
        }

        /* PC Precise Input Handling */
        keyboard = Keyboard.GetState();
        // ButtonState has Released as 0 and Pressed as 1, so OR-ing with clickEvents gives Pressed
        // when either the poll or the SDL watch saw a press.
        MouseState nextMouse = Mouse.GetState();
        // Extra mouse states are added after the fact...ugh
        ButtonState nextLeft = nextMouse.LeftButton | clickEvents[0];
        ButtonState nextMiddle = nextMouse.MiddleButton | clickEvents[1];
        ButtonState nextRight = nextMouse.RightButton | clickEvents[2];
        ButtonState nextX1 = nextMouse.XButton1 | clickEvents[3];
        ButtonState nextX2 = nextMouse.XButton2 | clickEvents[4];
        // Reset click events
        clickEvents[0] = ButtonState.Released;
        clickEvents[1] = ButtonState.Released;
        clickEvents[2] = ButtonState.Released;
        clickEvents[3] = ButtonState.Released;
        clickEvents[4] = ButtonState.Released;
        // Set/Unset mouse state buttons...
        if (nextLeft == ButtonState.Released)
        {
            // Edge state for each button: released gives 0; pressed now but released in prevMouse
            // gives 2; pressed in both gives 1. The previous state comes from prevMouse alone, so
            // a click caught by the watch and already released reads 2 for one frame and 0 on the
            // next.
            mouse[0] = 0;
        }
        else if (prevMouse.LeftButton == ButtonState.Released)
        {
            mouse[0] = 2;
        }
        else
        {
            mouse[0] = 1;
        }
        // mouse[1] is the right button and mouse[2] the middle one, whereas clickEvents follows
        // SDL order with the middle button second.
        if (nextRight == ButtonState.Released)
        {
            mouse[1] = 0;
        }
        else if (prevMouse.RightButton == ButtonState.Released)
        {
            mouse[1] = 2;
        }
        else
        {
            mouse[1] = 1;
        }
        if (nextMiddle == ButtonState.Released)
        {
            mouse[2] = 0;
        }
        else if (prevMouse.MiddleButton == ButtonState.Released)
        {
            mouse[2] = 2;
        }
        else
        {
            mouse[2] = 1;
        }
        if (nextX1 == ButtonState.Released)
        {
            mouse[3] = 0;
        }
        else if (prevMouse.XButton1 == ButtonState.Released)
        {
            mouse[3] = 2;
        }
        else
        {
            mouse[3] = 1;
        }
        if (nextX2 == ButtonState.Released)
        {
            mouse[4] = 0;
        }
        else if (prevMouse.XButton2 == ButtonState.Released)
        {
            mouse[4] = 2;
        }
        else
        {
            mouse[4] = 1;
        }

        // Reset mouse stuff
        MouseHoverItem = -1;
        // Flags are cleared on every active frame, so they stay false whenever the mouse is not
        // driving a menu.
        MouseHoverLeft = false;
        MouseHoverRight = false;
        MouseClickItem = false;
        MouseClickLeft = false;
        MouseClickRight = false;
        MouseScrollDelta = 0;

        // Now for Menu Mouse stuff...
        if (MenuMouseMode() && OwnerIsKeyboard())
        {
            // Runs only while a menu or pause screen is up and its owner holds the keyboard.
            UpdateMouseMenu(nextMouse);
        }

        // Save mouse back to previous cause UI stuff uses it
        prevMouse = nextMouse;
    }

    /// <summary>
    /// Hit-tests the cursor against the items registered since the last call, then disables them
    /// all. It must run before prevMouse is overwritten, because the scroll delta and the movement
    /// check compare against it; for example, wheel values 360 then 480 give a delta of 120.
    /// </summary>
    private static void UpdateMouseMenu(MouseState nextMouse)
    {
        // Reset Mouse Control bullshit
        MouseHoverItem = -1;
        MouseHoverLeft = false;
        MouseHoverRight = false;
        MouseClickItem = false;
        MouseClickLeft = false;
        MouseClickRight = false;

        // First get the delta
        MouseScrollDelta = (nextMouse.ScrollWheelValue - prevMouse.ScrollWheelValue);

        // Scans every slot, so when several enabled items contain the cursor, the highest index
        // ends up in MouseHoverItem. Arrow rectangles are tested before the main one;
        // Rectangle.Empty contains no point, so items without arrows fall through to the main
        // test.
        for (int i = 0; i < mouseItems.Length; i += 1)
        {
            if (!mouseItems[i].enabled)
            {
                continue;
            }
            if (mouseItems[i].left.Contains(nextMouse.X, nextMouse.Y))
            {
                MouseHoverItem = i;
                MouseHoverLeft = true;
            }
            else if (mouseItems[i].right.Contains(nextMouse.X, nextMouse.Y))
            {
                MouseHoverItem = i;
                MouseHoverRight = true;
            }
            else if (mouseItems[i].rect.Contains(nextMouse.X, nextMouse.Y))
            {
                MouseHoverItem = i;
            }
        }

        // Select? (Only on mouse down so it doesn't accidentally trigger elsewhere)
        if (mouse[0] == 2 && MouseHoverItem > -1)
        {
            // A click needs mouse state 2, a fresh left press; holding the button over an item
            // does nothing more.
            if (MouseHoverLeft)
            {
                MouseClickLeft = true;
            }
            else if (MouseHoverRight)
            {
                MouseClickRight = true;
            }
            else
            {
                MouseClickItem = true;
            }
        }

        // The mouse didn't move and nothing was clicked, so don't hover anything
        if (
            !MouseClickLeft &&
            !MouseClickRight &&
            !MouseClickItem &&
            prevMouse.X == nextMouse.X &&
            prevMouse.Y == nextMouse.Y
        ) {
            // With no click and an unmoved cursor, hover is cleared, so an idle pointer reports no
            // hovered item.
            MouseHoverLeft = false;
            MouseHoverRight = false;
            MouseHoverItem = -1;
        }

        // Next pass disables everything that wasn't visible
        for (int i = 0; i < mouseItems.Length; i += 1)
        {
            // Items must be registered again before the next update to stay clickable.
            mouseItems[i].enabled = false;
        }
    }

    /// <summary>
    /// Registers item which for this frame. width grows by 10 and the box by 5 more; the box is
    /// centred on origin.X with its top at origin.Y. Example: origin (400,300), width 100, height
    /// 20 gives a box at x 345, y 300, 115 wide and 20 tall. which must be below 256.
    /// </summary>
    public static void SetMouseMenuItem(int which, Vector2 origin, float width, float height, float? leftRight)
    {
        float hardcoding = 0;
        width += 10;
        mouseItems[which].Set(new Rectangle(
            (int) (origin.X - width / 2),
            (int) (origin.Y - hardcoding),
            (int) (width + 5),
            (int) height
        ));
        // With leftRight 16 on that box, the left arrow spans x 322 to 338, leaving a 7-pixel gap
        // before the box, and the right arrow starts at 460, the box's right edge; both arrows are
        // as tall as the box.
        if (leftRight != null)
        {
            mouseItems[which].left = new Rectangle(
                (int) (mouseItems[which].rect.X - leftRight.Value - 7),
                mouseItems[which].rect.Y,
                (int) leftRight.Value,
                mouseItems[which].rect.Height
            );
            mouseItems[which].right = new Rectangle(
                mouseItems[which].rect.X + mouseItems[which].rect.Width,
                mouseItems[which].rect.Y,
                (int) leftRight.Value,
                mouseItems[which].rect.Height
            );
        }
    }

    /// <summary>
    /// True when any mouse button is pressed or held and some slot has the keyboard; that slot
    /// number is then left in MouseHoverItem for the caller to read.
    /// </summary>
    public static bool PressStartClick()
    {
        foreach (int button in mouse)
        {
            if (button > 0)
            {
                for (int i = 0; i < isKeyboard.Length; i += 1)
                {
                    if (isKeyboard[i])
                    {
                        MouseHoverItem = i;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Draws the cursor sprite at the latest mouse position, only in menu mouse mode for a keyboard
    /// owner and once the sprite sheet is loaded. It opens and closes SpriteTools.sprite itself, so
    /// it must not be called while that batch is already begun.
    /// </summary>
    public static void DrawMouse()
    {
        if (MenuMouseMode() && OwnerIsKeyboard() && Game1.spritesTex != null)
        {
            SpriteTools.sprite.Begin(
                SpriteSortMode.Immediate,
                BlendState.AlphaBlend
            );
            SpriteTools.sprite.Draw(
                Game1.spritesTex,
                new Vector2(prevMouse.X, prevMouse.Y),
                new Rectangle?(
                    new Rectangle(4, 640, 52, 64)
                ),
                new Microsoft.Xna.Framework.Color(1f, 1f, 1f, 1f),
                -1f,
                new Vector2(32f, 4f),
                1f,
                SpriteEffects.None,
                1f
            );
            SpriteTools.sprite.End();
        }
    }

    /// <summary>
    /// Draws an aiming reticle at the cursor, rotated by the angle from the keyboard player's
    /// character to the cursor. Owner 0 is used when the first main player's slot has the keyboard.
    /// Owner 1 is used only in the co-op campaign with no active net session, when the partner slot
    /// (mainPlayer[0] with its low bit flipped) has the keyboard.
    /// </summary>
    public static void DrawMouseHUD(SpriteBatch sprite, int threedee)
    {
        int owner;
        if (isKeyboard[Game1.mainPlayer[0]])
        {
            owner = 0;
        }
        else if (
            Game1.levelMgr.currentTrack == IxdaRo.levels.LevelManager.COOP_CAMPAIGN &&
            !Game1.netSession.IsActive() &&
            isKeyboard[Game1.mainPlayer[0] ^ 1]
        ) {
            owner = 1;
        }
        else
        {
            return;
        }

        // Nothing is drawn while the inventory is open.
        if (Game1.hud.invMgr.IsActive())
        {
            return;
        }

        Vector2 charPos = director.ScrollManager.GetScreenLoc(
            Game1.character[owner].charUpdate.loc,
            0
        );
        Vector2 mousePos = new Vector2(prevMouse.X, prevMouse.Y);
        Vector2 dist = mousePos - charPos;
        float dir = Trig.GetAngle(Vector2.Zero, dist);

        // Alpha 204 of 255 draws the reticle at 80 percent opacity, and the origin centres the
        // 64-pixel tile on the cursor.
        sprite.Draw(
            Game1.spritesTex,
            mousePos,
            new Rectangle(0, 768, 64, 64),
            new Microsoft.Xna.Framework.Color(255, 255, 255, 204),
            dir,
            new Vector2(32, 32),
            1,
            SpriteEffects.None,
            1
        );
    }

    /// <summary>
    /// Held-state query. In menu mode a keyboard slot uses the menu key. Otherwise it uses the
    /// bound key, or the bound mouse button in state 1 or 2. A pad slot tests its bound button. The
    /// gameplay and pad paths index 11-entry tables, so they suit actions 0 to 10 only.
    /// </summary>
    public static bool GetInputDigital(int player, InputAction action)
    {
        if (isKeyboard[player])
        {
            if (MenuMouseMode())
            {
                return keyboard.IsKeyDown(kbMenuBindings[(int) action]);
            }
            // This local shadows the mouse field; melvelinPort.mouse below refers to the state
            // array.
            int mouse = mBindings[(int) action];
            if (!keyboard.IsKeyDown(kbBindings[(int) action]))
            {
                return (mouse > -1 && melvelinPort.mouse[mouse] > 0);
            }
            return true;
        }
        return gamepads[player].IsButtonDown(gpBindings[(int) action]);
    }

    /// <summary>
    /// Press-edge query, true only on the frame the input goes down. A keyboard slot needs the key
    /// down now and up in prevKeyboard; failing that, the bound mouse button must be in state 2. A
    /// pad slot compares against prevGamepads.
    /// </summary>
    public static bool GetInputClicked(int player, InputAction action)
    {
        if (isKeyboard[player])
        {
            Keys key;
            if (MenuMouseMode())
            {
                key = kbMenuBindings[(int) action];
                if (keyboard.IsKeyDown(key))
                {
                    return prevKeyboard.IsKeyUp(key);
                }
                return false;
            }
            key = kbBindings[(int) action];

            int mouse = mBindings[(int) action];
            if (!keyboard.IsKeyDown(key) || !prevKeyboard.IsKeyUp(key))
            {
                return (mouse > -1 && melvelinPort.mouse[mouse] == 2);
            }
            return true;
        }
        if (gamepads[player].IsButtonDown(gpBindings[(int) action]))
        {
            return prevGamepads[player].IsButtonUp(gpBindings[(int) action]);
        }
        return false;
    }

    /// <summary>
    /// Keys, mouse buttons and digital pad buttons give 0 or 1. Only when an action is bound to a
    /// trigger does it return that trigger's analog depth from 0 to 1.
    /// </summary>
    public static float GetInputAnalog(int player, InputAction action)
    {
        if (isKeyboard[player])
        {
            if (MenuMouseMode())
            {
                return keyboard.IsKeyDown(kbMenuBindings[(int) action]) ? 1.0f : 0.0f;
            }
            int mouse = mBindings[(int) action];
            return (
                keyboard.IsKeyDown(kbBindings[(int) action]) ||
                (mouse > -1 && melvelinPort.mouse[mouse] > 0)
            ) ? 1.0f : 0.0f;
        }
        Buttons button = gpBindings[(int) action];
        if (button == Buttons.LeftTrigger)
        {
            return gamepads[player].Triggers.Left;
        }
        if (button == Buttons.RightTrigger)
        {
            return gamepads[player].Triggers.Right;
        }
        return gamepads[player].IsButtonDown(button) ? 1.0f : 0.0f; // Deal with it
    }

    /// <summary>
    /// Direction for Move or WarpRoll; any other action throws. Keyboard results treat up as +Y,
    /// and opposite keys cancel out. Diagonals are not normalized: W and D give (1,1), with a
    /// length of about 1.41.
    /// </summary>
    public static Vector2 GetInputStick(int player, InputAction action)
    {
        if (isKeyboard[player])
        {
            bool menu = MenuMouseMode();
            Keys[] keys = menu ? kbMenuBindings : kbBindings;
            Keys LStickUp, LStickLeft, LStickDown, LStickRight;
            if (action == InputAction.Move)
            {
                LStickUp = keys[(int) InputAction.Move_UP];
                LStickLeft = keys[(int) InputAction.Move_LEFT];
                LStickDown = keys[(int) InputAction.Move_DOWN];
                LStickRight = keys[(int) InputAction.Move_RIGHT];
            }
            else if (action == InputAction.WarpRoll)
            {
                // Only handle directional input if WarpRoll is held
                if (keyboard.IsKeyUp(kbBindings[(int) InputAction.WarpRoll]))
                {
                    return Vector2.Zero;
                }
                // The held check above reads the gameplay WarpRoll key even in menu mode, while
                // the direction keys come from whichever key set is active.
                LStickUp = keys[(int) InputAction.Move_UP];
                LStickLeft = keys[(int) InputAction.Move_LEFT];
                LStickDown = keys[(int) InputAction.Move_DOWN];
                LStickRight = keys[(int) InputAction.Move_RIGHT];
            }
            else
            {
                throw new NotImplementedException("How did you get here?!");
            }
            Vector2 res = Vector2.Zero;
            if (keyboard.IsKeyDown(LStickUp))
            {
                res.Y += 1.0f;
            }
            if (keyboard.IsKeyDown(LStickLeft))
            {
                res.X -= 1.0f;
            }
            if (keyboard.IsKeyDown(LStickDown))
            {
                res.Y -= 1.0f;
            }
            if (keyboard.IsKeyDown(LStickRight))
            {
                res.X += 1.0f;
            }
            return res;
        }

        // On a pad, WarpRoll reads the right stick; the default WarpRoll button binding is
        // pressing that same stick.
        if (action == InputAction.Move)
        {
            return gamepads[player].ThumbSticks.Left;
        }
        if (action == InputAction.WarpRoll)
        {
            return gamepads[player].ThumbSticks.Right;
        }

        throw new NotImplementedException("How did you get here?!");
    }

    /// <summary>
    /// For a keyboard slot, aim is the unit vector from the character's screen position to the
    /// cursor, with Y flipped so up is positive. Example: character at (100,100) and cursor at
    /// (103,96) give (3,-4), flipped to (3,4), normalized to (0.6,0.8). A cursor exactly on the
    /// character returns (0,0), since Normalize is skipped. Pad slots return the raw left stick.
    /// </summary>
    public static Vector2 GetInputAim(int player, Vector2 pos)
    {
        if (isKeyboard[player])
        {
            Vector2 charPos = director.ScrollManager.GetScreenLoc(
                Game1.character[player].charUpdate.loc,
                0
            );
            Vector2 mousePos = new Vector2(prevMouse.X, prevMouse.Y);
            Vector2 dist = mousePos - charPos;
            dist.Y *= -1;
            if (dist.X != 0 || dist.Y != 0)
            {
                dist.Normalize();
            }
            return dist;
        }

        return gamepads[player].ThumbSticks.Left;
    }

    /// <summary>
    /// Press edges for menu navigation. Keyboard slots use the fixed arrow keys rather than
    /// kbBindings; pads compare the D-pad against prevGamepads.
    /// </summary>
    public static void GetInputDPad(
        int player,
        out bool up, out bool down,
        out bool left, out bool right
    ) {
        if (isKeyboard[player])
        {
            up = keyboard.IsKeyDown(Keys.Up) && prevKeyboard.IsKeyUp(Keys.Up);
            down = keyboard.IsKeyDown(Keys.Down) && prevKeyboard.IsKeyUp(Keys.Down);
            left = keyboard.IsKeyDown(Keys.Left) && prevKeyboard.IsKeyUp(Keys.Left);
            right = keyboard.IsKeyDown(Keys.Right) && prevKeyboard.IsKeyUp(Keys.Right);
            return;
        }
        GamePadDPad pad = gamepads[player].DPad;
        up = (
            pad.Up == ButtonState.Pressed &&
            prevGamepads[player].DPad.Up == ButtonState.Released
        );
        down = (
            pad.Down == ButtonState.Pressed &&
            prevGamepads[player].DPad.Down == ButtonState.Released
        );
        left = (
            pad.Left == ButtonState.Pressed &&
            prevGamepads[player].DPad.Left == ButtonState.Released
        );
        right = (
            pad.Right == ButtonState.Pressed &&
            prevGamepads[player].DPad.Right == ButtonState.Released
        );
    }

    /// <summary>
    /// Held state rather than edges, from the same sources as GetInputDPad.
    /// </summary>
    public static void GetDPadUpDown(int player, out bool up, out bool down)
    {
        if (isKeyboard[player])
        {
            up = keyboard.IsKeyDown(Keys.Up);
            down = keyboard.IsKeyDown(Keys.Down);
            return;
        }
        up = gamepads[player].DPad.Up == ButtonState.Pressed;
        down = gamepads[player].DPad.Down == ButtonState.Pressed;
    }

    /// <summary>
    /// Sends the same strength to both motors, only for pad slots and only when CurrentVibration is
    /// 0, which means on.
    /// </summary>
    public static void SetUserVibration(int player, float rumble)
    {
        if (!isKeyboard[player] && CurrentVibration == 0)
        {
            GamePad.SetVibration((PlayerIndex) player, rumble, rumble);
        }
    }

    /// <summary>
    /// A slot counts as present if its pad is connected or it has the keyboard.
    /// </summary>
    public static bool IsUserConnected(int player)
    {
        return (gamepads[player].IsConnected || isKeyboard[player]);
    }

    /// <summary>
    /// Text label used when the rendering player or the menu owner has the keyboard. In menu mode
    /// it is the menu key unless ForceNoMenuString is set; otherwise the mouse name if a button is
    /// bound, else the gameplay key, each wrapped in parentheses. Pad users get fallback unchanged.
    /// </summary>
    public static string GetButtonIcon(InputAction action, string fallback)
    {
        int owner = Math.Max(RenderingPlayer, 0);
        if (isKeyboard[owner] || OwnerIsKeyboard())
        {
            if (MenuMouseMode() && !ForceNoMenuString)
            {
                return "(" + kbMenuBindings[(int) action].ToString() + ")";
            }
            if (mBindings[(int) action] > -1)
            {
                return "(" + GetMouseString(action) + ")";
            }
            return "(" + kbBindings[(int) action].ToString() + ")";
        }
        return fallback;
    }

    /// <summary>
    /// Actions 0 to 9 return their glyph token; 10 to 14 return the keyboard key in parentheses,
    /// whoever is playing.
    /// </summary>
    public static string GetButtonString(InputAction action)
    {
        if ((int) action >= 10)
        {
            return "(" + kbBindings[(int) action].ToString() + ")";
        }
        return actionString[(int) action];
    }

    /// <summary>
    /// Indices 0 to 2 use localized names. Other bound indices show as MB plus a number counted
    /// from 1, so index 3 gives MB 4 and index 4 gives MB 5.
    /// </summary>
    public static string GetMouseString(InputAction action)
    {
        int mouse = mBindings[(int) action];
        if (mouse == -1)
        {
            return "---";
        }
        else if (mouse == 0)
        {
            return WelnovoText.pc_leftmb;
        }
        else if (mouse == 1)
        {
            return WelnovoText.pc_rightmb;
        }
        else if (mouse == 2)
        {
            return WelnovoText.pc_middlemb;
        }
        return "MB " + (mouse + 1);
    }

    /// <summary>
    /// Draws one inline prompt glyph for the character attrib. Characters missing from gpChar pick
    /// a fixed icon cell. The rest resolve to an action and draw keyboard text, a mouse icon, or
    /// the pad icon for the player being rendered.
    /// </summary>
    public static void DrawButtonAttrib(
        char attrib,
        Vector2 position,
        Microsoft.Xna.Framework.Color color,
        float rotation,
        Vector2 origin,
        float scale,
        SpriteEffects effects,
        float layerDepth
    ) {
        if (!gpChar.ContainsKey(attrib))
        {
            // Non-button attribs, draw titlecard style
            int index;
            // Fixed icons use the same 16-column grid of 64-pixel tiles starting at y 640: index
            // 13 ('D') gives x 832, y 640, and index 16 ('z') wraps to x 0, y 704. Any other
            // unlisted character throws.
            if (attrib == 'u')
            {
                index = 0;
            }
            else if (attrib == 'd')
            {
                index = 1;
            }
            else if (attrib == '/')
            {
                index = 4;
            }
            else if (attrib == 'D')
            {
                index = 13;
            }
            else if (attrib == 'z')
            {
                index = 16;
            }
            else if (attrib == 'e')
            {
                index = 17;
            }
            else if (attrib == 'a')
            {
                index = 18;
            }
            else if (attrib == 'h')
            {
                index = 19;
            }
            else if (attrib == 'c')
            {
                index = 20;
            }
            else
            {
                throw new NotImplementedException("How did you get here?!");
            }
            SpriteTools.sprite.Draw(
                Game1.spritesTex,
                position,
                new Rectangle((index % 16) * 64, 640 + (index / 16) * 64, 64, 64),
                color,
                rotation,
                origin,
                scale,
                effects,
                layerDepth
            );
            return;
        }

        InputAction action = gpChar[attrib];
        string buttonString;
        int owner = Math.Max(RenderingPlayer, 0);
        // Keyboard prompts draw as text, except that outside the controls menu an action bound to
        // the left, right or middle button gets a mouse icon.
        if (isKeyboard[owner] || OwnerIsKeyboard())
        {
            if (action == InputAction.Move)
            {
                // No one key moves: the four move keys, as GetInputStick reads them
                Keys[] keys = (MenuMouseMode() && !ForceNoMenuString) ? kbMenuBindings : kbBindings;
                // With the gameplay defaults, on a layout that keeps those scancodes as their
                // usual letters, this reads (WASD), in the order up, left, down, right.
                buttonString = "(" + keys[(int) InputAction.Move_UP] + keys[(int) InputAction.Move_LEFT] + keys[(int) InputAction.Move_DOWN] + keys[(int) InputAction.Move_RIGHT] + ")";
            }
            else if (MenuMouseMode() && !ForceNoMenuString)
            {
                buttonString = "(" + kbMenuBindings[(int) action].ToString() + ")";
            }
            else if (mBindings[(int) action] > -1 && !InControlsMenu)
            {
                // Mouse icons sit in a row at y 1152 starting from x 896, one tile per button, so
                // the right button (1) draws from x 960.
                if (mBindings[(int) action] < 3)
                {
                    SpriteTools.sprite.Draw(
                        Game1.spritesTex,
                        position,
                        new Rectangle(
                            896 + mBindings[(int) action] * 64,
                            1152, 64, 64
                        ),
                        color,
                        rotation,
                        origin,
                        scale,
                        effects,
                        layerDepth
                    );
                    return;
                }
                else
                {
                    buttonString = "(" + GetMouseString(action) + ")";
                }
            }
            else
            {
                buttonString = "(" + kbBindings[(int) action].ToString() + ")";
            }
            // Text is drawn 16 pixels above position at scale divided by 0.55, so a scale of 0.55
            // draws the text at size 1.
            Text.DrawCText(
                SpriteTools.sprite,
                position - new Vector2(0, 16),
                new System.Text.StringBuilder(buttonString),
                color,
                scale / 0.55f,
                1
            );
            return;
        }
        // Move uses the left-stick cell; other actions use the cell of their bound button.
        // Example: Attack bound to X gives cell 2, drawn from x 128 at y 640 for Xbox360 pads or y
        // 1216 for DualShock4. Only the alpha of color is kept, and the icon is tinted white.
        int attrib2 = buttonAttribs[(int) (action == InputAction.Move ? Buttons.LeftStick : gpBindings[(int) action])];
        int sprOffset = (gamepadTypes[owner]
            == GamePadType.DualShock4) ? 1216 : 640;
        SpriteTools.sprite.Draw(
            Game1.spritesTex,
            position,
            new Rectangle(
                (attrib2 % 16) * 64,
                sprOffset + (attrib2 / 16) * 64,
                64, 64
            ),
            new Microsoft.Xna.Framework.Color(255, 255, 255, (int)color.A),
            rotation,
            origin,
            scale,
            effects,
            layerDepth
        );
    }

    /// <summary>
    /// Gives action the button. If another action already had it, that action receives this
    /// action's old button and its index is returned; otherwise the result is -1. controls.ini is
    /// saved either way, and the search covers all 11 pad entries.
    /// </summary>
    public static int BindButton(InputAction action, Buttons button)
    {
        // If something else has what we're binding, swap with it
        int res = -1;
        for (int i = 0; i < 11; i += 1)
        {
            if (i != (int) action && gpBindings[i] == button)
            {
                res = i;
                gpBindings[i] = gpBindings[(int) action];
                break;
            }
        }
        gpBindings[(int) action] = button;
        SaveControlConfig();
        return res;
    }

    /// <summary>
    /// Same swap as BindButton, over all 15 keyboard entries. Example: binding Space to Attack
    /// while JumpAccept holds Space moves Attack's old key to JumpAccept and returns 0.
    /// </summary>
    public static int BindKey(InputAction action, Keys keys)
    {
        // If something else has what we're binding, swap with it
        int res = -1;
        for (int i = 0; i < 15; i += 1)
        {
            if (i != (int) action && kbBindings[i] == keys)
            {
                res = i;
                kbBindings[i] = kbBindings[(int) action];
                break;
            }
        }
        kbBindings[(int) action] = keys;
        SaveControlConfig();
        return res;
    }

    /// <summary>
    /// Same swap over the 11 mouse entries. Example: binding the right button (1) to Attack while
    /// StrongSaw holds it by default gives StrongSaw the left button (0) and returns 3.
    /// </summary>
    public static int BindMouse(InputAction action, int mouse)
    {
        // If something else has what we're binding, swap with it
        int res = -1;
        for (int i = 0; i < 11; i += 1)
        {
            if (i != (int) action && mBindings[i] == mouse)
            {
                res = i;
                mBindings[i] = mBindings[(int) action];
                break;
            }
        }
        mBindings[(int) action] = mouse;
        SaveControlConfig();
        return res;
    }

    /// <summary>
    /// Restores the default pad layout in a new array and saves it immediately.
    /// </summary>
    public static void ResetGamePadControls()
    {
        gpBindings = new Buttons[]
        {
            Buttons.A,
            Buttons.B,
            Buttons.X,
            Buttons.Y,
            Buttons.RightShoulder,
            Buttons.LeftShoulder,
            Buttons.RightTrigger,
            Buttons.LeftTrigger,
            Buttons.Back,
            Buttons.Start,
            Buttons.RightStick // Until we can spoof dual analogs in a clean way, this'll do
        };
        SaveControlConfig();
    }

    /// <summary>
    /// Restores the default keys through the same scancode lookup as the initial table, then saves.
    /// </summary>
    public static void ResetKeyboardControls()
    {
        kbBindings = new Keys[]
        {
            Keyboard.GetKeyFromScancodeEXT(Keys.Space),
            Keyboard.GetKeyFromScancodeEXT(Keys.E),
            Keyboard.GetKeyFromScancodeEXT(Keys.U),
            Keyboard.GetKeyFromScancodeEXT(Keys.O),
            Keyboard.GetKeyFromScancodeEXT(Keys.Q),
            Keyboard.GetKeyFromScancodeEXT(Keys.Tab),
            Keyboard.GetKeyFromScancodeEXT(Keys.LeftControl),
            Keyboard.GetKeyFromScancodeEXT(Keys.F),
            Keyboard.GetKeyFromScancodeEXT(Keys.Escape),
            Keyboard.GetKeyFromScancodeEXT(Keys.Enter),
            Keyboard.GetKeyFromScancodeEXT(Keys.LeftShift),
            Keyboard.GetKeyFromScancodeEXT(Keys.W),
            Keyboard.GetKeyFromScancodeEXT(Keys.S),
            Keyboard.GetKeyFromScancodeEXT(Keys.A),
            Keyboard.GetKeyFromScancodeEXT(Keys.D)
        };
        SaveControlConfig();
    }

    /// <summary>
    /// Restores the default mouse layout, left button to Attack and right to StrongSaw, then saves.
    /// </summary>
    public static void ResetMouseControls()
    {
        mBindings = new int[]
        {
            -1,
            -1,
            0, // LMB
            1, // RMB
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1
        };
        SaveControlConfig();
    }

    /// <summary>
    /// True when the player whose prompts are being drawn has the keyboard.
    /// </summary>
    public static bool RenderingKeyboard()
    {
        return isKeyboard[Math.Max(RenderingPlayer, 0)];
    }

    /// <summary>
    /// During a pause, the menu's owner index is mapped through mainPlayer to a slot; otherwise the
    /// first main player's slot is used.
    /// </summary>
    public static int GetMenuOwner()
    {
        if (Game1.menuMgr != null && Game1.menuMgr.pauseMode)
        {
            return Game1.mainPlayer[Game1.menuMgr.owner];
        }
        return Game1.mainPlayer[0];
    }

    public static bool OwnerIsKeyboard()
    {
        int owner = GetMenuOwner();
        return isKeyboard[owner];
    }

    /// <summary>
    /// True during a pause menu or while the game state is Menu; while it holds, input queries
    /// switch to kbMenuBindings and UpdateInput handles menu mouse items.
    /// </summary>
    private static bool MenuMouseMode()
    {
        return (Game1.menuMgr != null && Game1.menuMgr.pauseMode) ||
            GameState.state == GameState.State.Menu;
    }

    /// <summary>
    /// width and height start from the default adapter's desktop mode, so a file without those keys
    /// keeps the desktop size. A missing file is first written with defaults and then read back
    /// like any other. Lines are split at '='; unknown keys and lines without '=' are skipped, and
    /// malformed numbers or booleans throw FormatException.
    /// </summary>
    private static void LoadVideoConfig(out int width, out int height)
    {
        string path = System.IO.Path.Combine(ConfigDir, "config.ini");
        width = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
        height = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
        if (!System.IO.File.Exists(path))
        {
            CurrentMonitor = 0;
            CurrentWindowMode = 0;
            CurrentVSync = 0;
            CurrentVibration = 0;
            CurrentBlood = 0;
            PauseOnLostFocus = 0;
            CurrentMusicVolume = 10;
            CurrentSoundVolume = 10;
            SaveVideoConfig(width, height);
        }

        string[] iniParse = System.IO.File.ReadAllLines(path);
        string[] setting;
        foreach (string line in iniParse)
        {
            if (line.Contains("="))
            {
                setting = line.Split('=');
                if (setting[0] == "display")
                {
                    CurrentMonitor = Convert.ToInt32(setting[1]);
                }
                else if (setting[0] == "display_width")
                {
                    width = Convert.ToInt32(setting[1]);
                }
                else if (setting[0] == "display_height")
                {
                    height = Convert.ToInt32(setting[1]);
                }
                else if (setting[0] == "window_mode")
                {
                    CurrentWindowMode = Convert.ToInt32(setting[1]);
                }
                else if (setting[0] == "vsync")
                {
                    // The file holds True or False; the field stores the inverse as 0 for on,
                    // matching how the rest of the code tests these fields.
                    CurrentVSync = Convert.ToBoolean(setting[1]) ? 0 : 1;
                }
                else if (setting[0] == "vibration")
                {
                    CurrentVibration = Convert.ToBoolean(setting[1]) ? 0 : 1;
                }
                else if (setting[0] == "music_volume")
                {
                    CurrentMusicVolume = Convert.ToInt32(setting[1]);
                }
                else if (setting[0] == "sound_volume")
                {
                    CurrentSoundVolume = Convert.ToInt32(setting[1]);
                }
                else if (setting[0] == "pause_on_lost_focus")
                {
                    PauseOnLostFocus = Convert.ToBoolean(setting[1]) ? 0 : 1;
                }
                else if (setting[0] == "blood")
                {
                    CurrentBlood = Convert.ToBoolean(setting[1]) ? 0 : 1;
                }
            }
        }
    }

    /// <summary>
    /// Writes every setting in one pass: {0} is the line break, and the other placeholders fill the
    /// key=value pairs in order. Booleans come from the 0-means-on fields, so CurrentVSync 0 writes
    /// vsync=True.
    /// </summary>
    private static void SaveVideoConfig(int width, int height)
    {
        string path = System.IO.Path.Combine(ConfigDir, "config.ini");
        System.IO.File.WriteAllText(
            path,
            String.Format(
                "display={1}{0}" +
                "display_width={2}{0}" +
                "display_height={3}{0}" +
                "window_mode={4}{0}" +
                "vsync={5}{0}" +
                "vibration={6}{0}" +
                "music_volume={7}{0}" +
                "sound_volume={8}{0}" +
                "pause_on_lost_focus={9}{0}" +
                "blood={10}",
                Environment.NewLine,
                CurrentMonitor,
                width,
                height,
                CurrentWindowMode,
                (CurrentVSync == 0),
                (CurrentVibration == 0),
                CurrentMusicVolume,
                CurrentSoundVolume,
                (PauseOnLostFocus == 0),
                (CurrentBlood == 0)
            )
        );
    }

    /// <summary>
    /// Reads key=value lines into the three binding tables by action name; a missing file is first
    /// written from the current tables. Buttons and Keys values are parsed by enum name, so an
    /// unknown name throws; mouse values are integers such as -1 or 0.
    /// </summary>
    private static void LoadControlConfig()
    {
        string iniPath = System.IO.Path.Combine(ConfigDir, "controls.ini");
        if (!System.IO.File.Exists(iniPath))
        {
            SaveControlConfig();
        }

        string[] iniParse = System.IO.File.ReadAllLines(iniPath);
        string[] setting;
        foreach (string line in iniParse)
        {
            if (line.Contains("="))
            {
                setting = line.Split('=');
                {
                    if (setting[0] == "gp_JumpAccept")
                    {
                        gpBindings[0] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_GrabCancel")
                    {
                        gpBindings[1] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_Attack")
                    {
                        gpBindings[2] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_StrongSaw")
                    {
                        gpBindings[3] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_SwitchWeapons")
                    {
                        gpBindings[4] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_SwitchLoadouts")
                    {
                        gpBindings[5] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_Gun")
                    {
                        gpBindings[6] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_Magic")
                    {
                        gpBindings[7] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_Inventory")
                    {
                        gpBindings[8] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_WarpRoll")
                    {
                        // gp_WarpRoll fills slot 10 and gp_PauseConfirm slot 9, matching
                        // InputAction, although the two appear in the other order here.
                        gpBindings[10] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "gp_PauseConfirm")
                    {
                        gpBindings[9] = (Buttons) Enum.Parse(
                            typeof(Buttons),
                            setting[1]
                        );
                    }

                    else if (setting[0] == "kb_JumpAccept")
                    {
                        kbBindings[0] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_GrabCancel")
                    {
                        kbBindings[1] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_Attack")
                    {
                        kbBindings[2] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_StrongSaw")
                    {
                        kbBindings[3] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_SwitchWeapons")
                    {
                        kbBindings[4] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_SwitchLoadouts")
                    {
                        kbBindings[5] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_Gun")
                    {
                        kbBindings[6] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_Magic")
                    {
                        kbBindings[7] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_Inventory")
                    {
                        kbBindings[8] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_PauseConfirm")
                    {
                        kbBindings[9] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_WarpRoll")
                    {
                        kbBindings[10] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_MoveUp")
                    {
                        kbBindings[11] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_MoveDown")
                    {
                        kbBindings[12] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_MoveLeft")
                    {
                        kbBindings[13] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }
                    else if (setting[0] == "kb_MoveRight")
                    {
                        kbBindings[14] = (Keys) Enum.Parse(
                            typeof(Keys),
                            setting[1]
                        );
                    }

                    else if (setting[0] == "m_JumpAccept")
                    {
                        mBindings[0] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_GrabCancel")
                    {
                        mBindings[1] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_Attack")
                    {
                        mBindings[2] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_StrongSaw")
                    {
                        mBindings[3] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_SwitchWeapons")
                    {
                        mBindings[4] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_SwitchLoadouts")
                    {
                        mBindings[5] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_Gun")
                    {
                        mBindings[6] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_Magic")
                    {
                        mBindings[7] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_Inventory")
                    {
                        mBindings[8] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_PauseConfirm")
                    {
                        mBindings[9] = Convert.ToInt32(setting[1]);
                    }
                    else if (setting[0] == "m_WarpRoll")
                    {
                        mBindings[10] = Convert.ToInt32(setting[1]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// gp_WarpRoll uses placeholder {37} because gpBindings[10] is passed last, after the mouse
    /// entries; line order in the file differs from argument order, but each key still gets its own
    /// table entry.
    /// </summary>
    private static void SaveControlConfig()
    {
        string path = System.IO.Path.Combine(ConfigDir, "controls.ini");
        System.IO.File.WriteAllText(
            path,
            String.Format(
                "gp_JumpAccept={1}{0}" +
                "gp_GrabCancel={2}{0}" +
                "gp_Attack={3}{0}" +
                "gp_StrongSaw={4}{0}" +
                "gp_SwitchWeapons={5}{0}" +
                "gp_SwitchLoadouts={6}{0}" +
                "gp_Gun={7}{0}" +
                "gp_Magic={8}{0}" +
                "gp_Inventory={9}{0}" +
                "gp_PauseConfirm={10}{0}" +
                "gp_WarpRoll={37}{0}" +

                "kb_JumpAccept={11}{0}" +
                "kb_GrabCancel={12}{0}" +
                "kb_Attack={13}{0}" +
                "kb_StrongSaw={14}{0}" +
                "kb_SwitchWeapons={15}{0}" +
                "kb_SwitchLoadouts={16}{0}" +
                "kb_Gun={17}{0}" +
                "kb_Magic={18}{0}" +
                "kb_Inventory={19}{0}" +
                "kb_PauseConfirm={20}{0}" +
                "kb_WarpRoll={21}{0}" +
                "kb_MoveUp={22}{0}" +
                "kb_MoveDown={23}{0}" +
                "kb_MoveLeft={24}{0}" +
                "kb_MoveRight={25}{0}" +

                "m_JumpAccept={26}{0}" +
                "m_GrabCancel={27}{0}" +
                "m_Attack={28}{0}" +
                "m_StrongSaw={29}{0}" +
                "m_SwitchWeapons={30}{0}" +
                "m_SwitchLoadouts={31}{0}" +
                "m_Gun={32}{0}" +
                "m_Magic={33}{0}" +
                "m_Inventory={34}{0}" +
                "m_PauseConfirm={35}{0}" +
                "m_WarpRoll={36}{0}",

                Environment.NewLine,
                gpBindings[0],
                gpBindings[1],
                gpBindings[2],
                gpBindings[3],
                gpBindings[4],
                gpBindings[5],
                gpBindings[6],
                gpBindings[7],
                gpBindings[8],
                gpBindings[9],

                kbBindings[0],
                kbBindings[1],
                kbBindings[2],
                kbBindings[3],
                kbBindings[4],
                kbBindings[5],
                kbBindings[6],
                kbBindings[7],
                kbBindings[8],
                kbBindings[9],
                kbBindings[10],
                kbBindings[11],
                kbBindings[12],
                kbBindings[13],
                kbBindings[14],

                mBindings[0],
                mBindings[1],
                mBindings[2],
                mBindings[3],
                mBindings[4],
                mBindings[5],
                mBindings[6],
                mBindings[7],
                mBindings[8],
                mBindings[9],
                mBindings[10],
                gpBindings[10]
            )
        );
    }

    /// <summary>
    /// Picks a per-user config folder from SDL's platform name: XDG_CONFIG_HOME or HOME/.config on
    /// Linux, HOME/Library/Application Support on Mac OS X, and the roaming application data folder
    /// on Windows, each with GameName appended. Without HOME it returns the working directory
    /// without creating anything; other platforms throw.
    /// </summary>
    private static string GetConfigDir()
    {
        string path = String.Empty;
        string platform = SDL.SDL_GetPlatform();
        if (platform.Equals("Linux"))
        {
            path = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            if (String.IsNullOrEmpty(path))
            {
                path = Environment.GetEnvironmentVariable("HOME");
                if (String.IsNullOrEmpty(path))
                {
                    // Oh well
                    return ".";
                }
                path = System.IO.Path.Combine(
                    path,
                    ".config"
                );
            }
            path = System.IO.Path.Combine(
                path,
                GameName
            );
        }
        else if (platform.Equals("Mac OS X"))
        {
            path = Environment.GetEnvironmentVariable("HOME");
            if (String.IsNullOrEmpty(path))
            {
                // Oh well
                return ".";
            }
            path = System.IO.Path.Combine(
                path,
                "Library/Application Support",
                GameName
            );
        }
        else if (platform.Equals("Windows"))
        {
            path = System.IO.Path.Combine(
                Environment.GetFolderPath(
                    System.Environment.SpecialFolder.ApplicationData
                ),
                GameName
            );
        }
        else
        {
            throw new NotSupportedException("Unhandled SDL2 platform!");
        }

        // CreateDirectory also makes any missing parent folders, so later file writes into this
        // path have a folder to land in.
        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(
                path
            );
        }

        return path;
    }

    /// <summary>
    /// Same scheme as GetConfigDir, but Linux uses XDG_DATA_HOME or HOME/.local/share; on Mac OS X
    /// and Windows both methods return the same folder.
    /// </summary>
    private static string GetSaveDir()
    {
        string platform = SDL.SDL_GetPlatform();
        string path;
        if (platform.Equals("Linux"))
        {
            path = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (String.IsNullOrEmpty(path))
            {
                path = Environment.GetEnvironmentVariable("HOME");
                if (String.IsNullOrEmpty(path))
                {
                    // Oh well
                    return ".";
                }
                path = System.IO.Path.Combine(
                    path,
                    ".local/share"
                );
            }
            path = System.IO.Path.Combine(
                path,
                GameName
            );
        }
        else if (platform.Equals("Mac OS X"))
        {
            path = Environment.GetEnvironmentVariable("HOME");
            if (String.IsNullOrEmpty(path))
            {
                // Oh well
                return ".";
            }
            path = System.IO.Path.Combine(
                path,
                "Library/Application Support",
                GameName
            );
        }
        else if (platform.Equals("Windows"))
        {
            path = System.IO.Path.Combine(
                Environment.GetFolderPath(
                    System.Environment.SpecialFolder.ApplicationData
                ),
                GameName
            );
        }
        else
        {
            throw new NotSupportedException("Unhandled SDL2 platform!");
        }

        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(
                path
            );
        }

        return path;
    }

    /// <summary>
    /// Computed during type initialization, so the folders exist before any settings or crash file
    /// is written. On an unhandled platform the NotSupportedException surfaces as a
    /// TypeInitializationException on first use of the class.
    /// </summary>
    public static readonly string ConfigDir = GetConfigDir();
    public static readonly string SaveDir = GetSaveDir();
}
