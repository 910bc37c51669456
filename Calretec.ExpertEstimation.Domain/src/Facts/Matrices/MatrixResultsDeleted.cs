/*
 * Fact recording deleted matrix calculation results, plus a HasMatrices flag set by the caller.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.Matrices
{
    public class MatrixResultsDeleted : ProjectRelatedFact
    {
        public MatrixResultsDeleted(Guid projectId, MatrixCalculationResult[] matrixResults, bool hasMatrices) : base(projectId)
        {
            MatrixResults = matrixResults;
            HasMatrices = hasMatrices;
        }

        #region Properties

        /// <summary>
        /// Holds MatrixCalculationResult entities, not the DTOs used by MatrixResultsCalculated.
        /// </summary>
        public MatrixCalculationResult[] MatrixResults { get; set; }

        public bool HasMatrices { get; set; }

        #endregion
    }
}
