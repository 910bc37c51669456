/*
 * Builds the "Quotation Comparisons" grouping node, with Guid.Empty as its EntityId and the
 * QuotationComparison node type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class QuotationComparisonsNodeModel : ResourceUsageNodeBaseModel
    {
        public QuotationComparisonsNodeModel(Guid parentNodeId, decimal targetResourceRate) : base(parentNodeId, Guid.Empty, targetResourceRate, "Quotation Comparisons", string.Empty, UsageTreeNodeType.QuotationComparison) { }
    }
}
