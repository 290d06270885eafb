/*
 * Declares callbacks that restore an object at a storage pointer or delete it, given repair
 * information.
 */
namespace Quest.Common.Storage.Interfaces
{
    public interface ITransactionClient<TRepairInfo>
    {
        void RestoreObject(TRepairInfo info, StoragePtr pointer);
        void DeleteObject(TRepairInfo info);
    }
}
