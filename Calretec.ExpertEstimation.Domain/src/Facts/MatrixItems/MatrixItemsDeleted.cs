/*
 * Records matrix items deleted from one matrix. The deleted item array is stored as passed, and
 * both properties stay publicly settable afterwards.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixItems
{
    public class MatrixItemsDeleted : ProjectRelatedFact
    {
        public MatrixItemsDeleted(Guid projectId, Guid matrixId, MatrixItem[] deletedMatrixItems) : base(projectId)
        {
            MatrixId = matrixId;
            DeletedMatrixItems = deletedMatrixItems;
        }

        public Guid MatrixId { get; set; }
        public MatrixItem[] DeletedMatrixItems { get; set; }
    }
}
