// Stand-in for XNA's Microsoft.Xna.Framework.Storage.StorageContainer (a title's save folder on a device), which MonoGame does not have.
namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// A save folder on a storage device. The game only keeps a field of this type and saves with plain
    /// files in its own data folder, so no container is ever opened and this type has no members.
    /// </summary>
    public sealed class StorageContainer
    {
        private StorageContainer()
        {
        }
    }
}
