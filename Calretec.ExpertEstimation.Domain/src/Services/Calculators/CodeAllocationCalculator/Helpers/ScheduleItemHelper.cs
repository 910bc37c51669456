/*
 * Finds the contributing cost schedule items by walking the item tree depth-first from its roots,
 * and answers two per-item questions for the code allocation calculators: whether a direct cost
 * item is hidden, and whether an item's result counts in a code calculation. The walk groups items
 * by effective parent, starts from items whose effective parent is Guid.Empty, adds each valid
 * item's id to one shared set and descends only below valid items. The hidden check climbs the
 * other way, from an item through its effective parents.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Helpers
{
    public class ScheduleItemHelper : IScheduleItemHelper, IAmACodeAllocationCalculatorDependency
    {
        /// <summary>
        /// Schedule items only, excluding Items2 and SalesItem modes and excluded items, whatever
        /// their state: an unfinished line counts with the result its schedule gave it.
        /// </summary>
        private readonly Func<ICostScheduleItem, bool> _isItemValid = i => i.ItemType == CostScheduleItemType.Contributing
                                                                           && i.Mode != CostScheduleItemMode.TextOnly
                                                                           && i.Mode != CostScheduleItemMode.Formula
                                                                           && !i.ExcludedFromProject;

        /// <summary>
        /// Returns ids reachable from a root through an unbroken chain of valid items. Example:
        /// root A is valid, its child B is TextOnly and B's child C is valid; the result is {A},
        /// because B stops the descent to C.
        /// </summary>
        public ISet<Guid> GetContributingItemIds<TCostScheduleItemType>(TCostScheduleItemType[] allCostScheduleItems)
            where TCostScheduleItemType : ICostScheduleItem
        {
            var contributingItemIds = new HashSet<Guid>();

            // An empty input returns the empty set before any grouping is built.
            if (allCostScheduleItems.None())
            {
                return contributingItemIds;
            }

            var itemsByEffectiveParentId = allCostScheduleItems.GetItemsByEffectiveParentId();

            itemsByEffectiveParentId[Guid.Empty].ForEach(rootItem => ProcessItem(rootItem, itemsByEffectiveParentId, contributingItemIds));

            return contributingItemIds;
        }

        private void ProcessItem<TCostScheduleItemType>(TCostScheduleItemType item,
                                                        IDictionary<Guid, TCostScheduleItemType[]> itemsByEffectiveParentId,
                                                        ISet<Guid> contributingItemIds)
            where TCostScheduleItemType : ICostScheduleItem
        {
            // Returning here also skips the children, so one invalid item removes its whole
            // subtree from the result.
            if (!_isItemValid(item))
            {
                return;
            }

            contributingItemIds.Add(item.Id);

            // An item with no entry in the grouping has no children, and the recursion ends here.
            if (itemsByEffectiveParentId.TryGetValue(item.Id, out TCostScheduleItemType[] children))
            {
                children.ForEach(child => ProcessItem(child, itemsByEffectiveParentId, contributingItemIds));
            }
        }

        /// <summary>
        /// True if the item or any ancestor reached through EffectiveParentId is hidden; the climb
        /// stops at the first hidden item or at a root.
        /// </summary>
        public bool IsCostScheduleItemHidden(ICodeSetResourceUsageCalculatorContext context, IDirectCostScheduleItemCalculationModelCalculationModel costScheduleItem)
        {
            if (costScheduleItem.IsHidden)
            {
                return true;
            }

            if (costScheduleItem.EffectiveParentId == Guid.Empty)
            {
                return false;
            }

            var parentItem = context.DirectCostScheduleItemsById[costScheduleItem.EffectiveParentId] as IDirectCostScheduleItemCalculationModelCalculationModel;
            return IsCostScheduleItemHidden(context, parentItem);
        }

        /// <summary>
        /// Needs a non-null result that is not a summation, on a contributing item outside TextOnly
        /// mode; Formula mode and ExcludedFromProject are not checked here.
        /// </summary>
        public bool IsIncludedInCodeCalculation(ICostScheduleItem costScheduleItem, ICostScheduleItemCalculationResult itemResult)
        {
            return itemResult != null && costScheduleItem.Mode != CostScheduleItemMode.TextOnly && costScheduleItem.ItemType == CostScheduleItemType.Contributing && !itemResult.IsSummation;
        }
    }
}
