/*
 * A metric with a name, description, optional minimum and maximum, result type and calculation
 * sheet. Every property is read-only. Each change goes through a setter that also takes the
 * project id, and ResetCalculationSheet takes a new set of lines for the sheet.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public interface IMetricDomainModel : IIdentifiable
    {
        string Name { get; }
        string Description { get; }
        decimal? Minimum { get; }
        decimal? Maximum { get; }
        MetricResultType ResultType { get; }
        IMetricCalculationSheetDomainModel CalculationSheet { get; }

        void SetName(System.Guid projectId, string name);
        void SetDescription(System.Guid projectId, string description);
        void SetMinimum(System.Guid projectId, decimal? minimum);
        void SetMaximum(System.Guid projectId, decimal? maximum);
        void SetResultType(System.Guid projectId, MetricResultType resultType);
        void ResetCalculationSheet(System.Guid projectId, IEnumerable<IMetricCalculationSheetLineDomainModel> lines);
    }
}
