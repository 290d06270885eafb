/*
 * Chooses whether new records reuse freed space or always go at the end.
 */
namespace Quest.Common.Storage
{
    public enum ContentStorageTypes : byte
    {
        FillFreeBlocks = 0,
        AppendNew = 1,
    }
}
