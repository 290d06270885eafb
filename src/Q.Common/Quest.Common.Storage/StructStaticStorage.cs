/*
 * Keeps fixed-size values in a stream like an array: value i lives at byte offset i * structSize
 * and is written and read with the type's Formatter. Count is one past the highest index written
 * through this instance and starts at 0 even when the stream already holds data. There is no
 * free-space tracking; ChangeContent overwrites in place and raises Changed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Quest.Common.Storage.Interfaces;
using Quest.Common.Storage.Interfaces.Diagnostics;
using Quest.Shared.Serialization;

namespace Quest.Common.Storage
{
    public sealed class StructStaticStorage<T> : IContentStorageDiagnostics, IDisposable
        where T : struct
    {
        private static readonly Formatter<T> ms_formatter;
        private int m_count;
        private readonly Stream m_storageStream;
        /// <summary>
        /// Not validated; values stay apart only when the formatter writes at most this many bytes
        /// per value.
        /// </summary>
        private readonly int m_structSize;
        private readonly BinaryReader m_reader;
        private readonly BinaryWriter m_writer;
        /// <summary>
        /// Runs once per closed type; a lookup failure reaches callers as an ApplicationException
        /// inside a TypeInitializationException.
        /// </summary>
        static StructStaticStorage()
        {
            try
            {
                ms_formatter = Formatters.GetFormatter<T>();
            }
            catch (Exception e)
            {
                throw new ApplicationException("Can't find formatter for content", e);
            }
        }

        public StructStaticStorage(Stream storageStream, int structSize)
        {
            if (ReferenceEquals(storageStream, null))
                throw new ArgumentNullException("storageStream");
            if (!storageStream.CanRead || !storageStream.CanWrite || !storageStream.CanSeek)
                throw new ArgumentException("Storage stream doesn't support need functional!");
            m_storageStream = storageStream;
            m_structSize = structSize;
            m_reader = new BinaryReader(m_storageStream);
            m_writer = new BinaryWriter(m_storageStream);
        }

        ~StructStaticStorage()
        {
            finalize();
        }
        public int Count
        {
            [DebuggerStepThrough]
            get { return m_count; }
        }

        public string DiagnosticInformation
        {
            get { return string.Format("Length: {0}", Quest.Shared.Utils.StringHelper.MemorySize.IntToKbOrMbOrGb(m_storageStream.Length, false)); }
        }

        public void Dispose()
        {
            finalize();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Used by Dispose and the finalizer; disposes the stream and ignores any exception it
        /// throws.
        /// </summary>
        private void finalize()
        {
            if (!ReferenceEquals(m_storageStream, null))
            {
                try
                {
                    m_storageStream.Dispose();
                }
                catch
                {
                    ;
                }
            }
        }

        public void ChangeContent(int index, T content)
        {
            // Writing past the current end grows Count: with Count 2, index 5 makes it 6 and the
            // write lands at 5 * structSize, leaving indexes 2 to 4 unwritten.
            if (index > m_count - 1)
                m_count = index + 1;
            m_storageStream.Position = index * m_structSize;
            ms_formatter.SerializeTo(content, m_writer);
            OnChanged();
        }

        public T GetContent(int index)
        {
            // Nothing checks the index against Count; any index is read at index * structSize.
            m_storageStream.Position = index * m_structSize;
            return ms_formatter.DeserializeFrom(m_reader);
        }

        public IContentStorageDiagnostics GetDiagnostics()
        {
            return this;
        }

        private void OnChanged()
        {
            if (!ReferenceEquals(Changed, null))
                Changed(this, EventArgs.Empty);
        }

        private long m_staticPosition = -1;

        /// <summary>
        /// Only the first call stores anything: the offset one before the current Position.
        /// </summary>
        public void FixStaticStorage()
        {
            lock (m_syncObj)
            {
                if (m_staticPosition == -1)
                {
                    m_staticPosition = m_storageStream.Position - 1;
                }
            }
        }

        long IContentStorageDiagnostics.Length
        {
            [DebuggerStepThrough]
            get { return m_storageStream.Length; }
        }

        long IContentStorageDiagnostics.Position
        {
            [DebuggerStepThrough]
            get { return m_storageStream.Position; }
        }

        /// <summary>
        /// Returns null rather than a list, so this storage describes no slots.
        /// </summary>
        IList<IStorageSlot> IContentStorageDiagnostics.GetSlots()
        {
            return null;
        }

        public event EventHandler Changed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object m_syncObj = new object();
 
    }
}
