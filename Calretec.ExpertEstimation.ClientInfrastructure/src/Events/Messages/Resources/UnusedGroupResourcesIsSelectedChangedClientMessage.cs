/*
 * Client message reporting a change in a group resource's selection, with the group resource id
 * and the new IsSelected value; both are set in the constructor and remain publicly writable.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class UnusedGroupResourcesIsSelectedChangedClientMessage : ClientMessageBase
    {
        public UnusedGroupResourcesIsSelectedChangedClientMessage(Guid groupResourceId, bool isSelected)
        {
            GroupResourceId = groupResourceId;
            IsSelected = isSelected;
        }

        public Guid GroupResourceId { get; set; }
        public bool IsSelected { get; set; }
    }
}
