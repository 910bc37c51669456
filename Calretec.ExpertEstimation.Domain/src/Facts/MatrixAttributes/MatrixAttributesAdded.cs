/*
 * Fact recording new attributes added to one matrix, carrying the matrix id and the attribute
 * objects.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes
{
    public class MatrixAttributesAdded : ProjectRelatedFact
    {
        #region Constructors

        public MatrixAttributesAdded(Guid projectId, Guid matrixId, MatrixAttribute[] newMatrixAttributes) : base(projectId)
        {
            MatrixId = matrixId;
            NewMatrixAttributes = newMatrixAttributes;
        }

        #endregion

        #region Properties

        public Guid MatrixId { get; set; }

        /// <summary>
        /// The array is stored by reference and is not checked for null or duplicates.
        /// </summary>
        public MatrixAttribute[] NewMatrixAttributes { get; set; }

        #endregion
    }
}
