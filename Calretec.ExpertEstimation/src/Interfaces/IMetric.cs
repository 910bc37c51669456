/*
 * Named metric with optional minimum and maximum bounds, a result type and a calculation sheet;
 * Nullable<decimal> is the same as decimal?.
 */
using Calretec.ExpertEstimation.Enums.Metrics;
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IMetric : IEntity, IGetPersisted
    {
        string Name { get; }
        string Description { get; }
        Nullable<decimal> Minimum { get; }
        Nullable<decimal> Maximum { get; }
        MetricResultType ResultType { get; }
        IMetricCalculationSheet CalculationSheet { get; }
    }
}
