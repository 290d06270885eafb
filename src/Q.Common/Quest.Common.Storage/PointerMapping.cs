/*
 * Maps integer indices to long stream offsets through a private Dictionary, exposing only add,
 * remove, lookup, count and enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Common.Storage.Transactions;

namespace Quest.Common.Storage
{
    public sealed class PointerMapping : IEnumerable<KeyValuePair<int, long>>
    {
        private readonly Dictionary<int, long> m_mappingTable;

        public PointerMapping()
        {
            m_mappingTable = new Dictionary<int, long>();
        }

        public int Count
        {
            [DebuggerStepThrough]
            get { return m_mappingTable.Count; }
        }

        public bool Remove(int index)
        {
            return m_mappingTable.Remove(index);
        }

        /// <summary>
        /// Throws if the index is already mapped, as Dictionary.Add does; existing entries are
        /// never overwritten.
        /// </summary>
        public void Add(int index, long pointer)
        {
            m_mappingTable.Add(index, pointer);
        }

        public bool TryGetValue(int index, out long pointer)
        {
            return m_mappingTable.TryGetValue(index, out pointer);
        }

        public bool ContainsKey(int index)
        {
            return m_mappingTable.ContainsKey(index);
        }

        /// <summary>
        /// Enumerates the dictionary directly, so the order is unspecified and changing the mapping
        /// during enumeration makes the enumerator throw.
        /// </summary>
        public IEnumerator<KeyValuePair<int, long>> GetEnumerator()
        {
            return m_mappingTable.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
