/*
 * Contract that turns metric resolution decisions alone into metric conflict results.
 */
namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics
{
    public interface IMetricResultAggregator
    {
        MetricConflictResults Process(MetricsConflictResolutionDecisions decisions);
    }
}
