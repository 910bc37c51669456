/*
 * Declares one method that derives a nullable decimal heading total from a cost schedule item and
 * its calculation result.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IFilterOut
    {
        decimal? HeadingTotals(ICostScheduleItem item, ICostScheduleItemCalculationResult result);
    }
}
