/*
 * Fact recording cost estimate templates removed from a matrix, carrying the matrix id, its name
 * and the deleted templates as an array.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates
{
    public class MatrixCostEstimateTemplatesDeleted : ProjectRelatedFact
    {
        public MatrixCostEstimateTemplatesDeleted(Guid projectId, Guid matrixId, string matrixName,
            MatrixCostEstimateTemplate[] deletedMatrixCostEstimateTemplates)
            : base(projectId)
        {
            MatrixId = matrixId;
            MatrixName = matrixName;
            DeletedMatrixCostEstimateTemplates = deletedMatrixCostEstimateTemplates;
        }

        public Guid MatrixId { get; set; }
        public string MatrixName { get; set; }

        /// <summary>
        /// This is an array, while the added-templates fact takes an IEnumerable; all three
        /// properties keep public setters.
        /// </summary>
        public MatrixCostEstimateTemplate[] DeletedMatrixCostEstimateTemplates { get; set; }
    }
}
