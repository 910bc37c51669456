/*
 * Records a change to a matrix define's value. The project id goes to the base fact, and the
 * matrix id and the define object can be set only inside this class.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixDefines
{
    public class MatrixDefineValueChanged : ProjectRelatedFact
    {
        public MatrixDefineValueChanged(Guid projectId, Guid matrixId, MatrixDefine matrixDefine) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixDefine = matrixDefine;
        }

        public Guid MatrixId { get; private set; }
        public MatrixDefine MatrixDefine { get; private set; }
    }
}
