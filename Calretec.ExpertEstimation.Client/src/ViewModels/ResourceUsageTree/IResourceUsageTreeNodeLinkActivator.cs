/*
 * Navigates to the target of a node in a resource usage tree.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceUsageTree
{
    public interface IResourceUsageTreeNodeLinkActivator
    {
        void NavigateTo(IAmAResourceUsageTreeNode node);
    }
}
