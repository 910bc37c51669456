/*
 * Top-level view model for resolving cost schedule conflicts. It receives the decisions object,
 * builds its tab view models from the injected metadata-tagged list, and adds cost schedule rules
 * on top of the generic base. Updating is blocked while any schedule question define has
 * validation errors. Each section tab is shown only when the decisions report conflicts of its
 * kind.
 */
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    [UseView(typeof(Resource.AltResourceConflictResolutionViewModel))]
    public class CostScheduleConflictResolutionViewModel :
        ConflictResolutionBaseViewModel<CostScheduleConflictResolutionDecisions>
    {
        /// <summary>
        /// Autofac delegate factory: callers pass only the decisions object, and the container
        /// supplies the remaining constructor arguments.
        /// </summary>
        public delegate CostScheduleConflictResolutionViewModel Factory(CostScheduleConflictResolutionDecisions conflicts);
        public CostScheduleConflictResolutionViewModel(IClientEventBroker clientEventBroker, IEnumerable<Meta<IAmAConflictResolutionViewModel<CostScheduleConflictResolutionDecisions>, IConflictResolutionViewModelMetadata>> resolutionViewModelMetas,
            CostScheduleConflictResolutionDecisions conflicts, ISecurityProvider securityProvider)
            : base(clientEventBroker, conflicts, securityProvider)
        {
            // Creates the tab view models from the metadata list for ResolutionScope.Default,
            // after the base constructor has stored the decisions.
            PopulateResolutionViewModels(resolutionViewModelMetas, ResolutionScope.Default);
        }

        /// <summary>
        /// With no schedule question defines the first test passes outright; otherwise their
        /// validation error count must be zero. For example, 3 defines with 1 error gives false
        /// whatever the base returns.
        /// </summary>
        public override bool CanUpdate => (Decisions.ScheduleQuestionDefineCount == 0
                                            || (Decisions.ScheduleQuestionDefineCount != 0
                                                && Decisions.ScheduleQuestionDefineValidationErrorCount == 0)) && base.CanUpdate;

        /// <summary>
        /// checked makes an int overflow in this sum throw OverflowException instead of wrapping to
        /// a negative total.
        /// </summary>
        public override int TotalQuestionDefineError => checked(Decisions.ScheduleQuestionDefineValidationErrorCount + base.TotalQuestionDefineError);

        protected override void SetDisplayName()
        {
            DisplayName = "Cost Schedule Conflict Resolution";
        }

        protected override void InitializeTriggerProperties()
        {
            base.InitializeTriggerProperties();
            // Changes to either default matrix decision join the base's list of update-triggering
            // properties; nameof yields only the bare property names.
            PropertiesTriggeringUpdate.AddRange(new[]
                                                {
                                                    nameof(Decisions.DefaultMatrixDefineDecision),
                                                    nameof(Decisions.DefaultMatrixTemplateDecision),
                                                });
        }

        protected override void UpdateTabAccessibility()
        {
            // Each section tab is visible only when its count is non-zero or its context reports
            // conflicts; for example, zero matrix define conflicts hides the MatrixDefines tab.
            ResolutionSelections[ResolutionSection.MatrixDefines].IsVisible = Decisions.MatrixDefineConflictCount != 0;
            ResolutionSelections[ResolutionSection.MatrixTemplates].IsVisible = Decisions.MatrixTemplateConflictCount != 0;
            // Either incompatible matrices or incompatible matrix items are enough on their own to
            // show this tab.
            ResolutionSelections[ResolutionSection.IncompatibleMatrixComponents].IsVisible = Decisions.IncompatibleMatrixCount != 0 || Decisions.IncompatibleMatrixItemCount != 0;
            ResolutionSelections[ResolutionSection.ScheduleQuestionDefines].IsVisible = Decisions.ScheduleQuestionDefineCount != 0;
            ResolutionSelections[ResolutionSection.CostEstimateAppendOrReplace].IsVisible = Decisions.AppendOrReplaceConflictCount != 0;
            ResolutionSelections[ResolutionSection.ResourceUserDefinedColumns].IsVisible = Decisions.ResourceUserDefinedColumnConflictContext.HasConflicts;
            ResolutionSelections[ResolutionSection.ScheduleUserDefinedColumns].IsVisible = Decisions.CostScheduleUserDefinedColumnConflictContext.HasConflicts;

            // The base step runs after the section-specific flags are set, so whatever it does
            // sees the updated visibility.
            base.UpdateTabAccessibility();
        }
    }
}
