/*
 * Fact recording cost estimate templates added to a matrix, carrying the matrix id, its name and
 * the new templates.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates
{
    public class MatrixCostEstimateTemplatesAdded : ProjectRelatedFact
    {
        public MatrixCostEstimateTemplatesAdded(Guid projectId,
            Guid matrixId, string matrixName, IEnumerable<MatrixCostEstimateTemplate> newMatrixCostEstimateTemplates)
            : base(projectId)
        {
            MatrixId = matrixId;
            // The name travels with the id; the constructor does not check that they refer to the
            // same matrix.
            MatrixName = matrixName;
            NewMatrixCostEstimateTemplates = newMatrixCostEstimateTemplates;
        }

        public Guid MatrixId { get; set; }
        public string MatrixName { get; set; }

        /// <summary>
        /// Held as an IEnumerable, unlike the array used by the deleted-templates fact.
        /// </summary>
        public IEnumerable<MatrixCostEstimateTemplate> NewMatrixCostEstimateTemplates { get; set; }
    }
}
