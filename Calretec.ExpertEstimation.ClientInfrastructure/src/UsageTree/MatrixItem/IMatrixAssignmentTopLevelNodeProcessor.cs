/*
 * Top-level matrix processor that builds the assignments subtree under a given parent node id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;

public interface IMatrixAssignmentTopLevelNodeProcessor : IMatrixTreeTopLevelNodeProcessor
{
    TreeNodeModel<IAmAMatrixItemUsageTreeNode> GetAssignments(IMatrixItemUsageTreeContext context, Guid parentNodeId);
}
