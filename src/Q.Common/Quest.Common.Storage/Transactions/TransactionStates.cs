/*
 * Lists the states a transaction can be in: still open, committed or rolled back.
 */
namespace Quest.Common.Storage.Transactions
{
    public enum TransactionStates
    {
        Open = 0,
        Commit = 1,
        Rollback = 2
    }
}
