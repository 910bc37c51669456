/*
 * Message naming the matrix whose unit was updated, as a read-only id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixUnitUpdatedClientMessage : ClientMessageBase
    {
        public Guid MatrixId { get; }

        public MatrixUnitUpdatedClientMessage(Guid matrixId)
        {
            MatrixId = matrixId;
        }
    }
}
