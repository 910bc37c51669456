/*
 * Gathers, up front, everything a code-flow calculation reads and writes: the active scenario,
 * cash-flow and resource-usage results, the code set, its allocation result and resources by id.
 * The constructor does all derived work at once: it indexes daily results by period end date,
 * groups item resource usage by date and item id, sums quantities and income per schedule item
 * across all allocation items, and maps code ids to activity ids. The four caches and the
 * daily-result bag start empty, and nothing in this class fills them.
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
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeFlowCalculator
{
	public class CodeFlowCalculatorContext : ICodeFlowCalculatorContext
	{
		private readonly CancellationToken _cancellationToken;

		public CodeFlowCalculatorContext(
			ICashFlowScenario activeScenario,
			ICashFlowResourceUsageResults cashFlowResourceUsageResults,
			ICashFlowResults cashFlowResults,
			ICodeSet codeSet,
			ICodeSetAllocationResult codeSetAllocationResult,
			IDictionary<Guid, ResourceDto> resourceDtoById,
			CancellationToken cancellationToken)
		{
			_cancellationToken = cancellationToken;

			ActiveScenario = activeScenario;
			CashFlowResourceUsageResults = cashFlowResourceUsageResults;
			CashFlowResults = cashFlowResults;
			CodeSet = codeSet;
			CodeSetAllocationResult = codeSetAllocationResult;
			ResourceDtoById = resourceDtoById;

			// When ItemsById is null this property stays null, so readers must allow for a null
			// CashFlowDailyResultByDate.
			if (cashFlowResults.ItemsById != null)
				CashFlowDailyResultByDate = cashFlowResults.ItemsById.Values
					.ToDictionaryWithCapacity(dr => dr.PeriodEndDate, dr => dr);

			CashFlowResourceUsageDailyResultByDate = CashFlowResourceUsageResults.ItemsById.Values
				.ToDictionaryWithCapacity(i => i.PeriodEndDate, i => i);

			// Built once here so that later date lookups need no pass over all daily results.
			ScheduleItemResourceUsageByPeriodEndDate = BuildScheduleItemResourceUsageByPeriodEndDate(
				cashFlowResourceUsageResults);

			// Materialised so the two merge loops below do not each repeat the SelectMany.
			var rUsagesPerScheduleItem = CodeSetAllocationResult.Items
				.SelectMany(c => c.ScheduleItemResourceUsage)
				.ToArray();

			MergedResourceQuantitiesByScheduleItemId = new ConcurrentDictionary<Guid, IDictionary<Guid, decimal>>();
			foreach (var rUsg in rUsagesPerScheduleItem)
			{
				// One inner dictionary per schedule item id, shared by every allocation item that
				// lists that schedule item.
				var dict = MergedResourceQuantitiesByScheduleItemId.GetOrAdd(rUsg.Key,
					_ => new Dictionary<Guid, decimal>());
				foreach (var rqty in rUsg.Value.ResourceQuantities)
				{
					// Adds each quantity onto the value already held for that resource id, so
					// repeats across allocation items accumulate.
					var currVal = dict.GetOrAdd(rqty.Key);
					dict[rqty.Key] = currVal + rqty.Value;
				}
			}

			MergedUnitQuantitiesByScheduleItemId = new ConcurrentDictionary<Guid, IDictionary<string, decimal>>();
			foreach (var rUsg in rUsagesPerScheduleItem)
			{
				var dict = MergedUnitQuantitiesByScheduleItemId.GetOrAdd(rUsg.Key,
					_ => new Dictionary<string, decimal>());
				foreach (var rqty in rUsg.Value.UnitQuantities)
				{
					// Same accumulation as above, keyed by unit string instead of resource id.
					var currVal = dict.GetOrAdd(rqty.Key);
					dict[rqty.Key] = currVal + rqty.Value;
				}
			}

			MergedScheduleItemIncomeByItemId = new ConcurrentDictionary<Guid, decimal>();
			foreach (var cs in CodeSetAllocationResult.Items)
			foreach (var inc in cs.IncomePerScheduleItem)
			{
				// Income for one schedule item is summed over all allocation items; for example,
				// 100 in one allocation item and 50 in another gives 150.
				var currVal = MergedScheduleItemIncomeByItemId.GetOrAdd(inc.Key, _ => 0);
				MergedScheduleItemIncomeByItemId[inc.Key] = currVal + inc.Value;
			}

			// Starts empty; this class never adds to it.
			DailyResults = new ConcurrentBag<ICodeFlowDailyResultCalculationModel>();

			ClaimIncomePerItemPerDayCache = new ConcurrentDictionary<DateTime, IDictionary<Guid, decimal>>();
			IncomePerItemCodePerDayCache = new ConcurrentDictionary<DateTimeGuidKey, IDictionary<Guid, decimal>>();
			IncomePerItemPerDayCache = new ConcurrentDictionary<DateTime, IDictionary<Guid, decimal>>();
			MergedCostResourceUsageCache = new ConcurrentDictionary<DateTime, IDictionary<Guid, ResourceUsage>>();

			// Code-to-activity links are built only when the scenario's code set is the one held
			// here; otherwise the map is empty.
			var codeSetId = ActiveScenario.CodeSetId;
			KeyValuePair<Guid, Guid>[] activityIdsByCodeId;
			if (codeSetId.HasValue && codeSetId.Value == CodeSet.Id)
			{
				// Flatten walks the scenario's activities, and only those with a CodeId
				// contribute.
				activityIdsByCodeId = ActiveScenario.Flatten().Where(a => a.CodeId.HasValue)
					.Select(act => new KeyValuePair<Guid, Guid>(act.CodeId.Value, act.Id)).ToArray();
			}
			else
			{
				activityIdsByCodeId = Array.Empty<KeyValuePair<Guid, Guid>>();
			}

			// Each CodeId must belong to at most one activity, because this ConcurrentDictionary
			// constructor throws ArgumentException on a duplicate key.
			ActivityIdByCodeId = new ConcurrentDictionary<Guid, Guid>(activityIdsByCodeId);
		}

		private static ConcurrentDictionary<DateTime, ILookup<Guid, IItemResourceUsageDailyResult>>
			BuildScheduleItemResourceUsageByPeriodEndDate(ICashFlowResourceUsageResults cashFlowResourceUsageResults)
		{
			return cashFlowResourceUsageResults.ItemsById.Values
				.SelectMany(dailyResult => dailyResult.ActivityResultsByActivityId,
					(dailyResult, activityResult) => new
					{
						dailyResult,
						activityResult
					})
				.SelectMany(a => a.activityResult.Value.ItemResultsByItemId,
					(a, itemResult) => new
					{
						a.dailyResult.PeriodEndDate,
						ActivityId = a.activityResult.Key,
						ItemResult = itemResult
					})
				.ToLookup(anon => anon.PeriodEndDate)
				.ToConcurrentDictionary(
					lookupItem => lookupItem.Key,
					lookupValues => lookupValues.ToLookup(anon => anon.ItemResult.Key,
						anon => anon.ItemResult.Value));
		}

		public CancellationToken CancellationToken
		{
			get => _cancellationToken;
		}

		/// <summary>
		/// Exposed read-only, although the underlying collection is a ConcurrentDictionary.
		/// </summary>
		public IReadOnlyDictionary<Guid, Guid> ActivityIdByCodeId { get; }

		/// <summary>
		/// Reads the token on each access, so it reflects a cancellation requested after
		/// construction.
		/// </summary>
		public bool HasCalculationBeenCancelled => _cancellationToken.IsCancellationRequested;

		public ICashFlowScenario ActiveScenario { get; }

		public ICashFlowResourceUsageResults CashFlowResourceUsageResults { get; }

		public ICashFlowResults CashFlowResults { get; }

		public ICodeSet CodeSet { get; }

		public ICodeSetAllocationResult CodeSetAllocationResult { get; }

		/// <summary>
		/// The outer dictionary is concurrent; each inner per-item dictionary is a plain
		/// Dictionary.
		/// </summary>
		public ConcurrentDictionary<Guid, IDictionary<Guid, decimal>> MergedResourceQuantitiesByScheduleItemId
		{
			get;
		}

		public ConcurrentDictionary<Guid, IDictionary<string, decimal>> MergedUnitQuantitiesByScheduleItemId
		{
			get;
		}

		public ConcurrentDictionary<Guid, decimal> MergedScheduleItemIncomeByItemId { get; }

		public IDictionary<Guid, ResourceDto> ResourceDtoById { get; }

		public ConcurrentBag<ICodeFlowDailyResultCalculationModel> DailyResults { get; }

		public IDictionary<DateTime, ICashFlowScenarioDailyResult> CashFlowDailyResultByDate { get; }

		public IDictionary<DateTime, ICashFlowResourceUsageDailyResult> CashFlowResourceUsageDailyResultByDate { get; }

		public ConcurrentDictionary<DateTime, IDictionary<Guid, decimal>> ClaimIncomePerItemPerDayCache { get; }

		public ConcurrentDictionary<DateTimeGuidKey, IDictionary<Guid, decimal>> IncomePerItemCodePerDayCache
		{
			get;
		}

		public ConcurrentDictionary<DateTime, IDictionary<Guid, decimal>> IncomePerItemPerDayCache { get; }

		public ConcurrentDictionary<DateTime, IDictionary<Guid, ResourceUsage>> MergedCostResourceUsageCache
		{
			get;
		}

		public ConcurrentDictionary<DateTime, ILookup<Guid, IItemResourceUsageDailyResult>>
			ScheduleItemResourceUsageByPeriodEndDate { get; }
	}
}
