/*
 * Resources tab for cost-estimate conflicts. It adds nothing to ResourcesBaseViewModel beyond
 * passing the event broker, and UseView makes it render with the view of the resource-side
 * ResourcesViewModel.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    [UseView(typeof(Resource.ResourcesViewModel))]
    public class ResourcesViewModel : ResourcesBaseViewModel<CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        public ResourcesViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
