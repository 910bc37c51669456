/*
 * Fact recording a change to a matrix's default quantity, carrying the whole Matrix object rather
 * than the old or new quantity.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;

namespace Calretec.ExpertEstimation.Domain.Facts.Matrices
{
    public class MatrixDefaultQuantityChanged : ProjectRelatedFact
    {
        public MatrixDefaultQuantityChanged(Guid projectId, Matrix matrix) : base (projectId)
        {
            Matrix = matrix;
        }
        public Matrix Matrix { get; set; }
    }
}
