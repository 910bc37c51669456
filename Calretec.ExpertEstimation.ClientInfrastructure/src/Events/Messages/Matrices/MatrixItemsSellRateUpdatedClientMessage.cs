/*
 * Message carrying, for each matrix id, the list of matrix item ids whose sell rate was updated.
 * The dictionary is stored as given, so a null argument stays null.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixItemsSellRateUpdatedClientMessage : ClientMessageBase
    {
        public Dictionary<Guid, List<Guid>> UpdatedMatrixItemIdsByMatrixId { get; set; }

        public MatrixItemsSellRateUpdatedClientMessage(Dictionary<Guid, List<Guid>> updatedMatrixItemIdsByMatrixId)
        {
            UpdatedMatrixItemIdsByMatrixId = updatedMatrixItemIdsByMatrixId;
        }
    }
}
