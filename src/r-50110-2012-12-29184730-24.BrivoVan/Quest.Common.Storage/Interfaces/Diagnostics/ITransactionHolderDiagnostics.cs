using Quest.Common.Storage.Transactions;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    public interface ITransactionHolderDiagnostics
    {
        bool IsSupportTransactions { get; }
        int ActiveTransactionsCount { get; }
    }
}
