/*
 * Builds the usage or assignment node in the resource tree for one cost schedule item, labelled by
 * schedule name. The caller supplies the node type, such as DirectCostScheduleItem or
 * OverheadCostScheduleItem.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface ICostScheduleItemProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(IResourceUsageTreeContext context, Guid parentNodeId, string scheduleName, ICostScheduleItemDataModel itemModel, UsageTreeNodeType nodeType, bool includeQuantities);
    TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentNodeId, string scheduleName, ICostScheduleItemDataModel itemModel, UsageTreeNodeType nodeType, bool includeQuantities);
}
