/*
 * Client message listing removed resource model ids; the array is stored as passed and stays
 * publicly settable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceModelsRemovedClientMessage : ClientMessageBase
    {
        public ResourceModelsRemovedClientMessage(Guid[] removedIds)
        {
            RemovedIds = removedIds;
        }

        public Guid[] RemovedIds { get; set; }
    }
}
