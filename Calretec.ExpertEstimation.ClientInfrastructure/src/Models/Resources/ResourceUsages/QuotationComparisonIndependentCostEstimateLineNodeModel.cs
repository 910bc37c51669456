/*
 * Represents a cost estimate line in a quoter's independent cost estimate within a quotation
 * comparison. The name given to the line base joins both names, e.g. "QC1 - Quoter : Q1", and the
 * comparison and quoter ids are kept here.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using System;

    public class QuotationComparisonIndependentCostEstimateLineNodeModel : CostEstimateLineNodeBaseModel
    {
        public QuotationComparisonIndependentCostEstimateLineNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid comparisonId, Guid comparisonQuoterId, Guid costEstimateLineId, int costEstimateLineNumber, string quoterName, string comparisonNodeName, string costEstimateLineDescription, decimal? costEstimateLineQuantity = null) : base(parentNodeId, costEstimateLineId, targetResourceRate, costEstimateLineNumber, costEstimateLineDescription, $"{comparisonNodeName} - Quoter : {quoterName}", costEstimateLineQuantity)
        {
            ComparisonId = comparisonId;
            ComparisonQuoterId = comparisonQuoterId;
        }

        public Guid ComparisonId { get; set; }
        public Guid ComparisonQuoterId { get; set; }
    }
}
