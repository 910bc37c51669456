/*
 * Specializes the matrix defines conflict page for data relay decisions, reusing the cost estimate
 * view and the base logic unchanged. The constructor only forwards the event broker, and the
 * interface marks the class as a page for data relay decisions.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using System.Collections.Concurrent;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay {
    [UseView(typeof(CostEstimate.MatrixDefinesViewModel))]
    public class MatrixDefinesViewModel : MatrixDefinesBaseViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions> {

        public MatrixDefinesViewModel(IClientEventBroker eventBroker) : base(eventBroker) {
        }
    }
}
