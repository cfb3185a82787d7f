// Stand-in for FNA's Keyboard.GetKeyFromScancodeEXT, which MonoGame's Keyboard does not have.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Input
{
    public static class KeyboardExtensions
    {
        extension(Keyboard)
        {
            /// <summary>
            /// FNA's call: the key that the current keyboard layout puts at the place where a US keyboard has
            /// this key (so Keys.W gives Keys.Z on a French keyboard). MonoGame reports keys by layout, from
            /// SDL key codes; this asks the SDL library MonoGame uses for its key map. Where SDL cannot tell
            /// (no key map yet, or a key with no Keys value) the key is answered as it is.
            /// </summary>
            public static Keys GetKeyFromScancodeEXT(Keys key)
            {
                int scancode = SdlKeymap.ScancodeOf(key);
                if (scancode == 0)
                {
                    return key;
                }
                int keycode = SdlKeymap.KeyFromScancode(scancode);
                Keys mapped = SdlKeymap.KeysOf(keycode);
                return mapped == Keys.None ? key : mapped;
            }
        }
    }

    /// <summary>SDL's scancodes and key codes for the Keys values, and SDL_GetKeyFromScancode from the SDL2 library.</summary>
    internal static class SdlKeymap
    {
        private const int ScancodeMask = 1 << 30;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int GetKeyFromScancodeFunction(int scancode);

        private static readonly object sync = new object();
        private static GetKeyFromScancodeFunction getKeyFromScancode;
        private static bool looked;

        private static readonly string[] libraryNames =
        {
            "libSDL2-2.0.so.0",
            "libSDL2.so",
            "SDL2.dll",
            "libSDL2-2.0.0.dylib",
            "SDL2",
        };

        // Pairs of (Keys, SDL scancode) for the keys of a US keyboard.
        private static readonly int[,] scancodes =
        {
            { (int)Keys.Enter, 40 }, { (int)Keys.Escape, 41 }, { (int)Keys.Back, 42 }, { (int)Keys.Tab, 43 },
            { (int)Keys.Space, 44 }, { (int)Keys.OemMinus, 45 }, { (int)Keys.OemPlus, 46 },
            { (int)Keys.OemOpenBrackets, 47 }, { (int)Keys.OemCloseBrackets, 48 }, { (int)Keys.OemPipe, 49 },
            { (int)Keys.OemSemicolon, 51 }, { (int)Keys.OemQuotes, 52 }, { (int)Keys.OemTilde, 53 },
            { (int)Keys.OemComma, 54 }, { (int)Keys.OemPeriod, 55 }, { (int)Keys.OemQuestion, 56 },
            { (int)Keys.CapsLock, 57 }, { (int)Keys.PrintScreen, 70 }, { (int)Keys.Scroll, 71 }, { (int)Keys.Pause, 72 },
            { (int)Keys.Insert, 73 }, { (int)Keys.Home, 74 }, { (int)Keys.PageUp, 75 }, { (int)Keys.Delete, 76 },
            { (int)Keys.End, 77 }, { (int)Keys.PageDown, 78 }, { (int)Keys.Right, 79 }, { (int)Keys.Left, 80 },
            { (int)Keys.Down, 81 }, { (int)Keys.Up, 82 }, { (int)Keys.NumLock, 83 }, { (int)Keys.OemBackslash, 100 },
            { (int)Keys.LeftControl, 224 }, { (int)Keys.LeftShift, 225 }, { (int)Keys.LeftAlt, 226 },
            { (int)Keys.LeftWindows, 227 }, { (int)Keys.RightControl, 228 }, { (int)Keys.RightShift, 229 },
            { (int)Keys.RightAlt, 230 }, { (int)Keys.RightWindows, 231 },
        };

        // Pairs of (Keys, SDL key code) for the keys whose SDL key code is a character.
        private static readonly int[,] characters =
        {
            { (int)Keys.Enter, '\r' }, { (int)Keys.Escape, 27 }, { (int)Keys.Back, '\b' }, { (int)Keys.Tab, '\t' },
            { (int)Keys.Space, ' ' }, { (int)Keys.OemMinus, '-' }, { (int)Keys.OemPlus, '=' },
            { (int)Keys.OemOpenBrackets, '[' }, { (int)Keys.OemCloseBrackets, ']' }, { (int)Keys.OemPipe, '\\' },
            { (int)Keys.OemSemicolon, ';' }, { (int)Keys.OemQuotes, '\'' }, { (int)Keys.OemTilde, '`' },
            { (int)Keys.OemComma, ',' }, { (int)Keys.OemPeriod, '.' }, { (int)Keys.OemQuestion, '/' },
            { (int)Keys.Delete, 127 },
        };

        internal static int ScancodeOf(Keys key)
        {
            if (key >= Keys.A && key <= Keys.Z)
            {
                return 4 + (key - Keys.A);
            }
            if (key >= Keys.D1 && key <= Keys.D9)
            {
                return 30 + (key - Keys.D1);
            }
            if (key == Keys.D0)
            {
                return 39;
            }
            if (key >= Keys.F1 && key <= Keys.F12)
            {
                return 58 + (key - Keys.F1);
            }
            for (int i = 0; i < scancodes.GetLength(0); i++)
            {
                if (scancodes[i, 0] == (int)key)
                {
                    return scancodes[i, 1];
                }
            }
            return 0;
        }

        internal static Keys KeysOf(int keycode)
        {
            if (keycode >= 'a' && keycode <= 'z')
            {
                return Keys.A + (keycode - 'a');
            }
            if (keycode >= '0' && keycode <= '9')
            {
                return Keys.D0 + (keycode - '0');
            }
            for (int i = 0; i < characters.GetLength(0); i++)
            {
                if (characters[i, 1] == keycode)
                {
                    return (Keys)characters[i, 0];
                }
            }
            if ((keycode & ScancodeMask) != 0)
            {
                int scancode = keycode & ~ScancodeMask;
                if (scancode >= 58 && scancode <= 69)
                {
                    return Keys.F1 + (scancode - 58);
                }
                for (int i = 0; i < scancodes.GetLength(0); i++)
                {
                    if (scancodes[i, 1] == scancode)
                    {
                        return (Keys)scancodes[i, 0];
                    }
                }
            }
            return Keys.None;
        }

        /// <summary>SDL's key code for the scancode under the current layout; 0 (unknown) when SDL cannot be reached.</summary>
        internal static int KeyFromScancode(int scancode)
        {
            GetKeyFromScancodeFunction function = Function();
            return function == null ? 0 : function(scancode);
        }

        private static GetKeyFromScancodeFunction Function()
        {
            lock (sync)
            {
                if (!looked)
                {
                    looked = true;
                    foreach (string name in libraryNames)
                    {
                        IntPtr library;
                        IntPtr export;
                        if ((NativeLibrary.TryLoad(name, typeof(SdlKeymap).Assembly, null, out library)
                             || NativeLibrary.TryLoad(Path.Combine(AppContext.BaseDirectory, name), out library))
                            && NativeLibrary.TryGetExport(library, "SDL_GetKeyFromScancode", out export))
                        {
                            getKeyFromScancode = Marshal.GetDelegateForFunctionPointer<GetKeyFromScancodeFunction>(export);
                            break;
                        }
                    }
                }
                return getKeyFromScancode;
            }
        }
    }
}
