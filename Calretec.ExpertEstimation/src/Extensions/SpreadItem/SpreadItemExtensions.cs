/*
 * Treats a spread result as a contributing formula only when its mode is Formula and its Quantity
 * has a value; a null Quantity excludes it.
 */
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Extensions.SpreadItem
{
    public static class SpreadItemExtensions
    {
        public static bool IsContributingFormula(this SpreadCalculationItemResultDto item)
        {
            return item.Mode == CostScheduleItemMode.Formula && (item.Quantity.HasValue);
        }
    }
}
