/*
 * Builds the usage-tree node for one matrix item from its calculation result, found in the context
 * by item name and matrix id. The result's cost estimate line summaries go to
 * CostEstimateProcessor, which is a settable property and must be assigned before GetUsages runs.
 * The processor gets a factor that scales the result's quantities to the parent quantity. The
 * method returns null when no result exists, when the result has no line summaries, or when no
 * child nodes come back.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
    using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
    using Models;
    using System;
    using System.Linq;
    using Calretec.ExpertEstimation.Extensions;

    public class MatrixItemProcessor : IMatrixItemProcessor
    {
        public ICostEstimateProcessor CostEstimateProcessor { get; set; }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(IResourceUsageTreeContext context, Guid parentNodeId, Decimal parentQuantity, IMatrix matrix, IMatrixItem matrixItem, Boolean includeQuantities)
        {
            if (matrixItem == null)
                throw new ArgumentNullException(nameof(matrixItem));

            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (!context.TryGetMatrixItemCalculationResult(matrixItem.MatrixItemName, matrixItem.MatrixId, out var result))
                return null;

            var matrixItemNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(new MatrixItemNodeModel(parentNodeId, context.TargetResourceRate, matrixItem.Id, matrixItem.MatrixId, matrixItem.MatrixItemName, matrix.MatrixName));

            // Only results that carry cost estimate line summaries can produce child lines. Any
            // other result type yields no node.
            if (!(result is IHaveCostEstimateLineSummaries hasCel))
                return null;

            // The last argument is the parent quantity divided by the result quantity. For
            // example, a parent of 30 and a result of 6 give 5. A zero result quantity gives 0 to
            // avoid dividing by zero.
            var childNodes = CostEstimateProcessor.GetUsages(context
                , matrixItemNode.Model.Id
                , matrixItemNode.Model.Name
                , hasCel.CostEstimateLineSummaries
                , includeQuantities
                , (pId, celId, celNo, celDesc) =>
                    new MatrixCostEstimateTemplateLineNodeModel(pId, context.TargetResourceRate, matrixItem.MatrixId, matrixItem.MatrixCostEstimateTemplateId, celId, celNo, matrixItemNode.Model.Name, celDesc)
                , result.Quantity == 0 ? 0m : parentQuantity / result.Quantity);

            if (childNodes.IsNullOrEmpty())
                return null;

            matrixItemNode.ChildNodes.AddRange(childNodes.WithoutNullElements());

            // Null children and null totals are filtered before summing, so only real quantities
            // reach the item node.
            matrixItemNode.Model.AccumulateQuantity(childNodes.Where(n => n?.Model.CumulativeTotalQuantity != null).Sum(n => n.Model.CumulativeTotalQuantity));

            return matrixItemNode;
        }
    }
}
