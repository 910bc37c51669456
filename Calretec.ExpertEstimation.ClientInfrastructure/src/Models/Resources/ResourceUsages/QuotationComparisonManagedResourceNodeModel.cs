/*
 * Represents a quotation comparison's managed resource, with the comparison resource id as its
 * EntityId and "<comparison name> - Managed Resource" as its name.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    public class QuotationComparisonManagedResourceNodeModel : ResourceUsageNodeBaseModel
    {
        public QuotationComparisonManagedResourceNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid comparisonResourceId, Guid comparisonId, string comparisonName, string comparisonDescription) : base(parentNodeId, comparisonResourceId, targetResourceRate, $"{comparisonName} - Managed Resource", comparisonDescription, UsageTreeNodeType.QuotationComparison)
        {
            ComparisonId = comparisonId;
            // Unlike nodes that set this from a quantity, this node always counts as assigned.
            HasAssignment = true;
        }

        public Guid ComparisonId { get; }
    }
}
