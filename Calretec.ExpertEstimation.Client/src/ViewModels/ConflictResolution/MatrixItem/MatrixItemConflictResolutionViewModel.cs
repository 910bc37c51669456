/*
 * Hosts the matrix item conflict resolution dialog, the only one of these dialogs that populates
 * its pages with local scope. After the base runs, the matrix item tab is shown only when the
 * decisions report conflicts. Changes to the default matrix item decision are added to the update
 * triggers.
 */
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.MatrixItem {
    [UseView(typeof(AltResourceConflictResolutionViewModel))]
    public class MatrixItemConflictResolutionViewModel : ConflictResolutionBaseViewModel<MatrixItemConflictResolutionDecisions> {

        public MatrixItemConflictResolutionViewModel(IClientEventBroker clientEventBroker,
            IEnumerable<Meta<IAmAConflictResolutionViewModel<MatrixItemConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas,
            MatrixItemConflictResolutionDecisions conflicts, ISecurityProvider securityProvider)
            : base(clientEventBroker, conflicts, securityProvider) {
            // Uses local scope, unlike the global scope of the other dialogs; what the scope
            // changes is decided by the base.
            PopulateResolutionViewModels(resolutionViewModelMetas, ResolutionScope.Local);
        }

        protected override void SetDisplayName() {
            DisplayName = "Conflict Resolution";
        }

        protected override void UpdateTabAccessibility() {
            base.UpdateTabAccessibility();

            // Set after the base call, so this value stands even if the base touches the same tab
            // entry.
            ResolutionSelections[ResolutionSection.MatrixItem].IsVisible = Decisions.HasConflicts;
        }

        protected override void InitializeTriggerProperties() {
            base.InitializeTriggerProperties();
            // The base names are kept; this appends only the default matrix item decision.
            PropertiesTriggeringUpdate.Add(nameof(Decisions.DefaultMatrixItemResolutionDecision));
        }

        public delegate MatrixItemConflictResolutionViewModel Factory(MatrixItemConflictResolutionDecisions conflicts);
    }
}
