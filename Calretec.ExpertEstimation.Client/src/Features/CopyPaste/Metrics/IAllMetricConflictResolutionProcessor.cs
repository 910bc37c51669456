/*
 * Contract that resolves conflicts for a metrics clipboard model, returning metric conflict
 * results.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics
{
    public interface IAllMetricConflictResolutionProcessor
    {
        MetricConflictResults ResolveAnyConflicts(MetricsClipboardModel clipboardModel);
    }
}
