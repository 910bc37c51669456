/*
 * Message carrying a new decimal value for one attribute of one matrix item, identified by matrix,
 * item and attribute ids. All of these are read-only except MatrixId, which has a public setter.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixItemAttributeValueChangedClientMessage : ClientMessageBase
    {
        public MatrixItemAttributeValueChangedClientMessage(Guid matrixId, Guid matrixItemId, Guid matrixAttributeId, decimal value)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
            MatrixAttributeId = matrixAttributeId;
            Value = value;
        }

        public Guid MatrixId { get; set; }

        public Guid MatrixItemId { get; }

        public Guid MatrixAttributeId { get; }

        public decimal Value { get; }
    }
}
