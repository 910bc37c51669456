/*
 * Records a change to a matrix define's sort order. Both properties are get-only, so the matrix id
 * and the define are fixed once the constructor runs.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixDefines
{
    public class MatrixDefineSortOrderChanged : ProjectRelatedFact
    {
        public MatrixDefineSortOrderChanged(Guid projectId, Guid matrixId, MatrixDefine matrixDefine) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixDefine = matrixDefine;
        }

        public Guid MatrixId { get; }
        public MatrixDefine MatrixDefine { get; }
    }
}
