/*
 * Immutable record of one transaction step: repair information, an action type and an integer
 * index, read back through properties.
 */
using System.Diagnostics;

namespace Quest.Common.Storage.Transactions
{
    public sealed class TransactionAction<TRepairInfo>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TRepairInfo m_repairInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TransactionActionTypes m_type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_index;

        public TransactionAction(TRepairInfo repairInfo, TransactionActionTypes type, int index)
        {
            m_repairInfo = repairInfo;
            m_index = index;
            m_type = type;
        }

        public int Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        public TRepairInfo RepairInfo
        {
            [DebuggerStepThrough]
            get { return m_repairInfo; }
        }

        public TransactionActionTypes Type
        {
            [DebuggerStepThrough]
            get { return m_type; }
        }

        /// <summary>
        /// Produces the action type's name in upper case, a space, the repair info's text, a colon
        /// and the index; a null repair info becomes an empty string in that place.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}:{2}", Type.ToString().ToUpperInvariant(), RepairInfo, Index);
        }
    }
}
