/*
 * Fills a tree passed in by the caller for a target resource, with either its usages or its
 * assignments; both methods return nothing.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;

public interface IResourceUsageTreeBuilder
{
    void ExecuteForUsage(TreeDataStructure<IAmAResourceUsageTreeNode> tree, ResourceModel targetResource);

    void ExecuteForAssignments(TreeDataStructure<IAmAResourceUsageTreeNode> tree, ResourceModel targetResource);
}
