/*
 * Wraps a metric sheet's lines in its own list. A null array becomes an empty list, and because
 * the entries are copied, later changes to the passed array do not affect Lines.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Models.Calculation.Metrics
{
    public class MetricCalculationSheetCalculationModel : IMetricCalculationSheetCalculationModel
    {
        private readonly List<IMetricCalculationSheetLineCalculationModel> _lines;

        public MetricCalculationSheetCalculationModel(IMetricCalculationSheetLineCalculationModel[] lines)
        {
            _lines = new List<IMetricCalculationSheetLineCalculationModel>(lines ?? System.Array.Empty<IMetricCalculationSheetLineCalculationModel>());
        }

        public IEnumerable<IMetricCalculationSheetLineCalculationModel> Lines => _lines;
    }
}
