/*
 * Builds the subtree for one group resource: a group resource node whose children are cost
 * estimate line nodes produced by CostEstimateProcessor, with the group node's quantity set to the
 * sum of its children's cumulative totals. GetUsages scales the caller's parent quantity by the
 * group's base quantity. GetAssigments instead derives its multiplier from the group's
 * UseInProject value and passes the group's cost estimate, looked up in the context. Both return
 * null when no child nodes come back, so callers can skip the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    /// <summary>
    /// Processing of a single group resource in Resource View or Resource Assignment.
    /// </summary>
    public class GroupResourceProcessor : IGroupResourceProcessor
    {
        /// <summary>
        /// This is a settable dependency rather than a constructor argument, so it must be assigned
        /// before either method runs; both methods call it unconditionally.
        /// </summary>
        public ICostEstimateProcessor CostEstimateProcessor { get; set; }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(IResourceUsageTreeContext context,
            Guid parentNodeId, decimal? parentQuantity,
            ResourceModel groupResourceToProcess, bool includeQuantities)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }
            if (groupResourceToProcess == null)
            {
                throw new ArgumentNullException(nameof(groupResourceToProcess));
            }

            var groupResourceNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(
                new GroupResourceNodeModel(parentNodeId, context.TargetResourceRate,
                    groupResourceToProcess.Id, groupResourceToProcess.ResourceName,
                    groupResourceToProcess.Description, null));

            // The factory builds each line node with the group's Id and name alongside the line's
            // Id, number and description. The last argument is the per-unit quantity. For example,
            // a parentQuantity of 10 with a BaseQuantity of 4 gives 2.5. A null BaseQuantity
            // counts as 1 and gives 10. A BaseQuantity of 0 turns the divisor into null, so the
            // result is null instead of a DivideByZeroException.
            var children = CostEstimateProcessor.GetUsages(context,
                groupResourceNode.Model.Id,
                groupResourceNode.Model.Name, groupResourceToProcess.CostEstimateLineSummaryModels.ToArray(),
                includeQuantities,
                (pId, celId, celNo, celDesc) =>
                    new GroupResourceCostEstimateLineNodeModel(pId, context.TargetResourceRate,
                        groupResourceToProcess.Id, celId, celNo, groupResourceNode.Model.Name, celDesc, null),
                parentQuantity / (groupResourceToProcess.BaseQuantity == 0 ? (decimal?)null : groupResourceToProcess.BaseQuantity ?? 1m));

            if (children.IsNullOrEmpty())
            {
                return null;
            }
            groupResourceNode.ChildNodes.AddRange(children.WithoutNullElements());

            groupResourceNode.Model.AccumulateQuantity(children.Where(n => n != null && n.Model.CumulativeTotalQuantity.HasValue)
                    .Sum(n => n.Model.CumulativeTotalQuantity));

            return groupResourceNode;
        }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssigments(IResourceUsageTreeContext context,
            Guid parentNodeId, ResourceModel groupResourceToProcess, bool includeQuantities)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }
            if (groupResourceToProcess == null)
            {
                throw new ArgumentNullException(nameof(groupResourceToProcess));
            }
            
            var groupResourceNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(
                new GroupResourceNodeModel(parentNodeId, context.TargetResourceRate, 
                groupResourceToProcess.Id, groupResourceToProcess.ResourceName, 
                groupResourceToProcess.Description, null));
            // For example, a UseInProject of 6 with a BaseQuantity of 3 gives 2, and a
            // BaseQuantity of 0 gives null. When UseInProject fails IsNotNullOrZero, the
            // multiplier is null.
            var multipier = groupResourceToProcess.UseInProject.IsNotNullOrZero() 
                ? groupResourceToProcess.UseInProject / (groupResourceToProcess.BaseQuantity == 0 ? null : groupResourceToProcess.BaseQuantity ?? 1) 
                : null;

            var children = CostEstimateProcessor.GetAssignments(context,
                groupResourceNode.Model.Id,
                groupResourceNode.Model.Name, context.GetGroupResourceCostEstimate(groupResourceToProcess.Id),
                groupResourceToProcess.CostEstimateLineSummaryModels.ToArray(), includeQuantities,
                (pId, celId, celNo, celDesc) =>
                    new GroupResourceCostEstimateLineNodeModel(pId, context.TargetResourceRate,
                        groupResourceToProcess.Id, celId, celNo, groupResourceNode.Model.Name, celDesc, null),
                multipier);

            if (children.IsNullOrEmpty())
            {
                return null;
            }

            groupResourceNode.ChildNodes.AddRange(children.WithoutNullElements());
            
            groupResourceNode.Model.AccumulateQuantity(
                children.SumNonNullValues(n => n?.Model?.CumulativeTotalQuantity));
            // The children may hold only nulls, which passes the empty check above but adds
            // nothing here. In that case the group is dropped unless at least one real child node
            // was added.
            return groupResourceNode.ChildNodes.IsNullOrEmpty() ? null : groupResourceNode;
        }
    }
}
