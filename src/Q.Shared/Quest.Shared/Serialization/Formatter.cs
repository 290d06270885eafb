using System;
using System.IO;

namespace Quest.Shared.Serialization
{
    public abstract class Formatter<T>
    {
        public abstract void SerializeTo(T content, BinaryWriter writer);

        public abstract T DeserializeFrom(BinaryReader reader);
    }

    internal sealed class DelegateFormatter<T> : Formatter<T>
    {
        private readonly Action<BinaryWriter, T> m_write;
        private readonly Func<BinaryReader, T> m_read;

        public DelegateFormatter(Action<BinaryWriter, T> write, Func<BinaryReader, T> read)
        {
            m_write = write;
            m_read = read;
        }

        public override void SerializeTo(T content, BinaryWriter writer)
        {
            m_write(writer, content);
        }

        public override T DeserializeFrom(BinaryReader reader)
        {
            return m_read(reader);
        }
    }
}
