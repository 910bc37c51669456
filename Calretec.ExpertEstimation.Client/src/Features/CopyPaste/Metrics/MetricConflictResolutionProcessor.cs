/*
 * Runs the conflict resolution flow for pasting metrics by filling in the three hooks of the
 * shared processor base. ResolveAnyConflicts wraps the clipboard model in a context and hands it
 * to the base flow. The hooks gather conflict decisions from the extractor, build the resolution
 * popup from those decisions, and turn the decisions into paste results through the aggregator.
 */
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics;

public class MetricConflictResolutionProcessor : ConflictResolutionProcessorBase<AllMetricConflictResolutionProcessorContext, MetricsConflictResolutionDecisions, MetricConflictResults>, IAllMetricConflictResolutionProcessor
{
    private readonly IAllMetricConflictExtractor _conflictExtractor;
    private readonly IMetricResultAggregator _resultAggregator;
    private readonly MetricConflictResolutionViewModel.Factory _resolutionViewModelFactory;

    public MetricConflictResolutionProcessor(IModalDialogProvider modalDialogProvider,
        IAllMetricConflictExtractor conflictExtractor,
        IMetricResultAggregator resultAggregator,
        MetricConflictResolutionViewModel.Factory resolutionViewModelFactory,
        ILifetimeTracker lifetimeTracker,
        ILifetimeReference lifetimeReference)
        : base(modalDialogProvider, lifetimeTracker, lifetimeReference)
    {
        _conflictExtractor = conflictExtractor;
        _resultAggregator = resultAggregator;
        _resolutionViewModelFactory = resolutionViewModelFactory;
    }

    public MetricConflictResults ResolveAnyConflicts(MetricsClipboardModel clipboardModel)
    {
        var context = new AllMetricConflictResolutionProcessorContext
        {
            ClipboardModel = clipboardModel
        };

        return DoResolveAnyConflicts(context);
    }

    protected override MetricsConflictResolutionDecisions GetConflictDecisionsToContext(AllMetricConflictResolutionProcessorContext context)
        => _conflictExtractor.GetAllConflicts(context.ClipboardModel);

    /// <summary>
    /// Reads context.Decisions instead of extracting again, so it relies on the extracted decisions
    /// having been stored on the context first.
    /// </summary>
    protected override PopupViewModel GetPopup(AllMetricConflictResolutionProcessorContext context)
        => _resolutionViewModelFactory(context.Decisions);

    /// <summary>
    /// Any decision still null on the context at this point is resolved by the aggregator through
    /// the matching default decision.
    /// </summary>
    protected override MetricConflictResults ProcessDecisions(AllMetricConflictResolutionProcessorContext context)
        => _resultAggregator.Process(context.Decisions);
}
