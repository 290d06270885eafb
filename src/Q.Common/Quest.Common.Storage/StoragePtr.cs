/*
 * A handle pairing a fixed number with a stream offset that only code in this assembly can change;
 * -1 means no offset yet. Two handles are equal only when both number and offset match.
 */
using System;
using System.Diagnostics;

namespace Quest.Common.Storage
{
    public sealed class StoragePtr : IEquatable<StoragePtr>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long m_pointer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_index;

        internal StoragePtr(int number)
        {
            m_pointer = -1;
            m_index = number;
        }

        internal StoragePtr(int number, long pointer)
        {
            m_pointer = pointer;
            m_index = number;
        }

        public long Pointer
        {
            [DebuggerStepThrough]
            get { return m_pointer; }
            internal set { m_pointer = value; }
        }

        public int Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        public static bool operator !=(StoragePtr one, StoragePtr other)
        {
            return !StoragePtr.Equals(one, other);
        }

        public static bool operator ==(StoragePtr one, StoragePtr other)
        {
            return StoragePtr.Equals(one, other);
        }

        /// <summary>
        /// Both operators route through here, so two nulls compare equal and a null compared with a
        /// handle compares unequal.
        /// </summary>
        public static bool Equals(StoragePtr one, StoragePtr other)
        {
            if (ReferenceEquals(one, other))
                return true;
            if (ReferenceEquals(one, null))
                return false;
            return one.Equals(other);
        }

        public bool Equals(StoragePtr other)
        {
            if (ReferenceEquals(other, null))
                return false;
            return m_index == other.m_index && m_pointer == other.m_pointer;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            return Equals(obj as StoragePtr);
        }

        /// <summary>
        /// Hashes only the readonly number, so the hash stays stable when Pointer is reassigned;
        /// equality also needs matching offsets, so (2, 10) and (2, 20) share a hash but are not
        /// equal.
        /// </summary>
        public override int GetHashCode()
        {
            return m_index.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Number:{0} ,Pointer:{1}", Index, Pointer);
        }
    }
}
