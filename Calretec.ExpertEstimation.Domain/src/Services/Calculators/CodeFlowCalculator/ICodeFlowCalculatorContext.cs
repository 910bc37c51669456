/*
 * Defines the state shared by a code flow calculation and the per-day result models it fills. The
 * context exposes plain dictionaries keyed by date or id for the cash flow and resource usage
 * inputs. Alongside them sit concurrent dictionaries and a concurrent bag that several threads can
 * add to at once, serving as caches and as the collector of daily results. Each daily result model
 * holds per resource type value maps and has Apply methods for values, cost values, income and
 * claim income.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeFlowCalculator
{
    public interface ICodeFlowCalculatorContext
    {
        ICashFlowScenario ActiveScenario { get; }
        ICashFlowResourceUsageResults CashFlowResourceUsageResults { get; }
        ICashFlowResults CashFlowResults { get; }
        ICodeSet CodeSet { get; }
        ICodeSetAllocationResult CodeSetAllocationResult { get; }
        /// <summary>
        /// The concurrent dictionaries allow adds and lookups from parallel workers without extra
        /// locking; their inner IDictionary values get no such guarantee from their type.
        /// </summary>
        ConcurrentDictionary<Guid, IDictionary<Guid, decimal>> MergedResourceQuantitiesByScheduleItemId { get; }
        ConcurrentDictionary<Guid, IDictionary<string, decimal>> MergedUnitQuantitiesByScheduleItemId { get; }
        IDictionary<Guid, ResourceDto> ResourceDtoById { get; }
        /// <summary>
        /// ConcurrentBag keeps no order, so daily results come back out of it in no particular
        /// sequence.
        /// </summary>
        ConcurrentBag<ICodeFlowDailyResultCalculationModel> DailyResults { get; }
        IDictionary<DateTime, ICashFlowScenarioDailyResult> CashFlowDailyResultByDate { get; }
        IDictionary<DateTime, ICashFlowResourceUsageDailyResult> CashFlowResourceUsageDailyResultByDate { get; }
        ConcurrentDictionary<Guid, decimal> MergedScheduleItemIncomeByItemId { get; }
        ConcurrentDictionary<DateTime, IDictionary<Guid, decimal>> ClaimIncomePerItemPerDayCache { get; }
        /// <summary>
        /// Keyed by the composite DateTimeGuidKey, which gives one entry per date and id pair.
        /// </summary>
        ConcurrentDictionary<DateTimeGuidKey, IDictionary<Guid, decimal>> IncomePerItemCodePerDayCache { get; }
        ConcurrentDictionary<DateTime, IDictionary<Guid, decimal>> IncomePerItemPerDayCache { get; }
        ConcurrentDictionary<DateTime, IDictionary<Guid, ResourceUsage>> MergedCostResourceUsageCache { get; }
        ConcurrentDictionary<DateTime, ILookup<Guid, IItemResourceUsageDailyResult>> ScheduleItemResourceUsageByPeriodEndDate { get; }
        /// <summary>
        /// A cancellation flag and the token are both offered, so loops can poll the flag or hand
        /// the token on to other calls.
        /// </summary>
        bool HasCalculationBeenCancelled { get; }
        CancellationToken CancellationToken { get; }
        IReadOnlyDictionary<Guid, Guid> ActivityIdByCodeId { get; }
    }


    public interface ICodeFlowDailyResultCalculationModel
    {
        DateTime PeriodEndDate { get; }
        int PeriodNumber { get; }
        Guid CodeId { get; }
        Guid ScheduleItemId { get; }
        IDictionary<Enums.ResourceType, ICodeFlowScheduleItemResourceTypeDailyResultCalculationModel> ResourceTypeDailyResultByResourceType { get; }
        decimal Income { get; }
        decimal ClaimIncome { get; }
        /// <summary>
        /// Plain and cost values have separate Apply methods, matching the two value maps of the
        /// per resource type model below.
        /// </summary>
        void ApplyValueForResource(Enums.ResourceType resourceType, Guid resourceId, decimal value);
        void ApplyCostValueForResource(Enums.ResourceType resourceType, Guid resourceId, decimal value);
        void ApplyIncome(decimal income);
        void ApplyClaimIncome(decimal claimIncome);
    }

    public interface ICodeFlowScheduleItemResourceTypeDailyResultCalculationModel
    {
        Enums.ResourceType ResourceType { get; }
        IDictionary<Guid, decimal> CostResourceValueByResourceId { get; }
        IDictionary<Guid, decimal> ResourceValueByResourceId { get; }
    }
}
