/*
 * Result of a metric sheet calculation: a nullable total and a mutable list of per-line results.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IMetricCalculationSheetCalculationResult : IEntity, ICalculationResult<IMetricCalculationSheetLine>, IGetPersisted
    {
        decimal? Total { get; set; }
        List<IMetricCalculationSheetLineCalculationResult> LineResults { get; }
    }
}
