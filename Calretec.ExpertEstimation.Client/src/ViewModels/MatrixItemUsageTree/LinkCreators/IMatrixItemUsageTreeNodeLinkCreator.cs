/*
 * Builds navigation activation contexts for matrix item usage tree nodes of one node type.
 * NodeIsOfTheCorrectType lets a caller check a node before asking for its activation context.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixItemUsageTree.LinkCreators
{
    public interface IMatrixItemUsageTreeNodeLinkCreator
    {
        UsageTreeNodeType CreateLinkFor { get; }

        bool NodeIsOfTheCorrectType(IAmAMatrixItemUsageTreeNode node);

        IActivationContext CreateNavigationActivationContext(IAmAMatrixItemUsageTreeNode node);
    }
}
