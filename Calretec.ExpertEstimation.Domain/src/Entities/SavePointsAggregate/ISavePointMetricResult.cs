/*
 * One named metric stored with a save point, tagged with a MetricResultType; unlike the save point
 * totals, Result is never null.
 */
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface ISavePointMetricResult : IGetPersisted
    {
        string MetricName { get; }
        MetricResultType ResultType { get; }
        decimal Result { get; }
    }
}
