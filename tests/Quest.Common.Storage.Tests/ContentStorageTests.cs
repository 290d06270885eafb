using System;
using System.IO;
using System.Linq;
using Quest.Common.Storage;
using Xunit;

namespace Quest.Common.Storage.Tests
{
    public class ContentStorageTests
    {
        private sealed class NoSeekStream : MemoryStream
        {
            public override bool CanSeek { get { return false; } }
        }

        private static string Slots<T>(ContentStorage<T> storage)
        {
            return string.Join(" ", storage.GetDiagnostics().GetSlots()
                .Select(s => string.Format("{0}+{1}:{2}:{3}", s.Offset, s.Length, s.State, s.Content)));
        }

        [Fact]
        public void AddsGetsAltersAndDeletesContent()
        {
            var storage = new ContentStorage<string>(new MemoryStream());
            var alpha = storage.AddContent("alpha");
            var bravo = storage.AddContent("bravo");
            Assert.Equal("alpha", storage.GetContent(alpha));
            Assert.Equal("bravo", storage.GetContent(bravo));
            var altered = storage.AlterContent(alpha, "alpha, altered");
            Assert.Equal("alpha, altered", storage.GetContent(altered));
            Assert.Equal("bravo", storage.GetContent(bravo));
            storage.DeleteContent(bravo);
            Assert.Equal("alpha, altered", storage.GetContent(altered));

            var numbers = new ContentStorage<long>(new MemoryStream());
            var first = numbers.AddContent(long.MaxValue);
            var second = numbers.AddContent(-7);
            Assert.Equal(long.MaxValue, numbers.GetContent(first));
            Assert.Equal(-7, numbers.GetContent(second));
        }

        [Fact]
        public void RejectsBadStreamsAndPointers()
        {
            Assert.Throws<ArgumentNullException>(() => new ContentStorage<string>(null));
            Assert.Throws<ArgumentException>(() => new ContentStorage<string>(new NoSeekStream()));
            var storage = new ContentStorage<string>(new MemoryStream());
            var pointer = storage.AddContent("alpha");
            Assert.Throws<ArgumentException>(() => storage.GetContent(pointer + 100));
            Assert.Throws<ArgumentException>(() => storage.DeleteContent(pointer + 100));
            Assert.Null(storage.GetContent(0));
            Assert.Null(storage.GetContent(-1));
            Assert.Equal(-1, storage.AddContent(null));
        }

        [Fact]
        public void TypeWithoutFormatterFails()
        {
            var e = Assert.Throws<TypeInitializationException>(() => new ContentStorage<object>(new MemoryStream()));
            Assert.Equal("Can't find formatter for content", e.InnerException.Message);
            e = Assert.Throws<TypeInitializationException>(() => new StructStaticStorage<Guid>(new MemoryStream(), 16));
            Assert.Equal("Can't find formatter for content", e.InnerException.Message);
        }

        [Fact]
        public void DiagnosticInformationGivesStreamLength()
        {
            var storage = new ContentStorage<string>(new MemoryStream());
            storage.AddContent(new string('a', 31));
            Assert.Equal("Length: 0.04 Kb", storage.DiagnosticInformation);

            var stream = new MemoryStream();
            stream.SetLength(3 * 512 * 1024);
            Assert.Equal("Length: 1.5 Mb", new StructStaticStorage<int>(stream, 4).DiagnosticInformation);
        }

        [Fact]
        public void FillFreeBlocksReusesAndMergesFreedSpace()
        {
            var storage = new ContentStorage<string>(new MemoryStream());
            var alpha = storage.AddContent("alpha");
            var bravo = storage.AddContent("bravo");
            var charlie = storage.AddContent("charlie");
            var delta = storage.AddContent("delta");
            storage.DeleteContent(bravo);
            var x = storage.AddContent("x");
            Assert.Equal(charlie - 10, x);
            Assert.Equal("1+14:Active:alpha 15+4:Free: 19+10:Active:x 29+16:Active:charlie 45+14:Active:delta",
                Slots(storage));

            storage.DeleteContent(charlie);
            storage.DeleteContent(x);
            Assert.Equal("1+14:Active:alpha 15+30:Free: 45+14:Active:delta", Slots(storage));

            storage.DeleteContent(delta);
            Assert.Equal(alpha + 14, storage.GetDiagnostics().Position);
            Assert.Equal(alpha + 14, storage.AddContent("echo"));
        }

        [Fact]
        public void AppendNewKeepsAppending()
        {
            var storage = new ContentStorage<string>(new MemoryStream(), ContentStorageTypes.AppendNew);
            storage.AddContent("alpha");
            var bravo = storage.AddContent("bravo");
            storage.DeleteContent(bravo);
            Assert.Equal(bravo + 14, storage.AddContent("x"));
        }

        [Fact]
        public void FixStaticStorageKeepsEarlierContent()
        {
            var storage = new ContentStorage<string>(new MemoryStream());
            var alpha = storage.AddContent("alpha");
            storage.FixStaticStorage();
            var bravo = storage.AddContent("bravo");
            storage.DeleteContent(alpha);
            storage.DeleteContent(bravo);
            Assert.Equal(bravo, storage.AddContent("charlie"));
            Assert.Equal("alpha", storage.GetContent(alpha));
            Assert.Equal("1+14:Active:alpha 15+16:Active:charlie", Slots(storage));
        }
    }
}
