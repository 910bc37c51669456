/*
 * Top-level matrix processor that builds the usages subtree under a given parent node id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;

public interface IMatrixUsageTopLevelNodeProcessor : IMatrixTreeTopLevelNodeProcessor
{
    TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetUsages(IMatrixItemUsageTreeContext context, Guid parentNodeId);
}
