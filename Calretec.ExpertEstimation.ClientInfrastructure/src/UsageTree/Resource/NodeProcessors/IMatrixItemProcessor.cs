/*
 * Builds the usage node for one matrix item of a matrix; the parent item quantity is a
 * non-nullable decimal.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

public interface IMatrixItemProcessor
{
    TreeNodeModel<IAmAResourceUsageTreeNode> GetUsages(IResourceUsageTreeContext context, Guid parentNodeId, decimal parentItemQuantity, IMatrix matrix,
        IMatrixItem matrixItem, bool includeQuantities);
}
