/*
 * Message carrying, for each matrix id, the list of matrix item ids whose use-in-project setting
 * was updated. The dictionary is kept as passed and can be replaced through the public setter.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixItemsUseInProjectUpdatedClientMessage : ClientMessageBase
    {
        public Dictionary<Guid, List<Guid>> UpdatedMatrixItemIdsByMatrixId { get; set; }

        public MatrixItemsUseInProjectUpdatedClientMessage(Dictionary<Guid, List<Guid>> updatedMatrixItemIdsByMatrixId)
        {
            UpdatedMatrixItemIdsByMatrixId = updatedMatrixItemIdsByMatrixId;
        }
    }
}
