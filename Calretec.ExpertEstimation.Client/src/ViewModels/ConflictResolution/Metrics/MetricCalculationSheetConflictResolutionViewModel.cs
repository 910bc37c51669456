/*
 * Hosts the metric calculation sheet conflict resolution dialog. The base receives the broker,
 * decisions and security provider, and then the injected metadata-tagged page view models for
 * calculation sheet decisions are populated under global scope. Only the display name is
 * overridden, so there are no triggers or tab rules beyond the base.
 */
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics {
    [UseView(typeof(AltResourceConflictResolutionViewModel))]
    public class MetricCalculationSheetConflictResolutionViewModel : ConflictResolutionBaseViewModel<MetricCalculationSheetConflictResolutionDecisions> {

        public MetricCalculationSheetConflictResolutionViewModel(IClientEventBroker clientEventBroker,
            MetricCalculationSheetConflictResolutionDecisions conflicts, IEnumerable<Meta<IAmAConflictResolutionViewModel<MetricCalculationSheetConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas, ISecurityProvider securityProvider)
            : base(clientEventBroker, conflicts, securityProvider) {
            // The pages arrive as Autofac Meta wrappers, each pairing a view model with its
            // metadata.
            PopulateResolutionViewModels(resolutionViewModelMetas, ResolutionScope.Global);
        }

        protected override void SetDisplayName() {
            DisplayName = "Metric Calculation Sheet Conflict Resolution";
        }

        /// <summary>
        /// Factory delegate that creates the dialog from a decisions object alone.
        /// </summary>
        public delegate MetricCalculationSheetConflictResolutionViewModel Factory(MetricCalculationSheetConflictResolutionDecisions conflicts);
    }
}
