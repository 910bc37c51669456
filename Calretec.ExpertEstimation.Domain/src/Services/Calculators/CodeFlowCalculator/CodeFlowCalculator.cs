/*
 * Spreads each day's cash-flow results across the codes of a code set, producing one code-flow
 * daily result per code, schedule item and day. Control runs from CalculateForCodeSet over each
 * code's allocation result, then over each schedule item that code uses, then in parallel over
 * every daily cash-flow result in the context. Each day's model gets cost applied, either copied
 * from per-activity usage when the code set is the active scenario's own or apportioned by the
 * code's share of merged rate-based usage, then gets income and claim income scaled by the code's
 * share of the item's total income. The model is added to context.DailyResults only if something
 * was applied to it. Every stage checks context.HasCalculationBeenCancelled, and several context
 * caches are filled lazily through GetOrAdd and read by the parallel per-day work.
 */
using System;
using System.Linq;
using System.Threading;
using Serilog;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Exceptions.CodeFlow;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.WebServices.Resource;
using ResourceType = Calretec.ExpertEstimation.Enums.ResourceType;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeFlowCalculator
{
    /// <summary>
    /// Has no fields; everything it reads and writes lives on the context passed into each call.
    /// </summary>
    public class CodeFlowCalculator : ICodeFlowCalculator
    {
        /// <summary>
        /// Walks the code allocation items one after another; only the per-day work further down
        /// runs in parallel. A cancellation raised mid-loop is caught by the checks inside
        /// CalculateForCode and below, so remaining codes return at once rather than the loop
        /// stopping.
        /// </summary>
        public void CalculateForCodeSet(ICodeFlowCalculatorContext context)
        {
            if (context.HasCalculationBeenCancelled)
            {
                return;
            }

            // The count is taken once and used only for the progress log line.
            var totalCodeCount = context.CodeSetAllocationResult.Items.Count;
            var codeCount = 0;

            // The timed operation wraps the whole loop, so the logged duration covers every code.
            using (Serilog.Log.Logger.BeginTimedOperation("[CFC] - Calculate For Code Set"))
            {
                foreach (var codeAllocationResult in context.CodeSetAllocationResult.Items)
                {
                    // Pre-increment makes the first message read 1 of N rather than 0 of N.
                    Serilog.Log.Debug("[CFC] - Calculate For Code Set - Calculating Code {CodeCount} of {CodeTotal}",
                        ++codeCount, totalCodeCount);

                    CalculateForCode(context, codeAllocationResult);
                }
            }
        }

        /// <summary>
        /// Only schedule items keyed in this code's ScheduleItemResourceUsage get results, so an
        /// item the code has income for but no entry here produces nothing for this code.
        /// </summary>
        public void CalculateForCode(ICodeFlowCalculatorContext context, ICodeAllocationResult codeAllocationResult)
        {
            if (context.HasCalculationBeenCancelled)
            {
                return;
            }

            foreach (var scheduleItemId in codeAllocationResult.ScheduleItemResourceUsage.Keys)
            {
                CalculateForScheduleItemPerCode(context, codeAllocationResult, scheduleItemId);
            }
        }

        public void CalculateForScheduleItemPerCode(ICodeFlowCalculatorContext context, ICodeAllocationResult codeAllocationResult, Guid scheduleItemId)
        {
            if (context.HasCalculationBeenCancelled)
            {
                return;
            }

            // The id comes from this same dictionary's Keys in CalculateForCode, so the lookup
            // finds it when called from there.
            var codeAllocationScheduleItemResourceUsage = codeAllocationResult.ScheduleItemResourceUsage[scheduleItemId];

            // Days are independent, so each is processed in parallel with the context's
            // cancellation token; the per-day work adds to context.DailyResults and reads the
            // shared caches concurrently.
            context.CashFlowDailyResultByDate.Values.ExecuteAsParallelForEach(
                cashFlowDailyResult =>
                     CalculateForScheduleItemPerCodePerDailyResult(
                         context,
                         codeAllocationResult,
                         scheduleItemId,
                         codeAllocationScheduleItemResourceUsage,
                         cashFlowDailyResult),
                context.CancellationToken);
        }

        /// <summary>
        /// Builds and fills one model for a single day, code and schedule item, choosing the cost
        /// path by comparing the code set with the active scenario's code set.
        /// </summary>
        public void CalculateForScheduleItemPerCodePerDailyResult(
            ICodeFlowCalculatorContext context,
            ICodeAllocationResult codeAllocationResult,
            Guid scheduleItemId,
            ResourceUsage codeAllocationScheduleItemResourceUsage,
            ICashFlowScenarioDailyResult cashFlowDailyResult)
        {
            if (context.HasCalculationBeenCancelled)
            {
                return;
            }

            // A fresh model per day keeps parallel workers from writing to the same result object.
            var codeFlowDailyResult = new CodeFlowDailyResultCalculationModel(cashFlowDailyResult.PeriodEndDate, cashFlowDailyResult.PeriodNumber, codeAllocationResult.CodeId, scheduleItemId);

            // code allocation for code set OR cash flow for core scenario
            if (context.CodeSet.Id == context.ActiveScenario.CodeSetId)
            {
                // Here resource usage already recorded per activity is applied as it stands, with
                // no apportioning.
                ProcessCostDirectlyForActivity(context, codeAllocationResult, scheduleItemId, codeAllocationScheduleItemResourceUsage, cashFlowDailyResult, codeFlowDailyResult);
            }
            // cash flow
            else
            {
                // Here cost is apportioned from the day's per-item usage by this code's share of
                // the merged usage.
                ProcessCost(context, codeAllocationScheduleItemResourceUsage, cashFlowDailyResult, scheduleItemId, codeFlowDailyResult);

                // Checked again after the cost step so a cancelled run skips income for this day.
                if (context.HasCalculationBeenCancelled)
                {
                    return;
                }
            }

            // Income is applied on both branches using the same share-of-total rule.
            ProcessIncome(context, scheduleItemId, cashFlowDailyResult, codeAllocationResult, codeFlowDailyResult);

            // Days where nothing was applied are not stored, which keeps DailyResults free of
            // empty entries.
            if (codeFlowDailyResult.HasValue)
            {
                context.DailyResults.Add(codeFlowDailyResult);
            }
        }

        private static void ProcessCostDirectlyForActivity(
            ICodeFlowCalculatorContext context,
            ICodeAllocationResult codeAllocationResult,
            Guid scheduleItemId,
            ResourceUsage codeAllocationScheduleItemResourceUsage,
            ICashFlowScenarioDailyResult cashFlowDailyResult,
            CodeFlowDailyResultCalculationModel codeFlowDailyResult)
        {
            // A code with no resource quantities for this item skips both the activity values and
            // the cost values below.
            if (codeAllocationScheduleItemResourceUsage.ResourceQuantities.Count == 0)
            {
                return;
            }

            // In this branch every code must map to an activity; a missing mapping throws instead
            // of skipping the code.
            if (!context.ActivityIdByCodeId.TryGetValue(codeAllocationResult.CodeId, out var activityId))
            {
                throw new Exception($"Activity corresponding to Code Id {codeAllocationResult.CodeId} was not found");
            }

            // The lookups chain day, then activity, then item; a miss at any level applies no
            // values, but the cost section below still runs.
            if (context.CashFlowResourceUsageDailyResultByDate.TryGetValue(cashFlowDailyResult.PeriodEndDate, out var result) &&
                result.ActivityResultsByActivityId.TryGetValue(activityId, out var activityResult) &&
                activityResult.ItemResultsByItemId.TryGetValue(scheduleItemId, out var itemResult))
            {
                // Quantities are passed on unscaled, unlike the apportioned path, because they are
                // already recorded against this activity.
                foreach (var resourceIdAndQuantity in itemResult.ResourceUsage.ResourceQuantities)
                {
                    var resourceId = resourceIdAndQuantity.Key;
                    var resourceQuantity = resourceIdAndQuantity.Value;

                    // Every resource used must be present in ResourceDtoById, since its
                    // ResourceType decides how the value is applied.
                    if (!context.ResourceDtoById.TryGetValue(resourceId, out var resourceDto))
                    {
                        throw new ResourceIdNotFoundInCodeFlowContextException(resourceId);
                    }

                    codeFlowDailyResult.ApplyValueForResource(resourceDto.ResourceType, resourceId, resourceQuantity);
                }
            }

            // Cost usage goes through ApplyCostValueForResource so it stays separate from the
            // values applied above.
            if (cashFlowDailyResult.CostResourceUsageByScheduleItemId.TryGetValue(scheduleItemId, out var costResourceUsage))
            {
                foreach (var resourceIdAndQuantity in costResourceUsage.ResourceQuantities)
                {
                    var resourceId = resourceIdAndQuantity.Key;
                    var resourceQuantity = resourceIdAndQuantity.Value;

                    if (!context.ResourceDtoById.TryGetValue(resourceId, out var resourceDto))
                    {
                        throw new ResourceIdNotFoundInCodeFlowContextException(resourceId);
                    }

                    codeFlowDailyResult.ApplyCostValueForResource(resourceDto.ResourceType, resourceId, resourceQuantity);
                }
            }
        }

        /// <summary>
        /// Applies a value for each resource of the code that also appears in the day's usage, is
        /// not a Group resource, and has merged usage recorded for this item. Values accumulate on
        /// the model, so calling this once per activity adds them together.
        /// </summary>
        public void CalculateResourceQuantitiesAndValuesForDailyResult(ICodeFlowCalculatorContext context, Guid scheduleItemId, ResourceUsage codeAllocationScheduleItemResourceUsage, ResourceUsage dailyResultResourceUsage, ICodeFlowDailyResultCalculationModel codeFlowDailyResult)
        {
            if (context.HasCalculationBeenCancelled)
            {
                return;
            }

            // Null or empty day usage leaves the model unchanged.
            if (dailyResultResourceUsage == null || !dailyResultResourceUsage.ResourceQuantities.Any())
            {
                return;
            }

            foreach (var resourceId in codeAllocationScheduleItemResourceUsage.ResourceQuantities.Keys)
            {
                // Only apply if also in cash flow
                if (!dailyResultResourceUsage.ResourceQuantities.ContainsKey(resourceId))
                {
                    continue;
                }

                if (!context.ResourceDtoById.TryGetValue(resourceId, out var resourceDto))
                {
                    throw new ResourceIdNotFoundInCodeFlowContextException(resourceId);
                }

                // For resources that have a defined ResourceType (all rate based resources)
                if (resourceDto.ResourceType == ResourceType.Group)
                {
                    continue;
                }

                // The key comes from the loop's own dictionary, so this only fetches the code's
                // quantity.
                if (!codeAllocationScheduleItemResourceUsage.ResourceQuantities.TryGetValue(resourceId, out var codeAllocationQuantityConsumed))
                {
                    continue;
                }

                // Presence was checked above, so this only fetches the day's quantity.
                if (!dailyResultResourceUsage.ResourceQuantities.TryGetValue(resourceId, out var cashFlowItemConsumed))
                {
                    continue;
                }

                // Without merged usage for the item or resource there is no denominator to
                // apportion by, so the resource is skipped silently.
                if (!context.MergedResourceQuantitiesByScheduleItemId.TryGetValue(scheduleItemId, out var resourceQuantitiesPerItemId))
                {
                    continue;
                }

                if (!resourceQuantitiesPerItemId.TryGetValue(resourceId, out var mergedResourceScheduleItemUsage))
                {
                    continue;
                }

                // resource is a Rate based resource and has usage
                var valueConsumed = CalculateValueConsumed(resourceDto, mergedResourceScheduleItemUsage,
                    codeAllocationQuantityConsumed, cashFlowItemConsumed);

                codeFlowDailyResult.ApplyValueForResource(resourceDto.ResourceType, resourceId, valueConsumed);
            }
        }

        /// <summary>
        /// Uses the same filters and formula as the value method above, but reads the day's cost
        /// usage and writes through ApplyCostValueForResource.
        /// </summary>
        public void CalculateCostResourceQuantitiesAndValuesForDailyResult(
            ICodeFlowCalculatorContext context,
            Guid scheduleItemId,
            ResourceUsage codeAllocationScheduleItemResourceUsage,
            ResourceUsage costResourceUsage,
            ICodeFlowDailyResultCalculationModel codeFlowDailyResult)
        {
            if (context.HasCalculationBeenCancelled)
            {
                return;
            }

            // A null or empty cost usage leaves the model unchanged.
            if (costResourceUsage == null || !costResourceUsage.ResourceQuantities.Any())
            {
                return;
            }

            foreach (var resourceId in codeAllocationScheduleItemResourceUsage.ResourceQuantities.Keys)
            {
                // Only apply if also in cash flow
                if (!costResourceUsage.ResourceQuantities.ContainsKey(resourceId))
                {
                    continue;
                }

                if (!context.ResourceDtoById.TryGetValue(resourceId, out var resourceDto))
                {
                    throw new ResourceIdNotFoundInCodeFlowContextException(resourceId);
                }

                // For resources that have a defined ResourceType (all rate based resources)
                if (resourceDto.ResourceType == ResourceType.Group)
                {
                    continue;
                }

                if (!codeAllocationScheduleItemResourceUsage.ResourceQuantities.TryGetValue(resourceId, out var codeAllocationQuantityConsumed))
                {
                    continue;
                }

                if (!costResourceUsage.ResourceQuantities.TryGetValue(resourceId, out var cashFlowItemConsumed))
                {
                    continue;
                }

                if (!context.MergedResourceQuantitiesByScheduleItemId.TryGetValue(scheduleItemId, out var resourceQuantitiesPerItemId))
                {
                    continue;
                }

                if (!resourceQuantitiesPerItemId.TryGetValue(resourceId, out var mergedResourceScheduleItemUsage))
                {
                    continue;
                }

                // resource is a Rate based resource and has usage
                var valueConsumed = CalculateValueConsumed(resourceDto, mergedResourceScheduleItemUsage,
                    codeAllocationQuantityConsumed, cashFlowItemConsumed);

                // Cost values accumulate on the model separately from the values applied by the
                // resource method.
                codeFlowDailyResult.ApplyCostValueForResource(resourceDto.ResourceType, resourceId, valueConsumed);
            }
        }

        /// <summary>
        /// Gives the code its share of the item's income for the day: the code's income divided by
        /// the item's total, times the day's income.
        /// </summary>
        public void CalculateIncomeForDailyResult(ICodeFlowCalculatorContext context, Guid scheduleItemId, ICashFlowScenarioDailyResult cashFlowDailyResult, ICodeFlowDailyResultCalculationModel codeFlowDailyResult, decimal totalIncomeForScheduleItem, decimal codeAllocationIncomeForScheduleItem)
        {
            if (context.HasCalculationBeenCancelled)
            {
                return;
            }

            // Items with no income entry for the day contribute nothing.
            if (!TryGetCashFlowIncomeForScheduleItem(context, scheduleItemId, cashFlowDailyResult, out var cashFlowIncomeForScheduleItem))
            {
                return;
            }

            if (cashFlowIncomeForScheduleItem.IsApproxZero())
            {
                return;
            }

            // For example, a code income of 40 against an item total of 200 with 50 income on the
            // day gives 40 / 200 × 50 = 10. Decimal division by a zero total throws
            // DivideByZeroException.
            var incomeValue = codeAllocationIncomeForScheduleItem / totalIncomeForScheduleItem * cashFlowIncomeForScheduleItem;

            // Near-zero results are dropped, so they never mark the model as having a value.
            if (incomeValue.IsApproxZero())
            {
                return;
            }

            codeFlowDailyResult.ApplyIncome(incomeValue);
        }

        /// <summary>
        /// Uses the same share as the income method but applies it to the day's claim income
        /// through ApplyClaimIncome.
        /// </summary>
        public void CalculateClaimIncomeForDailyResult(ICodeFlowCalculatorContext context, Guid scheduleItemId, ICashFlowScenarioDailyResult cashFlowDailyResult, ICodeFlowDailyResultCalculationModel codeFlowDailyResult, decimal totalIncomeForScheduleItem, decimal codeAllocationIncomeForScheduleItem)
        {
            if (context.HasCalculationBeenCancelled)
            {
                return;
            }

            if (!TryGetCashFlowClaimIncomeForScheduleItem(context, scheduleItemId, cashFlowDailyResult, out var cashFlowClaimIncomeForScheduleItem))
            {
                return;
            }

            if (cashFlowClaimIncomeForScheduleItem.IsApproxZero())
            {
                return;
            }

            // Uses the same ratio as plain income, so the code takes an equal fraction of income
            // and claim income.
            var incomeValue = codeAllocationIncomeForScheduleItem / totalIncomeForScheduleItem * cashFlowClaimIncomeForScheduleItem;

            if (incomeValue.IsApproxZero())
            {
                return;
            }

            codeFlowDailyResult.ApplyClaimIncome(incomeValue);
        }

        /// <summary>
        /// Apportions the quantity, then converts it to money using the resource's calculated rate.
        /// </summary>
        private static decimal CalculateValueConsumed(ResourceDto resourceDto, decimal mergedUsage, decimal scheduleItemUsage, decimal cashFlowUsage)
        {
            var quantityConsumed = CalculateQuantityConsumed(mergedUsage, scheduleItemUsage, cashFlowUsage);

            return quantityConsumed * resourceDto.ResourceResult.CalculatedRate;
        }

        /// <summary>
        /// Apportions rate-based usage and cost usage for one code, item and day into the model.
        /// </summary>
        private void ProcessCost(
            ICodeFlowCalculatorContext context,
            ResourceUsage codeAllocationScheduleItemResourceUsage,
            ICashFlowScenarioDailyResult cashFlowDailyResult,
            Guid scheduleItemId,
            CodeFlowDailyResultCalculationModel codeFlowDailyResult)
        {
            // A code without resource quantities for the item gets no cost.
            if (!codeAllocationScheduleItemResourceUsage.ResourceQuantities.Any())
            {
                return;
            }

            // A day missing from the usage map gets no value applied, but the cost step below
            // still runs.
            if (context.ScheduleItemResourceUsageByPeriodEndDate.TryGetValue(cashFlowDailyResult.PeriodEndDate, out var itemResourceUsageResultByItemId))
            {
                // The item's activity results are copied to an array and each one's usage is
                // apportioned into the same model, so usage from several activities adds up. The
                // item id is looked up with the indexer, not TryGetValue.
                itemResourceUsageResultByItemId[scheduleItemId].ToArray().ForEach(activityResult =>
                    CalculateResourceQuantitiesAndValuesForDailyResult(
                        context,
                        scheduleItemId,
                        codeAllocationScheduleItemResourceUsage,
                        activityResult.ResourceUsage,
                        codeFlowDailyResult));
            }

            if (context.HasCalculationBeenCancelled)
            {
                return;
            }

            // The first worker to reach a date stores that day's cost-by-item dictionary in the
            // shared cache, and later calls for the same date reuse it.
            context.MergedCostResourceUsageCache.GetOrAdd(
                    cashFlowDailyResult.PeriodEndDate,
                    _ => cashFlowDailyResult.CostResourceUsageByScheduleItemId)
                .TryGetValue(scheduleItemId, out var costResourceUsage);

            // The item has no cost usage on this day, so nothing is applied.
            if (costResourceUsage == null)
            {
                return;
            }

            CalculateCostResourceQuantitiesAndValuesForDailyResult(
                context,
                scheduleItemId,
                codeAllocationScheduleItemResourceUsage,
                costResourceUsage,
                codeFlowDailyResult);
        }

        /// <summary>
        /// Finds the item's total income and this code's income for the item, then applies both
        /// income and claim income using that ratio.
        /// </summary>
        private void ProcessIncome(
            ICodeFlowCalculatorContext context,
            Guid scheduleItemId,
            ICashFlowScenarioDailyResult cashFlowDailyResult,
            ICodeAllocationResult codeAllocationResult,
            CodeFlowDailyResultCalculationModel codeFlowDailyResult)
        {
            // Items with no merged total income receive no income of either kind.
            if (!context.MergedScheduleItemIncomeByItemId.TryGetValue(
                scheduleItemId,
                out var totalIncomeForScheduleItem))
            {
                return;
            }

            if (!TryGetCodeAllocationIncomeForScheduleItem(context,
                scheduleItemId,
                cashFlowDailyResult,
                codeAllocationResult,
                out var codeAllocationIncomeForScheduleItem))
            {
                return;
            }

            // A zero share would only produce zero values, so both income calculations are
            // skipped.
            if (codeAllocationIncomeForScheduleItem.IsApproxZero())
            {
                return;
            }

            CalculateIncomeForDailyResult(context, scheduleItemId, cashFlowDailyResult, codeFlowDailyResult, totalIncomeForScheduleItem, codeAllocationIncomeForScheduleItem);
            CalculateClaimIncomeForDailyResult(context, scheduleItemId, cashFlowDailyResult, codeFlowDailyResult, totalIncomeForScheduleItem, codeAllocationIncomeForScheduleItem);
        }

        /// <summary>
        /// Caches the code's income per schedule item under a key made from date and code id. The
        /// stored dictionary comes from the code allocation result and does not vary with the date.
        /// </summary>
        private static bool TryGetCodeAllocationIncomeForScheduleItem(ICodeFlowCalculatorContext context, Guid scheduleItemId, ICashFlowScenarioDailyResult cashFlowDailyResult, ICodeAllocationResult codeAllocationResult, out decimal codeAllocationIncomeForScheduleItem)
        {
            return context.IncomePerItemCodePerDayCache.GetOrAdd(
                    new DateTimeGuidKey(cashFlowDailyResult.PeriodEndDate, codeAllocationResult.CodeId),
                    _ => codeAllocationResult.IncomePerScheduleItem)
                .TryGetValue(scheduleItemId, out codeAllocationIncomeForScheduleItem);
        }

        private static decimal CalculateQuantityConsumed(decimal mergedUsage, decimal scheduleItemUsage, decimal cashFlowUsage)
        {
            // Near-zero merged usage returns zero, so the division below never divides by zero or
            // by a near-zero amount.
            if (mergedUsage.IsApproxZero())
            {
                return decimal.Zero;
            }

            // The quantity is scaled by this item's share of the merged usage. For example, 3 of
            // 12 merged units with 8 units on the day gives 3 / 12 * 8 = 2. Dividing first keeps
            // the ratio calvetro in decimal when the share is small.
            return scheduleItemUsage / mergedUsage * cashFlowUsage;
        }

        /// <summary>
        /// Caches per period end date; the first daily result reaching a date supplies the
        /// income-per-item dictionary that later lookups for that date use.
        /// </summary>
        private static bool TryGetCashFlowIncomeForScheduleItem(ICodeFlowCalculatorContext context, Guid scheduleItemId, ICashFlowScenarioDailyResult cashFlowDailyResult, out decimal cashFlowIncomeForScheduleItem)
        {
            return context.IncomePerItemPerDayCache.GetOrAdd(
                    cashFlowDailyResult.PeriodEndDate,
                    k => cashFlowDailyResult.IncomePerScheduleItem)
                .TryGetValue(scheduleItemId, out cashFlowIncomeForScheduleItem);
        }

        /// <summary>
        /// Works like the income lookup above, but caches and reads claim income per item.
        /// </summary>
        private static bool TryGetCashFlowClaimIncomeForScheduleItem(ICodeFlowCalculatorContext context, Guid scheduleItemId, ICashFlowScenarioDailyResult cashFlowDailyResult, out decimal cashFlowClaimIncomeForScheduleItem)
        {
            return context.ClaimIncomePerItemPerDayCache.GetOrAdd(
                    cashFlowDailyResult.PeriodEndDate,
                    k => cashFlowDailyResult.ClaimIncomePerScheduleItem)
                .TryGetValue(scheduleItemId, out cashFlowClaimIncomeForScheduleItem);
        }
    }
}
