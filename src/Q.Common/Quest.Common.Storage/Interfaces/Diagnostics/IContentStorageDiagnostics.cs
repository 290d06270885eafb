/*
 * Reports the content storage's length, its current position and its slots, with an event raised
 * when they change.
 */
using System;
using System.Collections.Generic;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    public interface IContentStorageDiagnostics
    {
        event EventHandler Changed;

        long Length { get; }

        long Position { get; }

        IList<IStorageSlot> GetSlots();
    }
}
