/*
 * Stores serialized values as variable-length records in a readable, writable, seekable stream and
 * hands back each record's byte offset as its pointer. A record is an Int64 payload length
 * followed by the payload written by the type's Formatter. The stream's current Position marks the
 * end of used space; new records go there unless the StoragePointerMap offers a freed block.
 * Deleting hands the record's bytes to the map, which may pull that end back, and a lock keeps
 * Position consistent while reads and in-place writes seek away and return.
 */
using System;
using System.IO;
using Quest.Common.Storage.Interfaces;
using Quest.Common.Storage.Interfaces.Diagnostics;
using Quest.Common.Storage.Transactions;
using Quest.Shared.Serialization;

namespace Quest.Common.Storage
{
    public sealed class ContentStorage<TContent> : IContentStorageDiagnostics, IDisposable
    {
        /// <summary>
        /// Size of the Int64 length prefix in front of each payload; slot lengths and freed block
        /// lengths both include it.
        /// </summary>
        internal const int MetaDataLength = sizeof(long);

        private static readonly Formatter<TContent> ms_formatter;
        private readonly Stream m_storageStream;
        private readonly BinaryReader m_reader;
        private readonly BinaryWriter m_writer;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ContentStorageTypes m_type;
        private StoragePointerMap m_storageMap;
        /// <summary>
        /// Runs once per closed generic type; a lookup failure is wrapped here and, like any
        /// exception leaving a static constructor, reaches callers inside a
        /// TypeInitializationException.
        /// </summary>
        static ContentStorage()
        {
            try
            {
                ms_formatter = Formatters.GetFormatter<TContent>();
            }
            catch (Exception e)
            {
                throw new ApplicationException("Can't find formatter for content", e);
            }
        }

        /// <summary>
        /// FillFreeBlocks gives a merging first-fit map, AppendNew a map that never reuses space;
        /// any other value throws.
        /// </summary>
        private static StoragePointerMap GenerateMap(ContentStorageTypes type)
        {
            switch (type)
            {
                case ContentStorageTypes.AppendNew:
                    return new AppendStoragePointerMap();
                case ContentStorageTypes.FillFreeBlocks:
                    return new MergeStoragePointerMap();
                default:
                    throw new ApplicationException("Wrong logical branch.");
            }
        }

        public ContentStorage(Stream storageStream)
            : this(storageStream, ContentStorageTypes.FillFreeBlocks)
        {
            ;
        }
       

        public ContentStorage(Stream storageStream, ContentStorageTypes type)
        {
            if (ReferenceEquals(storageStream, null))
                throw new ArgumentNullException("storageStream");
            if (!storageStream.CanRead || !storageStream.CanWrite || !storageStream.CanSeek)
                throw new ArgumentException("Storage stream doesn't support need functional!");
            m_type = type;
            m_storageMap = GenerateMap(m_type);
            m_storageStream = storageStream;
            m_reader = new BinaryReader(m_storageStream);
            m_writer = new BinaryWriter(m_storageStream);
            // Writes one marker byte so offset 0 is never a record: on a fresh stream records
            // start at offset 1, and pointers of zero or below mean no content.
            m_storageStream.WriteByte(0xFF);
        }

