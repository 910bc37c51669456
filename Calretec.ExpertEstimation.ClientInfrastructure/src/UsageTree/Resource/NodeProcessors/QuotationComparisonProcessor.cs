/*
 * Builds the usage-tree node for one quotation comparison. When the comparison lists the target
 * resource, a managed-resource child is added first. Then each quoter's cost estimate and line
 * summaries, read from the context, go to the independent cost estimate processor. Only the quoter
 * subtrees add quantity to the comparison node, and the node is returned only if it ended up with
 * any child.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
    using Models;
    using System;
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
    using System.Linq;
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;

    public class QuotationComparisonProcessor : IQuotationComparisonProcessor
    {
        private readonly IIndependentCostEstimateProcessor _independentCostEstimateProcessor;

        public QuotationComparisonProcessor(IIndependentCostEstimateProcessor independentCostEstimateProcessor)
        {
            _independentCostEstimateProcessor = independentCostEstimateProcessor;
        }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentNodeId, QuotationComparisonDataModel comparison)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            var quotationComparisonParentNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(new QuotationComparisonNodeModel(parentNodeId, context.TargetResourceRate, comparison.Id, comparison.Name, comparison.Description));

            // Only the first comparison resource matching the target resource id is used. Further
            // matches are ignored.
            var quotationComparisonResource = comparison.ComparisonResources.FirstOrDefault(r => r.ResourceId == context.TargetResourceId);

            if (quotationComparisonResource != null)
            {
                // This child records that the resource is managed by the comparison and adds no
                // quantity to the parent.
                var quotationComparisonResourceNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(
                    new QuotationComparisonManagedResourceNodeModel(quotationComparisonParentNode.Model.Id, context.TargetResourceRate, quotationComparisonResource.Id, comparison.Id, quotationComparisonParentNode.Model.Name, comparison.Description));
                quotationComparisonParentNode.ChildNodes.Add(quotationComparisonResourceNode);
            }

            foreach (var quote in comparison.QuoterList.Quoters)
            {
                // The quoter node is created through a factory, so the processor builds it only
                // when needed. A missing summary passes a null line array instead of throwing.
                var childNodes = _independentCostEstimateProcessor
                    .GetAssignments(context, () => new QuotationComparisonIndependentCostEstimateNodeModel(quotationComparisonParentNode.Model.Id, context.TargetResourceRate, comparison.Id, quote.Id, quote.Name, quotationComparisonParentNode.Model.Name, quote.Notes)
                        , context.GetQuotationCostEstimate(comparison.Id, quote.Id)
                        , context.GetQuotationCostEstimateSummary(comparison.Id, quote.Id)?.CostEstimateLineSummaries?.ToArray()
                        , (pId, celId, celNo, celDesc) => new QuotationComparisonIndependentCostEstimateLineNodeModel(pId, context.TargetResourceRate, comparison.Id, quote.Id, celId, celNo, quote.Name, quotationComparisonParentNode.Model.Name, celDesc), false);

                if (childNodes != null)
                {
                    quotationComparisonParentNode.ChildNodes.Add(childNodes);
                    quotationComparisonParentNode.Model.AccumulateQuantity(childNodes.Model.CumulativeTotalQuantity);
                }
            }

            // A comparison whose only child is the managed-resource node is still returned, with
            // no accumulated quantity.
            return quotationComparisonParentNode.ChildNodes.Any() ? quotationComparisonParentNode : null;
        }
    }
}
