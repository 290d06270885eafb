/*
 * Immutable description of one region of a content stream: start offset, length (ContentStorage
 * includes the 8-byte prefix), whether it holds content or is free, and the content itself.
 */
using System.Diagnostics;
using Quest.Common.Storage.Interfaces;

namespace Quest.Common.Storage
{
    public sealed class StorageSlot<TContent> : IStorageSlot
    {
        /// <summary>
        /// Shared sentinel with offset -1, length 0 and default content; ContentStorage returns it
        /// for pointers of zero or below, which is why GetContent then yields default(TContent).
        /// </summary>
        public static readonly StorageSlot<TContent> Null = new StorageSlot<TContent>(
            -1, 0, StorageSlotStates.Active, default(TContent));

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly long m_offset;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly StorageSlotStates m_state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private readonly TContent m_content;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly long m_length;
        
        public StorageSlot( long offset, long length, StorageSlotStates state, TContent content)
        {
            m_offset = offset;
            m_state = state;
            m_length = length;
            m_content = content;
        }

        public long Offset
        {
            [DebuggerStepThrough]
            get { return m_offset; }
        }

        public long Length
        {
            [DebuggerStepThrough]
            get { return m_length; }
        }

        public TContent Content
        {
            [DebuggerStepThrough]
            get { return m_content; }
        }

        /// <summary>
        /// Returns the content as object, so a value-type TContent is boxed on each read.
        /// </summary>
        object IStorageSlot.Content
        {
            [DebuggerStepThrough]
            get { return Content; }
        }

        public StorageSlotStates State
        {
            [DebuggerStepThrough]
            get { return m_state; }
        }
    }
}
