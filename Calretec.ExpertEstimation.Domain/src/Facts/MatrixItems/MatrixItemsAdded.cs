/*
 * Records matrix items added to one matrix. The item array is stored as passed, and both setters
 * are private, so the array can't be swapped from outside.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixItems
{
    public class MatrixItemsAdded : ProjectRelatedFact
    {
        public MatrixItemsAdded(Guid projectId, Guid matrixId, MatrixItem[] newMatrixItems) : base(projectId)
        {
            MatrixId = matrixId;
            NewMatrixItems = newMatrixItems;
        }

        public Guid MatrixId { get; private set; }
        public MatrixItem[] NewMatrixItems { get; private set; }
    }
}
