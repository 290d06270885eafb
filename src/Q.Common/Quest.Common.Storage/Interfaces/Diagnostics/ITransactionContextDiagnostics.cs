/*
 * Extends a transaction context with a change event and a list of its transactions that can be
 * inspected.
 */
using System;
using System.Collections.Generic;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    public interface ITransactionContextDiagnostics : ITransactionContext
    {
        event EventHandler Changed;

        IList<ITransactionDiagnostics> GetTransactions();
    }
}
