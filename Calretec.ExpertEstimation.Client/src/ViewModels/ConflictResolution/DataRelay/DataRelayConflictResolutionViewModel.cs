/*
 * Hosts the data relay conflict resolution dialog. Once the base has the broker, decisions and
 * security provider, the injected metadata-tagged page view models are populated under global
 * scope. The overrides add schedule question define validation to the update gate and the error
 * total, extend the update trigger names, and show each tab only when it has conflicts.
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

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay {
    [UseView(typeof(AltResourceConflictResolutionViewModel))]
    public class DataRelayConflictResolutionViewModel : ConflictResolutionBaseViewModel<DataRelayConflictResolutionDecisions> {

        public DataRelayConflictResolutionViewModel(IClientEventBroker clientEventBroker,
            DataRelayConflictResolutionDecisions conflicts, IEnumerable<Meta<IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas, ISecurityProvider securityProvider)
            : base(clientEventBroker, conflicts, securityProvider) {
            PopulateResolutionViewModels(resolutionViewModelMetas, ResolutionScope.Global);
        }

        /// <summary>
        /// Blocks updating while schedule question defines still have validation errors. With no
        /// such defines, the error count is not consulted. Example: 3 defines with 1 error gives
        /// false whatever the base returns.
        /// </summary>
        public override bool CanUpdate => (Decisions.ScheduleQuestionDefineCount == 0 || Decisions.ScheduleQuestionDefineValidationErrorCount == 0) && base.CanUpdate;

        /// <summary>
        /// Adds schedule question define errors to the base total, e.g. a base total of 2 plus 1
        /// here gives 3.
        /// </summary>
        public override int TotalQuestionDefineError => Decisions.ScheduleQuestionDefineValidationErrorCount + base.TotalQuestionDefineError;

        protected override void SetDisplayName() {
            DisplayName = "Data Relay Conflict Resolution";
        }

        protected override void InitializeTriggerProperties() {
            base.InitializeTriggerProperties();
            // The base call comes first so its names are kept. nameof yields bare names such as
            // DefaultMatrixDefineDecision, so these two default decisions join the trigger list.
            PropertiesTriggeringUpdate.AddRange(new List<string> { nameof(Decisions.DefaultMatrixDefineDecision),
                nameof(Decisions.DefaultMatrixTemplateDecision) });
        }

        /// <summary>
        /// Flags are set before the base call, so the base sees current values. The incompatible
        /// components tab shows if either matrices or matrix items are incompatible, while Mode and
        /// Prorata use boolean flags rather than counts.
        /// </summary>
        protected override void UpdateTabAccessibility() {
            ResolutionSelections[ResolutionSection.MICETMatrixDefines].IsVisible = Decisions.MICETMatrixDefineConflictCount != 0;
            ResolutionSelections[ResolutionSection.MatrixDefines].IsVisible = Decisions.MatrixDefineConflictCount != 0;
            ResolutionSelections[ResolutionSection.MatrixTemplates].IsVisible = Decisions.MatrixTemplateConflictCount != 0;
            ResolutionSelections[ResolutionSection.IncompatibleMatrixComponents].IsVisible = Decisions.IncompatibleMatrixCount != 0 || Decisions.IncompatibleMatrixItemCount != 0;
            ResolutionSelections[ResolutionSection.ScheduleQuestionDefines].IsVisible = Decisions.ScheduleQuestionDefineCount != 0;
            ResolutionSelections[ResolutionSection.CostEstimateAppendOrReplace].IsVisible = Decisions.AppendOrReplaceConflictCount != 0;
            ResolutionSelections[ResolutionSection.Mode].IsVisible = Decisions.HasModeConflict;
            ResolutionSelections[ResolutionSection.Prorata].IsVisible = Decisions.HasProrataConflict;
            base.UpdateTabAccessibility();
        }

        /// <summary>
        /// Autofac delegate factory: callers pass only the decisions, and the container supplies
        /// the other constructor arguments.
        /// </summary>
        public delegate DataRelayConflictResolutionViewModel Factory(DataRelayConflictResolutionDecisions conflicts);
    }
}
