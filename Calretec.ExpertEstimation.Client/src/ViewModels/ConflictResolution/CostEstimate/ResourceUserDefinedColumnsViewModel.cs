/*
 * User-defined resource columns tab for cost-estimate conflicts. It inherits all of its behaviour
 * from ResourceUserDefinedColumnsViewModelBase, and UseView makes it share the view of the
 * resource-side ResourceUserDefinedColumnsViewModel.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    [UseView(typeof(Resource.ResourceUserDefinedColumnsViewModel))]
    public sealed class ResourceUserDefinedColumnsViewModel : ResourceUserDefinedColumnsViewModelBase<CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        public ResourceUserDefinedColumnsViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
