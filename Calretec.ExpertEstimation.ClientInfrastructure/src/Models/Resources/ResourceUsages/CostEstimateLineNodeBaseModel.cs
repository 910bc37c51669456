using System;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    /// <summary>
    /// Base Resource Usage Cost Estimate Line Node Model
    /// </summary>
    public abstract class CostEstimateLineNodeBaseModel : ResourceUsageNodeBaseModel
    {
        /// <summary>
        /// With the default empty parent name the node name starts with " - ".
        /// </summary>
        protected CostEstimateLineNodeBaseModel(
            Guid parentNodeId,
            Guid costEstimateLineId,
            decimal targetResourceRate,
            int costEstimateLineNumber,
            string costEstimateLineDescription,
            string costEstimateParentName = "",
            decimal? nodeQuantity = null,
            int? parentLineNumber = null)
            : base(parentNodeId, costEstimateLineId, targetResourceRate, $"{costEstimateParentName} - Cost Estimate : Line {costEstimateLineNumber}", costEstimateLineDescription, UsageTreeNodeType.CostEstimateLine, costEstimateParentName, nodeQuantity, costEstimateLineNumber, parentLineNumber)
        {
            HasAssignment = true;
        }
    }

    /// <summary>
    /// Resource Usage Group Direct Cost Estimate Line Node Model
    /// ReSharper disable once UnusedType.Global
    /// </summary>
    public class DirectCostEstimateLineNodeModel : CostEstimateLineNodeBaseModel
    {
        public DirectCostEstimateLineNodeModel(
            Guid parentId,
            Guid id,
            decimal resourceRate,
            string name,
            decimal? quantity,
            int lineNumber,
            int parentscheduleLineNumber,
            string scheduleItemName,
            Guid directCostScheduleItemId)
            : base (parentId, id, resourceRate, lineNumber, name, scheduleItemName, quantity, parentscheduleLineNumber)
        {
            DirectCostScheduleItemId = directCostScheduleItemId;
        }

        /// <summary>
        /// Gets or sets the id of the direct cost schedule item.
        /// </summary>
        /// <value>The id of the direct cost schedule item.</value>
        public Guid DirectCostScheduleItemId { get; set; }
    }

    /// <summary>
    /// Resource Usage Direct Cost Schedule Item Node Model
    /// </summary>
    public class DirectCostScheduleItemNodeModel : ResourceUsageNodeBaseModel
    {
        public DirectCostScheduleItemNodeModel(
            Guid parentId,
            Guid id,
            decimal resourceRate,
            string name,
            int lineNumber,
            decimal? quantity = null
            )
            : base(parentId, id, resourceRate, $"Direct Cost Schedule : Line {lineNumber}", name, UsageTreeNodeType.DirectCostScheduleItem, string.Empty, quantity, lineNumber)
        {
            HasAssignment = quantity.HasValue;
        }
    }

    /// <summary>
    /// Resource Usage Direct Cost Schedule Node Model
    /// </summary>
    public class DirectCostScheduleNodeModel : ResourceUsageNodeBaseModel
    {
        public DirectCostScheduleNodeModel(
            Guid parentNodeId,
            decimal targetResourceRate)
            : base(parentNodeId, Guid.Empty, targetResourceRate, "Direct Cost Schedule", string.Empty, UsageTreeNodeType.DirectCostScheduleItem, "", null)
        {
        }
    }

    /// <summary>
    /// Resource Usage Group Cost Estimate Line Node Model
    /// ReSharper disable once UnusedType.Global
    /// </summary>
    public class GroupResourceCostEstimateLineNodeModel : CostEstimateLineNodeBaseModel
    {
        public GroupResourceCostEstimateLineNodeModel(
            Guid parentNodeId,
            decimal targetResourceRate,
            Guid groupResourceId,
            Guid costEstimateLineId,
            int costEstimateLineNumber,
            string groupResourceNodeName,
            string costEstimateLineDescription,
            decimal? costEstimateLineQuantity)
            : base(parentNodeId, costEstimateLineId, targetResourceRate, costEstimateLineNumber, costEstimateLineDescription, groupResourceNodeName, costEstimateLineQuantity)
        {
            GroupResourceId = groupResourceId;
        }

        /// <summary>
        /// Gets or sets the id of the group resource.
        /// </summary>
        /// <value>The id of the group resource.</value>
        public Guid GroupResourceId { get; set; }
    }

    /// <summary>
    /// Resource Usage Group Resource Node Model
    /// ReSharper disable once UnusedType.Global
    /// </summary>
    public class GroupResourceNodeModel : ResourceUsageNodeBaseModel
    {
        public GroupResourceNodeModel(
            Guid parentNodeId,
            decimal targetResourceRate,
            Guid resourceId,
            string resourceName,
            string resourceDescription,
            decimal? quantity)
            : base(parentNodeId, resourceId, targetResourceRate, $"Group Resource : {resourceName}", resourceDescription, UsageTreeNodeType.GroupResource, "", quantity, null)
        {
        }
    }

    /// <summary>
    /// Resource Usage Group Resources Node Model
    /// ReSharper disable once UnusedType.Global
    /// </summary>
    public class GroupResourcesNodeModel : ResourceUsageNodeBaseModel
    {
        public GroupResourcesNodeModel(
            Guid parentNodeId,
            decimal targetResourceRate)
            : base(parentNodeId, Guid.Empty, targetResourceRate, "Group Resources", string.Empty, UsageTreeNodeType.GroupResource, "", null)
        {
        }
    }
}
