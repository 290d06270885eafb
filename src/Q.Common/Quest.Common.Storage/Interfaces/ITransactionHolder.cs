/*
 * Declares transaction handling for a repair-information type: whether transactions are supported,
 * the active count, opening and committing, and lookup by index or by name.
 */
using Quest.Common.Storage.Interfaces.Diagnostics;
using Quest.Common.Storage.Transactions;
using System.Collections.Generic;

namespace Quest.Common.Storage.Interfaces
{
    public interface ITransactionHolder<TRepairInfo>
    {
        bool IsSupportTransactions { get; }
        int ActiveTransactionsCount { get; }
        ITransaction OpenTransaction();
        ITransaction OpenTransaction(string name);
        void CommitTransaction(ITransaction transaction);
        /// <summary>
        /// Rollback returns TransactionAction values, each carrying repair information, an action
        /// type and an index.
        /// </summary>
        IEnumerable<TransactionAction<TRepairInfo>> RollbackTransaction(ITransaction transaction);
        ITransaction GetTransaction(int index);
        ITransaction GetTransaction(string name);

        ITransactionHolderDiagnostics GetDiagnostics();
    }
}
