/*
 * Global defines page for metric calculation sheet decisions, reusing the resource view. Unlike
 * the data relay and global define versions, it does not override the resolution update, so any
 * wiring of conflicted globals is left to the base.
 */
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics.CalculationSheet {
    [UseView(typeof(Resource.GlobalDefinesViewModel))]
    public class GlobalDefinesViewModel : GlobalDefinesBaseViewModel<MetricCalculationSheetConflictResolutionDecisions>, IAmAConflictResolutionViewModel<MetricCalculationSheetConflictResolutionDecisions> {

        public GlobalDefinesViewModel(IClientEventBroker eventBroker) : base(eventBroker) {
        }
    }
}
