/*
 * Top-level resource processor that builds the assignments subtree under a given parent node id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface IResourceAssigmentTopLevelNodeProcessor : IResourceTreeTopLevelNodeProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentNodeId);
}
