using System.Collections.Generic;
using Quest.Common.Storage.Transactions;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    public interface IContentStorageDiagnostics
    {
        long Length { get; }
        long Position { get; }
        IList<IStorageSlot> GetSlots();
    }

    public interface IStoragePointerMapDiagnostics
    {
        bool TryGetFreeBlock(long pointer, out long length);
    }

    public interface ITransactionContextDiagnostics
    {
        int ActiveTransactionsCount { get; }
    }

    public interface IAdvContentStorageDiagnostics
    {
        string DiagnosticInformation { get; }
    }
}
