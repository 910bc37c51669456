/*
 * Locking behaviour attached to a view model. Lock reports success as a bool, while Unlock,
 * UnlockFromClose and Refresh return nothing.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.Locking.Behaviours
{
    public interface ILockBehaviour
    {
        void Attach(ViewModel viewModel);
        bool Lock();
        void Unlock();
        void UnlockFromClose();
        void Refresh();
    }
}
