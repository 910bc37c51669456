/*
 * Specializes the matrix templates conflict page for data relay decisions, reusing the cost
 * estimate view. It adds no behavior beyond forwarding the event broker to the base.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay {
    [UseView(typeof(CostEstimate.MatrixTemplatesViewModel))]
    public class MatrixTemplatesViewModel : MatrixTemplatesBaseViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions> {

        public MatrixTemplatesViewModel(IClientEventBroker eventBroker) : base(eventBroker) {
        }

    }
}
