/*
 * Builds the "Overhead Cost Schedule" grouping node, with Guid.Empty as its EntityId and the same
 * node type as the individual schedule items.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class OverheadCostScheduleNodeModel : ResourceUsageNodeBaseModel
    {
        public OverheadCostScheduleNodeModel(Guid parentNodeId, decimal targetResourceRate) :  base(parentNodeId, Guid.Empty, targetResourceRate, "Overhead Cost Schedule", string.Empty, UsageTreeNodeType.OverheadCostScheduleItem) { }
    }
}
