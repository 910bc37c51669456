/*
 * Contract for one extractor that fills a shared metrics decisions object. Unlike the other
 * extractors, it declares no process order.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics
{
    public interface IMetricConflictExtractor
    {
        void PopulateResolutionDecisions(
            MetricsClipboardModel clipboardModel,
            MetricsConflictResolutionDecisions result);
    }
}
