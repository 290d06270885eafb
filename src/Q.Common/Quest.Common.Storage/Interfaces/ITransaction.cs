/*
 * Read-only description of a transaction: its index, optional name, state and log version.
 */
using Quest.Common.Storage.Transactions;

namespace Quest.Common.Storage.Interfaces
{
    public interface ITransaction 
    {
        int Index { get; }
        string Name { get; }
        TransactionStates State { get; }
        bool HasName { get; }
        int LogVersion { get; }
    }
}
