/*
 * Builds the node for a group resource. GetUsages takes a nullable parent quantity; GetAssigments
 * takes none.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface IGroupResourceProcessor
{
    /// <summary>
    /// The context parameter is named info here but has the same type as context in GetAssigments.
    /// </summary>
    TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(IResourceUsageTreeContext info, Guid parentNodeId, decimal? parentQuantity, ResourceModel groupResourceToProcess, bool includeQuantities);
    TreeNodeModel<IAmAResourceUsageTreeNode> GetAssigments(IResourceUsageTreeContext context, Guid parentNodeId, ResourceModel groupResourceToProcess, bool includeQuantities);
}
