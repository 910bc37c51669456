/*
 * Ties the matrix defines base view model to cost-estimate decisions, only passing the event
 * broker to the base constructor.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    public class MatrixDefinesViewModel : MatrixDefinesBaseViewModel<CostEstimateConflictResolutionDecisions>
    {
        public MatrixDefinesViewModel (IClientEventBroker eventBroker) : base(eventBroker)
        {
        }
    }
}
