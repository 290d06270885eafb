using System;
using System.Collections.Generic;
using System.IO;
using Quest.Common.Storage;

namespace StorageExample
{
    internal sealed class PositionController : StoragePtrController<int>
    {
        private readonly Dictionary<int, long> m_pointers = new Dictionary<int, long>();

        public override void SetPointer(int storagePtr, long pointer)
        {
            m_pointers[storagePtr] = pointer;
        }

        public override long GetPointer(int storagePtr)
        {
            return m_pointers[storagePtr];
        }
    }

    internal static class Program
    {
        private static void Main(string[] args)
        {
            var words = args.Length > 0 ? args : new[] { "alpha", "bravo", "charlie", "delta" };
            var file = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite,
                FileShare.None, 4096, FileOptions.DeleteOnClose);
            using (var storage = new ContentStorage<string>(file))
            {
                var pointers = new List<long>();
                foreach (var word in words)
                {
                    pointers.Add(storage.AddContent(word));
                }
                foreach (var pointer in pointers)
                {
                    Console.WriteLine("{0}: {1}", pointer, storage.GetContent(pointer));
                }
                var dropped = pointers[words.Length / 2];
                Console.WriteLine("Deleted {0}: {1}", dropped, storage.GetContent(dropped));
                storage.DeleteContent(dropped);
                var added = storage.AddContent("x");
                Console.WriteLine("Added {0}: {1}", added, storage.GetContent(added));
                foreach (var slot in storage.GetDiagnostics().GetSlots())
                {
                    Console.WriteLine("Slot offset {0}, length {1}, {2}: {3}", slot.Offset, slot.Length, slot.State, slot.Content);
                }
                Console.WriteLine(storage.DiagnosticInformation);
            }

            var advStorage = new AdvContentStorage<int, string>(new ContentStorage<string>(new MemoryStream()), new PositionController());
            for (var i = 0; i < words.Length; i++)
            {
                advStorage.AddContent(i, words[i]);
            }
            for (var i = 0; i < words.Length; i++)
            {
                Console.WriteLine("Word {0}: {1}", i, advStorage.GetContent(i));
            }

            using (var numbers = new StructStaticStorage<int>(new MemoryStream(), sizeof(int)))
            {
                for (var i = 0; i < 5; i++)
                {
                    numbers.ChangeContent(i, i * i);
                }
                for (var i = 0; i < numbers.Count; i++)
                {
                    Console.WriteLine("Number {0}: {1}", i, numbers.GetContent(i));
                }
            }
        }
    }
}
