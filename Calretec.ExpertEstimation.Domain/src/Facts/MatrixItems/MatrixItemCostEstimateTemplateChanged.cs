/*
 * Records that a matrix item now uses another cost estimate template. It refers to the matrix, the
 * item and the template only by Guid and holds no entity objects.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixItems
{
    public class MatrixItemCostEstimateTemplateChanged : ProjectRelatedFact
    {
        public MatrixItemCostEstimateTemplateChanged(Guid projectId, Guid matrixId, Guid matrixItemId, Guid costEstimateTemplateId) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            CostEstimateTemplateId = costEstimateTemplateId;
        }

        public Guid MatrixId { get; set; }
        public Guid MatrixItemId { get; set; }
        public Guid CostEstimateTemplateId { get; set; }
    }
}
