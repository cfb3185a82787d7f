// Stand-in for FNA's GamePad.GetGUIDEXT, which MonoGame's GamePad does not have.
using System;

namespace Microsoft.Xna.Framework.Input
{
    public static class GamePadExtensions
    {
        extension(GamePad)
        {
            /// <summary>
            /// FNA's short id of the controller at this index: the USB vendor and product bytes of its SDL
            /// joystick GUID in hex (a DualShock 4 gives "4c05c405"); "" when nothing is connected there.
            /// MonoGame gives the SDL GUID as the Identifier of the capabilities, written as a System.Guid.
            /// </summary>
            public static string GetGUIDEXT(PlayerIndex playerIndex)
            {
                GamePadCapabilities capabilities = GamePad.GetCapabilities(playerIndex);
                if (!capabilities.IsConnected || string.IsNullOrEmpty(capabilities.Identifier))
                {
                    return "";
                }
                Guid guid;
                if (!Guid.TryParse(capabilities.Identifier, out guid))
                {
                    return capabilities.Identifier;
                }
                byte[] bytes = guid.ToByteArray();
                return bytes[4].ToString("x2") + bytes[5].ToString("x2") + bytes[8].ToString("x2") + bytes[9].ToString("x2");
            }
        }
    }
}
