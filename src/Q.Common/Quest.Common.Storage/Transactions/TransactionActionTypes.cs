/*
 * Lists the kinds of action a transaction row records, stored as one byte; None is the default.
 */
namespace Quest.Common.Storage.Transactions
{
    public enum TransactionActionTypes : byte
    {
        None = 0,
        Alter = 1,
        Add = 2,
        Drop = 3
    }
}
