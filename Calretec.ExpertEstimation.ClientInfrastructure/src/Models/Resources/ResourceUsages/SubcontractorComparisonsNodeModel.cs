/*
 * Builds the "Subcontractor Comparisons" grouping node, with Guid.Empty as its EntityId and the
 * SubcontractorComparison node type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class SubcontractorComparisonsNodeModel : ResourceUsageNodeBaseModel
    {
        public SubcontractorComparisonsNodeModel(Guid parentNodeId, decimal targetResourceRate) : base(parentNodeId, Guid.Empty, targetResourceRate, "Subcontractor Comparisons", string.Empty, UsageTreeNodeType.SubcontractorComparison) { }
    }
}
