/*
 * A lock behaviour that also offers a forced lock and can be attached again to a view model.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Features.Locking.Behaviours
{
    public interface ISharedViewModelLockBehaviour : ILockBehaviour
    {
        bool ForceLock();
        void ReAttach(ViewModel viewModel);
    }
}
