/*
 * Immutable pair of an index StoragePtr and a real-pointer StoragePtr, with a check for whether
 * both hold the same offset.
 */
using System.Diagnostics;

namespace Quest.Common.Storage
{
    public sealed class StorageMappingRow 
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly StoragePtr m_index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly StoragePtr m_realPointer;
        public StorageMappingRow(StoragePtr index, StoragePtr realPointer)
        {
            m_index = index;
            m_realPointer = realPointer;
        }

        public StoragePtr Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        public StoragePtr RealPointer
        {
            [DebuggerStepThrough]
            get { return m_realPointer; }
        }

        /// <summary>
        /// Compares only the Pointer offsets: index (3, 40) and real pointer (7, 40) count as
        /// invalid even though their numbers differ.
        /// </summary>
        public bool IsInvalid
        {
            [DebuggerStepThrough]
            get { return m_index.Pointer == m_realPointer.Pointer; }
        }

        public override string ToString()
        {
            return string.Format("I:({0}) RP:({1})", Index, RealPointer);
        }
    }
}
