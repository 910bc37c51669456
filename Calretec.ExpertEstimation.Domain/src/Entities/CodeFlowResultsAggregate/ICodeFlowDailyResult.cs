/*
 * Holds one period's code-flow result for a single code and schedule item: the period number and
 * end date, settable income and claim income, and a collection of per-resource-type daily
 * breakdowns.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate
{
    public interface ICodeFlowDailyResult : IGetPersisted
    {
        DateTime PeriodEndDate { get; }
        int PeriodNumber { get; }
        Guid CodeId { get; }
        Guid ScheduleItemId { get; }
        ICollection<ICodeFlowScheduleItemResourceTypeDailyResult> ResourceTypeDailyResultByResourceType { get; }
        decimal Income { get; set; }
        decimal ClaimIncome { get; set; }
    }
}
