using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplatesConflictResolution
{
    /// <summary>
    /// Shows the resolver's current resource calculation template clash: keeping both renames the
    /// pasted template, overwriting replaces the project's, keeping the existing one skips it. Each
    /// choice closes the dialog with true; closing it otherwise cancels the paste.
    /// </summary>
    public class ConflictResolutionViewModel : PopupViewModel
    {
        private readonly ResourceTemplateConflictResolver _resolver;

        public delegate ConflictResolutionViewModel Factory(ResourceTemplateConflictResolver resolver);

        public ConflictResolutionViewModel(ResourceTemplateConflictResolver resolver, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            _resolver = resolver;
            DisplayName = "Resource Calculation Template Conflict";
        }

        public ResourceTemplateConflictDto Conflict => _resolver.CurrentConflict;

        public int ConflictsRemaining => _resolver.GetEstimatedConflictsRemaining();

        public void KeepBoth()
        {
            _resolver.ResolveAsKeepBoth();
            TryClose(true);
        }

        public void Overwrite()
        {
            _resolver.ResolveAsOverwrite();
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
