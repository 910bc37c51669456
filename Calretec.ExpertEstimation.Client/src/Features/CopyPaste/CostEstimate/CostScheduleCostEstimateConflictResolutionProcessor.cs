/*
 * Handles pasting one copied cost estimate onto several cost schedule items at once. The shared
 * base class drives the work through three overrides: extraction produces the decisions, GetPopup
 * builds the dialog over those decisions, and ProcessDecisions turns them into per-target results
 * keyed by each target's id. The context carries the clipboard model and the targets between these
 * steps, and both GetPopup and ProcessDecisions read context.Decisions, so the extracted decisions
 * must be on the context before either runs.
 */
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    using static CostEstimateConflictResolutionDecisions.AppendOrReplaceScheduleResolutionDecision;

    /// <summary>
    /// Resolves the conflicts of a cost estimate pasted onto cost schedule items. Besides the estimate's
    /// own conflicts, a target that already has estimate lines asks whether to append or replace; per
    /// target the results then say whether to replace, which mode to convert to when the modes differ
    /// (the default mode decision) and whether the pasted lines follow the target's quantity (the
    /// default prorata decision).
    /// </summary>
    public class CostScheduleCostEstimateConflictResolutionProcessor
        : ConflictResolutionProcessorBase<CostScheduleCostEstimateConflictResolutionProcessorContext,
            CostEstimateConflictResolutionDecisions, CostEstimateConflictResults>,
          ICostScheduleCostEstimateConflictResolutionProcessor
    {
        private readonly IAllCostEstimateConflictExtractor _conflictExtractor;
        private readonly ICostEstimateResultAggregator _resultAggregator;
        private readonly CostEstimateConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        public CostScheduleCostEstimateConflictResolutionProcessor(
            IModalDialogProvider modalDialogProvider,
            IAllCostEstimateConflictExtractor conflictExtractor,
            ICostEstimateResultAggregator resultAggregator,
            CostEstimateConflictResolutionViewModel.Factory resolutionViewModelFactory,
            ILifetimeTracker lifetimeTracker,
            ILifetimeReference lifetimeReference)
            : base(modalDialogProvider, lifetimeTracker, lifetimeReference)
        {
            _conflictExtractor = conflictExtractor;
            _resultAggregator = resultAggregator;
            _resolutionViewModelFactory = resolutionViewModelFactory;
        }

        public CostEstimateConflictResults ResolveAnyConflicts(CostEstimateClipboardModel model, ICostScheduleItemDataModel[] targets)
        {
            // A null targets array becomes empty, so counting and the per-target loop do nothing
            // and the results carry only what the aggregator produced.
            var context = new CostScheduleCostEstimateConflictResolutionProcessorContext
            {
                ClipboardModel = model,
                Targets = targets ?? new ICostScheduleItemDataModel[0]
            };

            return DoResolveAnyConflicts(context);
        }

        protected override CostEstimateConflictResolutionDecisions GetConflictDecisionsToContext(CostScheduleCostEstimateConflictResolutionProcessorContext context)
        {
            // Global scope means one set of decisions covers all targets, and ProcessDecisions
            // indeed applies the same default decisions to each target.
            var decisions = _conflictExtractor.GetAllConflicts(context.ClipboardModel, ResolutionScope.Global);
            // A nonzero count makes HasConflicts true, so the append-or-replace question alone can
            // bring up the dialog. Example: three targets, one of them with two estimate lines,
            // gives a count of 1.
            decisions.AppendOrReplaceConflictCount = context.Targets.Count(HasCostEstimate);
            return decisions;
        }

        protected override PopupViewModel GetPopup(CostScheduleCostEstimateConflictResolutionProcessorContext context)
        {
            return _resolutionViewModelFactory(context.Decisions);
        }

        protected override CostEstimateConflictResults ProcessDecisions(CostScheduleCostEstimateConflictResolutionProcessorContext context)
        {
            var decisions = context.Decisions;
            var results = _resultAggregator.Process(context.ClipboardModel, decisions);
            // Null when the clipboard carries no cost estimate; then no target ever gets a mode
            // entry.
            var pastedMode = context.ClipboardModel.CostEstimate?.Mode;

            foreach (var target in context.Targets)
            {
                // Unlike the two entries below, this is set for every target, even one with no
                // estimate lines.
                results.ApplyProrata[target.Id] = decisions.DefaultProrataDecision == ProrataDecision.AlterPastedLine;

                // Targets without estimate lines get no replace flag and no mode entry, so those
                // dictionaries lack their id.
                if (!HasCostEstimate(target))
                {
                    continue;
                }

                results.ReplaceExistingCostEstimate[target.Id] = decisions.AppendOrReplaceScheduleDecision == Replace;

                var targetMode = target.CostEstimateSummary.CostEstimateCalculationMode;
                // A mode entry exists only when the modes differ. Example: pasted mode A against
                // target mode B stores A under ConvertEstimate and B under any other decision.
                if (pastedMode.HasValue && pastedMode.Value != targetMode)
                {
                    results.CostEstimateCalculationMode[target.Id] = decisions.DefaultModeDecision == ModeDecision.ConvertEstimate
                        ? pastedMode.Value
                        : targetMode;
                }
            }

            return results;
        }

        private static bool HasCostEstimate(ICostScheduleItemDataModel target)
        {
            // The null-conditional chain yields null when the summary or its line list is missing,
            // and null > 0 is false, so such a target counts as having no estimate.
            return target.CostEstimateSummary?.CostEstimateLineSummaries?.Length > 0;
        }
    }

    public class CostScheduleCostEstimateConflictResolutionProcessorContext : ConflictResolutionProcessorContext<CostEstimateConflictResolutionDecisions>
    {
        public CostEstimateClipboardModel ClipboardModel { get; set; }

        public ICostScheduleItemDataModel[] Targets { get; set; }
    }
}
