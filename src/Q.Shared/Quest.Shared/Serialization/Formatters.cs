using System;
using System.Collections.Generic;
using System.IO;

namespace Quest.Shared.Serialization
{
    public static class Formatters
    {
        private static readonly Dictionary<Type, object> ms_formatters = new Dictionary<Type, object>
        {
            { typeof(bool), Create((w, v) => w.Write(v), r => r.ReadBoolean()) },
            { typeof(byte), Create((w, v) => w.Write(v), r => r.ReadByte()) },
            { typeof(sbyte), Create((w, v) => w.Write(v), r => r.ReadSByte()) },
            { typeof(char), Create((w, v) => w.Write(v), r => r.ReadChar()) },
            { typeof(short), Create((w, v) => w.Write(v), r => r.ReadInt16()) },
            { typeof(ushort), Create((w, v) => w.Write(v), r => r.ReadUInt16()) },
            { typeof(int), Create((w, v) => w.Write(v), r => r.ReadInt32()) },
            { typeof(uint), Create((w, v) => w.Write(v), r => r.ReadUInt32()) },
            { typeof(long), Create((w, v) => w.Write(v), r => r.ReadInt64()) },
            { typeof(ulong), Create((w, v) => w.Write(v), r => r.ReadUInt64()) },
            { typeof(float), Create((w, v) => w.Write(v), r => r.ReadSingle()) },
            { typeof(double), Create((w, v) => w.Write(v), r => r.ReadDouble()) },
            { typeof(decimal), Create((w, v) => w.Write(v), r => r.ReadDecimal()) },
            { typeof(string), Create((w, v) => w.Write(v), r => r.ReadString()) },
            { typeof(byte[]), Create((w, v) => { w.Write(v.Length); w.Write(v); }, r => r.ReadBytes(r.ReadInt32())) },
        };

        public static Formatter<T> GetFormatter<T>()
        {
            object formatter;
            if (!ms_formatters.TryGetValue(typeof(T), out formatter))
                throw new NotSupportedException(string.Format("No formatter for type {0}", typeof(T)));
            return (Formatter<T>)formatter;
        }

        private static Formatter<T> Create<T>(Action<BinaryWriter, T> write, Func<BinaryReader, T> read)
        {
            return new DelegateFormatter<T>(write, read);
        }
    }
}
