/*
 * Client message with the ids of created resource models; the array is stored as passed in
 * ResourceModelds, which only this class can reassign.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceModelsCreatedClientMessage : ClientMessageBase
    {
        public ResourceModelsCreatedClientMessage(Guid[] resourceModelIds)
        {
            ResourceModelds = resourceModelIds;
        }

        public Guid[] ResourceModelds { get; private set; }
    }
}
