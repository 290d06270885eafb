/*
 * Tracks freed byte ranges in a list sorted by start offset, each entry mapping a start to a
 * length. Blocks are handed out first-fit in offset order, and a freed range is merged with free
 * neighbours it touches. A merged range reaching the end of data is dropped and its start
 * returned, so the caller can move its append position back.
 */
using System;
using System.Collections.Generic;

namespace Quest.Common.Storage
{
    internal sealed class MergeStoragePointerMap : StoragePointerMap
    {
        /// <summary>
        /// Key -1 stands for a missing neighbour in the adjacency checks.
        /// </summary>
        private static readonly KeyValuePair<long, long> ms_emptyPair = new KeyValuePair<long, long>(-1, 0);
        private readonly SortedList<long, long> m_collection;
        public MergeStoragePointerMap()
        {
            m_collection = new SortedList<long, long>(Comparer<long>.Default);
        }

        public override long GetMemoryBlock(long length)
        {
            var pointer = -1L;
            foreach (var freeMemoryBlock in m_collection)
            {
                if (freeMemoryBlock.Value >= length)
                {
                    var val = freeMemoryBlock.Value - length;
                    if (val == 0)
                    {
                        pointer = freeMemoryBlock.Key;
                        m_collection.Remove(freeMemoryBlock.Key);
                        break;
                    }
                    // A larger block is split from its tail, so the entry keeps its start and
                    // shrinks: asking for 20 bytes from {100: 50} returns 130 and leaves {100:
                    // 30}.
                    pointer = freeMemoryBlock.Key + val;
                    m_collection[freeMemoryBlock.Key] = val;
                    break;
                }
            }
            return pointer;
        }

        public override long SetFreeMemoryBlock(long pointer, long length, long highPosition)
        {
            if (pointer < 0)
                throw new ArgumentException("Try set free block for null pointer", "pointer");
            if (length <= 0)
                throw new ArgumentOutOfRangeException("length", "Must be more than zero");
            // Add throws if a block already starts at this offset, so freeing the same pointer
            // twice fails.
            m_collection.Add(pointer, length);
            var slotIndex = m_collection.IndexOfKey(pointer);
            var newLength = length;
            var prevPair = ms_emptyPair;
            var nextPair = ms_emptyPair;
            if (slotIndex > 0)
                prevPair = new KeyValuePair<long, long>(m_collection.Keys[slotIndex-1], m_collection.Values[slotIndex - 1]);
            if (slotIndex < m_collection.Count - 1)
                nextPair = new KeyValuePair<long, long>(m_collection.Keys[slotIndex + 1], m_collection.Values[slotIndex + 1]);
            // Merging backwards drops the new entry and continues from the previous block's start;
            // slotIndex then points at that block and slotIndex + 1 still points at the next one.
            if(prevPair.Key>=0 && prevPair.Key+prevPair.Value==pointer)
            {
                m_collection.RemoveAt(slotIndex);
                slotIndex--;
                pointer = prevPair.Key;
                newLength = prevPair.Value + newLength;
            }
            if (nextPair.Key >= 0 && pointer + newLength == nextPair.Key)
            {
                m_collection.RemoveAt(slotIndex + 1);
                newLength += nextPair.Value;
            }
            // With free {10: 5} and {30: 10}, freeing (15, 15) merges into one block at 10 of
            // length 30. If highPosition is 40, the entry is removed and 10 is returned; otherwise
            // the stored length becomes 30 and highPosition comes back unchanged.
            if (pointer + newLength == highPosition)
            {
                m_collection.RemoveAt(slotIndex);
                return pointer;
            }
            if (newLength != length)
                m_collection[pointer] = newLength;

            return highPosition;
        }

        public override bool TryGetFreeBlock(long pointer, out long length)
        {
            return m_collection.TryGetValue(pointer, out length);
        }
    }
}
