/*
 * Fact carrying the matrix calculation results that changed, nested first by matrix name and then
 * by matrix item name.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Facts.Matrices
{
    public class MatrixResultsCalculated : ProjectRelatedFact
    {
        public MatrixResultsCalculated(Guid projectId, Dictionary<string,Dictionary<string,MatrixItemCalculationResultDto>> changedResultsByMatrixNameAndMatrixItemName) : base(projectId)
        {
            ChangedResultsByMatrixNameAndMatrixItemName = changedResultsByMatrixNameAndMatrixItemName;
        }

        #region Properties

        /// <summary>
        /// The outer key is a matrix name and the inner key a matrix item name, so a lookup reads
        /// ChangedResults[matrixName][itemName]. Keys are strings, not ids, and each dictionary
        /// keeps whatever comparer it was built with.
        /// </summary>
        public Dictionary<string, Dictionary<string,MatrixItemCalculationResultDto>> ChangedResultsByMatrixNameAndMatrixItemName { get; set; }

        #endregion
    }
}
