/*
 * Exposes a text description of content storage for diagnostics, with an event that signals
 * changes.
 */
using System;

namespace Quest.Common.Storage.Interfaces.Diagnostics
{
    public interface IAdvContentStorageDiagnostics
    {
        event EventHandler Changed;

        string DiagnosticInformation { get; }
    }
}
