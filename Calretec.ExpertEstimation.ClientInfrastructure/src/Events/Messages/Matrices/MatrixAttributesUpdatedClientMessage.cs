/*
 * Message listing the matrix ids whose attributes were updated, stored read-only from the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixAttributesUpdatedClientMessage : ClientMessageBase
    {
        public MatrixAttributesUpdatedClientMessage(Guid[] matrixIds)
        {
            MatrixIds = matrixIds;
        }

        public Guid[] MatrixIds { get; }
    }
}
