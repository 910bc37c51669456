/*
 * Decides how group resources take pasted cost estimate lines. ResolveAnyConflicts packs the
 * clipboard model and the target resources into a context and hands it to the base class's
 * DoResolveAnyConflicts. The three overrides are the base class's hooks: one gathers the
 * conflicts, one builds the popup from the decisions, and one turns the decisions into results.
 * ProcessDecisions then adds a calculation mode for each target whose mode differs from the pasted
 * estimate's.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate
{
    /// <summary>
    /// Resolves the conflicts of cost estimate lines pasted into group resources' estimates. Per
    /// target whose estimate mode differs from the pasted one, the results say which mode to convert
    /// to (the default mode decision).
    /// </summary>
    public class AllGroupResourceConflictResolutionProcessor
        : ConflictResolutionProcessorBase<AllGroupResourceConflictResolutionProcessorContext,
            CostEstimateConflictResolutionDecisions, CostEstimateConflictResults>,
          IAllGroupResourceConflictResolutionProcessor
    {
        private readonly IAllCostEstimateConflictExtractor _conflictExtractor;
        private readonly ICostEstimateResultAggregator _resultAggregator;
        private readonly CostEstimateConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        public AllGroupResourceConflictResolutionProcessor(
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

        public CostEstimateConflictResults ResolveAnyConflicts(
            CostEstimateClipboardModel model,
            Dictionary<ResourceModel, CostEstimateCalculationMode> targets)
        {
            var context = new AllGroupResourceConflictResolutionProcessorContext
            {
                ClipboardModel = model,
                Targets = targets ?? new Dictionary<ResourceModel, CostEstimateCalculationMode>()
            };

            return DoResolveAnyConflicts(context);
        }

        protected override CostEstimateConflictResolutionDecisions GetConflictDecisionsToContext(AllGroupResourceConflictResolutionProcessorContext context)
        {
            // Conflicts are gathered only from the clipboard model at global scope; the targets
            // are not passed to the extractor.
            return _conflictExtractor.GetAllConflicts(context.ClipboardModel, ResolutionScope.Global);
        }

        protected override PopupViewModel GetPopup(AllGroupResourceConflictResolutionProcessorContext context)
        {
            // Reads context.Decisions, so the decisions must already be in the context when the
            // popup is built.
            return _resolutionViewModelFactory(context.Decisions);
        }

        protected override CostEstimateConflictResults ProcessDecisions(AllGroupResourceConflictResolutionProcessorContext context)
        {
            var decisions = context.Decisions;
            // The aggregator builds the results first; the loop below writes into its
            // CostEstimateCalculationMode map by indexer, so it overwrites any entry the
            // aggregator made for the same resource id.
            var results = _resultAggregator.Process(context.ClipboardModel, decisions);
            // Null when the clipboard holds no cost estimate; no target then gets a mode from the
            // loop.
            var pastedMode = context.ClipboardModel.CostEstimate?.Mode;

            foreach (var target in context.Targets)
            {
                if (pastedMode.HasValue && pastedMode.Value != target.Value)
                {
                    // Example: the pasted mode is A and a target's mode is B. ConvertEstimate
                    // stores A for that target's id; any other default decision stores B, keeping
                    // the target's own mode. Targets already in mode A get no entry here.
                    results.CostEstimateCalculationMode[target.Key.Id] = decisions.DefaultModeDecision == ModeDecision.ConvertEstimate
                        ? pastedMode.Value
                        : target.Value;
                }
            }

            return results;
        }
    }

    /// <summary>
    /// Targets maps each group resource to its current estimate mode; ResolveAnyConflicts never
    /// leaves it null.
    /// </summary>
    public class AllGroupResourceConflictResolutionProcessorContext : ConflictResolutionProcessorContext<CostEstimateConflictResolutionDecisions>
    {
        public CostEstimateClipboardModel ClipboardModel { get; set; }

        public Dictionary<ResourceModel, CostEstimateCalculationMode> Targets { get; set; }
    }
}
