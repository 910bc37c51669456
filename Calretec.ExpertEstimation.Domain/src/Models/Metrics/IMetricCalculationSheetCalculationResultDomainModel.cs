/*
 * Result of calculating a metric's calculation sheet: a nullable total and a list of per-line
 * results that callers change in place.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public interface IMetricCalculationSheetCalculationResultDomainModel : IIdentifiable
    {
        decimal? Total { get; set; }
        List<IMetricCalculationSheetLineCalculationResultDomainModel> LineResults { get; }
    }
}
