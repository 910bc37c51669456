/*
 * Fact recording that a matrix attribute's type changed to the given MatrixAttributeType, with the
 * attribute and matrix ids.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes
{
    public class MatrixAttributeTypeChanged : ProjectRelatedFact
    {
        #region Constructors

        public MatrixAttributeTypeChanged(Guid projectId, Guid matrixAttributeId, MatrixAttributeType attributeType, Guid matrixId) :
            base(projectId)
        {
            MatrixAttributeId = matrixAttributeId;
            AttributeType = attributeType;
            MatrixId = matrixId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// All three properties have public setters, unlike the get-only sort-order fact, so they
        /// can be overwritten after construction.
        /// </summary>
        public Guid MatrixAttributeId { get; set; }
        public MatrixAttributeType AttributeType { get; set; }
        public Guid MatrixId { get; set; }

        #endregion
    }
}
