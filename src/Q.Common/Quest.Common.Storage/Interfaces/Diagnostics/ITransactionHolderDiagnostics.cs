/*
 * Reports whether transactions are supported and how many are active, and lists the transactions
 * and the storage mapping rows.
 */
using System.Collections.Generic;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    public interface ITransactionHolderDiagnostics
    {
        bool IsSupportTransactions { get; }

        int ActiveTransactionsCount { get; }

        IList<ITransactionDiagnostics> GetTransactions();

        IList<StorageMappingRow> GetMappingRows();
    }
}
