/*
 * Builds the resource-usage tree node for one cost schedule item, measured against the target
 * resource and rate held in the context, in one of two modes. GetUsages follows the item's links:
 * a matrix item through MatrixItemProcessor, or a resource through a direct-assignment child and
 * GroupResourceProcessor. After the resource step it adds cost estimate line nodes from
 * CostEstimateProcessor. GetAssignments handles only direct assignment and cost estimate lines,
 * using an estimate data model fetched from the context. Both modes choose direct or overhead node
 * models from nodeType and roll child quantities up into the item node with AccumulateQuantity.
 * The three processor properties are set from outside and must be assigned before the calls that
 * reach them.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
	public class CostScheduleItemProcessor : ICostScheduleItemProcessor
	{
		/// <summary>
		/// Called only from GetUsages, and only when the item's resource is found in the context
		/// and is a group resource.
		/// </summary>
		public IGroupResourceProcessor GroupResourceProcessor { get; set; }

		/// <summary>
		/// Called by both public methods to build the cost estimate line children, except when
		/// GetUsages returns early from the matrix branch.
		/// </summary>
		public ICostEstimateProcessor CostEstimateProcessor { get; set; }

		/// <summary>
		/// Called only for a direct cost item whose matrix item identifier resolves to both a
		/// matrix item and a matrix in the context.
		/// </summary>
		public IMatrixItemProcessor MatrixItemProcessor { get; set; }

		/// <summary>
		/// Returns the item node with its children and rolled-up quantity, or null when the item
		/// contributes nothing. It also returns null when a linked matrix or matrix item node
		/// cannot be resolved.
		/// </summary>
		public TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(
			IResourceUsageTreeContext context,
			Guid parentNodeId,
			string scheduleName,
			ICostScheduleItemDataModel itemModel,
			UsageTreeNodeType nodeType,
			bool includeQuantities)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			if (itemModel == null)
			{
				throw new ArgumentNullException(nameof(itemModel));
			}

			// Any node type other than DirectCostScheduleItem is treated as overhead.
			var isDirectCostItem = nodeType == UsageTreeNodeType.DirectCostScheduleItem;

			// The item node is built without a quantity, so its total comes only from the
			// AccumulateQuantity calls below.
			var itemNode = !isDirectCostItem
				? new TreeNodeModel<IAmAResourceUsageTreeNode>(new OverheadCostScheduleItemNodeModel(
					parentId: parentNodeId,
					id: itemModel.Id,
					resourceRate: context.TargetResourceRate,
					name: itemModel.Description,
					lineNumber: itemModel.LineNumber))
				: new TreeNodeModel<IAmAResourceUsageTreeNode>(new DirectCostScheduleItemNodeModel(
					parentId: parentNodeId,
					id: itemModel.Id,
					resourceRate: context.TargetResourceRate,
					name: itemModel.Description,
					lineNumber: itemModel.LineNumber));

			// The cast yields null for overhead models and other ICostScheduleItemDataModel
			// implementations, so the null-conditional check below skips the matrix branch for
			// them.
			var asDirectCostItemModel = itemModel as DirectCostScheduleItemDataModel;

			if (asDirectCostItemModel?.MatrixItemIdentifier != null)
			{
				//we are linked to a matrix item
				var matrixItem = context.AllMatrixItems.GetValueOrDefault(asDirectCostItemModel.MatrixItemIdentifier);

				// When the identifier is not in the context, the bare item node is returned
				// without children.
				if (matrixItem == null)
				{
					return itemNode;
				}

				var matrix = context.MatrixById.GetValueOrDefault(matrixItem.MatrixId);

				if (matrix == null)
				{
					return null;
				}

				// A null item quantity is passed as 0.
				var matrixItemNode = MatrixItemProcessor.GetUsages(
					context,
					itemNode.Model.Id,
					parentItemQuantity: itemModel.Quantity.GetValueOrDefault(),
					matrix,
					matrixItem,
					includeQuantities);

				if (matrixItemNode == null)
				{
					return null;
				}

				itemNode.ChildNodes.Add(matrixItemNode);
				// The matrix branch returns here, so resource links and cost estimate lines are
				// not processed for matrix-linked items.
				itemNode.Model.AccumulateQuantity(matrixItemNode.Model.CumulativeTotalQuantity);

				return itemNode;
			}

			//we should be linked to a resource
			if (itemModel.ResourceId.HasValue)
			{
				// An unknown resource id skips all resource handling, but cost estimate lines are
				// still added below.
				var resource = context.ResourcesById.GetValueOrDefault(itemModel.ResourceId.Value);

				if (resource != null)
				{
					// Marks the item as assigned straight to the target resource with a child node
					// that carries the item's own quantity, with null read as 0. That child is
					// then counted by the sum at the end.
					if (resource.Id == context.TargetResourceId)
					{
						var directAssignmentNode = !isDirectCostItem
							? new TreeNodeModel<IAmAResourceUsageTreeNode>(
								new OverheadCostScheduleItemNodeModel(
									parentId: itemNode.Model.Id,
									id: itemModel.Id,
									resourceRate: context.TargetResourceRate,
									name: itemModel.Description,
									lineNumber: itemModel.LineNumber,
									quantity: itemModel.Quantity.GetValueOrDefault(0)))
							: new TreeNodeModel<IAmAResourceUsageTreeNode>(
								new DirectCostScheduleItemNodeModel(
									parentId: itemNode.Model.Id,
									id: itemModel.Id,
									resourceRate: context.TargetResourceRate,
									name: itemModel.Description,
									lineNumber: itemModel.LineNumber,
									quantity: itemModel.Quantity.GetValueOrDefault(0)));

						directAssignmentNode.Model.Name += " - Directly Assigned";

						itemNode.ChildNodes.Add(directAssignmentNode);
					}

					// Checked independently of the target match, so one item can gain both a
					// direct-assignment child and a group child.
					if (resource.IsGroupResource)
					{
						//we are linked to a group resource
						var groupResourceNode = GroupResourceProcessor.GetUsages(
							context,
							itemNode.Model.Id,
							parentQuantity: itemModel.Quantity.GetValueOrDefault(),
							resource,
							includeQuantities);

						if (groupResourceNode != null)
						{
							// The name is changed before the cost estimate call below, so those
							// line nodes receive the suffixed name as their schedule item name.
							itemNode.Model.Name += $" ({resource.Name})";

							itemNode.ChildNodes.Add(groupResourceNode);
						}
					}
				}
			}

			// Scales the estimate lines by the item quantity only when the estimate represents a
			// rate. For example, quantity 5 with Rate gives 5, quantity 5 otherwise gives 1, and
			// no quantity gives null. CostEstimateSummary is read only when Quantity is set.
			decimal? parentQuantity = itemModel.Quantity != null
				? itemModel.CostEstimateSummary.CostEstimateRepresents == EstimateRepresents.Rate
					? itemModel.Quantity
					: 1
				: null;

			var costEstimateNode = isDirectCostItem
				? ProcessDirectItemCostEstimateLineUsages(
					context: context,
					scheduleItemNodeId: itemNode.Model.Id,
					scheduleItemNodeName: itemNode.Model.Name,
					scheduleItemLineNumber: itemNode.Model.LineNumber.GetValueOrDefault(),
					itemModel,
					includeQuantities,
					parentQuantity)
				: ProcessOverheadItemCostEstimateLineUsages(
					context: context,
					scheduleItemNodeId: itemNode.Model.Id,
					scheduleItemNodeName: itemNode.Model.Name,
					scheduleItemLineNumber: itemNode.Model.LineNumber.GetValueOrDefault(),
					itemModel,
					includeQuantities,
					parentQuantity);

			// The null check guards against the processor returning null as well as an empty
			// sequence.
			if (!costEstimateNode.IsNullOrEmpty())
			{
				itemNode.ChildNodes.AddRange(costEstimateNode);
			}

			// An item with no children and no quantity of its own is pruned from the tree.
			if (itemNode.ChildNodes.IsNullOrEmpty() && itemNode.Model.NodeQuantity == null)
			{
				return null;
			}

			// Adds the cumulative totals of all children and skips nulls. For example, children
			// with 5, null and 2.5 add 7.5.
			itemNode.Model.AccumulateQuantity(itemNode.ChildNodes.SumNonNullValues(n => n?.Model.CumulativeTotalQuantity));

			return itemNode;
		}

		/// <summary>
		/// Supplies CostEstimateProcessor with a factory, so every line node it creates is a direct
		/// line node tagged with this schedule item's line number, name and id. The node's own
		/// quantity starts null.
		/// </summary>
		private IEnumerable<TreeNodeModel<IAmAResourceUsageTreeNode>> ProcessDirectItemCostEstimateLineUsages(
			IResourceUsageTreeContext context,
			Guid scheduleItemNodeId,
			string scheduleItemNodeName,
			int scheduleItemLineNumber,
			ICostScheduleItemDataModel itemModel,
			bool includeQuantities,
			decimal? parentQuantity) => CostEstimateProcessor.GetUsages(
				context: context,
				scheduleItemNodeId,
				scheduleItemNodeName,
				itemModel.CostEstimateSummary.CostEstimateLineSummaries,
				includeQuantities,
				createNodeModelFunc: (pId, celId, celNo, celDesc) => new DirectCostEstimateLineNodeModel(
					parentId: pId,
					id: celId,
					resourceRate: context.TargetResourceRate,
					name: celDesc,
					quantity: null,
					lineNumber: celNo,
					scheduleItemLineNumber,
					scheduleItemName: scheduleItemNodeName,
					itemModel.Id),
				parentQuantity);


		/// <summary>
		/// Same as the direct variant, but creates overhead line nodes. Unlike the assignment
		/// variants, it dereferences CostEstimateSummary without a null check.
		/// </summary>
		private IEnumerable<TreeNodeModel<IAmAResourceUsageTreeNode>> ProcessOverheadItemCostEstimateLineUsages(
			IResourceUsageTreeContext context,
			Guid scheduleItemNodeId,
			string scheduleItemNodeName,
			int scheduleItemLineNumber,
			ICostScheduleItemDataModel itemModel,
			bool includeQuantities,
			decimal? parentQuantity) => CostEstimateProcessor.GetUsages(
				context,
				scheduleItemNodeId,
				scheduleItemNodeName,
				itemModel.CostEstimateSummary.CostEstimateLineSummaries,
				includeQuantities,
				createNodeModelFunc: (pId, celId, celNo, celDesc) => new OverheadCostEstimateLineNodeModel(
					parentId: pId,
					id: celId,
					resourceRate: context.TargetResourceRate,
					name: celDesc,
					quantity: null,
					lineNumber: celNo,
					scheduleItemLineNumber,
					scheduleItemName: scheduleItemNodeName,
					itemModel.Id),
				parentQuantity);

		/// <summary>
		/// Keeps items that have no parent (an empty Guid) or whose parent appears in the same
		/// sequence. For example, from A (no parent), B (parent A) and C (parent absent), it keeps
		/// A and B. The input is enumerated once per item, and the result is materialized as an
		/// array.
		/// </summary>
		private static IEnumerable<CostScheduleItemDataModel> FilterOutEffectivelyExcludeOrRateOnlyItems(
			IEnumerable<CostScheduleItemDataModel> scheduleItems)
		{
			return scheduleItems
				.Where(i =>
					i.ParentId == Guid.Empty || scheduleItems.Any(j => j.Id == i.ParentId))
				 .ToArray();
		}

		/// <summary>
		/// Unlike GetUsages, this ignores matrix and group links, and it returns null whenever no
		/// child node was produced, whatever the item's own quantity.
		/// </summary>
		public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentNodeId, string scheduleName,
			ICostScheduleItemDataModel itemModel, UsageTreeNodeType nodeType, bool includeQuantities)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			if (itemModel == null)
			{
				throw new ArgumentNullException(nameof(itemModel));
			}

			var isDirectCostItem = nodeType == UsageTreeNodeType.DirectCostScheduleItem;

			var itemModelNode = !isDirectCostItem
				? new TreeNodeModel<IAmAResourceUsageTreeNode>(new OverheadCostScheduleItemNodeModel(
					parentId: parentNodeId,
					id: itemModel.Id,
					resourceRate: context.TargetResourceRate,
					name: itemModel.Description,
					lineNumber: itemModel.LineNumber))
				: new TreeNodeModel<IAmAResourceUsageTreeNode>(new DirectCostScheduleItemNodeModel(
					parentId: parentNodeId,
					id: itemModel.Id,
					resourceRate: context.TargetResourceRate,
					name: itemModel.Description,
					lineNumber: itemModel.LineNumber));

			//are we directly assigned to this resource
			if (itemModel.ResourceId.IsNotNullOrEmpty() &&
			    itemModel.ResourceId == context.TargetResourceId)
			{
				// The child carries the item quantity, with null read as 0.
				var directAssignmentNode = !isDirectCostItem
					? new TreeNodeModel<IAmAResourceUsageTreeNode>(
						new OverheadCostScheduleItemNodeModel(
							parentId: itemModelNode.Model.Id,
							id: itemModel.Id,
							resourceRate: context.TargetResourceRate,
							name: itemModel.Description,
							lineNumber: itemModel.LineNumber,
							quantity: itemModel.Quantity.GetValueOrDefault(0)))
					: new TreeNodeModel<IAmAResourceUsageTreeNode>(
						new DirectCostScheduleItemNodeModel(
							parentId: itemModelNode.Model.Id,
							id: itemModel.Id,
							resourceRate: context.TargetResourceRate,
							name: itemModel.Description,
							lineNumber: itemModel.LineNumber,
							quantity: itemModel.Quantity.GetValueOrDefault(0)));

				directAssignmentNode.Model.Name += " - Directly Assigned";

				itemModelNode.ChildNodes.Add(directAssignmentNode);
				// The direct quantity is accumulated here. It is not part of costEstimateNode, so
				// the later sum does not count it twice. For example, quantity 4 adds 4.
				itemModelNode.Model.AccumulateQuantity(directAssignmentNode.Model.NodeQuantity);
			}

			// The estimate is looked up by the schedule item id in the store matching the item
			// kind.
			var costEstimate = isDirectCostItem
				? context.GetDirectCostEstimateDataModel(itemModel.Id)
				: context.GetOverheadCostEstimateDataModel(itemModel.Id);

			// Unlike GetUsages, the fallback here is 1 rather than null. For example, quantity 3
			// with Rate gives 3, but no quantity or a non-rate estimate gives 1.
			// CostEstimateSummary is read only when Quantity has a value.
			decimal parentQuantity = itemModel.Quantity.HasValue &&
			                         itemModel.CostEstimateSummary.CostEstimateRepresents ==
			                         EstimateRepresents.Rate
				? itemModel.Quantity.Value
				: 1;

			var costEstimateNode = isDirectCostItem
				? ProcessDirectItemCostEstimateLineAssigments(
					context: context,
					scheduleItemNodeId: itemModelNode.Model.Id,
					scheduleItemNodeName: itemModelNode.Model.Name,
					scheduleItemLineNumber: itemModelNode.Model.LineNumber.GetValueOrDefault(),
					costEstimate,
					itemModel,
					includeQuantities,
					parentQuantity)
				: ProcessOverheadCostEstimateLineAssigments(
					context: context,
					scheduleItemNodeId: itemModelNode.Model.Id,
					scheduleItemNodeName: itemModelNode.Model.Name,
					scheduleItemLineNumber: itemModelNode.Model.LineNumber.GetValueOrDefault(),
					costEstimate,
					itemModel,
					includeQuantities,
					parentQuantity);

			if (!costEstimateNode.IsNullOrEmpty())
			{
				itemModelNode.ChildNodes.AddRange(costEstimateNode);

				// Sums only the new estimate line children, skipping nulls at both the node and
				// model level.
				itemModelNode.Model.AccumulateQuantity(
					costEstimateNode.SumNonNullValues(n => n?.Model?.CumulativeTotalQuantity));
			}

			return !itemModelNode.ChildNodes.IsNullOrEmpty()
				? itemModelNode
				: null;
		}

		/// <summary>
		/// Passes the fetched estimate together with the line summaries. A missing
		/// CostEstimateSummary passes null lines instead of throwing.
		/// </summary>
		private IEnumerable<TreeNodeModel<IAmAResourceUsageTreeNode>> ProcessDirectItemCostEstimateLineAssigments(
			IResourceUsageTreeContext context,
			Guid scheduleItemNodeId,
			string scheduleItemNodeName,
			int scheduleItemLineNumber,
			ICostEstimateDataModel costEstimate,
			ICostScheduleItemDataModel itemModel,
			bool includeQuantities,
			decimal parentQuantity) => CostEstimateProcessor.GetAssignments(
				context: context,
				scheduleItemNodeId,
				scheduleItemNodeName,
				costEstimate,
				itemModel.CostEstimateSummary?.CostEstimateLineSummaries,
				includeQuantities,
				createNodeModelFunc: (pId, celId, celNo, celDesc) => new DirectCostEstimateLineNodeModel(
					parentId: pId,
					id: celId,
					resourceRate: context.TargetResourceRate,
					name: celDesc,
					quantity: null,
					lineNumber: celNo,
					scheduleItemLineNumber,
					scheduleItemName: scheduleItemNodeName,
					itemModel.Id),
				parentQuantity);

		/// <summary>
		/// Overhead counterpart of the direct assignment variant: same arguments, but overhead line
		/// node models.
		/// </summary>
		private IEnumerable<TreeNodeModel<IAmAResourceUsageTreeNode>> ProcessOverheadCostEstimateLineAssigments(
			IResourceUsageTreeContext context,
			Guid scheduleItemNodeId,
			string scheduleItemNodeName,
			int scheduleItemLineNumber,
			ICostEstimateDataModel costEstimate,
			ICostScheduleItemDataModel itemModel,
			bool includeQuantities,
			decimal parentQuantity) => CostEstimateProcessor.GetAssignments(
				context,
				scheduleItemNodeId,
				scheduleItemNodeName,
				costEstimate,
				itemModel.CostEstimateSummary?.CostEstimateLineSummaries,
				includeQuantities,
				createNodeModelFunc: (pId, celId, celNo, celDesc) => new OverheadCostEstimateLineNodeModel(
					parentId: pId,
					id: celId,
					resourceRate: context.TargetResourceRate,
					name: celDesc,
					quantity: null,
					lineNumber: celNo,
					scheduleItemLineNumber,
					scheduleItemName: scheduleItemNodeName,
					itemModel.Id),
				parentQuantity);
	}
}
