/*
 * Builds the top-level usage-tree node that groups every quotation comparison in the context. Each
 * comparison goes to the quotation comparison processor, non-null results are added as children,
 * and their quantities are accumulated into the group node. The group node is returned even when
 * no comparison produced a child.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors
{
    using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages;
    using Models;
    using System;

    public class QuotationComparisonsProcessor : IResourceAssigmentTopLevelNodeProcessor, IResourceTreeTopLevelNodeProcessor
    {
        private readonly IQuotationComparisonProcessor _quotationComparisonProcessor;

        public QuotationComparisonsProcessor(IQuotationComparisonProcessor quotationComparisonProcessor)
        {
            _quotationComparisonProcessor = quotationComparisonProcessor;
        }

        public TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentNodeId)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            var quotationComparisonsParentNode = new TreeNodeModel<IAmAResourceUsageTreeNode>(new QuotationComparisonsNodeModel(parentNodeId, context.TargetResourceRate));

            foreach (var comparison in context.QuotationComparisons)
            {
                var childNode = _quotationComparisonProcessor.GetAssignments(context, quotationComparisonsParentNode.Model.Id, comparison);

                if (childNode != null)
                {
                    quotationComparisonsParentNode.ChildNodes.Add(childNode);
                    // A comparison with only a managed-resource child can have a null total, so
                    // the guard skips accumulating it.
                    if (childNode.Model.CumulativeTotalQuantity != null)
                    {
                        quotationComparisonsParentNode.Model.AccumulateQuantity(childNode.Model.CumulativeTotalQuantity);
                    }
                }
            }

            // Always returns a node, possibly with no children, so callers never receive null from
            // this processor.
            return quotationComparisonsParentNode;
        }
    }
}
