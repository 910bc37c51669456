/*
 * Plugs the cost schedule extractor, dialog factory and result aggregator into the shared conflict
 * resolution flow of the base class. ResolveAnyConflicts wraps the clipboard model in a context
 * and hands it to the base. The three overrides then work on that context: extraction produces the
 * decisions, and both the popup and the aggregator consume them. Unlike the cost estimate path
 * onto schedule items, nothing is added per target here, because the aggregator alone builds the
 * results.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule
{
    /// <summary>
    /// Resolves the conflicts of one pasted cost schedule: find them, let the user decide them in the
    /// cost schedule conflict dialog when needed, then aggregate the decisions into the data to paste.
    /// </summary>
    public class AllCostScheduleConflictResolutionProcessor
        : ConflictResolutionProcessorBase<AllCostScheduleConflictResolutionProcessorContext,
            CostScheduleConflictResolutionDecisions, CostScheduleConflictResults>,
          IAllCostScheduleConflictResolutionProcessor
    {
        private readonly IAllCostScheduleConflictExtractor _conflictExtractor;
        private readonly ICostScheduleResultAggregator _resultAggregator;
        private readonly CostScheduleConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        public AllCostScheduleConflictResolutionProcessor(
            IModalDialogProvider modalDialogProvider,
            IAllCostScheduleConflictExtractor conflictExtractor,
            ICostScheduleResultAggregator resultAggregator,
            CostScheduleConflictResolutionViewModel.Factory resolutionViewModelFactory,
            ILifetimeTracker lifetimeTracker,
            ILifetimeReference lifetimeReference)
            : base(modalDialogProvider, lifetimeTracker, lifetimeReference)
        {
            _conflictExtractor = conflictExtractor;
            _resultAggregator = resultAggregator;
            _resolutionViewModelFactory = resolutionViewModelFactory;
        }

        public CostScheduleConflictResults ResolveAnyConflicts(ICostScheduleClipboardModel<CostScheduleItemClipboardModel> dto)
        {
            // Only the clipboard model is set here; Decisions is left for the extraction step to
            // produce.
            var context = new AllCostScheduleConflictResolutionProcessorContext
            {
                ClipboardModel = dto
            };

            return DoResolveAnyConflicts(context);
        }

        protected override CostScheduleConflictResolutionDecisions GetConflictDecisionsToContext(AllCostScheduleConflictResolutionProcessorContext context)
        {
            // Extraction here always uses global scope, which CostScheduleConflictExtractor fixes
            // itself.
            return _conflictExtractor.GetAllConflicts(context.ClipboardModel);
        }

        protected override PopupViewModel GetPopup(AllCostScheduleConflictResolutionProcessorContext context)
        {
            // The popup receives the same decisions object that ProcessDecisions later passes to
            // the aggregator.
            return _resolutionViewModelFactory(context.Decisions);
        }

        protected override CostScheduleConflictResults ProcessDecisions(AllCostScheduleConflictResolutionProcessorContext context)
        {
            return _resultAggregator.Process(context.ClipboardModel, context.Decisions);
        }
    }

    /// <summary>
    /// Per-paste state for the shared flow: the base context holds the decisions, and this class
    /// adds the pasted schedule.
    /// </summary>
    public class AllCostScheduleConflictResolutionProcessorContext : ConflictResolutionProcessorContext<CostScheduleConflictResolutionDecisions>
    {
        public ICostScheduleClipboardModel<CostScheduleItemClipboardModel> ClipboardModel { get; set; }
    }
}
