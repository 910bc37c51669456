/*
 * Builds the usage-tree node for one matrix. Each cost estimate template the context lists for the
 * matrix goes to the template processor, and every non-null node it returns becomes a child. The
 * matrix node adds up the cumulative quantities of the kept children. It is returned only if at
 * least one template produced a node.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
    using Models;
    using System;
    using System.Linq;
    using Calretec.ExpertEstimation.Extensions;

    public class MatrixProcessor : IMatrixProcessor
    {
        private readonly IMatrixCostEstimateTemplateProcessor _matrixCostEstimateTemplateProcessor;

        public MatrixProcessor(IMatrixCostEstimateTemplateProcessor matrixCostEstimateTemplateProcessor)
        {
            _matrixCostEstimateTemplateProcessor = matrixCostEstimateTemplateProcessor;
        }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentId, IMatrix matrix)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (matrix == null)
                throw new ArgumentNullException(nameof(matrix));

            var hasNodes = false;
            // Materialized once so the emptiness check and the loop use the same sequence.
            var costEstimates = context.GetMatrixCostEstimateTemplates(matrix.Id).ToArray();

            // With no templates, no matrix node is created at all.
            if (costEstimates.IsNullOrEmpty())
                return null;

            var matrixNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(new MatrixNodeModel(parentId, context.TargetResourceRate, matrix.Id, matrix.MatrixName, matrix.Description));

            foreach (var template in costEstimates)
            {
                // The matrix id is passed as the parent entity id of each template node.
                var childNode = _matrixCostEstimateTemplateProcessor.GetAssignments(context, matrixNode.Model.Id, matrix.Id, matrixNode.Model.Name, template);
                if (childNode != null)
                {
                    matrixNode.ChildNodes.Add(childNode);
                    matrixNode.Model.AccumulateQuantity(childNode.Model.CumulativeTotalQuantity);
                    hasNodes = true;
                }
            }

            // Templates that yield null are skipped, so a matrix whose templates all come back
            // empty is dropped.
            return hasNodes ? matrixNode : null;
        }
    }
}
