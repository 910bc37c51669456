/*
 * Records matrix defines removed from one matrix. The array is kept as the same reference the
 * caller passed, and both properties stay publicly settable afterwards.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixDefines
{
    public class MatrixDefinesRemoved : ProjectRelatedFact
    {
        public MatrixDefinesRemoved(Guid projectId, Guid matrixId, MatrixDefine[] removedMatrixDefines) : base(projectId)
        {
            MatrixId = matrixId;
            RemovedMatrixDefines = removedMatrixDefines;
        }

        public Guid MatrixId { get; set; }
        public MatrixDefine[] RemovedMatrixDefines { get; set; }
    }
}
