using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    /// <summary>
    /// The record a cost estimate scope locks while editing (its owner's lock record) changed.
    /// </summary>
    public class LockedRecordIdChangedClientMessage : ScopedClientMessageBase
    {
        public LockedRecordIdChangedClientMessage(Guid scopeId, Guid lockedRecordId) : base(scopeId)
        {
            LockedRecordId = lockedRecordId;
        }

        public Guid LockedRecordId { get; }
    }
}
