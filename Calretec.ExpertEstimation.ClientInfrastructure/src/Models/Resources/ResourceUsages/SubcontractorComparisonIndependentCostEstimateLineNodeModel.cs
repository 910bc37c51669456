/*
 * Represents a cost estimate line in a subcontractor's independent cost estimate within a
 * subcontractor comparison. The line base receives a name such as "SC1 - Subcontractor : S1 -
 * Independent", and the comparison subcontractor id is kept here.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using System;

    public class SubcontractorComparisonIndependentCostEstimateLineNodeModel : CostEstimateLineNodeBaseModel
    {
        public SubcontractorComparisonIndependentCostEstimateLineNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid comparisonSubcontractorId, Guid costEstimateLineId, int costEstimateLineNumber, string subContractorName, string comparisonNodeName, string costEstimateLineDescription, decimal? costEstimateLineQuantity = null) : base(parentNodeId, costEstimateLineId, targetResourceRate, costEstimateLineNumber, costEstimateLineDescription, $"{comparisonNodeName} - Subcontractor : {subContractorName} - Independent", costEstimateLineQuantity)
        {
            ComparisonSubcontractorId = comparisonSubcontractorId;
        }

        public Guid ComparisonSubcontractorId { get; set; }
    }
}
