/*
 * Builds the usage or assignment node for one cost schedule item, labelled by schedule name. The
 * caller supplies the node type, such as DirectCostScheduleItem or OverheadCostScheduleItem.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem.NodeProcessors;

public interface ICostScheduleItemProcessor
{
    TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetUsages(IMatrixItemUsageTreeContext context, Guid parentNodeId, string scheduleName, ICostScheduleItemDataModel itemModel, UsageTreeNodeType nodeType, bool includeQuantities);
    TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetAssignments(IMatrixItemUsageTreeContext context, Guid parentNodeId, string scheduleName, ICostScheduleItemDataModel itemModel, UsageTreeNodeType nodeType, bool includeQuantities);
}
