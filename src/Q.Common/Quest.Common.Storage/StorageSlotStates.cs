/*
 * Marks a slot as holding live content or as a freed block.
 */
namespace Quest.Common.Storage
{
    public enum StorageSlotStates
    {
        Active = 1,
        Free = 2,
    }
}
