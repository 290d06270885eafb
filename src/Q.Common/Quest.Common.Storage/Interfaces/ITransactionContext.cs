/*
 * Declares opening, committing and rolling back transactions, finding one by index or by name,
 * counting the active ones and exposing diagnostics.
 */
using Quest.Common.Storage.Interfaces.Diagnostics;
using Quest.Common.Storage.Transactions;

namespace Quest.Common.Storage.Interfaces
{
    public interface ITransactionContext
    {
        ITransaction OpenTransaction();
        ITransaction OpenTransaction(string name);
        void CommitTransaction(ITransaction transaction);
        void RollbackTransaction(ITransaction transaction);
        ITransaction GetTransaction(int index);
        ITransaction GetTransaction(string name);
        int ActiveTransactionsCount{get;}

        ITransactionContextDiagnostics GetDiagnostics();
    }
}
