/*
 * A sync target with a lock scope. CanUpdate reports whether given sync data can be applied, and
 * Update applies it.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Features.Sync
{
    public interface IClipboardSyncContext<TItemViewModel> : IHaveLockScope
    {
        bool CanUpdate(SyncData<TItemViewModel> updatedata);
        void Update(SyncData<TItemViewModel> syncData);

    }
}
