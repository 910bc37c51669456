/*
 * Message with the assignment details for one item: its id, a details string, a selection flag and
 * a child flag. All four are set once in the constructor and exposed read-only.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.DataRelay
{
    public class SetLocalItemAssignmentDetailsClientMessage : ClientMessageBase
    {
        public Guid AssignedItemId { get; }

        public string AssignedItemDetails { get; }

        public bool Selected { get; }

        public bool IsChild { get; }

        public SetLocalItemAssignmentDetailsClientMessage(Guid assignedItemId, string assignedItemDetails, bool selected, bool isChild)
        {
            AssignedItemId = assignedItemId;
            AssignedItemDetails = assignedItemDetails;
            Selected = selected;
            IsChild = isChild;
        }
    }
}
