/*
 * Builds the "Matrices" grouping node of type Matrix; it has no entity of its own, so its EntityId
 * is Guid.Empty.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class MatricesNodeModel : ResourceUsageNodeBaseModel
    {
        public MatricesNodeModel(Guid parentNodeId, decimal targetResourceRate) : base(parentNodeId, Guid.Empty, targetResourceRate, "Matrices", string.Empty, UsageTreeNodeType.Matrix) { }
    }
}
