/*
 * Describes one daily result row for a code and a schedule item, with a period number, an
 * inherited period end date and four decimal amounts.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces.CodeFlow
{
    public interface ICodeFlowDailyResultDataModel : IHaveAPeriodEndDate
    {
        Guid CodeId { get; set; }
        Guid ScheduleItemId { get; set; }
        int PeriodNumber { get; set; }
        decimal Income { get; set; }
        decimal ClaimIncome { get; set; }
        decimal ResourceValue { get; set; }
        decimal CostResourceValue { get; set; }
    }
}
