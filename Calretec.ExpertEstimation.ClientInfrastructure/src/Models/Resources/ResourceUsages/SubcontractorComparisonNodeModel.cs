/*
 * Represents one subcontractor comparison: its EntityId is the comparison id, and its name has the
 * form "Subcontractor Comparison : <name>".
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class SubcontractorComparisonNodeModel : ResourceUsageNodeBaseModel
    {
        public SubcontractorComparisonNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid comparisonId, string comparisonName, string comparisonDescription) : base(parentNodeId, comparisonId, targetResourceRate, $"Subcontractor Comparison : {comparisonName}", comparisonDescription, UsageTreeNodeType.SubcontractorComparison) { }
    }
}
