/*
 * Message naming a matrix and an item whose horizontal value was updated; the item id has a public
 * setter, but the matrix id does not.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixItemHorizontalUpdatedClientMessage : ClientMessageBase
    {
        public Guid MatrixId { get; }

        public Guid MatrixItemId { get; set; }

        public MatrixItemHorizontalUpdatedClientMessage(Guid matrixId, Guid matrixItemId)
        {
            MatrixId = matrixId;
            MatrixItemId = matrixItemId;
        }
    }
}
