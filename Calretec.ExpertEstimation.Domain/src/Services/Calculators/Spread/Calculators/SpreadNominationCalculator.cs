/*
 * Distributes an item's nomination markup, the gap between its nominated and direct totals, into
 * the per-resource-type allocations of the spread pools the item receives. Both public entry
 * points first let margin already tied to the item absorb the markup in a fixed order: margin from
 * resource sell rates first, then override margin, or extra margin when there is no override. Any
 * such margin larger than the markup is capped, and its surplus is added to the context's margin
 * pool. The markup that remains is split either by resource type, using the item's direct totals
 * and each pool's share of every type, or by item value, using each pool's share of the combined
 * pool total. Results are written onto the IItemSpreadResult, and the item-value path also records
 * project messages on the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.Spreading;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    /// <summary>
    /// Holds no state of its own. Everything flows through the context, item and result passed in,
    /// and context.Pools.Margin is changed as a side effect whenever margin is capped.
    /// </summary>
    public class SpreadNominationCalculator : ISpreadNominationCalculator
    {
        /// <summary>
        /// Resource-type path. After margin absorption, the remaining markup is split into per-type
        /// portions from the item's direct totals. Each received pool then gets, for every type,
        /// portion times markup times that pool's share of the combined received total for the
        /// type. Unlike the item-value path, no message is added when the item receives no pools;
        /// the margin steps still run, but no pool allocation is written.
        /// </summary>
        public void AllocateNominationBasedOnResourceTypes(SpreadCalculatorContext context, ISpreadItem item,
                                                           IItemSpreadResult result, decimal directTotal,
                                                           decimal nominatedTotal, ResourceUsage itemResourceUsage)
        {
            // May be negative when the nominated total is below the direct total. It still passes
            // through the margin steps, which then cap margin to a negative amount.
            var remainingNominationMarkup = nominatedTotal - directTotal;
            // Read before the sell-rate step so that the choice between override and extra margin
            // depends only on the item's override total.
            var overrideMarginExistsForItem = !result.AllocatedSpecificOverrideMarginTotal.IsZero();
            // Resolve margin applied through resource sellrates before the item spread resolution
            ProcessMarginFromResourceSellRates(result, context.Pools, ref remainingNominationMarkup);
            // Resolve Extra margin or Override margin before the item spread resolution
            if (overrideMarginExistsForItem)
            {
                // Override margin takes precedence. When it is non-zero, extra margin is not
                // consulted at all for this item.
                ProcessOverrideMarginAppliedToItem(result, context.Pools, ref remainingNominationMarkup);
            }
            else
            {
                ProcessExtraMarginAppliedToItem(result, context.Pools, ref remainingNominationMarkup);
            }
            // When margin already attached to the item exactly accounts for the markup, no pool
            // receives anything and the result's pool allocations stay as they were.
            if (remainingNominationMarkup.IsZero())
            {
                return;
            }
            // Combined per-type totals of only the pools this item receives. They pick which types
            // get a portion and serve as the denominator of each pool's per-type share.
            var receivedPoolResourceTypeTotals = CalculateTotalValueUsedForNomination(item, context.Pools);
            var spreadRecipients = CalculateResourceTypePortionsForNomination(context, itemResourceUsage, receivedPoolResourceTypeTotals);
            // Each received pool below is filled independently with the same portions and markup.
            // A pool's share of a type is its own type total divided by the combined total, so the
            // pools divide each type's portion between them.
            if (item.ReceivesHiddenItem)
            {
                CalculateResourceTypeSpreadPoolAmounts(result, context.Pools,
                                     spreadRecipients, remainingNominationMarkup,
                                     receivedPoolResourceTypeTotals, p => p.AllocatedHiddenItems,
                                     pools => pools.HiddenItem.Pool);
            }
            if (item.ReceivesOverhead)
            {
                CalculateResourceTypeSpreadPoolAmounts(result, context.Pools,
                                     spreadRecipients, remainingNominationMarkup,
                                     receivedPoolResourceTypeTotals, p => p.AllocatedOverhead,
                                     pools => pools.Overhead.Pool);
            }
            if (item.ReceivesRiskAndOpportunities)
            {
                CalculateResourceTypeSpreadPoolAmounts(result, context.Pools,
                                     spreadRecipients, remainingNominationMarkup,
                                     receivedPoolResourceTypeTotals, p => p.AllocatedRiskAndOpportunity,
                                     pools => pools.RiskAndOpportunity);
            }
            if (item.ReceivesPreAdjustment)
            {
                CalculateResourceTypeSpreadPoolAmounts(result, context.Pools,
                                     spreadRecipients, remainingNominationMarkup,
                                     receivedPoolResourceTypeTotals, p => p.AllocatedPremarginAdjustment,
                                     pools => pools.PremarginAdjustment);
            }
            if (item.ReceivesMargin)
            {
                CalculateResourceTypeSpreadPoolAmounts(result, context.Pools,
                                     spreadRecipients, remainingNominationMarkup,
                                     receivedPoolResourceTypeTotals, p => p.AllocatedMargin,
                                     pools => pools.Margin);
            }
            if (item.ReceivesPostAdjustment)
            {
                CalculateResourceTypeSpreadPoolAmounts(result, context.Pools,
                                     spreadRecipients, remainingNominationMarkup,
                                     receivedPoolResourceTypeTotals,
                                     p => p.AllocatedPostmarginAdjustments, pools => pools.PostmarginAdjustment);
            }
        }

        /// <summary>
        /// Item-value path. The remaining markup is split across received pools in proportion to
        /// each pool's Total. Each pool's slice is then spread by that pool's own resource-type mix
        /// rather than by the item's direct totals.
        /// </summary>
        public void AllocateNominationBasedOnItemValue(SpreadCalculatorContext context, ISpreadItem item,
                                                       IItemSpreadResult result, decimal directTotal, decimal nominatedTotal, ResourceUsage itemResourceUsage)
        {
            // An item receiving none of the six pool kinds cannot take nomination. Only a project
            // message is recorded, and neither the result nor the pools are touched.
            if (!IsItemValidForNomination(item))
            {
                // Items with a locked sell rate get a distinct message so the cause can be told
                // apart from a plain nomination with no pools.
                if (item.LockedSellRate.HasValue)
                {
                    context.ProjectMessages.Add(new SpreadCalcLockedSellRateNoPoolsSelectedProjectMessage(item.Name, item.Id));
                }
                else
                {
                    context.ProjectMessages.Add(new SpreadCalcNominationNoPoolsSelectedProjectMessage(item.Name, item.Id));
                }
            }
            else
            {
                // Same margin absorption as the resource-type path, in the same order: sell-rate
                // margin, then override or extra margin.
                var remainingNominationMarkup = nominatedTotal - directTotal;
                var overrideMarginExistsForItem = !result.AllocatedSpecificOverrideMarginTotal.IsZero();
                // Resolve margin applied through resource sellrates before the item spread resolution
                ProcessMarginFromResourceSellRates(result, context.Pools, ref remainingNominationMarkup);
                // Resolve Extra margin or Override margin before the item spread resolution
                if (overrideMarginExistsForItem)
                {
                    ProcessOverrideMarginAppliedToItem(result, context.Pools, ref remainingNominationMarkup);
                }
                else
                {
                    ProcessExtraMarginAppliedToItem(result, context.Pools, ref remainingNominationMarkup);
                }
                if (remainingNominationMarkup.IsZero())
                {
                    return;
                }
                // Sum over all types of the combined received pools. Each pool's Total is divided
                // by this below to get its slice of the markup.
                var nominationMarkupTotalPoolValuesFromSelectedPools =
                    CalculateTotalValueUsedForNomination(item, context.Pools).Values.Sum();
                // A zero total is reported but does not stop the method.
                // AllocatePoolValueForNomination then yields zero for every type, so each received
                // pool's allocation is overwritten with zeros.
                if (nominationMarkupTotalPoolValuesFromSelectedPools.IsZero())
                {
                    context.ProjectMessages.Add(
                        new SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage(item.Name,
                                                                                      nominationMarkupTotalPoolValuesFromSelectedPools, item.Id));
                }
                // Here the result properties are replaced with new dictionaries. The resource-type
                // path instead writes into the dictionaries the result properties return.
                if (item.ReceivesHiddenItem)
                {
                    result.AllocatedHiddenItems = AllocatePoolValueForNomination(
                                                                item, context.Pools, nominationMarkupTotalPoolValuesFromSelectedPools,
                                                                remainingNominationMarkup, i => i.ReceivesHiddenItem, p => p.HiddenItem.Pool);
                }
                if (item.ReceivesOverhead)
                {
                    result.AllocatedOverhead = AllocatePoolValueForNomination(
                                                                item, context.Pools, nominationMarkupTotalPoolValuesFromSelectedPools,
                                                                remainingNominationMarkup, i => i.ReceivesOverhead, p => p.Overhead.Pool);
                }
                if (item.ReceivesRiskAndOpportunities)
                {
                    result.AllocatedRiskAndOpportunity = AllocatePoolValueForNomination(
                                                                item, context.Pools, nominationMarkupTotalPoolValuesFromSelectedPools,
                                                                remainingNominationMarkup,
                                                                i => i.ReceivesRiskAndOpportunities, p => p.RiskAndOpportunity);
                }
                if (item.ReceivesPreAdjustment)
                {
                    result.AllocatedPremarginAdjustment = AllocatePoolValueForNomination(
                                                                item, context.Pools, nominationMarkupTotalPoolValuesFromSelectedPools,
                                                                remainingNominationMarkup, i => i.ReceivesPreAdjustment,
                                                                p => p.PremarginAdjustment);
                }
                if (item.ReceivesMargin)
                {
                    result.AllocatedMargin = AllocatePoolValueForNomination(
                                                                item, context.Pools, nominationMarkupTotalPoolValuesFromSelectedPools,
                                                                remainingNominationMarkup, i => i.ReceivesMargin,
                                                                p => p.Margin);
                }
                if (item.ReceivesPostAdjustment)
                {
                    result.AllocatedPostmarginAdjustments = AllocatePoolValueForNomination(
                                                                item, context.Pools, nominationMarkupTotalPoolValuesFromSelectedPools,
                                                                remainingNominationMarkup, i => i.ReceivesPostAdjustment,
                                                                p => p.PostmarginAdjustment);
                }
            }
        }

        /// <summary>
        /// Caps the item's extra margin at the available markup. Example: extra margin of Labour 60
        /// and Material 40 against a markup of 80, with quotas of 0.6 and 0.4, leaves the item 48
        /// and 32. The surplus of 20 goes to the margin pool as 12 and 8. Extra margin that does
        /// not exceed the markup is kept unchanged.
        /// </summary>
        private void ProcessExtraMarginAppliedToItem(IItemSpreadResult result, ISpreadPools pools,
                                                     ref decimal nominationMarkup)
        {
            if (result.AllocatedSpecificExtraMarginTotal.IsZero())
            {
                return;
            }
            var extraMarginResourceTypeTotals = result.AllocatedSpecificExtraMargin;
            // Spread available margin as needed
            if (extraMarginResourceTypeTotals.Values.Sum() > nominationMarkup)
            {
                // if there is not enough margin available from resource margins then apply to the margin pool as extra margin
                // first normalize the quotas to 1
                var extraMarginResourceQuotas = extraMarginResourceTypeTotals.CalculateResourceTypeQuotasFromTotal();
                // The item keeps only the markup, re-spread with the original type mix so its
                // proportions do not shift.
                result.AllocatedSpecificExtraMargin = CalculateValuePerResourceType(extraMarginResourceQuotas,
                                                                                    nominationMarkup);
                // Surplus beyond the markup. It is split with the same quotas, so the margin pool
                // gains it in the same resource-type mix.
                var marginToDistribute = extraMarginResourceTypeTotals.Values.Sum().Value - nominationMarkup;
                pools.Margin.AddResourceTypeValueToPool(CalculateValuePerResourceType(extraMarginResourceQuotas,
                                                                                      marginToDistribute));
            }
            // Subtracts the extra margin total as the result reports it after any reassignment.
            // What remains goes on to the pool allocation steps.
            nominationMarkup = nominationMarkup - result.AllocatedSpecificExtraMarginTotal;
        }

        /// <summary>
        /// Same capping rule as for extra margin, applied to the item's override margin. The
        /// surplus again moves to the margin pool.
        /// </summary>
        private void ProcessOverrideMarginAppliedToItem(IItemSpreadResult result, ISpreadPools pools,
                                                        ref decimal nominationMarkup)
        {
            if (result.AllocatedSpecificOverrideMarginTotal.IsZero())
            {
                return;
            }
            var overrideMarginResourceTypeTotals = result.AllocatedSpecificOverrideMargin;
            // Spread available margin as needed
            if (overrideMarginResourceTypeTotals.Values.Sum() > nominationMarkup)
            {
                // if there is not enough margin available from resource margins then apply to the margin pool as extra margin
                // first normalize the quotas to 1
                var overrideMarginResourceQuotas = overrideMarginResourceTypeTotals.CalculateResourceTypeQuotasFromTotal();
                result.AllocatedSpecificOverrideMargin = CalculateValuePerResourceType(overrideMarginResourceQuotas,
                                                                                    nominationMarkup);
                var marginToDistribute = overrideMarginResourceTypeTotals.Values.Sum().Value - nominationMarkup;
                pools.Margin.AddResourceTypeValueToPool(CalculateValuePerResourceType(overrideMarginResourceQuotas,
                                                                                      marginToDistribute));
            }
            nominationMarkup = nominationMarkup - result.AllocatedSpecificOverrideMarginTotal;
        }

        /// <summary>
        /// Applies the same capping rule to margin the item gains through resources with sell
        /// rates. This runs before override or extra margin, so it is absorbed first and can leave
        /// them less markup.
        /// </summary>
        private void ProcessMarginFromResourceSellRates(IItemSpreadResult result, ISpreadPools pools,
                                                        ref decimal nominationMarkup)
        {
            if (result.AllocatedMarginFromResourcesWithSellRatesTotal.IsZero())
            {
                return;
            }
            var resourceTypeMarginTotalResourceTypeTotals = result.AllocatedMarginFromResourcesWithSellRates;
            // Spread available margin as needed
            if (resourceTypeMarginTotalResourceTypeTotals.Values.Sum() > nominationMarkup)
            {
                // Quotas of the sell-rate margin by resource type. They are used both to rescale
                // the item's share and to spread the surplus.
                var resourceTypeMarginResourceQuotas = resourceTypeMarginTotalResourceTypeTotals.CalculateResourceTypeQuotasFromTotal();
                result.AllocatedMarginFromResourcesWithSellRates =
                    CalculateValuePerResourceType(resourceTypeMarginResourceQuotas, nominationMarkup);
                // if there is not enough margin available from resource margins then apply to the margin pool as extra margin
                var marginToDistribute = resourceTypeMarginTotalResourceTypeTotals.Values.Sum().Value - nominationMarkup;
                pools.Margin.AddResourceTypeValueToPool(CalculateValuePerResourceType(resourceTypeMarginResourceQuotas,
                                                                                      marginToDistribute));
            }
            nominationMarkup = nominationMarkup - result.AllocatedMarginFromResourcesWithSellRatesTotal;
        }

        /// <summary>
        /// Gives one pool its proportional slice of the markup and spreads it by the pool's own
        /// type quotas. Example: a pool Total of 30, a combined total of 120 and a markup of 40
        /// give 10, which is multiplied by each quota. A zero combined total yields zero instead of
        /// dividing.
        /// </summary>
        private IDictionary<ResourceType, decimal?> AllocatePoolValueForNomination(
            ISpreadItem item, ISpreadPools pools, decimal availableNominationTotal,
            decimal nominationMarkup,
            Func<ISpreadItem, bool> receivesPoolPredicate, Func<ISpreadPools, ISpreadPool> spreadPool)
        {
            var allocatedPool = spreadPool(pools);
            var forNomination = availableNominationTotal.IsZero()
                                    ? decimal.Zero
                                    : allocatedPool.Total/availableNominationTotal*nominationMarkup;
            // When the predicate is false, the same type keys are returned with zero values rather
            // than an empty dictionary.
            return receivesPoolPredicate(item)
                       ? CalculateValuePerResourceType(
                           allocatedPool.ResourceTypeTotals.CalculateResourceTypeQuotasFromTotal(), forNomination)
                       : CalculateValuePerResourceType(
                           allocatedPool.ResourceTypeTotals.CalculateResourceTypeQuotasFromTotal(),
                           decimal.Zero);
        }

        /// <summary>
        /// Scales each quota by the amount and keeps the same keys. The result is always a new
        /// dictionary.
        /// </summary>
        private IDictionary<ResourceType, decimal?> CalculateValuePerResourceType(
            IDictionary<ResourceType, decimal> resourceQuotas, decimal allocatedSpreadAmount)
        {
            return resourceQuotas.ToDictionary(r => r.Key, v => (decimal?)(allocatedSpreadAmount * v.Value));
        }

        /// <summary>
        /// Nullable overload. A null quota stays null because lifted decimal multiplication
        /// propagates null.
        /// </summary>
        private IDictionary<ResourceType, decimal?> CalculateValuePerResourceType(
            IDictionary<ResourceType, decimal?> resourceQuotas, decimal allocatedSpreadAmount)
        {
            return resourceQuotas.ToDictionary(r => r.Key, v => allocatedSpreadAmount * v.Value);
        }

        /// <summary>
        /// True when the item receives at least one of the six pool kinds. Only the item-value path
        /// checks this before allocating.
        /// </summary>
        private bool IsItemValidForNomination(ISpreadItem item)
        {
            return item.ReceivesHiddenItem || item.ReceivesOverhead || item.ReceivesRiskAndOpportunities ||
                   item.ReceivesPreAdjustment || item.ReceivesMargin || item.ReceivesPostAdjustment;
        }

        /// <summary>
        ///     Determines the portions of nomination do be distributed amongst resourcetypes. Depending on setting it will
        ///     determine portions per resourcetype or portions per resourcetype that the item receives from pools.
        /// </summary>
        /// <param name="context">SpreadCalculatorContext</param>
        /// <param name="itemResourceUsage">Spread item resource usage</param>
        /// <param name="receivedPoolResourceTypeTotals">Pools that the spread item receives from</param>
        /// <returns>Dictionary of ResourceType keys with percentage values for nomination</returns>
        private IDictionary<ResourceType, decimal?> CalculateResourceTypePortionsForNomination(
            SpreadCalculatorContext context, ResourceUsage itemResourceUsage,
            IReadOnlyDictionary<ResourceType, decimal> receivedPoolResourceTypeTotals)
        {
            // The cast requires the context's calculator to be a ResourceUsageCalculator; any
            // other implementation throws InvalidCastException here.
            var allDirectTotalsForResourceTypes =
                ((ResourceUsageCalculator)context.ResourceUsageCalculator).GetBaseResourceTypeDirectTotalsWithoutSellRates(itemResourceUsage,
                                                                                                context.SpreadCalculatorSettings.
                                                                                                    CalculateResourceSellRateType);

            // Only get pools where received pool has value greater than zero
            var poolsWithValue =
                receivedPoolResourceTypeTotals.Where(t => !t.Value.IsZero()).Select(t => t.Key).ToArray();

            // Only get direct totals for pools that have value greater than zero
            var directResourceTotals = allDirectTotalsForResourceTypes.Where(k => poolsWithValue.Contains(k.Key)).ToArray();

            // We get the direct total sum from resource types having pool value > 0
            var directTotalFromTypesWithSpreadValue = directResourceTotals.Select(t => Math.Abs(t.Value ?? decimal.Zero)).Sum();

            // If sum of included resource types is zero then use zero zero spreading
            if (directTotalFromTypesWithSpreadValue == decimal.Zero)
            {
                // Get list of all types out of all received pools of value zero. This is necessary if some resourcetypes
                // introduce zero value while others introduce positive or negative values
                var typesWithZeros = directResourceTotals.Where(i => i.Value == decimal.Zero).Select(t => t.Key).ToArray();

                // Fallback when every included type has a zero or null direct total. Included
                // types with an exact zero share equally; for example, two such types get 0.5
                // each. The division runs only for members of that list, so an empty list never
                // divides. Every other type keeps its raw direct value, which later either yields
                // null or meets a pool share of zero.
                return
                    allDirectTotalsForResourceTypes.ToDictionary(k => k.Key, v =>
                        typesWithZeros.Contains( v.Key ) ? (decimal?) (decimal.One / typesWithZeros.Length) :
                        v.Value);             
            }
            // Normal case: each type with pool value and a non-zero direct total gets its absolute
            // direct total over the sum, so these portions add to one even with negatives.
            // Example: Labour 300 and Material -100 with pool value give 0.75 and 0.25. Equipment
            // 50 without pool value keeps 50 but later gets a pool share of zero.
            var quotas =
                        allDirectTotalsForResourceTypes.ToDictionary(k => k.Key, v => 
                            // Include all values from any type that does not receive the pool or any type that receives the pool when the direct total it contributes is not zero
                            poolsWithValue.Contains( v.Key ) && v.Value.IsNotNullOrZero() ?
                                (decimal?)Math.Abs((v.Value ?? decimal.Zero)/directTotalFromTypesWithSpreadValue) :
                                v.Value);
            return quotas;
        }

        /// <summary>
        /// Collects the ResourceTypeTotals of every pool kind the item receives and merges them
        /// with CombineResourceTypeTotalCollections. An item receiving no pools passes an empty
        /// list.
        /// </summary>
        private IReadOnlyDictionary<ResourceType, decimal> CalculateTotalValueUsedForNomination(ISpreadItem item,
                                                                                                ISpreadPools pools)
        {
            var receivedPoolsResourceTypeTotals = new List<IReadOnlyDictionary<ResourceType, decimal>>();
            if (item.ReceivesHiddenItem)
            {
                receivedPoolsResourceTypeTotals.Add(pools.HiddenItem.Pool.ResourceTypeTotals);
            }
            if (item.ReceivesOverhead)
            {
                receivedPoolsResourceTypeTotals.Add(pools.Overhead.Pool.ResourceTypeTotals);
            }
            if (item.ReceivesRiskAndOpportunities)
            {
                receivedPoolsResourceTypeTotals.Add(pools.RiskAndOpportunity.ResourceTypeTotals);
            }
            if (item.ReceivesPreAdjustment)
            {
                receivedPoolsResourceTypeTotals.Add(pools.PremarginAdjustment.ResourceTypeTotals);
            }
            if (item.ReceivesMargin)
            {
                receivedPoolsResourceTypeTotals.Add(pools.Margin.ResourceTypeTotals);
            }
            if (item.ReceivesPostAdjustment)
            {
                receivedPoolsResourceTypeTotals.Add(pools.PostmarginAdjustment.ResourceTypeTotals);
            }
            return receivedPoolsResourceTypeTotals.CombineResourceTypeTotalCollections();
        }

        /// <summary>
        /// Writes one pool's nomination allocation into the result dictionary chosen by
        /// allocatedPoolValueProperty, one entry per type in the portions. Existing entries for
        /// those types are overwritten; other keys are left as they are.
        /// </summary>
        private void CalculateResourceTypeSpreadPoolAmounts(IItemSpreadResult result, ISpreadPools pools,
                                                            IDictionary<ResourceType, decimal?> resourceTypePortions,
                                                            decimal nominationMarkup,
                                                            IReadOnlyDictionary<ResourceType, decimal> itemAssignedPoolsResourceTypeTotals,
                                                            Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>
                                                                > allocatedPoolValueProperty, Func<ISpreadPools,
                                                                   ISpreadPool> spreadPoolProperty )
        {
            var spreadPool = allocatedPoolValueProperty(result);
            var poolToSpread = spreadPoolProperty(pools);
            foreach (var item in resourceTypePortions)
            {
                // A null portion yields a null amount and therefore a null entry for that type.
                var amountToSpread = item.Value*nominationMarkup;
                // This pool's share of the type within the item's combined received totals. It is
                // zero when either dictionary lacks the type or the combined value is zero, which
                // also guards the division.
                var quotaFromPool = poolToSpread.ResourceTypeTotals.ContainsKey(item.Key)
                                        && itemAssignedPoolsResourceTypeTotals.ContainsKey(item.Key)
                                        && !itemAssignedPoolsResourceTypeTotals[item.Key].IsZero()
                                            ? poolToSpread.ResourceTypeTotals[item.Key]/
                                              itemAssignedPoolsResourceTypeTotals[item.Key]
                                            : decimal.Zero;
                // Example: a markup of 100 and a Labour portion of 0.75 give 75. An overhead pool
                // holding Labour 20 out of a combined Labour 40 takes half of that, so 37.5 is
                // stored.
                spreadPool[item.Key] = amountToSpread*quotaFromPool;
            }
        }
    }
}
