/*
 * Metrics conflict page typed for metrics decisions. It has no view attribute, adds no behavior,
 * and only forwards the event broker to the metrics base view model.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics {
    public class MetricsViewModel : MetricsBaseViewModel<MetricsConflictResolutionDecisions>, IAmAConflictResolutionViewModel<MetricsConflictResolutionDecisions> {


        public MetricsViewModel(IClientEventBroker eventBroker) : base(eventBroker) {
        }
    }
}
