using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource
{
    /// <summary>
    /// Resource columns tab of the resource paste popup; its view serves the other popups' resource
    /// columns tabs.
    /// </summary>
    public sealed class ResourceUserDefinedColumnsViewModel : ResourceUserDefinedColumnsViewModelBase<ConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<ConflictResolutionDecisions>
    {
        public ResourceUserDefinedColumnsViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
