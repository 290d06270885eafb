/*
 * Describes one transaction row: its index, which is itself a storage pointer, its action type,
 * its repair information and its target pointer.
 */
using System;

using Quest.Common.Storage.Transactions;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    public interface ITransactionRowDiagnostics
    {
        StoragePtr Index { get; }

        TransactionActionTypes Type { get; }

        object RepairInfo { get; }

        StoragePtr Pointer { get; }
    }
}
