/*
 * Builds the assignment node for one quotation comparison under the given parent id.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface IQuotationComparisonProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentId, QuotationComparisonDataModel comparison);
}
