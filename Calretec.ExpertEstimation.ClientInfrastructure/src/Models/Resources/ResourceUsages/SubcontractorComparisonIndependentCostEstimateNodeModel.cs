/*
 * Represents a subcontractor's independent cost estimate in a subcontractor comparison. Its
 * EntityId is the comparison subcontractor id, its type is CostEstimate, and its name ends in "-
 * Independent Cost Estimate".
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class SubcontractorComparisonIndependentCostEstimateNodeModel : ResourceUsageNodeBaseModel
    {
        public SubcontractorComparisonIndependentCostEstimateNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid comparisonSubcontractorId, string comparisonSubcontractorName, string comparisonNodeName, string comparisonSubcontractorDescription) : base(parentNodeId, comparisonSubcontractorId, targetResourceRate, $"{comparisonNodeName} - Subcontractor : {comparisonSubcontractorName} - Independent Cost Estimate", comparisonSubcontractorDescription, UsageTreeNodeType.CostEstimate)
        {
        }
    }
}
