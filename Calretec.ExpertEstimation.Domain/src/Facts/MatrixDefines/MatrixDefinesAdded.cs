/*
 * Records matrix defines added to one matrix. The array is kept as the same reference the caller
 * passed, and both properties stay publicly settable afterwards.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixDefines
{
    public class MatrixDefinesAdded : ProjectRelatedFact
    {
        public MatrixDefinesAdded(Guid projectId, Guid matrixId, MatrixDefine[] newMatrixDefines) : base(projectId)
        {
            MatrixId = matrixId;
            NewMatrixDefines = newMatrixDefines;
        }

        public Guid MatrixId { get; set; }
        public MatrixDefine[] NewMatrixDefines { get; set; }
    }
}
