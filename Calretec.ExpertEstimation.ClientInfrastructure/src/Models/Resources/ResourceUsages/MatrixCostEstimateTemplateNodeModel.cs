/*
 * Represents a cost estimate template used within a matrix. Its EntityId is the template id, and
 * its name joins both names, e.g. matrix "M1" and template "T1" give "Matrix : M1 - Cost Estimate
 * Template : T1". The matrix name is also passed as the parent node name.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree;
    using System;

    public class MatrixCostEstimateTemplateNodeModel : ResourceUsageNodeBaseModel
    {
        public MatrixCostEstimateTemplateNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid costEstimateTemplateId, Guid matrixId, string matrixName, string costEstimateTemplateName) : base(parentNodeId, costEstimateTemplateId, targetResourceRate, $"Matrix : {matrixName} - Cost Estimate Template : {costEstimateTemplateName}", string.Empty, UsageTreeNodeType.MatrixItemCostEstimateTemplate, matrixName)
        {
            MatrixId = matrixId;
            MatrixName = matrixName;
            CostEstimateTemplateName = costEstimateTemplateName;
        }

        public Guid MatrixId { get; set; }
        public string MatrixName { get; set; }
        public string CostEstimateTemplateName { get; set; }
    }
}
