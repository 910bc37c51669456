/*
 * Ordered contract for one extractor that fills a shared calculation sheet decisions object from
 * the clipboard model and returns nothing.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet
{
    public interface IMetricCalculationSheetConflictExtractor : IHaveAProcessOrder
    {
        void PopulateResolutionDecisions(MetricCalculationSheetClipboardModel clipboardModel,
            MetricCalculationSheetConflictResolutionDecisions result);
    }
}
