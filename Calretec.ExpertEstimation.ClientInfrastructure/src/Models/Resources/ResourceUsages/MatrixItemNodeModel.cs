/*
 * Represents a matrix item. Its EntityId is the item id, and its name joins both names, e.g.
 * "Matrix: M1 - Item A", with no space before the colon. The matrix id and name are kept
 * alongside.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    public class MatrixItemNodeModel : ResourceUsageNodeBaseModel
    {
        public MatrixItemNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid matrixItemId, Guid matrixId, string matrixItemName, string matrixName) : base(parentNodeId, matrixItemId, targetResourceRate, $"Matrix: {matrixName} - {matrixItemName}", string.Empty, UsageTreeNodeType.MatrixItem)
        {
            MatrixId = matrixId;
            MatrixName = matrixName;
        }    

        public Guid MatrixId { get; set; }
        public string MatrixName { get; set; }
    }
}
