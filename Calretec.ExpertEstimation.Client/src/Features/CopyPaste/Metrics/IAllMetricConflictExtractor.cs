/*
 * Contract that derives metric resolution decisions from a metrics clipboard model.
 */
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics
{
    public interface IAllMetricConflictExtractor
    {
        MetricsConflictResolutionDecisions GetAllConflicts(MetricsClipboardModel model);
    }
}
