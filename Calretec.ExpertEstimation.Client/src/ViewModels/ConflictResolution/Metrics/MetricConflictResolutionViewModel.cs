/*
 * Hosts the metrics conflict resolution dialog, populating pages for metrics decisions under
 * global scope after the base constructor runs. It adds the default metric decision to the update
 * trigger names. It shows the metrics tab only while there are metric conflicts, setting that flag
 * before the base tab update runs.
 */
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics {
    [UseView(typeof(AltResourceConflictResolutionViewModel))]
    public class MetricConflictResolutionViewModel : ConflictResolutionBaseViewModel<MetricsConflictResolutionDecisions> {

        public MetricConflictResolutionViewModel(IClientEventBroker clientEventBroker,
             MetricsConflictResolutionDecisions conflicts, IEnumerable<Meta<IAmAConflictResolutionViewModel<MetricsConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas, ISecurityProvider securityProvider)
             : base(clientEventBroker, conflicts, securityProvider) {
            PopulateResolutionViewModels(resolutionViewModelMetas, ResolutionScope.Global);
        }

        protected override void InitializeTriggerProperties() {
            base.InitializeTriggerProperties();
            // Appended after the base names, so changing the default metric decision also counts
            // as an update trigger.
            PropertiesTriggeringUpdate.Add(nameof(Decisions.DefaultMetricDecision));
        }

        protected override void UpdateTabAccessibility() {
            // A count of zero hides the tab. The flag is set before the base call so the base
            // works with the current value.
            ResolutionSelections[ResolutionSection.Metrics].IsVisible = Decisions.MetricConflictCount != 0;
            base.UpdateTabAccessibility();
        }

        protected override void SetDisplayName() {
            DisplayName = "Metrics Conflict Resolution";
        }

        /// <summary>
        /// Autofac delegate factory that takes only the decisions.
        /// </summary>
        public delegate MetricConflictResolutionViewModel Factory(MetricsConflictResolutionDecisions conflicts);
    }
}
