/*
 * Abstract bridge that stores and reads back a stream offset for a caller-defined handle type.
 */
namespace Quest.Common.Storage
{
    public abstract class StoragePtrController<TStoragePtr>
    {
        public abstract void SetPointer(TStoragePtr storagePtr, long pointer);
        public abstract long GetPointer(TStoragePtr storagePtr);
    }
}
