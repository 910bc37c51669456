/*
 * Decides what a cost schedule item adds to heading totals: its estimated total, or null when
 * there is no calculation result or the item is text-only.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public class FilterOut : IFilterOut
    {
        public decimal? HeadingTotals(ICostScheduleItem item, ICostScheduleItemCalculationResult result)
        {
            //if we return an item we have something to calculate...
            if (result == null || item.Mode == CostScheduleItemMode.TextOnly)
            {
                return null;
            }

            return result.EstimatedTotal;
        }
    }
}
