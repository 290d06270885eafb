/*
 * Abstract base for free-space strategies that acts as its own diagnostics view, so GetDiagnostics
 * returns this and ContentStorage.GetSlots can call TryGetFreeBlock on the live map.
 */
using Quest.Common.Storage.Interfaces;
using Quest.Common.Storage.Interfaces.Diagnostics;

namespace Quest.Common.Storage
{
    internal abstract class StoragePointerMap : IStoragePointerMap, IStoragePointerMapDiagnostics
    {
        public abstract long GetMemoryBlock(long length);
        public abstract long SetFreeMemoryBlock(long pointer, long length, long highPosition);
        public abstract bool TryGetFreeBlock(long pointer, out long length);
        public IStoragePointerMapDiagnostics GetDiagnostics()
        {
            return this;
        }
    }
}
