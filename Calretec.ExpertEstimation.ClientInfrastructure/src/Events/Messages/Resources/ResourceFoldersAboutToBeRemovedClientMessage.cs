/*
 * Client message listing folder ids ahead of their removal; the array is stored as passed and
 * remains publicly settable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceFoldersAboutToBeRemovedClientMessage : ClientMessageBase
    {
        public Guid[] Ids { get; set; }

        public ResourceFoldersAboutToBeRemovedClientMessage(Guid[] ids)
        {
            Ids = ids;
        }
    }
}
