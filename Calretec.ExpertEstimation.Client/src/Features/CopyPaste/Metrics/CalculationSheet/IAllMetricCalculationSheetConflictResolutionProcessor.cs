/*
 * Contract that resolves conflicts for one metric calculation sheet clipboard model, returning
 * calculation sheet conflict results.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet
{
    public interface IAllMetricCalculationSheetConflictResolutionProcessor
    {
        MetricCalculationSheetConflictResults ResolveAnyConflicts(MetricCalculationSheetClipboardModel clipboardModels);
    }
}
