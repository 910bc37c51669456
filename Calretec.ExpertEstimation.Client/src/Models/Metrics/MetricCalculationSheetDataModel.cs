using System;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Client.Models.Metrics
{
    /// <summary>
    /// The calculation sheet of a metric: its lines as the server sent them.
    /// </summary>
    public class MetricCalculationSheetDataModel
    {
        public Guid Id { get; set; }

        public MetricCalculationSheetLineDto[] Lines { get; set; } = Array.Empty<MetricCalculationSheetLineDto>();
    }
}
