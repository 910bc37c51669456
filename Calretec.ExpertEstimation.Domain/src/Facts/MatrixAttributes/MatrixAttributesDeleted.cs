/*
 * Fact recording attributes removed from a matrix, carrying the matrix id and the deleted
 * attribute objects; private setters fix both after construction.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes
{
    public class MatrixAttributesDeleted : ProjectRelatedFact
    {
        #region Constructors
        public MatrixAttributesDeleted(Guid projectId, Guid matrixId, 
            MatrixAttribute[] deletedMatrixAttributes)
            : base(projectId)
        {
            MatrixId = matrixId;
            DeletedMatrixAttributes = deletedMatrixAttributes;
        }
        #endregion

        #region Properties

        public Guid MatrixId { get; private set; }

        /// <summary>
        /// The full MatrixAttribute objects are kept here, not just their ids.
        /// </summary>
        public MatrixAttribute[] DeletedMatrixAttributes { get; private set; }
        #endregion
    }
}
