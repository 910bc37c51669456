/*
 * Builds the assignment node for one matrix cost estimate template, given the parent node id,
 * entity id and name.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface IMatrixCostEstimateTemplateProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetAssignments(IResourceUsageTreeContext context, Guid parentNodeId, Guid parentEntityId, string parentName, ICostEstimateTemplate template);
}
