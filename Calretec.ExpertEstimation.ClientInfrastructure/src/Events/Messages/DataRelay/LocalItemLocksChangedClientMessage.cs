/*
 * Scoped message carrying one flag for whether all selected items are valid for assignment.
 * scopeId goes to the scoped base class, and the flag goes to the property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.DataRelay
{
    public class LocalItemLocksChangedClientMessage : ScopedClientMessageBase
    {
        public bool AreAllSelectedItemsValidForAssignment { get; set; }

        public LocalItemLocksChangedClientMessage(Guid scopeId, bool areAllSelectedItemsValidForAssignment)
            : base(scopeId)
        {
            AreAllSelectedItemsValidForAssignment = areAllSelectedItemsValidForAssignment;
        }
    }
}
