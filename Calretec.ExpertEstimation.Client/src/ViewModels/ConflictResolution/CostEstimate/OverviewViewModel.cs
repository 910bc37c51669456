/*
 * Overview tab for cost-estimate conflicts. It adds nothing to OverviewBaseViewModel, and UseView
 * makes it render with the view of the resource-side OverviewViewModel.
 */
using Autofac;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    [UseView(typeof(Resource.OverviewViewModel))]
    public class OverviewViewModel : OverviewBaseViewModel<CostEstimateConflictResolutionDecisions>, IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        public OverviewViewModel()
        {
        }
    }
}
