/*
 * Internal lookup of a free block's length by pointer, using the Try pattern of a bool result and
 * an out value.
 */
using System;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    interface IStoragePointerMapDiagnostics
    {
        bool TryGetFreeBlock(Int64 pointer, out Int64 length);
    }
}
