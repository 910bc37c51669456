/*
 * Fills in the overhead-specific parts of the CostScheduleProcessor base class through overrides:
 * the schedule name from the resource strings, the node type for its items, the item list from
 * context.OverheadCostScheduleItems and the parent node model. The item processor is simply handed
 * to the base constructor.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
    using Properties;
    using System;

    // Adding an overhead node to the usage tree
    public class OverheadCostScheduleProcessor : CostScheduleProcessor
    {
        public OverheadCostScheduleProcessor(ICostScheduleItemProcessor costScheduleItemProcessor) : base(costScheduleItemProcessor)
        {
        }

        protected override string ScheduleTypeName => Resources.OverheadCostSchedule;

        protected override UsageTreeNodeType NodeType => UsageTreeNodeType.OverheadCostScheduleItem;

        protected override ICostScheduleItemDataModel[] GetAllItems(IResourceUsageTreeContext context)
        {
            // Returns the context's array as is, without filtering or copying.
            return context.OverheadCostScheduleItems;
        }

        protected override IAmAResourceUsageTreeNode CreateParentScheduleNode(IResourceUsageTreeContext context, Guid parentNodeId)
        {
            return new OverheadCostScheduleNodeModel(parentNodeId, context.TargetResourceRate);
        }
    }
}
