/*
 * Drives the cost-estimate conflict resolution dialog and decides which resolution sections it
 * shows. The constructor passes the broker, decisions and security provider to the base, then
 * builds the section view models from metadata-tagged candidates. `CanUpdate` adds a validation
 * gate for schedule question defines on top of the base rule. `InitializeTriggerProperties` adds
 * the default-decision property names to the base's update triggers. `UpdateTabAccessibility` sets
 * each section's visibility from the decisions' conflict counts before the base runs.
 */
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.ConflictContexts;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Views;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;

// ReSharper disable once CheckNamespace

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    using static CostEstimateConflictResolutionDecisions.AppendOrReplaceScheduleResolutionDecision;

    /// <summary>
    /// The attribute points this view model at the Resource namespace's alternative conflict
    /// resolution view type rather than one of its own.
    /// </summary>
    [UseView(typeof(Resource.AltResourceConflictResolutionViewModel))]
    public class CostEstimateConflictResolutionViewModel : ConflictResolutionBaseViewModel<CostEstimateConflictResolutionDecisions>
    {
        /// <summary>
        /// Under Autofac's delegate-factory convention, callers supply only the decisions and the
        /// container resolves the other constructor arguments.
        /// </summary>
        public delegate CostEstimateConflictResolutionViewModel Factory(CostEstimateConflictResolutionDecisions conflicts);

        public CostEstimateConflictResolutionViewModel(
            IClientEventBroker clientEventBroker,
            IEnumerable<Meta<IAmAConflictResolutionViewModel<CostEstimateConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas,
            CostEstimateConflictResolutionDecisions conflicts,
            ISecurityProvider securityProvider)
            : base(clientEventBroker, conflicts, securityProvider)
        {
            // Runs after the base constructor has stored the decisions. Each entry pairs a
            // candidate section view model with its metadata.
            PopulateResolutionViewModels(resolutionViewModelMetas);
        }

        protected override void SetDisplayName()
        {
            DisplayName = "Cost Estimate Conflict Resolution";
        }

        /// <summary>
        /// Reduces to "no schedule question defines, or none with validation errors". For example,
        /// 3 defines with 1 error gives false whatever the base says, while 0 defines defers
        /// entirely to `base.CanUpdate`.
        /// </summary>
        public override bool CanUpdate => (Decisions.ScheduleQuestionDefineCount == 0 || (Decisions.ScheduleQuestionDefineCount != 0 && Decisions.ScheduleQuestionDefineValidationErrorCount == 0)) && base.CanUpdate;

        protected override void InitializeTriggerProperties()
        {
            // The base list is filled first and the names below are appended, so the base triggers
            // stay in place.
            base.InitializeTriggerProperties();

            // A change to any of these default decisions also triggers an update. `nameof` yields
            // only the member name, for example "DefaultModeDecision".
            PropertiesTriggeringUpdate.AddRange(new[]
                {
                    nameof(Decisions.DefaultModeDecision),
                    nameof(Decisions.DefaultProrataDecision),
                    nameof(Decisions.DefaultMatrixItemCostEstimateTemplateDefineDecision),
                    nameof(Decisions.DefaultMatrixDefineDecision),
                    nameof(Decisions.DefaultMatrixTemplateDecision),
                });
        }

        protected override void UpdateTabAccessibility()
        {
            // Each section is visible only when it has something to resolve, so an empty category
            // disappears from the dialog.
            ResolutionSelections[ResolutionSection.MICETMatrixDefines].IsVisible = Decisions.MICETMatrixDefineConflictCount != 0;
            ResolutionSelections[ResolutionSection.MatrixDefines].IsVisible = Decisions.MatrixDefineConflictCount != 0;
            ResolutionSelections[ResolutionSection.MatrixTemplates].IsVisible = Decisions.MatrixTemplateConflictCount != 0;
            // This section appears if either whole matrices or individual matrix items are
            // incompatible.
            ResolutionSelections[ResolutionSection.IncompatibleMatrixComponents].IsVisible = Decisions.IncompatibleMatrixCount != 0 || Decisions.IncompatibleMatrixItemCount !=0;
            ResolutionSelections[ResolutionSection.Mode].IsVisible = Decisions.HasModeConflict;
            ResolutionSelections[ResolutionSection.Prorata].IsVisible = Decisions.HasProrataConflict;
            ResolutionSelections[ResolutionSection.ScheduleQuestionDefines].IsVisible = Decisions.ScheduleQuestionDefineCount != 0;
            ResolutionSelections[ResolutionSection.CostEstimateAppendOrReplace].IsVisible = Decisions.AppendOrReplaceConflictCount!=0;
            // Unlike the count checks, visibility here comes from the column conflict context
            // itself.
            ResolutionSelections[ResolutionSection.ResourceUserDefinedColumns].IsVisible = Decisions.ResourceUserDefinedColumnConflictContext.HasConflicts;
            // Called last, so the base works on the visibilities set above.
            base.UpdateTabAccessibility();
        }
    }
}
