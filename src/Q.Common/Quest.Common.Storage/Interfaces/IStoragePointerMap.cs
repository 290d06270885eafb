/*
 * Contract for tracking freed byte ranges in a storage stream and offering them back for reuse.
 */
using Quest.Common.Storage.Interfaces.Diagnostics;

namespace Quest.Common.Storage.Interfaces
{
    interface IStoragePointerMap
    {
        long GetMemoryBlock(long length);
        long SetFreeMemoryBlock(long pointer, long length, long highPosition);

        IStoragePointerMapDiagnostics GetDiagnostics();
    }
}
