/*
 * Records a batch update of a matrix's defines. Unlike the added and removed facts, it carries
 * MatrixDefineDto objects rather than MatrixDefine entities.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixDefines
{
    public class MatrixDefinesUpdated : ProjectRelatedFact
    {
        public MatrixDefinesUpdated(Guid projectId, Guid matrixId, MatrixDefineDto[] updatedMatrixDefines) : base(projectId)
        {
            MatrixId = matrixId;
            UpdatedMatrixDefines = updatedMatrixDefines;
        }

        public Guid MatrixId { get; set; }
        public MatrixDefineDto[] UpdatedMatrixDefines { get; set; }
    }
}
