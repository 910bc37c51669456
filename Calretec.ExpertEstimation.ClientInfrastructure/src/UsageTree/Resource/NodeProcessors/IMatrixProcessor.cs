/*
 * Builds the assignment node for one matrix under the given parent id.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface IMatrixProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentId, IMatrix matrix);
}
