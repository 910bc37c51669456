/*
 * Builds the top-level matrices node for the assignment tree by asking the matrix processor for a
 * subtree for each matrix in the context. Non-null subtrees become children, and their cumulative
 * totals are summed into the matrices node, which is returned even when it has no children.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    public class MatricesProcessor : IResourceAssigmentTopLevelNodeProcessor, IResourceTreeTopLevelNodeProcessor
    {
        private readonly IMatrixProcessor _matrixProcessor;

        public MatricesProcessor(IMatrixProcessor matrixProcessor)
        {
            _matrixProcessor = matrixProcessor;
        }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentId)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            var matricesViewModel = new TreeNodeModel<IAmAResourceUsageTreeNode>(
                new MatricesNodeModel(parentId, context.TargetResourceRate));
            foreach (var matrix in context.MatrixById.Values)
            {
                // A null result is skipped, so that matrix adds neither a child node nor any
                // quantity.
                var childViewModel = _matrixProcessor.GetAssignments(context, matricesViewModel.Model.Id, matrix);
                if (childViewModel != null)
                {
                    matricesViewModel.ChildNodes.Add(childViewModel);
                    matricesViewModel.Model.AccumulateQuantity(childViewModel.Model.CumulativeTotalQuantity);
                }
            }

            return matricesViewModel;
        }
    }
}
