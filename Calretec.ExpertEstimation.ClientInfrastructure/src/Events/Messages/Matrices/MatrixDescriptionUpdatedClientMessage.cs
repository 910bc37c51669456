/*
 * Message naming the matrix whose description was updated, held as a read-only id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixDescriptionUpdatedClientMessage : ClientMessageBase
    {
        public Guid MatrixId { get; }

        public MatrixDescriptionUpdatedClientMessage(Guid matrixId)
        {
            MatrixId = matrixId;
        }
    }
}
