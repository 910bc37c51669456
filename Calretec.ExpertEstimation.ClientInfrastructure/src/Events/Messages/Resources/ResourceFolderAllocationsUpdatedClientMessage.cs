/*
 * Client message mapping resource ids to folder ids; since Dictionary keys are unique, each
 * resource has exactly one folder in the message, and only this class can reassign the mapping.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceFolderAllocationsUpdatedClientMessage : ClientMessageBase
    {
        public ResourceFolderAllocationsUpdatedClientMessage(Dictionary<Guid, Guid> resourceIdToFolderIdMapping)
        {
            ResourceIdToFolderIdMapping = resourceIdToFolderIdMapping;
        }

        public Dictionary<Guid, Guid> ResourceIdToFolderIdMapping { get; private set; }
    }
}
