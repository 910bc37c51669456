/*
 * Builds a calculation result from a matrix by copying its name and creating one item result for
 * each matrix item.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices
{
    public class MatrixCalculationResultDataModel : IMatrixCalculationResult, IGetPersisted
    {
        public List<IMatrixItemCalculationResult> Results { get; } = new List<IMatrixItemCalculationResult>();

        public MatrixCalculationResultDataModel(MatrixDataModel matrix)
        {
            MatrixName = matrix.MatrixName;

            // Results keep the order of MatrixItems, and each item result receives the matrix's
            // whole attribute collection.
            Results.AddRange(matrix.MatrixItems.Select(mi => new MatrixItemCalculationResultDataModel(mi, matrix.MatrixAttributes)));
        }

        public string MatrixName { get; }
    }
}
