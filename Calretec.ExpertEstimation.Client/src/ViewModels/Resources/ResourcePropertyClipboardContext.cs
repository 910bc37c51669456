/*
 * Applies clipboard data to resource items. CanUpdate accepts only CSV data. Update finds the sync
 * strategy registered for resource sync data and runs it under the lock scope stored by
 * SetLockScope, so SetLockScope must be called first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Sync;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    public class ResourcePropertyClipboardContext : IClipboardSyncContext<ResourceItemViewModel>
    {

        private readonly IEnumerable<Meta<ISyncStrategy, ISyncMetadata>> _syncStrategies;

        public ResourcePropertyClipboardContext(IEnumerable<Meta<ISyncStrategy, ISyncMetadata>> syncStrategies)
        {
            _syncStrategies = syncStrategies;
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public string ContextDescription { get; set; }

        public bool CanUpdate(SyncData<ResourceItemViewModel> updatedata)
        {
            return updatedata.Format.IsCsvFormat();
        }

        public void Update(SyncData<ResourceItemViewModel> syncData)
        {
            // Note: Currently we only support CSV-format.
            if (!syncData.Format.IsCsvFormat())
            {
                throw new InvalidOperationException("Unknown clipboard data format.");
            }

            // First throws InvalidOperationException when no strategy's metadata matches; with
            // several matches the first in the sequence wins, and the sequence is searched again
            // on every call.
            var strategy = _syncStrategies.First(p => p.Metadata.SyncDataType == typeof(SyncData<ResourceItemViewModel>)).Value;
            strategy.Execute(LockScope, syncData);
        }
    }
}
