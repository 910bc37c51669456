/*
 * Fact listing the matrix calculation results deleted for carbon profiles, plus a HasMatrices flag
 * set by the caller. Both properties have public setters.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles
{
    public class CarbonProfileResultsDeleted:ProjectRelatedFact
    {
        public CarbonProfileResultsDeleted(Guid projectId, MatrixCalculationResult[] matrixResults, bool hasMatrices) : base(projectId)
        {
            MatrixResults = matrixResults;
            HasMatrices = hasMatrices;
        }

        public MatrixCalculationResult[] MatrixResults { get; set; }
        public bool HasMatrices { get; set; }
    }
}
