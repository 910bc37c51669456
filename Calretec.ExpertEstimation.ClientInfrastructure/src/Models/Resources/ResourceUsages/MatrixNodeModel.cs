/*
 * Represents a single matrix: its EntityId is the matrix id, and the matrix name and description
 * are used unchanged as the node's name and description.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class MatrixNodeModel : ResourceUsageNodeBaseModel
    {
        public MatrixNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid matrixId, string matrixName, string matrixDescription) : base(parentNodeId, matrixId, targetResourceRate, matrixName, matrixDescription, UsageTreeNodeType.Matrix) { }
    }
}
