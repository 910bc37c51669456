using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem.NodeProcessors
{
    /// <summary>
    /// Produces a hierarchical structure of usages for a given structured item.
    /// </summary>
    public sealed class CostScheduleItemProcessor : ICostScheduleItemProcessor
    {
        /// <summary>
        /// Gets or sets a reference to the <see cref="ICostEstimateProcessor"/> instance for 
        /// finding usages within a structured items' cost estimate.
        /// </summary>
        public ICostEstimateProcessor CostEstimateProcessor { get; set; }

        /// <summary>
        /// Generates a <see cref="TreeNodeModel{T}"/> containing the child nodes for the specified
        /// <paramref name="itemModel"/>. This might involve recursion in nested cost estimates.
        /// </summary>
        /// <param name="context">Parent context information.</param>
        /// <param name="parentNodeId">The parent <see cref="TreeNodeModel{T}"/> for this item (could be another task or
        /// parent item in the usage tree.</param>
        /// <param name="scheduleName">The name of the parent schedule.</param>
        /// <param name="itemModel">Specific cost schedule item to process.</param>
        /// <param name="includeQuantities">Flag passed on to the cost estimate processor when
        /// the child nodes corresponding to cost estimate task quantities and items are requested.</param>
        /// <param name="nodeType">Discriminates top-level process logic.</param>
        /// <returns>The node for the schedule item, or null when it has neither child nodes nor a quantity.</returns>
        public TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetUsages(
            IMatrixItemUsageTreeContext context, 
            Guid parentNodeId, 
            string scheduleName, 
            ICostScheduleItemDataModel itemModel, 
            UsageTreeNodeType nodeType, 
            bool includeQuantities)
        {
            CheckParameters(context, itemModel);

            bool isDirect = nodeType == UsageTreeNodeType.DirectCostScheduleItem;

            // The schedule node is created with a null quantity of its own. Its quantity comes
            // only from accumulation, from the direct node and the child roll-up.
            TreeNodeModel<IAmAMatrixItemUsageTreeNode> scheduleNode = CreateScheduleNode(isDirect, itemModel, parentNodeId, context.MatrixItemRate);

            /* Determine parent item quantity to use to calculate 'rolled up' quantities for child estimate lines */
            decimal? parentQuantity = GetParentQuantity(itemModel, MatrixUsageDisplayModes.Usages);

            if(isDirect)
            {
                 // This must run before the child lines are processed, because the direct node is
                 // added to ChildNodes and adds its quantity to the schedule node first.
                 CreateDirectlyAssignedNode(itemModel, context, scheduleNode, MatrixUsageDisplayModes.Usages);
            }

            /*
             * For each (child) Cost Estimate Line, descend into them to find the nested Cost Estimate Lines.
             * This supports infinitely nested Cost Estimates.
             * 
             * CostEstimateLines are those lines that are considered "Direct" or "Overhead",
             * which have different Models, but act the same way for the purpose of usage tracking.
             */
            IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> childUsageNodes =
                (isDirect)
                ? ProcessDirectItemCostEstimateLineUsages(
                      context, 
                      scheduleNode, 
                      itemModel, 
                      includeQuantities,
                      parentQuantity)
                : ProcessOverheadItemCostEstimateLineUsages(
                      context,
                      scheduleNode,
                      itemModel,
                      includeQuantities,
                      parentQuantity);

            if (!childUsageNodes.IsNullOrEmpty())
            {
                // Child nodes are appended after any directly assigned node, so a direct
                // assignment always comes first among the children.
                scheduleNode.ChildNodes.AddRange(childUsageNodes);
            }

            /* Fake out a return if this node has no children. This avoids a problem when the user does not
             * have a specific role for viewing quantities and/or quantity is unset. Further, this optimization
             * removes those (weeds) nodes that are effectively useless to the user. */
            if (scheduleNode.ChildNodes.IsNullOrEmpty())
            {
                // A leaf with no quantity is dropped and null is returned, so callers must handle
                // a null node. A leaf with a quantity is kept, even when that quantity is zero.
                if(!scheduleNode.Model.NodeQuantity.HasValue) return null;
            }

            /*
             * Set this node's CumulativeTotalQuantity from the current value 
             * and each ChildNodes' Model's CumulativeQuantity member
             */
            scheduleNode.Model.AccumulateQuantity(scheduleNode.ChildNodes.SumNonNullValues(n => n?.Model.CumulativeTotalQuantity));

            return scheduleNode;
        }

        /// <summary>
        /// Generates a <see cref="TreeNodeModel{T}"/> containing the child nodes for the specified
        /// <paramref name="itemModel"/>. This might involve recursion in nested cost estimates.
        /// </summary>
        /// <param name="context">Parent context information.</param>
        /// <param name="parentNodeId">The parent <see cref="TreeNodeModel{T}"/> for this item (could be another task or
        /// parent item in the usage tree.</param>
        /// <param name="scheduleName">The name of the parent schedule.</param>
        /// <param name="itemModel">Specific cost schedule item to process.</param>
        /// <param name="includeQuantities">Flag passed on to the cost estimate processor when
        /// the child nodes corresponding to cost estimate task quantities and items are requested.</param>
        /// <param name="nodeType">Discriminates top-level process logic.</param>
        /// <returns>The node for the schedule item, or null when it has neither child nodes nor a quantity.</returns>
        public TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetAssignments(
            IMatrixItemUsageTreeContext context, 
            Guid parentNodeId, 
            string scheduleName, 
            ICostScheduleItemDataModel itemModel, 
            UsageTreeNodeType nodeType, 
            bool includeQuantities)
        {
            CheckParameters(context, itemModel);

            bool isDirect = nodeType == UsageTreeNodeType.DirectCostScheduleItem;

            TreeNodeModel<IAmAMatrixItemUsageTreeNode> scheduleNode = CreateScheduleNode(isDirect, itemModel, parentNodeId, context.MatrixItemRate);

            /* Determine parent item quantity to use to calculate 'rolled up' quantities for child estimate lines */
            decimal parentQuantity = GetParentQuantity(itemModel, MatrixUsageDisplayModes.Assignments).Value;
            
            if(isDirect)
            {
                 // This must run before the child lines are processed, because the direct node is
                 // added to ChildNodes and adds its quantity to the schedule node first.
                 CreateDirectlyAssignedNode(itemModel, context, scheduleNode, MatrixUsageDisplayModes.Assignments);
            }

            /*
             * For each (child) Cost Estimate Line, descend into them to find the nested Cost Estimate Lines.
             * This supports infinitely nested Cost Estimates.
             * 
             * CostEstimateLines are those lines that are considered "Direct" or "Overhead",
             * which have different Models, but act the same way for the purpose of usage tracking.
             */
            IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> childUsageNodes =
                (isDirect)
                ? ProcessDirectItemCostEstimateLineAssignments(
                      context,
                      scheduleNode, 
                      itemModel, 
                      includeQuantities, 
                      parentQuantity) 
                : ProcessOverheadCostEstimateLineAssignments(
                      context,
                      scheduleNode,
                      itemModel,
                      includeQuantities,
                      parentQuantity);

            if (!childUsageNodes.IsNullOrEmpty())
            {
                scheduleNode.ChildNodes.AddRange(childUsageNodes);
            }

            /* Fake out a return if this node has no children. This avoids a problem when the user does not
             * have a specific role for viewing quantities and/or quantity is unset. Further, this optimization
             * removes those (weeds) nodes that are effectively useless to the user. */
            if (scheduleNode.ChildNodes.IsNullOrEmpty())
            {
                // A leaf with no quantity is dropped and null is returned, so callers must handle
                // a null node. A leaf with a quantity is kept.
                if(!scheduleNode.Model.NodeQuantity.HasValue) return null;
            }

            /*
             * Set this node's CumulativeTotalQuantity from the current value 
             * and each ChildNodes' Model's CumulativeQuantity member
             */
            scheduleNode.Model.AccumulateQuantity(scheduleNode.ChildNodes.SumNonNullValues(n => n?.Model.CumulativeTotalQuantity));

            return scheduleNode;
        }

        /// <summary>
        /// Both arguments are required. The checks run before any node is built, so a bad call
        /// fails before anything has been added to the tree.
        /// </summary>
        private void CheckParameters(
            IMatrixItemUsageTreeContext context, 
            ICostScheduleItemDataModel itemModel)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            if (itemModel == null) throw new ArgumentNullException(nameof(itemModel));
        }

        private TreeNodeModel<IAmAMatrixItemUsageTreeNode> CreateScheduleNode(
             bool isDirect, 
             ICostScheduleItemDataModel itemModel,
             Guid parentNodeId,
             decimal? matrixItemRate)
        {
            // Overhead items get an overhead node model that takes no direct-assignment flag.
            if (!isDirect)
            {
                return new TreeNodeModel<IAmAMatrixItemUsageTreeNode>(new OverheadCostScheduleItemNodeModel(
                    itemModel.Id,
                    parentNodeId,
                    itemModel.Description,
                    itemModel.LineNumber,
                    null,
                    matrixItemRate));
            }
            else
            {
                // The final false marks this node as the schedule line itself, not the direct
                // assignment node, which CreateDirectlyAssignedNode builds with true.
                return new TreeNodeModel<IAmAMatrixItemUsageTreeNode>(new DirectCostScheduleItemNodeModel(
                    itemModel.Id,
                    parentNodeId,
                    itemModel.Description,
                    itemModel.LineNumber,
                    null, 
                    matrixItemRate,
                    false));
            }
        }

        private void CreateDirectlyAssignedNode(
            ICostScheduleItemDataModel itemModel, 
            IMatrixItemUsageTreeContext context, 
            TreeNodeModel<IAmAMatrixItemUsageTreeNode> scheduleItemNode,
            MatrixUsageDisplayModes mode)
        {
            DirectCostScheduleItemDataModel directCostScheduleItem =
                itemModel as DirectCostScheduleItemDataModel;

            // The direct node is added only when both the matrix item name and the matrix name
            // match the context. A non-direct model gives null here, and the match then holds only
            // if both context names are null as well.
            if (directCostScheduleItem?.MatrixItemIdentifier?.MatrixItemName == context.MatrixItemName && 
                    directCostScheduleItem?.MatrixItemIdentifier?.MatrixName == context.MatrixName)
            {
                // In Usages mode a null quantity is shown as 0, so the node still counts as having
                // a quantity. In Assignments mode the null is passed through unchanged.
                TreeNodeModel<IAmAMatrixItemUsageTreeNode> directNode =
                    new TreeNodeModel<IAmAMatrixItemUsageTreeNode>(new DirectCostScheduleItemNodeModel(
                        itemModel.Id,
                        scheduleItemNode.Model.Id,
                        itemModel.Description,
                        itemModel.LineNumber, 
                        mode == MatrixUsageDisplayModes.Assignments 
                            ? itemModel.Quantity 
                            : (decimal?)(itemModel.Quantity.GetValueOrDefault(0)),
                        context.MatrixItemRate,
                        true));

                scheduleItemNode.ChildNodes.Add(directNode);
                // The direct quantity is accumulated into the schedule node at once. The later
                // roll-up in GetUsages and GetAssignments adds the children's cumulative totals on
                // top of this.
                scheduleItemNode.Model.AccumulateQuantity(directNode.Model.NodeQuantity);
            }
        }


        private IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ProcessDirectItemCostEstimateLineUsages(
            IMatrixItemUsageTreeContext context,
            TreeNodeModel<IAmAMatrixItemUsageTreeNode> scheduleNode,
            ICostScheduleItemDataModel itemModel,
            bool includeQuantities, 
            decimal? parentQuantity)
        {
            /* Since the item is direct, it has a CostEstimateSummary not a CostScheduleItem */
            if (itemModel.CostEstimateSummary == null) return null;

            return CostEstimateProcessor.GetUsages(
                context,
                scheduleNode.Model.Id, 
                itemModel.CostEstimateSummary.CostEstimateLineSummaries, 
                includeQuantities,
                (parentId, costEstimateLineId, costEstimateLineNumber, costEstimateLineDescription, costEstimateLineQuantity) =>
                    new DirectCostEstimateLineNodeModel(
                        costEstimateLineId,
                        parentId, 
                        costEstimateLineDescription,
                        costEstimateLineQuantity, 
                        costEstimateLineNumber,
                        scheduleNode.Model.LineNumber.GetValueOrDefault(),
                        scheduleNode.Model.Name,
                        context.MatrixItemRate,
                        itemModel.Id),
                parentQuantity);
        }

        private IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ProcessOverheadItemCostEstimateLineUsages(
            IMatrixItemUsageTreeContext context,
            TreeNodeModel<IAmAMatrixItemUsageTreeNode> scheduleNode,
            ICostScheduleItemDataModel itemModel,
            bool includeQuantities,
            decimal? parentQuantity)
        {
            // CostEstimateSummary is dereferenced without a null check here, so in Usages mode an
            // overhead item must have a summary.
            return CostEstimateProcessor.GetUsages(
                context,
                scheduleNode.Model.Id, 
                itemModel.CostEstimateSummary.CostEstimateLineSummaries, 
                includeQuantities,
                (parentId, costEstimateLineId, costEstimateLineNumber, costEstimateLineDescription, costEstimateLineQuantity) =>
                    new OverheadCostEstimateLineNodeModel(
                        costEstimateLineId,
                        parentId, 
                        costEstimateLineDescription, 
                        costEstimateLineQuantity, 
                        costEstimateLineNumber,
                        scheduleNode.Model.LineNumber.GetValueOrDefault(),
                        scheduleNode.Model.Name,
                        context.MatrixItemRate,
                        itemModel.Id),
                parentQuantity);
        }


        private IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ProcessDirectItemCostEstimateLineAssignments(
            IMatrixItemUsageTreeContext context, 
            TreeNodeModel<IAmAMatrixItemUsageTreeNode> scheduleNode, 
            ICostScheduleItemDataModel itemModel, 
            bool includeQuantities, 
            decimal parentQuantity)
        {
            /* Since the item is direct, it has a CostEstimateSummary not a CostScheduleItem */
            return CostEstimateProcessor.GetAssignments(
                context,
                scheduleNode.Model.Id,
                itemModel.CostEstimateSummary?.CostEstimateLineSummaries, 
                includeQuantities, 
                (parentId, costEstimateLineId, costEstimateLineNumber, costEstimateLineDescription, costEstimateLineQuantity) =>
                        new DirectCostEstimateLineNodeModel(
                            costEstimateLineId,
                            parentId, 
                            costEstimateLineDescription, 
                            costEstimateLineQuantity, 
                            costEstimateLineNumber,
                            scheduleNode.Model.LineNumber.GetValueOrDefault(),
                            scheduleNode.Model.Name,
                            context.MatrixItemRate,
                            itemModel.Id),
                parentQuantity);
        }

        private IEnumerable<TreeNodeModel<IAmAMatrixItemUsageTreeNode>> ProcessOverheadCostEstimateLineAssignments(
            IMatrixItemUsageTreeContext context, 
            TreeNodeModel<IAmAMatrixItemUsageTreeNode> scheduleNode, 
            ICostScheduleItemDataModel itemModel, 
            bool includeQuantities, 
            decimal parentQuantity)
        {
            // Here a missing summary passes null line summaries to the processor instead of
            // throwing.
            return CostEstimateProcessor.GetAssignments(
                context,
                scheduleNode.Model.Id,
                itemModel.CostEstimateSummary?.CostEstimateLineSummaries, 
                includeQuantities, 
                (parentId, costEstimateLineId, costEstimateLineNumber, costEstimateLineDescription, costEstimateLineQuantity) =>
                        new OverheadCostEstimateLineNodeModel(
                            costEstimateLineId,
                            parentId, 
                            costEstimateLineDescription, 
                            costEstimateLineQuantity,
                            costEstimateLineNumber,
                            scheduleNode.Model.LineNumber.GetValueOrDefault(),
                            scheduleNode.Model.Name,
                            context.MatrixItemRate,
                            itemModel.Id),
                parentQuantity);
        }

        private decimal? GetParentQuantity(
            ICostScheduleItemDataModel itemModel,
            MatrixUsageDisplayModes mode)
        {
            if (mode == MatrixUsageDisplayModes.Assignments)
            {
                // In Assignments mode the multiplier is never null: a null quantity becomes 1, and
                // a set quantity is used only when the estimate represents tasks, otherwise 1. For
                // example, quantity 12 on a task estimate gives 12, while quantity 12 on any other
                // estimate gives 1.
                return itemModel.Quantity == null ? 1 : ((itemModel.CostEstimateSummary?.CostEstimateRepresents == EstimateRepresents.Rate) ? itemModel.Quantity.Value : 1);
            }
            else
            {
                // In Usages mode a null quantity stays null, so callers can tell an unset quantity
                // from a real 1; a set quantity follows the same task rule as Assignments.
                return itemModel.Quantity == null
                    ? (decimal?)null
                    : ((itemModel.CostEstimateSummary?.CostEstimateRepresents == EstimateRepresents.Rate) ? itemModel.Quantity.Value : 1);
            }
        }
    }
}
