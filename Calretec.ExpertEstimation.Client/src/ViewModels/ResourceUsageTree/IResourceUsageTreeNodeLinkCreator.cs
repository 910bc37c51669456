/*
 * Contract for objects that link resource usage tree nodes of one type, set by CreateLinkFor, to
 * navigation: they report whether a node has the required fields and build an activation context
 * from it.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceUsageTree
{
    public interface IResourceUsageTreeNodeLinkCreator
    {
        UsageTreeNodeType CreateLinkFor { get; }

        bool NodeHasRequiredFields(IAmAResourceUsageTreeNode node);

        IActivationContext CreateNavigationActivationContext(IAmAResourceUsageTreeNode node);
    }
}
