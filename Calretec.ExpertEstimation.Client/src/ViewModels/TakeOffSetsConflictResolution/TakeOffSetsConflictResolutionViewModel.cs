using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSetsConflictResolution
{
    /// <summary>
    /// Shows the resolver's current take-off set clash: keeping both renames the pasted set,
    /// keeping the existing one skips it. Either choice closes the dialog with true; closing it
    /// otherwise cancels the paste.
    /// </summary>
    public class TakeOffSetsConflictResolutionViewModel : PopupViewModel
    {
        private readonly TakeOffSetsConflictResolver _resolver;

        public delegate TakeOffSetsConflictResolutionViewModel Factory(TakeOffSetsConflictResolver resolver);

        public TakeOffSetsConflictResolutionViewModel(TakeOffSetsConflictResolver resolver, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            _resolver = resolver;
            DisplayName = "Take-off Set Conflict";
        }

        public TakeOffSetsConflictDto Conflict => _resolver.CurrentConflict;

        public int ConflictsRemaining => _resolver.GetEstimatedConflictsRemaining();

        public void KeepBoth()
        {
            _resolver.ResolveAsKeepBoth();
            TryClose(true);
        }

        public void KeepExisting()
        {
            _resolver.ResolveAsKeepExisting();
            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
