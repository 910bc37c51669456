/*
 * Message listing the matrix item ids whose quantity changed, as a read-only array set in the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixItemsQuantityChangedClientMessage : ClientMessageBase
    {
        public Guid[] MatrixItemIds { get; }

        public MatrixItemsQuantityChangedClientMessage(Guid[] matrixItemIds)
        {
            MatrixItemIds = matrixItemIds;
        }
    }
}
