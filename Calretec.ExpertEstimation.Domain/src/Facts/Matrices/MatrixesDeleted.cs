/*
 * Fact recording deleted matrices as an IMatrix array, with a caller-supplied HasMatrices flag
 * that the constructor does not check against the array.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;

namespace Calretec.ExpertEstimation.Domain.Facts.Matrices
{
    public class MatrixesDeleted : ProjectRelatedFact
    {
        public MatrixesDeleted(Guid projectId, IMatrix[] matrixes, bool hasMatrices) : base(projectId)
        {
            Matrixes = matrixes;
            HasMatrices = hasMatrices;
        }

        #region Properties

        public IMatrix[] Matrixes { get; set; }

        public bool HasMatrices { get; set; }

        #endregion
    }
}
