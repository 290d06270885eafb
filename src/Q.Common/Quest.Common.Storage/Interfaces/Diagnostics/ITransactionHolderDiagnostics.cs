using System.Collections.Generic;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    public interface ITransactionHolderDiagnostics
    {
        IList<ITransactionDiagnostics> GetTransactions();

        IList<StorageMappingRow> GetMappingRows();
    }
}
