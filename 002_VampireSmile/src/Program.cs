using System;
using System.Runtime.InteropServices;

namespace IxdaRo
{
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // SDL2-CS imports "SDL2"; point it at the SDL library that MonoGame itself loads.
            NativeLibrary.SetDllImportResolver(typeof(SDL2.SDL).Assembly, (name, assembly, searchPath) =>
                name == "SDL2" ? NativeLibrary.Load("libSDL2-2.0.so.0") : IntPtr.Zero);
            // Run returns only when the game exits; the using block then disposes the game and the
            // graphics and content it holds.
            using (Game1 game = new Game1())
                game.Run();
        }
    }
}
