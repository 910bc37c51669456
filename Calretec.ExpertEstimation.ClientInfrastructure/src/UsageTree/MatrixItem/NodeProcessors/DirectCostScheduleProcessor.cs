/*
 * The direct cost schedule variant: it feeds the shared tree builder the context's direct cost
 * schedule items, the DirectCostSchedule resource name and the direct item node type. Its root is
 * a direct schedule node that carries the matrix item rate.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;
using Calretec.ExpertEstimation.ClientInfrastructure.Properties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem.NodeProcessors
{
    public sealed class
        DirectCostScheduleProcessor : CostScheduleProcessor
    {
        public DirectCostScheduleProcessor(ICostScheduleItemProcessor costScheduleItemProcessor) : base(
            costScheduleItemProcessor)
        {
        }

        protected override string ScheduleTypeName => Resources.DirectCostSchedule;
        protected override UsageTreeNodeType NodeType => UsageTreeNodeType.DirectCostScheduleItem;

        protected override ICostScheduleItemDataModel[] GetAllItems(IMatrixItemUsageTreeContext context)
        {
            // The array is used as it stands; the base class enumerates it without a null check.
            return context.DirectCostScheduleItems;
        }

        protected override IAmAMatrixItemUsageTreeNode CreateParentScheduleNode(IMatrixItemUsageTreeContext context,
            Guid parentNodeId)
        {
            // The root node gets the caller's parent id and the context's matrix item rate. The
            // base class then adds the children's quantities to it.
            return new DirectCostScheduleNodeModel(parentNodeId, context.MatrixItemRate);
        }
    }
}
