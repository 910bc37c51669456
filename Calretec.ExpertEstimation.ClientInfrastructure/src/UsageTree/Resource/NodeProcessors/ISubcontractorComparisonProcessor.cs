/*
 * Builds the assignment node for one subcontractor comparison under the given parent node id.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface ISubcontractorComparisonProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentNodeId,SubcontractorComparisonDataModel comparisonModel);
}
