/*
 * Fact recording a new matrix in a project, together with a HasMatrices flag supplied by the
 * caller.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;

namespace Calretec.ExpertEstimation.Domain.Facts.Matrices
{
    public class MatrixAdded : ProjectRelatedFact
    {
        public MatrixAdded(Guid projectId, Matrix matrix, bool hasMatrices) : base (projectId)
        {
            Matrix = matrix;
            HasMatrices = hasMatrices;
        }

        public Matrix Matrix { get; set; }

        public bool HasMatrices { get; set; }
    }
}
