/*
 * Message listing the matrix ids whose cost estimate template count changed, as a read-only array
 * from the constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixCostEstimateTemplatesCountChangedClientMessage : ClientMessageBase
    {
        public MatrixCostEstimateTemplatesCountChangedClientMessage(Guid[] matrixIds)
        {
            MatrixIds = matrixIds;
        }

        public Guid[] MatrixIds { get; }
    }
}
