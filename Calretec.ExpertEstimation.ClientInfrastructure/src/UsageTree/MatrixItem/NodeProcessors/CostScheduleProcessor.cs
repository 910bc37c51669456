/*
 * Builds the usage tree and the assignment tree of one matrix item within one cost schedule.
 * Subclasses supply the schedule's items, its display name, its node type and the root node. Each
 * tree first drops ineligible items (for usages, some of their descendants as well), then keeps
 * items that reference the context's matrix item directly or through a cost estimate line. It
 * builds one child per kept item through the shared item processor and adds the children's
 * cumulative quantities to the root. Usages use stricter eligibility rules than assignments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem.NodeProcessors
{
    public abstract class CostScheduleProcessor : IMatrixUsageTopLevelNodeProcessor, IMatrixTreeTopLevelNodeProcessor,
        IMatrixAssignmentTopLevelNodeProcessor
    {
        /// <summary>
        /// Builds the subtree for each schedule item; every child node in both trees comes from
        /// here.
        /// </summary>
        private readonly ICostScheduleItemProcessor _costScheduleItemProcessor;

        protected abstract string ScheduleTypeName { get; }

        protected abstract UsageTreeNodeType NodeType { get; }

        /// <summary>
        /// The exclusion step enumerates this array without a null check, so it must not be null.
        /// </summary>
        protected abstract ICostScheduleItemDataModel[] GetAllItems(IMatrixItemUsageTreeContext context);

        protected abstract IAmAMatrixItemUsageTreeNode CreateParentScheduleNode(IMatrixItemUsageTreeContext context,
            Guid parentNodeId);

        protected CostScheduleProcessor(ICostScheduleItemProcessor costScheduleItemProcessor)
        {
            _costScheduleItemProcessor = costScheduleItemProcessor;
        }

        public TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetUsages(IMatrixItemUsageTreeContext context,
            Guid parentNodeId)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            ICostScheduleItemDataModel[] allItems = GetAllItems(context);
            // Descendant ids can be added once for each excluded ancestor, so the set removes
            // repeats.
            HashSet<Guid> itemIdsExcludedFromUsages = GetIdsOfItemsToExclude(allItems, true).ToHashSet();
            // Only items outside the excluded set that match the matrix item reach the node
            // builder.
            HashSet<Guid> itemIdsUsingMatrixItem =
                GetIdsOfItemsToConsider(allItems, itemIdsExcludedFromUsages, context, true);

            TreeNodeModel<IAmAMatrixItemUsageTreeNode> usagesTree =
                new TreeNodeModel<IAmAMatrixItemUsageTreeNode>(CreateParentScheduleNode(context, parentNodeId));

            IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> scheduleItemNodes = ProcessItemNodeMatrixUsage(
                allItems.Where(item => itemIdsUsingMatrixItem.Contains(item.Id)).ToArray(),
                context,
                usagesTree.Model.Id,
                ScheduleTypeName,
                NodeType,
                itemIdsExcludedFromUsages);

            usagesTree.ChildNodes.AddRange(scheduleItemNodes);

            // The root's quantity grows by the sum of its children's cumulative totals, skipping
            // nulls; for example, children of 2, null and 3 add 5.
            usagesTree.Model.AccumulateQuantity(
                scheduleItemNodes.SumNonNullValues(i => i?.Model?.CumulativeTotalQuantity));

            return usagesTree;
        }

        public TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetAssignments(IMatrixItemUsageTreeContext context,
            Guid parentNodeId)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            ICostScheduleItemDataModel[] allItems = GetAllItems(context);
            // With forUsages false only the base validity rules apply, and descendants of an
            // excluded item stay eligible.
            HashSet<Guid> itemIdsExcludedFromAssignments = GetIdsOfItemsToExclude(allItems, false).ToHashSet();
            HashSet<Guid> itemIdsUsingMatrixItem =
                GetIdsOfItemsToConsider(allItems, itemIdsExcludedFromAssignments, context, false);

            TreeNodeModel<IAmAMatrixItemUsageTreeNode> assignmentsTree =
                new TreeNodeModel<IAmAMatrixItemUsageTreeNode>(CreateParentScheduleNode(context, parentNodeId));

            // Assignment children are built for every considered item, with an eligibility flag
            // instead of the usage-style pruning by usage.
            IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> scheduleItemNodes =
                ProcessItemNodeMatrixItemAssignments(
                    allItems.Where(item => itemIdsUsingMatrixItem.Contains(item.Id)).ToArray(),
                    context,
                    assignmentsTree.Model.Id,
                    ScheduleTypeName,
                    NodeType,
                    itemIdsExcludedFromAssignments);

            assignmentsTree.ChildNodes.AddRange(scheduleItemNodes);

            assignmentsTree.Model.AccumulateQuantity(scheduleItemNodes.SumNonNullValues(i =>
                i?.Model?.CumulativeTotalQuantity));

            return assignmentsTree;
        }

        /// <summary>
        /// Asks the item processor for each eligible item's usage subtree, passing the root id as
        /// parent, and keeps only nodes worth showing.
        /// </summary>
        private IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ProcessItemNodeMatrixUsage(
            ICostScheduleItemDataModel[] itemsUsingMatrixItem, IMatrixItemUsageTreeContext context,
            Guid parentNodeId, string scheduleTypeName, UsageTreeNodeType nodeType,
            ICollection<Guid> ineligibleItemIds)
        {
            List<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> nodes =
                new List<TreeNodeModel<IAmAMatrixItemUsageTreeNode>>();

            if (itemsUsingMatrixItem != null)
            {
                itemsUsingMatrixItem
                    .Where(itemModel => !ineligibleItemIds.Contains(itemModel.Id))
                    .ForEach(itemModel =>
                    {
                        TreeNodeModel<IAmAMatrixItemUsageTreeNode> itemNode =
                            _costScheduleItemProcessor.GetUsages(context,
                                parentNodeId, scheduleTypeName, itemModel, nodeType, true);

                        // An item node with no usage of its own and no children is dropped, so the
                        // tree shows only branches that reach the matrix item.
                        if (itemNode == null || itemNode.Model.HasUsage || itemNode.ChildNodes.Any())
                        {
                            nodes.Add(itemNode);
                        }
                    });
            }

            return nodes;
        }

        private IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ProcessItemNodeMatrixItemAssignments(
            ICostScheduleItemDataModel[] scheduleItems,
            IMatrixItemUsageTreeContext context,
            Guid parentNodeId,
            string scheduleTypeName,
            UsageTreeNodeType nodeType,
            ICollection<Guid> ineligibleItemIds)
        {
            if (scheduleItems == null) return null;

            // Null subtrees from the item processor are discarded. The last argument tells the
            // processor whether the item is outside the excluded set.
            return scheduleItems.Select(itemModel =>
                    _costScheduleItemProcessor.GetAssignments(context, parentNodeId, scheduleTypeName, itemModel, nodeType,
                        !ineligibleItemIds.Contains(itemModel.Id)))
                .WithoutNullElements()
                .ToArray();
        }

        /// <summary>
        /// Returns the ids of items not in the ineligible set that reference the matrix item. For
        /// usages that means direct use with a positive quantity or use through an estimate line;
        /// for assignments it means a direct reference at any quantity or an estimate line.
        /// </summary>
        private HashSet<Guid> GetIdsOfItemsToConsider(ICostScheduleItemDataModel[] items,
            ISet<Guid> ineligibleItemIds, IMatrixItemUsageTreeContext context, bool usage)
        {
            HashSet<Guid> itemIdsUsingMatrixItem = new HashSet<Guid>();

            foreach (ICostScheduleItemDataModel item in items)
            {
                if (!ineligibleItemIds.Contains(item.Id))
                {
                    if (usage)
                    {
                        if (ItemDirectlyUsesMatrixItem(item, context) || ItemCostEstimateUsesMatrixItem(item, context))
                        {
                            itemIdsUsingMatrixItem.Add(item.Id);
                        }
                    }
                    else if (ItemHasMatrixItemDirectlyAssigned(item, context) ||
                             ItemCostEstimateHasMatrixItemAssigned(item, context))
                    {
                        itemIdsUsingMatrixItem.Add(item.Id);
                    }
                }
            }

            return itemIdsUsingMatrixItem;
        }

        /// <summary>
        /// Folds over the items, collecting the id of each invalid item. For usages it also
        /// collects the descendant ids that Finder returns for invalid items that are excluded from
        /// the project, finished with a quantity, or rate-only.
        /// </summary>
        private List<Guid> GetIdsOfItemsToExclude(IEnumerable<ICostScheduleItemDataModel> items, bool forUsages)
        {
            Finder<ICostScheduleItemDataModel> finder = new Finder<ICostScheduleItemDataModel>();

            return items.Aggregate(new List<Guid>(), (itemsToExclude, item) =>
            {
                if (IsItemValid(forUsages, item))
                {
                    return itemsToExclude;
                }

                itemsToExclude.Add(item.Id);
                if (ItemDescendentsShouldBeExcluded(forUsages, item))
                {
                    itemsToExclude.AddRange(finder.GetDescendantsIds(item.Id, items));
                }

                return itemsToExclude;
            });
        }

        private bool IsItemValid(bool forUsages, ICostScheduleItemDataModel item)
        {
            // Non-contributing formulas, text-only rows and items excluded from the project are
            // invalid in both modes. Usages also reject rate-only and finished items.
            if (item.IsNonContributingFormula ||
                item.Mode == CostScheduleItemMode.TextOnly ||
                item.ExcludedFromProject ||
                forUsages && (item.ItemType == CostScheduleItemType.RateOnly ||
                              item.ItemState == CostScheduleItemState.Finished))
            {
                return false;
            }

            return true;
        }

        private bool ItemDescendentsShouldBeExcluded(bool forUsages, ICostScheduleItemDataModel item)
        {
            // Assignments never cascade an exclusion down to descendants.
            if (!forUsages) return false;

            // A finished item cascades only when it has a quantity. A finished item with a null
            // quantity is excluded alone, and its children stay eligible.
            return item.ExcludedFromProject ||
                   (item.Quantity.HasValue && item.ItemState == CostScheduleItemState.Finished) ||
                   item.ItemType == CostScheduleItemType.RateOnly;
        }

        private bool ItemDirectlyUsesMatrixItem(ICostScheduleItemDataModel model, IMatrixItemUsageTreeContext context)
        {
            // Only direct cost items whose quantity is above zero count; a null or zero quantity
            // fails the pattern.
            return model is DirectCostScheduleItemDataModel {Quantity: > 0} directModel &&
                   MatrixItemMatchesContext(directModel.MatrixItemIdentifier, context);
        }

        private bool ItemCostEstimateUsesMatrixItem(ICostScheduleItemDataModel model, IMatrixItemUsageTreeContext context)
        {
            // A missing summary or missing line list gives null, which the comparison with true
            // turns into false.
            return model?.CostEstimateSummary?.CostEstimateLineSummaries?.Any(lineSummary =>
                    MatrixItemMatchesContext(lineSummary.MatrixItemIdentifier, context)) ==
                   true;
        }

        private bool ItemHasMatrixItemDirectlyAssigned(ICostScheduleItemDataModel model,
            IMatrixItemUsageTreeContext context)
        {
            // Same as the direct usage test, but the quantity is ignored, so a zero-quantity item
            // still counts as assigned.
            return model is DirectCostScheduleItemDataModel directModel &&
                   MatrixItemMatchesContext(directModel.MatrixItemIdentifier, context);
        }

        private bool ItemCostEstimateHasMatrixItemAssigned(ICostScheduleItemDataModel model,
            IMatrixItemUsageTreeContext context)
        {
            return model?.CostEstimateSummary?.CostEstimateLineSummaries?.Any(lineSummary =>
                MatrixItemMatchesContext(lineSummary.MatrixItemIdentifier, context)) == true;
        }

        private bool MatrixItemMatchesContext(MatrixItemIdentifier matrixItemIdentifier,
            IMatrixItemUsageTreeContext context)
        {
            // Items or lines that have no matrix reference never match.
            if (matrixItemIdentifier == null)
            {
                return false;
            }

            // Both names must match with ordinal, case-sensitive string equality; a matching item
            // name under another matrix name does not count.
            return matrixItemIdentifier.MatrixName == context.MatrixName &&
                   matrixItemIdentifier.MatrixItemName == context.MatrixItemName;
        }
    }
}
