/*
 * Routes pasted activity data to a sync strategy. Update accepts only CSV data, picks the first
 * injected strategy whose metadata names SyncData<ActivityModel>, and runs it under the lock scope
 * stored by SetLockScope; set that scope first or the default Guid is passed.
 */
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Sync;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.Activities
{

    public class ActivityClipboardSyncContext : IClipboardSyncContext<ActivityModel>, IHaveLockScope, IHaveLockScopeBase, IHavePasteContextDescription
    {
        /// <summary>
        /// Searched on every Update call rather than resolved once.
        /// </summary>
        private readonly IEnumerable<Meta<ISyncStrategy, ISyncMetadata>> _syncStrategies;

        public ActivityClipboardSyncContext(IEnumerable<Meta<ISyncStrategy, ISyncMetadata>> syncStrategies)
        {
            _syncStrategies = syncStrategies;
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public string ContextDescription { get; set; }

        /// <summary>
        /// Uses the same CSV test as Update, so a caller that checks this first avoids its
        /// exception.
        /// </summary>
        public bool CanUpdate(SyncData<ActivityModel> updatedata)
            => updatedata.Format.IsCsvFormat();

        public void Update(SyncData<ActivityModel> syncData)
        {
            if (!syncData.Format.IsCsvFormat())
            {
                throw new InvalidOperationException("Unknown clipboard data format.");
            }

            // First throws InvalidOperationException when no strategy matches; with several
            // matches, enumeration order decides.
            var strategy = _syncStrategies.First(p => p.Metadata.SyncDataType == typeof(SyncData<ActivityModel>));
            strategy.Value.Execute(LockScope, syncData);
        }
    }
}
