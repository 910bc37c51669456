/*
 * Fact recording a new value for one attribute of one matrix item, located by matrix id, matrix
 * item id and attribute id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixAttributes
{
    public class MatrixItemAttributeValueChanged : ProjectRelatedFact
    {
        #region Constructors

        /// <summary>
        /// No previous value is passed; the fact carries only the new decimal value.
        /// </summary>
        public MatrixItemAttributeValueChanged(Guid projectId, Guid matrixId, Guid matrixItemId, Guid matrixAttributeId, decimal value) : base(projectId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            MatrixAttributeId = matrixAttributeId;
            Value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// All four properties have private setters, so the fact cannot change once it is built.
        /// </summary>
        public Guid MatrixId { get; private set; }

        public Guid MatrixItemId { get; private set; }

        public Guid MatrixAttributeId { get; private set; }

        /// <summary>
        /// Decimal keeps the entered value calvetro, without binary floating-point rounding.
        /// </summary>
        public decimal Value { get; private set; }

        #endregion
    }
}
