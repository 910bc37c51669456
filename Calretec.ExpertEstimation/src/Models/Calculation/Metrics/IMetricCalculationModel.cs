/*
 * A metric with a name, a description, an optional minimum and maximum, a result type and a
 * calculation sheet. Its nullable total can be changed only through SetTotal.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.Models.Calculation.Metrics
{
    public interface IMetricCalculationModel : IIdentifiable
    {
        string Name { get; }

        string Description { get; }
        decimal? Minimum { get; }
        decimal? Maximum { get; }
        MetricResultType ResultType { get; }
        decimal? Total { get; }

        IMetricCalculationSheetCalculationModel CalculationSheet { get; }

        void SetTotal(decimal? total);
    }
}
