using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.Client.Models.Metrics
{
    /// <summary>
    /// A metric of the project as the client caches it: its bounds, result type, calculated result
    /// and calculation sheet.
    /// </summary>
    public class MetricDataModel : IMetricModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public decimal? Minimum { get; set; }

        public decimal? Maximum { get; set; }

        public MetricResultType ResultType { get; set; }

        public decimal? Result { get; set; }

        public MetricCalculationSheetDataModel CalculationSheet { get; set; }
    }
}
