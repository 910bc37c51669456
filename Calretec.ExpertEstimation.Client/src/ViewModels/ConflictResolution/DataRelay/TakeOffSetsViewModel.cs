/*
 * Take-off set conflict tab for data relay decisions, taking all its behaviour from
 * TakeOffSetsBaseCostEstimateViewModel and implementing the data relay resolution-tab interface.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay
{
    /// <summary>
    /// Reuses the view of the Resource namespace's TakeOffSetsViewModel.
    /// </summary>
    [UseView(typeof(Resource.TakeOffSetsViewModel))]
    public class TakeOffSetsViewModel : TakeOffSetsBaseCostEstimateViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions>
    {
        public TakeOffSetsViewModel(IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }
    }
}
