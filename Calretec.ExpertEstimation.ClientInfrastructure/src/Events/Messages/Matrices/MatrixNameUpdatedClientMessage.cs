/*
 * Message naming the matrix whose name was updated, as a read-only id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixNameUpdatedClientMessage : ClientMessageBase
    {
        public Guid MatrixId { get; }

        public MatrixNameUpdatedClientMessage(Guid matrixId)
        {
            MatrixId = matrixId;
        }
    }
}
