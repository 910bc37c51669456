/*
 * Take-off sets tab for cost-estimate conflicts, built entirely on
 * TakeOffSetsBaseCostEstimateViewModel. UseView makes it render with the view of the resource-side
 * TakeOffSetsViewModel instead of a view of its own.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    [UseView(typeof(Resource.TakeOffSetsViewModel))]
    public class TakeOffSetsViewModel : TakeOffSetsBaseCostEstimateViewModel<CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        public TakeOffSetsViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
