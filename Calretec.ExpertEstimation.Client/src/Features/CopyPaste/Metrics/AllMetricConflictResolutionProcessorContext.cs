/*
 * Holds the metrics clipboard model being pasted during conflict resolution, and ClipboardModels
 * reads its metric list straight from that model.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics;

public class AllMetricConflictResolutionProcessorContext : ConflictResolutionProcessorContext<MetricsConflictResolutionDecisions>
{
    public MetricsClipboardModel ClipboardModel { get; set; } = default!;
    public IEnumerable<MetricClipboardModel> ClipboardModels => ClipboardModel.Metrics;
}