        public ContentStorageTypes Type
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_type; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // A new type brings a new, empty map, so blocks freed before the switch are no
                // longer offered for reuse.
                if (m_type != value)
                {
                    m_type = value;
                    m_storageMap = GenerateMap(m_type);
                }
            }
        }

        ~ContentStorage()
        {
            finalize();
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
        /// Shared by Dispose and the finalizer: disposes the owned stream and swallows any
        /// exception from doing so.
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

        public long AddContent(TContent content)
        {
            var result = InternalAddContent(content);
            OnChanged();
            return result;
        }

        /// <summary>
        /// The old record is freed first, so the new value may land in the bytes it occupied or at
        /// a different offset; callers must keep the returned pointer.
        /// </summary>
        public long AlterContent(long pointer, TContent content)
        {
            InternalDeleteContent(pointer);
            var result = InternalAddContent(content);
            OnChanged();
            return result;
        }

        public void DeleteContent(long pointer)
        {
            InternalDeleteContent(pointer);
            OnChanged();
        }

        public TContent GetContent(long pointer)
        {
            return GetStorageSlot(pointer).Content;
        }

        public IContentStorageDiagnostics GetDiagnostics()
        {
            return this;
        }

        private long InternalAddContent(TContent content)
        {
            // Null content writes nothing and returns -1, the null pointer.
            if (ReferenceEquals(content, null))
                return -1;
            lock (m_syncObj)
            {
                var mainPos = m_storageStream.Position;
                var startPos = 0L;
                try
                {
                    using (var mems = new MemoryStream())
                    {
                        using (var formatWriter = new BinaryWriter(mems))
                        {
                            // Serializing into a MemoryStream first gives the exact payload size
                            // needed to ask the map for a block.
                            ms_formatter.SerializeTo(content, formatWriter);
                            // The request covers payload plus length prefix: a 10-byte payload
                            // asks the map for 18 bytes.
                            startPos = m_storageMap.GetMemoryBlock(mems.Length + MetaDataLength);
                            // A result of zero or below means no free block fits, so the record is
                            // appended at Position, which then advances past it.
                            if (startPos <= 0)
                            {
                                startPos = m_storageStream.Position;
                                m_writer.Write(mems.Length);
                                m_writer.Write(mems.ToArray());
                            }
                            else
                            {
                                m_storageStream.Position = startPos;
                                m_writer.Write(mems.Length);
                                m_writer.Write(mems.ToArray());
                                m_storageStream.Position = mainPos;
                            }
                        }
                    }
                }
                catch
                {
                    // On any failure the position is restored before rethrowing, so the
                    // end-of-data marker stays where it was.
                    m_storageStream.Position = mainPos;
                    throw;
                }
                return startPos;
            }
            
        }

        private void InternalDeleteContent(long pointer)
        {
            if (pointer >= m_storageStream.Length)
                throw new ArgumentException("Pointer must be less than length of storage!", "pointer");
            if (pointer <= 0)
                return;
            // Records starting at or before the limit set by FixStaticStorage are never freed;
            // deleting them returns silently.
            if (pointer <= m_staticPosition)
                return;
            lock (m_syncObj)
            {
                long contentLength;
                var currentPos = m_storageStream.Position;
                m_storageStream.Position = pointer;
                try
                {
                    // Reads the payload length at the pointer and adds the prefix to get the full
                    // record size; the finally block returns Position to the end of data before
                    // the map is consulted.
                    contentLength = m_reader.ReadInt64()+MetaDataLength;
                }
                finally
                {
                    m_storageStream.Position = currentPos;
                }
                // Position is passed as the end of data. If the freed block, after merging, ends
                // exactly there, the map returns its start and the end moves back: with records at
                // 1 (18 bytes) and 19 (12 bytes) and Position 31, deleting 19 sets Position to 19.
                // The stream's Length is not reduced.
                var movedPosition = m_storageMap.SetFreeMemoryBlock(pointer, contentLength, m_storageStream.Position);
                if (movedPosition < m_storageStream.Position)
                {
                    m_storageStream.Position = movedPosition;
                }
            }
        }

        private StorageSlot<TContent> GetStorageSlot(long pointer)
        {
            if (pointer >= m_storageStream.Length)
                throw new ArgumentException("Pointer must be less than length of storage!", "pointer");
            if (pointer <= 0)
            {
                return StorageSlot<TContent>.Null;
            }
            lock (m_syncObj)
            {
                var prevPos = m_storageStream.Position;
                m_storageStream.Position = pointer;
                try
                {
                    
                    long contentLength =  m_reader.ReadInt64();
                    var content = ms_formatter.DeserializeFrom(m_reader);
                    // Slot length includes the 8-byte prefix so that GetSlots can step from one
                    // record to the next.
                    return new StorageSlot<TContent>(pointer, contentLength + MetaDataLength, StorageSlotStates.Active, content );
                }
                finally
                {
                    m_storageStream.Position = prevPos;
                }
            }
        }

        private void OnChanged()
        {
            if (!ReferenceEquals(Changed, null))
                Changed(this, EventArgs.Empty);
        }

        private long m_staticPosition = -1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly object m_syncObj = new object();
        /// <summary>
        /// Takes effect once: the first call records the offset of the last byte written so far,
        /// and every record starting at or before it is afterwards protected from deletion. With
        /// Position 31 the limit is 30.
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
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_storageStream.Length; }
        }

        long IContentStorageDiagnostics.Position
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_storageStream.Position; }
        }

        /// <summary>
        /// Walks from offset 1 to Position, taking a free block where the map has one and otherwise
        /// reading a record, then jumps by the slot's length; this relies on records and free
        /// blocks covering that range without gaps. GetStorageSlot re-enters the same lock, which
        /// Monitor allows on one thread.
        /// </summary>
        System.Collections.Generic.IList<IStorageSlot> IContentStorageDiagnostics.GetSlots()
        {
            lock (m_syncObj)
            {
                var length = m_storageStream.Position;
                long position = 1;
                var slots = new System.Collections.Generic.List<IStorageSlot>();
                var freeMap = m_storageMap.GetDiagnostics();
                while (position < length)
                {
                    long freeLength;
                    StorageSlot<TContent> slot;
                    if (freeMap.TryGetFreeBlock(position, out freeLength))
                    {
                        slot = new StorageSlot<TContent>(position, freeLength, StorageSlotStates.Free, default(TContent));
                    }
                    else
                    {
                        slot = GetStorageSlot(position);
                    }
                    slots.Add(slot);
                    position = slot.Offset + slot.Length;
                }
                return slots;
            }
        }

        public event EventHandler Changed;
    }
}
