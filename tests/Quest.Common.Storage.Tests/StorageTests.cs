using System.Collections.Generic;
using System.IO;
using Quest.Common.Storage;
using Xunit;

namespace Quest.Common.Storage.Tests
{
    public class StorageTests
    {
        private sealed class NameController : StoragePtrController<string>
        {
            private readonly Dictionary<string, long> m_pointers = new Dictionary<string, long>();

            public override void SetPointer(string storagePtr, long pointer)
            {
                m_pointers[storagePtr] = pointer;
            }

            public override long GetPointer(string storagePtr)
            {
                return m_pointers[storagePtr];
            }
        }

        private sealed class FirstType { }

        private sealed class SecondType { }

        [Fact]
        public void AdvContentStorageKeepsContentByKey()
        {
            var storage = new AdvContentStorage<string, string>(
                new ContentStorage<string>(new MemoryStream()), new NameController());
            var changes = 0;
            storage.Changed += (s, e) => changes++;
            storage.AddContent("one", "alpha");
            storage.AddContent("two", "bravo");
            storage.AlterContent("one", "charlie");
            storage.DropContent("two");
            Assert.Equal("charlie", storage.GetContent("one"));
            Assert.Null(storage.GetContent("two"));
            Assert.Equal(4, changes);
        }

        [Fact]
        public void StructStaticStorageKeepsRecordsByIndex()
        {
            var storage = new StructStaticStorage<int>(new MemoryStream(), sizeof(int));
            storage.ChangeContent(3, 30);
            storage.ChangeContent(0, -1);
            storage.ChangeContent(5, 50);
            storage.ChangeContent(3, 33);
            Assert.Equal(33, storage.GetContent(3));
            Assert.Equal(-1, storage.GetContent(0));
            Assert.Equal(50, storage.GetContent(5));
            Assert.Equal(6, storage.Count);
        }

        [Fact]
        public void VersionManagerCountsEachTypeOnItsOwn()
        {
            Assert.Equal(1, VersionManager<FirstType>.GetNextVersion());
            Assert.Equal(2, VersionManager<FirstType>.GetNextVersion());
            Assert.Equal(1, VersionManager<SecondType>.GetNextVersion());
            Assert.Equal(3, VersionManager<FirstType>.GetNextVersion());
        }
    }
}
