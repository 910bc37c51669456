/*
 * Message carrying, for each matrix id, the list of matrix item ids whose results were calculated.
 * The property is read-only, but the dictionary and its lists can still be modified.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixResultsCalculatedClientMessage : ClientMessageBase
    {
        public Dictionary<Guid, List<Guid>> UpdatedMatrixItemIdsByMatrixId { get; }

        public MatrixResultsCalculatedClientMessage(
            Dictionary<Guid, List<Guid>> updatedMatrixItemIdsByMatrixId)
        {
            UpdatedMatrixItemIdsByMatrixId = updatedMatrixItemIdsByMatrixId;
        }
    }
}
