/*
 * Client message naming one resource and its ManagedDefineListDto; both properties are get-only,
 * so the values given to the constructor are the only ones the message ever exposes.
 */
using System;

using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class GroupResourceManagedDefinesUpdatedClientMessage : ClientMessageBase
    {
        public Guid ResourceId { get; }

        public ManagedDefineListDto ManagedDefines { get; }

        public GroupResourceManagedDefinesUpdatedClientMessage(Guid resourceId, ManagedDefineListDto managedDefines)
        {
            ResourceId = resourceId;
            ManagedDefines = managedDefines;
        }
    }
}
