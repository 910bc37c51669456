/*
 * Matrix-templates tab for cost-estimate conflict resolution. All of its behaviour comes from
 * MatrixTemplatesBaseViewModel, with the event broker passed straight through.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    public class MatrixTemplatesViewModel : MatrixTemplatesBaseViewModel<CostEstimateConflictResolutionDecisions>,
        IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>
    {
        public MatrixTemplatesViewModel(IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
