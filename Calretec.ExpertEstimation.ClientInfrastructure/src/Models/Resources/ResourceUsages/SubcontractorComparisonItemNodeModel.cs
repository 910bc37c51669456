/*
 * Represents one item of a subcontractor in a subcontractor comparison. Its EntityId is the
 * subcontractor id rather than the item id, which is stored in ComparisonItemId. The item line
 * number appears in the name, e.g. "... - Item Line Number 4".
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    public class SubcontractorComparisonItemNodeModel : ResourceUsageNodeBaseModel
    {
        public SubcontractorComparisonItemNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid comparisonSubcontractorId, string comparisonSubcontractorName, string comparisonNodeName, string itemDescription, int itemLineNumber, Guid comparisonItemId) : base(parentNodeId, comparisonSubcontractorId, targetResourceRate, $"{comparisonNodeName} - Subcontractor : {comparisonSubcontractorName} - Item Line Number {itemLineNumber}", itemDescription, UsageTreeNodeType.CostEstimate)
        {
            ComparisonItemId = comparisonItemId;
        }

        public Guid ComparisonItemId { get; }
    }
}
