/*
 * Heading node of the direct cost schedule branch in the usage tree. It has a fixed name, an empty
 * description, a null quantity and no line number, and it shares its node type with the schedule
 * item nodes.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.Constants;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages
{
    public sealed class DirectCostScheduleNodeModel : MatrixItemUsageNodeModelBase
    {
        /// <summary>
        /// Every instance takes CommonConstants.TreeRootId as its own id rather than a per-node id,
        /// and HasAssignment is left unset.
        /// </summary>
        public DirectCostScheduleNodeModel(System.Guid parentNodeId,
                                           decimal? matrixItemRate) : base(CommonConstants.TreeRootId,
                                                                                parentNodeId,
                                                                                "Direct Cost Schedule",
                                                                                string.Empty,
                                                                                UsageTreeNodeType.DirectCostScheduleItem,
                                                                                matrixItemRate,
                                                                                null)
        {
            
        }
    }
}
