/*
 * Usage tree node for the overhead cost schedule as a whole. It uses the tree root id as its
 * entity, a fixed name, an empty description and no quantity.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.Constants;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;

public sealed class OverheadCostScheduleNodeModel : MatrixItemUsageNodeModelBase
{
    public OverheadCostScheduleNodeModel(Guid parentId, decimal? matrixItemRate)
        : base(CommonConstants.TreeRootId, parentId, "Overhead Cost Schedule", string.Empty, UsageTreeNodeType.OverheadCostScheduleItem, matrixItemRate)
    {
    }
}
