/*
 * Navigates to the target of a node in a matrix item usage tree.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixItemUsageTree
{
    public interface IMatrixItemUsageTreeLinkActivator
    {
        void NavigateTo(IAmAMatrixItemUsageTreeNode node);
    }
}
