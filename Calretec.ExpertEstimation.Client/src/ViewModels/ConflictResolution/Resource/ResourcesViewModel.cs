using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource
{
    /// <summary>
    /// Resources tab of the resource paste popup; its view serves the other popups' Resources tabs.
    /// </summary>
    public class ResourcesViewModel : ResourcesBaseViewModel<ConflictResolutionDecisions>, IAmAConflictResolutionViewModel<ConflictResolutionDecisions>
    {
        public ResourcesViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
