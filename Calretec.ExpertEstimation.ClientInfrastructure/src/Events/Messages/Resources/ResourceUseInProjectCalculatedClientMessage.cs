/*
 * Client message listing resource ids whose use in the project was calculated; the array is set in
 * the constructor and only privately settable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceUseInProjectCalculatedClientMessage : ClientMessageBase
    {
        public ResourceUseInProjectCalculatedClientMessage(Guid[] updatedResourceIds)
        {
            UpdatedResourceIds = updatedResourceIds;
        }

        public Guid[] UpdatedResourceIds { get; private set; }
    }
}
