/*
 * Picks the direct cost schedule items that can take part in a spread, and rounds each item's
 * spread result. GetFilteredAndSortedItemIdsNotInASpreadGroup collects the ids assigned to any
 * spread group, keeps the items that IsDirectItemValidForSpread accepts, and orders them by
 * priority before returning their ids. RoundItemSpreadResults works on one result at a time: it
 * chooses a rounding bracket by absolute quantity, rounds the rate, then derives the total from
 * that rate.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using SmartAssembly.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class SpreadCalculatorExtensions
    {
        //Items are only calculated if in the root (top level bill) and they are included and not hidden
        //Also if quantity = 0 and no provisional sum then no calculations are done
        [DoNotObfuscate]
        public static HashSet<Guid> GetFilteredAndSortedItemIdsNotInASpreadGroup(IEnumerable<IDirectCostScheduleItem> directCostScheduleItems, IEnumerable<ISpreadGroup> spreadGroups)
        {
            HashSet<Guid> scheduleIdsAssignedToGroups = spreadGroups.SelectMany(sg => sg.AssignedDirectCostScheduleIds).Distinct().ToHashSet();

            // Every key sorts true first: nominated items, then those with a locked sell rate,
            // then contributing items, then larger absolute quantity (a null quantity counts as
            // 0), with line number breaking ties.
            return directCostScheduleItems.Where(item => IsDirectItemValidForSpread(item, scheduleIdsAssignedToGroups))
                .OrderByDescending(item => item.NominationType != NominationType.None) // This puts nominated items at the beginning before any additional sorting
                .ThenByDescending(item => item.LockedSellRate != null)
                .ThenByDescending(item => item.ItemType == CostScheduleItemType.Contributing)
                .ThenByDescending(item => Math.Abs(item.Quantity.GetValueOrDefault()))
                .ThenBy(item => item.LineNumber)
                .Select(item => item.Id).ToHashSet();
        }

        public static bool IsDirectItemValidForSpread(IDirectCostScheduleItem item, HashSet<Guid> itemIdsInSpreadGroups)
        {
            // && binds tighter than ||, so an item needs a non-zero quantity or a provisional sum.
            // An item assigned to a spread group still qualifies if it is nominated.
            return item.IsRoot && item.IsIncluded && !item.IsHidden &&
                    (item.Quantity != null && !item.Quantity.Value.IsZero() || item.ProvisionalSum != null) &&
                    (!itemIdsInSpreadGroups.Contains(item.Id) ||
                            (itemIdsInSpreadGroups.Contains(item.Id) && item.NominationType != NominationType.None));

        }

        [DoNotObfuscate]
        public static void RoundItemSpreadResults(IItemSpreadResult itemSpreadResult, SpreadCalculatorSettings settings)
        {
            decimal qty = Math.Abs(itemSpreadResult.Quantity);
            // Takes the smallest ValueUpTo above the absolute quantity. With brackets 10 and
            // int.MaxValue, a quantity of -15 becomes 15, misses 10 and falls into int.MaxValue.
            SpreadCalculatorSettingBracket bracket = settings.RoundingBrackets.Where(r => qty < r.ValueUpTo).OrderBy(r => r.ValueUpTo).FirstOrDefault()
                ?? settings.RoundingBrackets.FirstOrDefault(b => b.ValueUpTo == int.MaxValue);

            // Reached when no bracket fits and none has ValueUpTo equal to int.MaxValue, which
            // includes an empty bracket list.
            if (bracket == null) throw new CalculationException("No default rounding bracket found");

            // Round rates based on parameter
            itemSpreadResult.RoundedSellRate = settings.AlwaysRoundupSellRates ?
                RoundupFunction.Function(itemSpreadResult.CalculatedSellRate, bracket.RoundToDecimalPlaces).GetValueOrDefault() :
                RoundFunction.Function(itemSpreadResult.CalculatedSellRate, bracket.RoundToDecimalPlaces).GetValueOrDefault();

            // Uses the already rounded rate and the signed quantity, so a rate of 0.33 on quantity
            // 3 gives 0.99.
            itemSpreadResult.RoundedSellTotal = decimal.Round(itemSpreadResult.RoundedSellRate * itemSpreadResult.Quantity, settings.SellTotalRoundToDecimalPlaces, MidpointRounding.AwayFromZero);
        }
    }
}
