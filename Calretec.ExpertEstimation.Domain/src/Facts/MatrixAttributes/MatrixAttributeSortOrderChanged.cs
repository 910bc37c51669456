/*
 * Fact recording a matrix attribute's new sort order, with the attribute and matrix ids; all three
 * values are get-only and set in the constructor.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes
{
    public class MatrixAttributeSortOrderChanged : ProjectRelatedFact
    {
        #region Constructors

        public MatrixAttributeSortOrderChanged(Guid projectId, Guid matrixAttributeId, int sortOrder, Guid matrixId) : 
            base(projectId)
        {
            MatrixAttributeId = matrixAttributeId;
            MatrixId = matrixId;
            SortOrder = sortOrder;
        }

        #endregion

        #region Properties

        public Guid MatrixAttributeId { get; }
        public Guid MatrixId { get; }
        /// <summary>
        /// Only the new position is kept; the old one is not recorded.
        /// </summary>
        public int SortOrder { get; }

        #endregion
    }
}
