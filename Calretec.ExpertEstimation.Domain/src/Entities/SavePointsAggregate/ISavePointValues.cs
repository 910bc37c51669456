/*
 * Root of a save point's stored results, grouping the project, cost, margin and metric results;
 * each part, like this root, implements IGetPersisted.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface ISavePointValues : IGetPersisted
    {
        ISavePointProjectResults ProjectResults { get; }
        ISavePointEstimatedCostResults CostResults { get; }
        ISavePointMarginResults MarginResults { get; }
        ISavePointMetricResults MetricResults { get; }
    }
}
