/*
 * Message naming a matrix and an item whose name was updated; only the item id can be reassigned
 * after construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixItemNameUpdatedClientMessage : ClientMessageBase
    {
        public MatrixItemNameUpdatedClientMessage(Guid matrixId, Guid matrixItemId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
        }

        public Guid MatrixId { get; }

        public Guid MatrixItemId { get; set; }
    }
}
