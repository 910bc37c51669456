/*
 * Contract that derives metric calculation sheet resolution decisions from a single calculation
 * sheet clipboard model.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet
{
    public interface IAllMetricCalculationSheetConflictExtractor
    {
        MetricCalculationSheetConflictResolutionDecisions GetAllConflicts(MetricCalculationSheetClipboardModel model);
    }
}
