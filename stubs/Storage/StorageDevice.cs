// Stand-in for XNA's Microsoft.Xna.Framework.Storage.StorageDevice (save devices), which MonoGame does not have.
namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// A storage device. The game only keeps a field of this type and saves with plain files in its own
    /// data folder, so no device is ever selected and this type has no members.
    /// </summary>
    public sealed class StorageDevice
    {
        private StorageDevice()
        {
        }
    }
}
