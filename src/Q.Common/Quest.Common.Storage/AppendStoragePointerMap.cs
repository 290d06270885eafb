/*
 * Free-space strategy that never reuses space: no block is ever offered, freed blocks are not
 * recorded, and the append position is left where it was.
 */
namespace Quest.Common.Storage
{
    internal sealed class AppendStoragePointerMap : StoragePointerMap
    {
        public override long GetMemoryBlock(long length)
        {
            return -1;
        }

        public override long SetFreeMemoryBlock(long pointer, long length, long highPosition)
        {
            return highPosition;
        }
        public override bool TryGetFreeBlock(long pointer, out long length)
        {
            length = 0;
            return false;
        }
    }
}
