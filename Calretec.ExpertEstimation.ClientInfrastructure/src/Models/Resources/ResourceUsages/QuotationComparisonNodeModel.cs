/*
 * Represents one quotation comparison: its EntityId is the comparison id, and its name has the
 * form "Quotation Comparison : <name>".
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class QuotationComparisonNodeModel : ResourceUsageNodeBaseModel
    {
        public QuotationComparisonNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid comparisonId, string comparisonName, string comparisonDescription) : base(parentNodeId, comparisonId, targetResourceRate, $"Quotation Comparison : {comparisonName}", comparisonDescription, UsageTreeNodeType.QuotationComparison) { }
    }
}
