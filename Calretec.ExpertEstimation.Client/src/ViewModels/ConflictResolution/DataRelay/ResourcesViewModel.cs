/*
 * Resource conflict tab for data relay decisions, taking all its behaviour from
 * ResourcesBaseViewModel and implementing the data relay resolution-tab interface.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay
{
    /// <summary>
    /// Reuses the view of the Resource namespace's ResourcesViewModel.
    /// </summary>
    [UseView(typeof(Resource.ResourcesViewModel))]
    public class ResourcesViewModel : ResourcesBaseViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions>
    {
        public ResourcesViewModel(IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }
    }
}
