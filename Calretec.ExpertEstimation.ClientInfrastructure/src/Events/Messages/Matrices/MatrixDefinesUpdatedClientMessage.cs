/*
 * Message naming the matrix whose defines were updated; only the constructor assigns the id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixDefinesUpdatedClientMessage : ClientMessageBase
    {
        public MatrixDefinesUpdatedClientMessage(Guid matrixId)
        {
            MatrixId = matrixId;
        }

        public Guid MatrixId { get; private set; }
    }
}
