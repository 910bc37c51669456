/*
 * Supplies the direct cost schedule details to the shared CostScheduleProcessor pipeline: the
 * schedule type label and node type passed to each item, the item array read from the context, and
 * the parent node that collects the items' quantities.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    public class DirectCostScheduleProcessor : CostScheduleProcessor
    {
        public DirectCostScheduleProcessor(ICostScheduleItemProcessor costScheduleItemProcessor): base(costScheduleItemProcessor)
        {
        }

        protected override string ScheduleTypeName => Resources.DirectCostSchedule;

        protected override UsageTreeNodeType NodeType => UsageTreeNodeType.DirectCostScheduleItem;

        protected override ICostScheduleItemDataModel[] GetAllItems(IResourceUsageTreeContext context)
        {
            return context.DirectCostScheduleItems;
        }
        protected override IAmAResourceUsageTreeNode CreateParentScheduleNode(IResourceUsageTreeContext context, Guid parentNodeId)
        {
            // The parent node carries the target resource rate from the context; the base class
            // adds the item nodes under its Id and accumulates their cumulative totals into it.
            return new DirectCostScheduleNodeModel(parentNodeId, context.TargetResourceRate);
        }


    }
}
