/*
 * Represents one quoter's independent cost estimate in a quotation comparison. Its EntityId is the
 * quoter id rather than the comparison id, which is stored in ComparisonId. The node type is
 * CostEstimate.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class QuotationComparisonIndependentCostEstimateNodeModel : ResourceUsageNodeBaseModel
    {
        public QuotationComparisonIndependentCostEstimateNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid comparisonId, Guid comparisonQuoterId, string quoterName, string parentNodeName, string comparisonDescription) : base(parentNodeId, comparisonQuoterId, targetResourceRate, $"{parentNodeName} - Quoter : {quoterName}", comparisonDescription, UsageTreeNodeType.CostEstimate, parentNodeName)
        {
            ComparisonId = comparisonId;
        }

        public Guid ComparisonId { get; set; }
    }
}
