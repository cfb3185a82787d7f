// Stand-in for FNA's GameWindow.IsBorderlessEXT, which MonoGame's GameWindow has as IsBorderless.
namespace Microsoft.Xna.Framework
{
    public static class GameWindowExtensions
    {
        extension(GameWindow window)
        {
            /// <summary>FNA's name for whether the window has no border: MonoGame's IsBorderless.</summary>
            public bool IsBorderlessEXT
            {
                get { return window.IsBorderless; }
                set { window.IsBorderless = value; }
            }
        }
    }
}
