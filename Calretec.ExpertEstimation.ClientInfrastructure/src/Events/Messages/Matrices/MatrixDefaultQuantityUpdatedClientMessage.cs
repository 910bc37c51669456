/*
 * Message naming the matrix whose default quantity was updated; the id is read-only after
 * construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixDefaultQuantityUpdatedClientMessage : ClientMessageBase
    {
        public Guid MatrixId { get; }

        public MatrixDefaultQuantityUpdatedClientMessage(Guid matrixId)
        {
            MatrixId = matrixId;
        }
    }
}
