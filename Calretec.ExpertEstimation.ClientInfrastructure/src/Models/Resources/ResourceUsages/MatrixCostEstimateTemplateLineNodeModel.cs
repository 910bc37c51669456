/*
 * Represents a cost estimate line that belongs to a cost estimate template inside a matrix. The
 * line's id, number, description and optional quantity go to the shared cost-estimate-line base
 * together with the template name, and the matrix and template ids are kept here.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources.ResourceUsages
{
    using System;

    public class MatrixCostEstimateTemplateLineNodeModel : CostEstimateLineNodeBaseModel
    {
        public MatrixCostEstimateTemplateLineNodeModel(Guid parentNodeId, decimal targetResourceRate, Guid matrixId, Guid costEstimateTemplateId, Guid costEstimateLineId, int costEstimateLineNumber, string costEstimateTemplateName, string costEstimateLineDescription, decimal? costEstimateLineQuantity = null) : base(parentNodeId, costEstimateLineId, targetResourceRate, costEstimateLineNumber, costEstimateLineDescription, costEstimateTemplateName, costEstimateLineQuantity)
        {
            MatrixId = matrixId;
            CostEstimateTemplateId = costEstimateTemplateId;
        }

        public Guid MatrixId { get; set; }
        public Guid CostEstimateTemplateId { get; set; }
    }
}
