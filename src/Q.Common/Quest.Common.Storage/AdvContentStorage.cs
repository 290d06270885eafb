/*
 * Binds caller-defined handles to records in a ContentStorage: a StoragePtrController keeps each
 * handle's stream offset, and every operation first turns the handle into an offset, then calls
 * the storage. Writes store the offset returned by the storage back into the handle and then raise
 * Changed; reads only resolve the handle and fetch.
 */
using System;
using Quest.Common.Storage.Interfaces.Diagnostics;

namespace Quest.Common.Storage
{
    public class AdvContentStorage<TStoragePtr, TContent> : IAdvContentStorageDiagnostics
    {
        internal const int NullIndex = -1;
        
        protected readonly ContentStorage<TContent> m_storage;
        private readonly StoragePtrController<TStoragePtr> m_controller;
        protected IContentStorageDiagnostics m_storageDiagnostics;

        public AdvContentStorage(ContentStorage<TContent> storage, 
            StoragePtrController<TStoragePtr> controller)
        {
            if (ReferenceEquals(storage, null))
                throw new ArgumentNullException("storage");
            if (ReferenceEquals(controller, null))
                throw new ArgumentNullException("controller");
            m_storage = storage;
            m_controller = controller;
        }

        public string DiagnosticInformation
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_storage.DiagnosticInformation; }
        }

        public void AddContent(TStoragePtr storagePtr, TContent content)
        {
            m_controller.SetPointer(storagePtr, m_storage.AddContent(content));
            OnChanged();
        }

        public void AlterContent(TStoragePtr storagePtr, TContent content)
        {
            // The old record is freed before the new one is written, so the offset can move and
            // has to be stored into the handle again.
            m_controller.SetPointer(storagePtr, m_storage.AlterContent(m_controller.GetPointer(storagePtr), content));
            OnChanged();
        }

        public void DropContent(TStoragePtr storagePtr)
        {
            m_storage.DeleteContent(m_controller.GetPointer(storagePtr));
            // NullIndex (-1) marks the handle as empty; ContentStorage treats any offset of zero
            // or below as no content, so a later GetContent yields default(TContent).
            m_controller.SetPointer(storagePtr, NullIndex);
            OnChanged();
        }

        public TContent GetContent(TStoragePtr storagePtr)
        {
            return m_storage.GetContent(m_controller.GetPointer(storagePtr));
        }

        private void OnChanged()
        {
            if (!ReferenceEquals(Changed, null))
                Changed(this, EventArgs.Empty);
        }

        public event EventHandler Changed;
    }
}
