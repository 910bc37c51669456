/*
 * Matrix item conflict page typed for matrix item decisions. It derives from a non-generic base,
 * has no view attribute, and only forwards the event broker.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.MatrixItem {
    public class MatrixItemViewModel : MatrixItemBaseViewModel, IAmAConflictResolutionViewModel<MatrixItemConflictResolutionDecisions> {
        public MatrixItemViewModel(IClientEventBroker eventBroker) 
            : base(eventBroker) {
        }
    }
}
