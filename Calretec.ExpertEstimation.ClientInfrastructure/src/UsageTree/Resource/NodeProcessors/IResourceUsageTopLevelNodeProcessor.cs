/*
 * Top-level resource processor that builds the usages subtree under a given parent node id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface IResourceUsageTopLevelNodeProcessor : IResourceTreeTopLevelNodeProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(IResourceUsageTreeContext context, Guid parentNodeId);
}
