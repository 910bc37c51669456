/*
 * Cash flow scenario with activities and its own options, a calculation method, an activity
 * source, an optional code set, and optional dates and period length.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Models;
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICashFlowScenario : IHaveActivities, IOwnScenarioOptions, IGetPersisted
    {
        int NextUniqueActivityId { get; }
        string Name { get; }
        string Description { get; }

        ActivitySource ActivitySource { get; }
        Guid? CodeSetId { get; }
        CashFlowCalculationMethod CalculationMethod { get; }
        DateTime? StartDate { get; }
        DateTime? FinishDate { get; }
        CashFlowPeriodLength? PeriodLength { get; }

        int GetUniqueActivityId();
        bool IsActive { get; }
        /// <summary>
        /// Try pattern: false means no date range, and the out value is then not meaningful.
        /// </summary>
        bool TryGetDateRange(out DateRangeModel dateRange);

        void SetName(Guid projectId, string name);
        void SetDescription(Guid projectId, string description);

    }
}
