/*
 * Templates tab for cost-estimate conflicts. All of its behaviour comes from
 * TemplatesBaseViewModel, and UseView makes it share the view of the resource-side
 * TemplatesViewModel.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    [UseView(typeof(Resource.TemplatesViewModel))]
    public class TemplatesViewModel : TemplatesBaseViewModel<CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        public TemplatesViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
