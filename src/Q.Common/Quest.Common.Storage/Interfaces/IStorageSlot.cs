/*
 * Read-only view of one stream region: offset, length, content and whether it is live or free.
 */
using Quest.Common.Storage;

namespace Quest.Common.Storage.Interfaces
{
    public interface IStorageSlot
    {
        long Offset { get; }
        long Length { get; }
        object Content { get; }
        StorageSlotStates State { get; }
    }
}
