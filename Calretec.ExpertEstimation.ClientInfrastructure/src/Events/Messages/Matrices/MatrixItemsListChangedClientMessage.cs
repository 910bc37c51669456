/*
 * Message describing items added to and removed from matrices, each given as a dictionary from
 * matrix id to the list of affected item ids.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixItemsListChangedClientMessage : ClientMessageBase
    {
        public Dictionary<Guid, List<Guid>> AddedMatrixItemIdsByMatrixId { get; set; }

        public Dictionary<Guid, List<Guid>> RemovedMatrixItemIdsByMatrixId { get; set; }

        public MatrixItemsListChangedClientMessage(
            Dictionary<Guid, List<Guid>> addedMatrixItemIdsByMatrixId = null,
            Dictionary<Guid, List<Guid>> removedMatrixItemIdsByMatrixId = null)
        {
            // Either argument may be omitted or passed as null, in which case it becomes an empty
            // dictionary, so handlers can enumerate both without null checks.
            AddedMatrixItemIdsByMatrixId = addedMatrixItemIdsByMatrixId ?? new Dictionary<Guid, List<Guid>>();
            RemovedMatrixItemIdsByMatrixId = removedMatrixItemIdsByMatrixId ?? new Dictionary<Guid, List<Guid>>();
        }
    }
}
