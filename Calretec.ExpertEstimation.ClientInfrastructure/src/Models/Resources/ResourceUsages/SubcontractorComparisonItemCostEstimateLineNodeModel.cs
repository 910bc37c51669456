/*
 * Represents a cost estimate line under a subcontractor comparison item. The quantity has no
 * default here, so callers always pass it, even if it is null. The line base receives a name
 * ending in "- Item", and the subcontractor and item ids are both kept.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using System;

    public class SubcontractorComparisonItemCostEstimateLineNodeModel : CostEstimateLineNodeBaseModel
    {
        public SubcontractorComparisonItemCostEstimateLineNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid comparisonSubcontractorId, Guid costEstimateLineId, int costEstimateLineNumber, string subContractorName, string comparisonNodeName, string costEstimateLineDescription, decimal? costEstimateLineQuantity, Guid comparisonItemId) : base(parentNodeId, costEstimateLineId, targetResourceRate, costEstimateLineNumber, costEstimateLineDescription, $"{comparisonNodeName} - Subcontractor : {subContractorName} - Item", costEstimateLineQuantity)
        {
            ComparisonSubcontractorId = comparisonSubcontractorId;
            ComparisonItemId = comparisonItemId;
        }
        public Guid ComparisonSubcontractorId { get; set; }
        public Guid ComparisonItemId { get; set; }
    }
}
