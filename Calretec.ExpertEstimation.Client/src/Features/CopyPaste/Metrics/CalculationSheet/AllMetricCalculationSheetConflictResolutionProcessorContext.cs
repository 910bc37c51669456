using System.Runtime.CompilerServices;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet
{
    /// <summary>
    /// Represents the conflict resolution processor context specifically designed for handling all metric calculation sheet conflicts.
    /// </summary>
    public class AllMetricCalculationSheetConflictResolutionProcessorContext : ConflictResolutionProcessorContext<MetricCalculationSheetConflictResolutionDecisions>
    {
        /// <inheritdoc cref="MetricCalculationSheetClipboardModel" />
        public MetricCalculationSheetClipboardModel ClipboardModel { get; set; }
    }
}
