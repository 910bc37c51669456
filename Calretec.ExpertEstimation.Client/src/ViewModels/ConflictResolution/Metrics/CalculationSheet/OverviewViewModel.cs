/*
 * Overview page for metric calculation sheet decisions, reusing the resource overview view and
 * adding no members. Implementing the resolution interface for these decisions types it as a page
 * of the calculation sheet dialog.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics.CalculationSheet {
    [UseView(typeof(Resource.OverviewViewModel))]
    public class OverviewViewModel : OverviewBaseViewModel<MetricCalculationSheetConflictResolutionDecisions>, IAmAConflictResolutionViewModel<MetricCalculationSheetConflictResolutionDecisions> { }
}
