/*
 * Declares opening a transaction, with or without a name, and committing or rolling one back.
 */
using Quest.Common.Storage.Transactions;
namespace Quest.Common.Storage.Interfaces
{
    public interface ISupportTransaction
    {
        ITransaction OpenTransaction();
        ITransaction OpenTransaction(string name);
        void CommitTransaction(ITransaction transaction);
        void RollbackTransaction(ITransaction transaction);
    }
}
