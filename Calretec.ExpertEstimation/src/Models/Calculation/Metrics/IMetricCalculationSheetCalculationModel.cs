/*
 * A metric calculation sheet, seen only as its sequence of line models.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Models.Calculation.Metrics
{
    public interface IMetricCalculationSheetCalculationModel
    {
        IEnumerable<IMetricCalculationSheetLineCalculationModel> Lines { get; }
    }
}
