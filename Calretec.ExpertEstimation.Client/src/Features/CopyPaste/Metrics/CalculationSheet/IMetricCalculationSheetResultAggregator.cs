/*
 * Contract that builds calculation sheet conflict results from decisions typed as
 * ConflictResolutionDecisions, not a calculation-sheet-specific type.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics.CalculationSheet
{
    public interface IMetricCalculationSheetResultAggregator
    {
        MetricCalculationSheetConflictResults Process(ConflictResolutionDecisions decisions);
    }
}
