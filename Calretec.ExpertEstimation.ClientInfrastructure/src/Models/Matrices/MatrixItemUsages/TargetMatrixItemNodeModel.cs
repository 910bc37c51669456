/*
 * Usage tree node for the matrix item itself. Its name is the item name, and it has an empty
 * description and no quantity or line numbers.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices.MatrixItemUsages;

public sealed class TargetMatrixItemNodeModel : MatrixItemUsageNodeModelBase
{
    public TargetMatrixItemNodeModel(Guid parentId, Guid entityId, string matrixItemName, decimal? matrixItemRate)
                : base(entityId, parentId, matrixItemName, string.Empty, UsageTreeNodeType.MatrixItem, matrixItemRate)
    {
    }
}
