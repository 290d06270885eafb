/*
 * Extends a transaction with an index, a name, its rows and a change event, so diagnostic views
 * can show it.
 */
using System;
using System.Collections.Generic;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    public interface ITransactionDiagnostics : ITransaction
    {
        event EventHandler Changed;

        Int32 Index { get; }

        String Name { get; }

        IList<ITransactionRowDiagnostics> GetRows();
    }
}
