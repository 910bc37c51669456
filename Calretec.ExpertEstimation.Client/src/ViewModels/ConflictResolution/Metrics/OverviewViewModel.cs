/*
 * Overview page for metrics decisions with no added members, reusing the resource overview view.
 * The interface types it as a page of the metrics dialog.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics {
    [UseView(typeof(Resource.OverviewViewModel))]
    public class OverviewViewModel : OverviewBaseViewModel<MetricsConflictResolutionDecisions>, IAmAConflictResolutionViewModel<MetricsConflictResolutionDecisions> { }
}
