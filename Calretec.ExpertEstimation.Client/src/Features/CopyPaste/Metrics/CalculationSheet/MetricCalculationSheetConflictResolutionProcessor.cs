/*
 * Resolves conflicts for a pasted metric calculation sheet by plugging three collaborators into
 * the workflow of ConflictResolutionProcessorBase. ResolveAnyConflicts wraps the clipboard model
 * in a new context and passes it to the base's DoResolveAnyConflicts, which calls back into the
 * three overrides. The extractor turns the clipboard model into a decisions object, the view model
 * factory builds a popup from the context's decisions, and the aggregator turns those decisions
 * into the results returned. The context object is the only state these steps share.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet
{
    public class MetricCalculationSheetConflictResolutionProcessor :
        ConflictResolutionProcessorBase<AllMetricCalculationSheetConflictResolutionProcessorContext, MetricCalculationSheetConflictResolutionDecisions, MetricCalculationSheetConflictResults>,
        IAllMetricCalculationSheetConflictResolutionProcessor
    {
        private readonly IAllMetricCalculationSheetConflictExtractor _conflictExtractor;
        private readonly IMetricCalculationSheetResultAggregator _resultAggregator;
        private readonly MetricCalculationSheetConflictResolutionViewModel.Factory _resolutionViewModelFactory;

        public MetricCalculationSheetConflictResolutionProcessor(
            IModalDialogProvider modalDialogProvider,
            IAllMetricCalculationSheetConflictExtractor conflictExtractor,
            IMetricCalculationSheetResultAggregator resultAggregator,
            MetricCalculationSheetConflictResolutionViewModel.Factory resolutionViewModelFactory,
            ILifetimeTracker lifetimeTracker,
            ILifetimeReference lifetimeReference
        ) : base(modalDialogProvider, lifetimeTracker, lifetimeReference)
        {
            _conflictExtractor = conflictExtractor;
            _resultAggregator = resultAggregator;
            _resolutionViewModelFactory = resolutionViewModelFactory;
        }

        public MetricCalculationSheetConflictResults ResolveAnyConflicts(MetricCalculationSheetClipboardModel clipboardModel)
        {
            // A fresh context is built on every call, so nothing from one paste carries over into
            // the next.
            var context = new AllMetricCalculationSheetConflictResolutionProcessorContext
            {
                ClipboardModel = clipboardModel
            };

            return DoResolveAnyConflicts(context);
        }

        protected override MetricCalculationSheetConflictResolutionDecisions GetConflictDecisionsToContext(AllMetricCalculationSheetConflictResolutionProcessorContext context)
        {
            // Reads ClipboardModel from the context, so it depends on ResolveAnyConflicts having
            // set it before the base calls this method.
            return _conflictExtractor.GetAllConflicts(context.ClipboardModel);
        }

        protected override PopupViewModel GetPopup(AllMetricCalculationSheetConflictResolutionProcessorContext context)
        {
            // The popup is built from context.Decisions, the same object ProcessDecisions later
            // reads.
            return _resolutionViewModelFactory(context.Decisions);
        }

        protected override MetricCalculationSheetConflictResults ProcessDecisions(AllMetricCalculationSheetConflictResolutionProcessorContext context)
        {
            // Works from context.Decisions rather than extracting again, so that property must be
            // set before this runs.
            return _resultAggregator.Process(context.Decisions);
        }
    }
}
